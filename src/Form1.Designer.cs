namespace WindowsApplication1
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.connectMach1 = new System.Windows.Forms.Button();
            this.chkTextOut = new System.Windows.Forms.CheckBox();
            this.chkXMLOut = new System.Windows.Forms.CheckBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.cboDevices = new System.Windows.Forms.ComboBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.txtSavepath = new System.Windows.Forms.TextBox();
            this.btnChangeSavePath = new System.Windows.Forms.Button();
            this.chkAutoConnect = new System.Windows.Forms.CheckBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboFlowcontrol = new System.Windows.Forms.ComboBox();
            this.cboStopBits = new System.Windows.Forms.ComboBox();
            this.cbodatabits = new System.Windows.Forms.ComboBox();
            this.cboSpeed = new System.Windows.Forms.ComboBox();
            this.notes = new System.Windows.Forms.RichTextBox();
            this.cboCOMPorts = new System.Windows.Forms.ComboBox();
            this.deviceName = new System.Windows.Forms.ComboBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.configureMach1 = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.writeln_resp = new System.Windows.Forms.CheckBox();
            this.chkCPMOut = new System.Windows.Forms.CheckBox();
            this.chkoutputcsv = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ackNum = new System.Windows.Forms.NumericUpDown();
            this.sendAck = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.button7 = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.richTextBox3 = new System.Windows.Forms.RichTextBox();
            this.chkLogging = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ackNum)).BeginInit();
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 2400;
            this.serialPort1.DtrEnable = true;
            this.serialPort1.PortName = "COM8";
            this.serialPort1.ReadTimeout = 1000;
            this.serialPort1.RtsEnable = true;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Status: Offline";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            this.label1.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            // 
            // connectMach1
            // 
            this.connectMach1.BackColor = System.Drawing.Color.Navy;
            this.connectMach1.Enabled = false;
            this.connectMach1.ForeColor = System.Drawing.Color.White;
            this.connectMach1.Location = new System.Drawing.Point(10, 53);
            this.connectMach1.Name = "connectMach1";
            this.connectMach1.Size = new System.Drawing.Size(75, 23);
            this.connectMach1.TabIndex = 1;
            this.connectMach1.Text = "Connect";
            this.connectMach1.UseVisualStyleBackColor = false;
            this.connectMach1.Click += new System.EventHandler(this.connectMach1_Click);
            // 
            // chkTextOut
            // 
            this.chkTextOut.AutoSize = true;
            this.chkTextOut.Location = new System.Drawing.Point(113, 213);
            this.chkTextOut.Name = "chkTextOut";
            this.chkTextOut.Size = new System.Drawing.Size(82, 17);
            this.chkTextOut.TabIndex = 52;
            this.chkTextOut.Text = "Output Text";
            this.chkTextOut.UseVisualStyleBackColor = true;
            // 
            // chkXMLOut
            // 
            this.chkXMLOut.AutoSize = true;
            this.chkXMLOut.Location = new System.Drawing.Point(10, 213);
            this.chkXMLOut.Name = "chkXMLOut";
            this.chkXMLOut.Size = new System.Drawing.Size(83, 17);
            this.chkXMLOut.TabIndex = 51;
            this.chkXMLOut.Text = "Output XML";
            this.chkXMLOut.UseVisualStyleBackColor = true;
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(31, 16);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(72, 13);
            this.Label8.TabIndex = 49;
            this.Label8.Text = "Device Name";
            // 
            // cboDevices
            // 
            this.cboDevices.FormattingEnabled = true;
            this.cboDevices.Location = new System.Drawing.Point(283, 109);
            this.cboDevices.Name = "cboDevices";
            this.cboDevices.Size = new System.Drawing.Size(79, 21);
            this.cboDevices.TabIndex = 48;
            this.cboDevices.Visible = false;
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(228, 305);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(68, 13);
            this.Label7.TabIndex = 47;
            this.Label7.Text = "Path for Files";
            // 
            // txtSavepath
            // 
            this.txtSavepath.Location = new System.Drawing.Point(84, 282);
            this.txtSavepath.Name = "txtSavepath";
            this.txtSavepath.ReadOnly = true;
            this.txtSavepath.Size = new System.Drawing.Size(203, 20);
            this.txtSavepath.TabIndex = 46;
            // 
            // btnChangeSavePath
            // 
            this.btnChangeSavePath.Location = new System.Drawing.Point(3, 279);
            this.btnChangeSavePath.Name = "btnChangeSavePath";
            this.btnChangeSavePath.Size = new System.Drawing.Size(75, 23);
            this.btnChangeSavePath.TabIndex = 45;
            this.btnChangeSavePath.Text = "Change Save Path";
            this.btnChangeSavePath.UseVisualStyleBackColor = true;
            this.btnChangeSavePath.Click += new System.EventHandler(this.btnChangeSavePath_Click);
            // 
            // chkAutoConnect
            // 
            this.chkAutoConnect.AutoSize = true;
            this.chkAutoConnect.Location = new System.Drawing.Point(112, 43);
            this.chkAutoConnect.Name = "chkAutoConnect";
            this.chkAutoConnect.Size = new System.Drawing.Size(120, 17);
            this.chkAutoConnect.TabIndex = 43;
            this.chkAutoConnect.Text = "Connect On Startup";
            this.chkAutoConnect.UseVisualStyleBackColor = true;
            this.chkAutoConnect.Visible = false;
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(31, 190);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(65, 13);
            this.Label6.TabIndex = 42;
            this.Label6.Text = "Flow Control";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(31, 161);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(49, 13);
            this.Label5.TabIndex = 41;
            this.Label5.Text = "Stop Bits";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(31, 103);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(50, 13);
            this.Label3.TabIndex = 40;
            this.Label3.Text = "Data Bits";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 39;
            this.label4.Text = "Data Speed";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(31, 45);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "Com Port";
            // 
            // cboParity
            // 
            this.cboParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParity.FormattingEnabled = true;
            this.cboParity.Items.AddRange(new object[] {
            "Even",
            "Odd",
            "None",
            "Mark",
            "Space"});
            this.cboParity.Location = new System.Drawing.Point(112, 129);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(164, 21);
            this.cboParity.TabIndex = 37;
            // 
            // cboFlowcontrol
            // 
            this.cboFlowcontrol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFlowcontrol.FormattingEnabled = true;
            this.cboFlowcontrol.Items.AddRange(new object[] {
            "None",
            "Hardware",
            "Xon/Xoff"});
            this.cboFlowcontrol.Location = new System.Drawing.Point(112, 187);
            this.cboFlowcontrol.Name = "cboFlowcontrol";
            this.cboFlowcontrol.Size = new System.Drawing.Size(164, 21);
            this.cboFlowcontrol.TabIndex = 36;
            // 
            // cboStopBits
            // 
            this.cboStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStopBits.FormattingEnabled = true;
            this.cboStopBits.Items.AddRange(new object[] {
            "None",
            "One",
            "Onepointfive",
            "Two"});
            this.cboStopBits.Location = new System.Drawing.Point(112, 158);
            this.cboStopBits.Name = "cboStopBits";
            this.cboStopBits.Size = new System.Drawing.Size(164, 21);
            this.cboStopBits.TabIndex = 35;
            // 
            // cbodatabits
            // 
            this.cbodatabits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbodatabits.FormattingEnabled = true;
            this.cbodatabits.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.cbodatabits.Location = new System.Drawing.Point(112, 100);
            this.cbodatabits.Name = "cbodatabits";
            this.cbodatabits.Size = new System.Drawing.Size(164, 21);
            this.cbodatabits.TabIndex = 34;
            // 
            // cboSpeed
            // 
            this.cboSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpeed.FormattingEnabled = true;
            this.cboSpeed.Items.AddRange(new object[] {
            "110",
            "300",
            "1200",
            "2400",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400",
            "460800",
            "921600"});
            this.cboSpeed.Location = new System.Drawing.Point(112, 71);
            this.cboSpeed.Name = "cboSpeed";
            this.cboSpeed.Size = new System.Drawing.Size(164, 21);
            this.cboSpeed.TabIndex = 33;
            // 
            // notes
            // 
            this.notes.Location = new System.Drawing.Point(352, 27);
            this.notes.Name = "notes";
            this.notes.Size = new System.Drawing.Size(322, 96);
            this.notes.TabIndex = 32;
            this.notes.Text = "";
            this.notes.TextChanged += new System.EventHandler(this.notes_TextChanged);
            // 
            // cboCOMPorts
            // 
            this.cboCOMPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCOMPorts.FormattingEnabled = true;
            this.cboCOMPorts.Location = new System.Drawing.Point(112, 42);
            this.cboCOMPorts.Name = "cboCOMPorts";
            this.cboCOMPorts.Size = new System.Drawing.Size(164, 21);
            this.cboCOMPorts.TabIndex = 29;
            this.cboCOMPorts.SelectedIndexChanged += new System.EventHandler(this.cboCOMPorts_SelectedIndexChanged);
            // 
            // deviceName
            // 
            this.deviceName.FormattingEnabled = true;
            this.deviceName.Items.AddRange(new object[] {
            "TOPCON CL-2500 /CL-100",
            "TOPCON KR-7000",
            "TOPCON RM/KR-8000",
            "TOPCON KR-8800",
            "TOPCON KR-8800 spacing 2",
            "TOPCON CT-80",
            "TOPCON CV 5000, KB-50",
            "Humphrey Lensometer 350",
            "Canon RK-F1",
            "Canon RK-TX",
            "Potec PDR-7000",
            "OTHER"});
            this.deviceName.Location = new System.Drawing.Point(112, 13);
            this.deviceName.Name = "deviceName";
            this.deviceName.Size = new System.Drawing.Size(164, 21);
            this.deviceName.TabIndex = 55;
            this.deviceName.SelectedIndexChanged += new System.EventHandler(this.deviceName_SelectedIndexChanged);
            // 
            // richTextBox1
            // 
            this.richTextBox1.ForeColor = System.Drawing.Color.Blue;
            this.richTextBox1.Location = new System.Drawing.Point(349, 185);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(322, 96);
            this.richTextBox1.TabIndex = 56;
            this.richTextBox1.Text = "";
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(349, 170);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 13);
            this.label10.TabIndex = 57;
            this.label10.Text = "Machine Settings";
            this.label10.DoubleClick += new System.EventHandler(this.label10_DoubleClick);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(349, 289);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 13);
            this.label11.TabIndex = 59;
            this.label11.Text = "Output Instructions";
            // 
            // richTextBox2
            // 
            this.richTextBox2.ForeColor = System.Drawing.Color.Blue;
            this.richTextBox2.Location = new System.Drawing.Point(349, 305);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.Size = new System.Drawing.Size(322, 96);
            this.richTextBox2.TabIndex = 58;
            this.richTextBox2.Text = "";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(15, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(304, 115);
            this.tabControl1.TabIndex = 60;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.configureMach1);
            this.tabPage1.Controls.Add(this.connectMach1);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(296, 89);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "None";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 33);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(137, 13);
            this.label12.TabIndex = 62;
            this.label12.Text = "Data Last Received: Never";
            this.label12.Click += new System.EventHandler(this.label12_Click);
            // 
            // configureMach1
            // 
            this.configureMach1.BackColor = System.Drawing.Color.Navy;
            this.configureMach1.ForeColor = System.Drawing.Color.White;
            this.configureMach1.Location = new System.Drawing.Point(196, 59);
            this.configureMach1.Name = "configureMach1";
            this.configureMach1.Size = new System.Drawing.Size(93, 23);
            this.configureMach1.TabIndex = 61;
            this.configureMach1.Text = "Configure";
            this.configureMach1.UseVisualStyleBackColor = false;
            this.configureMach1.Click += new System.EventHandler(this.configureMach1_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.button8);
            this.tabPage2.Controls.Add(this.button9);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(296, 89);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "None";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(137, 13);
            this.label13.TabIndex = 66;
            this.label13.Text = "Data Last Received: Never";
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(196, 59);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(93, 23);
            this.button8.TabIndex = 65;
            this.button8.Text = "Configure";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button9
            // 
            this.button9.Enabled = false;
            this.button9.Location = new System.Drawing.Point(10, 53);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(75, 23);
            this.button9.TabIndex = 64;
            this.button9.Text = "Connect";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 7);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(73, 13);
            this.label14.TabIndex = 63;
            this.label14.Text = "Status: Offline";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label15);
            this.tabPage3.Controls.Add(this.button5);
            this.tabPage3.Controls.Add(this.button6);
            this.tabPage3.Controls.Add(this.label16);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(296, 89);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "None";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 33);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(137, 13);
            this.label15.TabIndex = 66;
            this.label15.Text = "Data Last Received: Never";
            this.label15.Click += new System.EventHandler(this.label15_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(196, 59);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(93, 23);
            this.button5.TabIndex = 65;
            this.button5.Text = "Configure";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Enabled = false;
            this.button6.Location = new System.Drawing.Point(10, 53);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(75, 23);
            this.button6.TabIndex = 64;
            this.button6.Text = "Connect";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 7);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(73, 13);
            this.label16.TabIndex = 63;
            this.label16.Text = "Status: Offline";
            this.label16.Click += new System.EventHandler(this.label16_Click);
            this.label16.DoubleClick += new System.EventHandler(this.label16_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.writeln_resp);
            this.groupBox1.Controls.Add(this.chkCPMOut);
            this.groupBox1.Controls.Add(this.chkoutputcsv);
            this.groupBox1.Controls.Add(this.numericUpDown1);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.ackNum);
            this.groupBox1.Controls.Add(this.sendAck);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.cboCOMPorts);
            this.groupBox1.Controls.Add(this.cboSpeed);
            this.groupBox1.Controls.Add(this.cbodatabits);
            this.groupBox1.Controls.Add(this.cboStopBits);
            this.groupBox1.Controls.Add(this.cboFlowcontrol);
            this.groupBox1.Controls.Add(this.cboParity);
            this.groupBox1.Controls.Add(this.chkTextOut);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.chkXMLOut);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.deviceName);
            this.groupBox1.Controls.Add(this.Label3);
            this.groupBox1.Controls.Add(this.Label8);
            this.groupBox1.Controls.Add(this.Label5);
            this.groupBox1.Controls.Add(this.cboDevices);
            this.groupBox1.Controls.Add(this.Label6);
            this.groupBox1.Controls.Add(this.Label7);
            this.groupBox1.Controls.Add(this.chkAutoConnect);
            this.groupBox1.Controls.Add(this.txtSavepath);
            this.groupBox1.Controls.Add(this.btnChangeSavePath);
            this.groupBox1.Enabled = false;
            this.groupBox1.Location = new System.Drawing.Point(12, 129);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(307, 364);
            this.groupBox1.TabIndex = 62;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Communication Settings";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // writeln_resp
            // 
            this.writeln_resp.AutoSize = true;
            this.writeln_resp.Location = new System.Drawing.Point(201, 259);
            this.writeln_resp.Name = "writeln_resp";
            this.writeln_resp.Size = new System.Drawing.Size(110, 17);
            this.writeln_resp.TabIndex = 65;
            this.writeln_resp.Text = "Writeln Response";
            this.writeln_resp.UseVisualStyleBackColor = true;
            this.writeln_resp.Visible = false;
            // 
            // chkCPMOut
            // 
            this.chkCPMOut.AutoSize = true;
            this.chkCPMOut.Location = new System.Drawing.Point(113, 237);
            this.chkCPMOut.Name = "chkCPMOut";
            this.chkCPMOut.Size = new System.Drawing.Size(84, 17);
            this.chkCPMOut.TabIndex = 64;
            this.chkCPMOut.Text = "Output CPM";
            this.chkCPMOut.UseVisualStyleBackColor = true;
            // 
            // chkoutputcsv
            // 
            this.chkoutputcsv.AutoSize = true;
            this.chkoutputcsv.Location = new System.Drawing.Point(10, 236);
            this.chkoutputcsv.Name = "chkoutputcsv";
            this.chkoutputcsv.Size = new System.Drawing.Size(82, 17);
            this.chkoutputcsv.TabIndex = 63;
            this.chkoutputcsv.Text = "Output CSV";
            this.chkoutputcsv.UseVisualStyleBackColor = true;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(145, 307);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(66, 20);
            this.numericUpDown1.TabIndex = 62;
            this.numericUpDown1.Visible = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(10, 308);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(129, 17);
            this.checkBox1.TabIndex = 61;
            this.checkBox1.Text = "EOF Character in Hex";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // ackNum
            // 
            this.ackNum.Location = new System.Drawing.Point(250, 233);
            this.ackNum.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ackNum.Name = "ackNum";
            this.ackNum.Size = new System.Drawing.Size(46, 20);
            this.ackNum.TabIndex = 60;
            this.ackNum.Visible = false;
            // 
            // sendAck
            // 
            this.sendAck.AutoSize = true;
            this.sendAck.Location = new System.Drawing.Point(201, 213);
            this.sendAck.Name = "sendAck";
            this.sendAck.Size = new System.Drawing.Size(102, 17);
            this.sendAck.TabIndex = 59;
            this.sendAck.Text = "Write Response";
            this.sendAck.UseVisualStyleBackColor = true;
            this.sendAck.CheckedChanged += new System.EventHandler(this.sendAck_CheckedChanged);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button2.Location = new System.Drawing.Point(277, 13);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(26, 23);
            this.button2.TabIndex = 58;
            this.button2.Text = "?";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 57;
            this.label2.Text = "Parity";
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(131, 329);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(103, 23);
            this.button4.TabIndex = 56;
            this.button4.Text = "Save Settings";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Lumina Machine Integration";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(510, 434);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(103, 23);
            this.button7.TabIndex = 63;
            this.button7.Text = "Test";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(346, 406);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(325, 70);
            this.label17.TabIndex = 64;
            this.label17.VisibleChanged += new System.EventHandler(this.label17_VisibleChanged);
            // 
            // richTextBox3
            // 
            this.richTextBox3.Location = new System.Drawing.Point(352, 129);
            this.richTextBox3.Name = "richTextBox3";
            this.richTextBox3.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBox3.Size = new System.Drawing.Size(319, 37);
            this.richTextBox3.TabIndex = 65;
            this.richTextBox3.Text = "";
            // 
            // chkLogging
            // 
            this.chkLogging.AutoSize = true;
            this.chkLogging.Location = new System.Drawing.Point(352, 4);
            this.chkLogging.Name = "chkLogging";
            this.chkLogging.Size = new System.Drawing.Size(99, 17);
            this.chkLogging.TabIndex = 66;
            this.chkLogging.Text = "Output Logging";
            this.chkLogging.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(12, 454);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(113, 38);
            this.button1.TabIndex = 67;
            this.button1.Text = "Create Startup & Desktop Shortcut";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 505);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.chkLogging);
            this.Controls.Add(this.richTextBox3);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.notes);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.richTextBox2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label17);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.Text = "Lumina Mach Int 3.8";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ackNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button connectMach1;
        internal System.Windows.Forms.CheckBox chkTextOut;
        internal System.Windows.Forms.CheckBox chkXMLOut;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.ComboBox cboDevices;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.TextBox txtSavepath;
        internal System.Windows.Forms.Button btnChangeSavePath;
        internal System.Windows.Forms.CheckBox chkAutoConnect;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Label label9;
        internal System.Windows.Forms.ComboBox cboParity;
        internal System.Windows.Forms.ComboBox cboFlowcontrol;
        internal System.Windows.Forms.ComboBox cboStopBits;
        internal System.Windows.Forms.ComboBox cbodatabits;
        internal System.Windows.Forms.ComboBox cboSpeed;
        internal System.Windows.Forms.RichTextBox notes;
        internal System.Windows.Forms.ComboBox cboCOMPorts;
        private System.Windows.Forms.ComboBox deviceName;
        internal System.Windows.Forms.RichTextBox richTextBox1;
        internal System.Windows.Forms.Label label10;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.RichTextBox richTextBox2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button4;
        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button configureMach1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label17;
        internal System.Windows.Forms.RichTextBox richTextBox3;
        private System.Windows.Forms.NumericUpDown ackNum;
        internal System.Windows.Forms.CheckBox sendAck;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        internal System.Windows.Forms.CheckBox checkBox1;
        internal System.Windows.Forms.CheckBox chkLogging;
        internal System.Windows.Forms.CheckBox chkoutputcsv;
        internal System.Windows.Forms.CheckBox chkCPMOut;
        internal System.Windows.Forms.CheckBox writeln_resp;
        private System.Windows.Forms.Button button1;
    }
}
