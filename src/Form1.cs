/*
 * Collects measurement text from up to three serial instruments, one per tab, and writes each
 * reading out as files. Each tab's Tag holds a Machine, and its connect button builds and opens a
 * port from it. Each DataReceived queues AddRecieveN on the UI thread, which appends the new text
 * to that tab's buffer. A chunk with character 3 or a newline, or a timerstop gap with no data,
 * passes the buffer to ReadDataN, which may send an ack and then calls processSerialData to test
 * for a finished reading and write txt, xml, cpm, csv and log files. Settings live as machN lines
 * in mach.ini, and Form1_Load applies them before hiding the form to the tray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Timers;

namespace WindowsApplication1
{
    public partial class Form1 : Form
    {
        // Keep track of the serial ports with this one variables
        private System.IO.Ports.SerialPort serial1;
        /// <summary>
        /// serialN, timerN and receivedBN belong to tab N: tabPage1 uses the 1 set, tabPage2 the 2
        /// set and tabPage3 the 3 set. The connect handler of that tab creates all three, so they
        /// stay null until it first runs.
        /// </summary>
        private System.IO.Ports.SerialPort serial2;
        private System.IO.Ports.SerialPort serial3;
        /// <summary>
        /// Idle timers, created at each connect with the form as SynchronizingObject. Each is
        /// started after a chunk without a terminator and fires once timerstop ms pass with no
        /// further chunk.
        /// </summary>
        private System.Timers.Timer timer1;
        private System.Timers.Timer timer2;
        private System.Timers.Timer timer3;
        /// <summary>
        /// Text gathered across chunks for one reading; processSerialData empties it after writing
        /// the files.
        /// </summary>
        private StringBuilder receivedB1;
        private StringBuilder receivedB2;
        private StringBuilder receivedB3;
        /// <summary>
        /// Resolved from the working folder when the form object is built, so starting the program
        /// from another folder reads and writes a different mach.ini.
        /// </summary>
        private string inifile = System.IO.Directory.GetCurrentDirectory() + "\\mach.ini";
        /// <summary>
        /// Also the working folder; every device preset puts its output under rootDir plus \mach.
        /// </summary>
        private string rootDir;
        /// <summary>
        /// Idle gap in milliseconds before a partial reading is handed on. It is 2000 unless a
        /// stoptimer line in mach.ini parses as an integer, e.g. stoptimer=3000.
        /// </summary>
        private int timerstop=2000;
        /// <summary>
        /// ShowMe is hooked to ShowWindowNotifier before the controls exist, and ShowMe moves
        /// itself to the UI thread when called from elsewhere. The width of 355 shows only the tab
        /// and settings column; button2 widens the form to 700 to reveal the text boxes on the
        /// right.
        /// </summary>
        public Form1()
        {
            ShowWindowNotifier.ShowNotifier +=
                  new ShowWindowNotifier.ShowWindowDelegate(ShowMe);
            ShowWindowNotifier.Start();
            rootDir = System.IO.Directory.GetCurrentDirectory();
            
            
            InitializeComponent();
            this.Width = 355;
        }

        /// <summary>
        /// The button's own text is the connection state: Connect opens a fresh port built from
        /// tabPage1's Machine, and any other text closes it. setTab and button4_Click call this
        /// directly with null arguments to toggle it, so changing the text outside this method
        /// changes what those calls do.
        /// </summary>
        private void connectMach1_Click(object sender, EventArgs e)
        {
            if (connectMach1.Text.Equals("Connect"))
            {
                // tabPage1.Tag is set by setTab, which also enables this button; until then the
                // button stays disabled as the designer leaves it.
                Machine man = (Machine)tabPage1.Tag;
                // Closing the previous port first frees the device name, since a port that is
                // still open can't be opened again by the new object.
                if (serial1 != null)
                    serial1.Close();
                // A new SerialPort at each connect means the three handlers below are attached
                // once to this object, and settings saved since the last connect take effect.
                serial1 = man.getSerial();
                serial1.DataReceived += new SerialDataReceivedEventHandler(serial1_DataReceived);
                serial1.ErrorReceived += new SerialErrorReceivedEventHandler(serial1_ErrorReceived);
                serial1.PinChanged += new SerialPinChangedEventHandler(serial1_PinChanged);

                try
                {
                    serial1.Open();
                    label1.Text = "Status: Connected";
                }
                catch (Exception ex)
                {
                    // The whole exception text, stack included, goes into the status label.
                    label1.Text = "Error: " + ex;
                }
                // The button switches to Disconnect and the timer and buffer are created even when
                // Open failed, so the next press takes the close path. The timer raises Elapsed on
                // the UI thread, where AddRecieve1 also uses the buffer.
                connectMach1.Text = "Disconnect";
                timer1 = new System.Timers.Timer(timerstop) { SynchronizingObject = this };
                timer1.Elapsed += timer1_Elapsed;
                receivedB1 = new StringBuilder();
                GC.KeepAlive(timer1);

            }
            else
            {

                if (serial1 != null)
                    serial1.Close();
                serial1 = null;
                
                // timer1 exists here because the text reads Disconnect only after the connect
                // branch has created it. Stopping it keeps a pending idle timeout from handing the
                // old buffer to ReadData1.
                timer1.Stop();
                connectMach1.Text = "Connect";
                label1.Text = "Status: Inactive";
            }
        }

        /// <summary>
        /// Same as connectMach1_Click for the second tab, port, timer and buffer.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (button9.Text.Equals("Connect"))
            {
                // tabPage2.Tag holds the Machine that setTab stored for the second tab.
                Machine man = (Machine)tabPage2.Tag;
                if (serial2 != null)
                    serial2.Close();

                serial2 = man.getSerial();
                serial2.DataReceived += new SerialDataReceivedEventHandler(serial2_DataReceived);
                serial2.ErrorReceived += new SerialErrorReceivedEventHandler(serial2_ErrorReceived);
                serial2.PinChanged += new SerialPinChangedEventHandler(serial2_PinChanged);
                try
                {
                    serial2.Open();
                    label14.Text = "Status: Connected";
                }
                catch (Exception ex)
                {
                    label14.Text = "Error: " + ex;
                }
                button9.Text = "Disconnect";
                timer2 = new System.Timers.Timer(timerstop) { SynchronizingObject = this };
                timer2.Elapsed += timer2_Elapsed;
                receivedB2 = new StringBuilder();
                GC.KeepAlive(timer2);


            }
            else
            {
                if(serial2!=null)
                    serial2.Close();
                serial2 = null;
                timer2.Stop();
                button9.Text = "Connect";
                label14.Text = "Status: Inactive";
            }
        }

        /// <summary>
        /// Same as connectMach1_Click for the third tab, port, timer and buffer.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (button6.Text.Equals("Connect"))
            {
                // tabPage3.Tag holds the Machine that setTab stored for the third tab.
                Machine man = (Machine)tabPage3.Tag;
                if (serial3 != null)
                    serial3.Close();

                serial3 = man.getSerial();
                serial3.DataReceived += new SerialDataReceivedEventHandler(serial3_DataReceived);
                serial3.ErrorReceived += new SerialErrorReceivedEventHandler(serial3_ErrorReceived);
                serial3.PinChanged += new SerialPinChangedEventHandler(serial3_PinChanged);
                try
                {
                    serial3.Open();
                    label16.Text = "Status: Connected";
                }
                catch (Exception ex)
                {
                    label16.Text = "Error: " + ex;
                }
                button6.Text = "Disconnect";
                timer3 = new System.Timers.Timer(timerstop) { SynchronizingObject = this };
                timer3.Elapsed += timer3_Elapsed;
                receivedB3 = new StringBuilder();
                GC.KeepAlive(timer3);

            }
            else
            {
                if (serial3 != null)
                    serial3.Close();
                serial3 = null;
                timer3.Stop();
                button6.Text = "Connect";
                label16.Text = "Status: Inactive";
            }
        }
        /// <summary>
        /// PinChanged is subscribed at connect, but modem pin changes are ignored.
        /// </summary>
        private void serial1_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
        }

        private void serial1_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Raised on a secondary thread, like DataReceived, so the label is set on the UI thread.
            this.BeginInvoke(new MethodInvoker(delegate { label17.Text = "Serial 1 Error : " + "The method or operation is not implemented. serial1_errorreceived " + "\r\n" + e; }));
        }

        /// <summary>
        /// Same as serial1_PinChanged, for the second port.
        /// </summary>
        private void serial2_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
        }

        private void serial2_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Unlike serial1_ErrorReceived, the label text leaves out the error details in e.
            this.BeginInvoke(new MethodInvoker(delegate { label17.Text = "Serial 2: " + "The method or operation is not implemented. serial1_errorreceived"; }));
        }

        /// <summary>
        /// Same as serial1_PinChanged, for the third port.
        /// </summary>
        private void serial3_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
        }

        private void serial3_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(delegate { label17.Text = "Serial 3: " + "The method or operation is not implemented. serial1_errorreceived"; }));
        }
        private void serial1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // DataReceived is raised on a secondary thread. BeginInvoke queues the read and every
            // control update for the UI thread without waiting, so Disconnect can close the port
            // meanwhile; a read queued before that finds no port and does nothing.
            this.BeginInvoke(new EventHandler(AddRecieve1));
        }
        /// <summary>
        /// Same queuing as serial1_DataReceived, for the second port and AddRecieve2.
        /// </summary>
        private void serial2_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            this.BeginInvoke(new EventHandler(AddRecieve2));
        }
        /// <summary>
        /// Same queuing as serial1_DataReceived, for the third port and AddRecieve3.
        /// </summary>
        private void serial3_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            this.BeginInvoke(new EventHandler(AddRecieve3));
        }
        /// <summary>
        /// Runs on the UI thread, once per DataReceived event. ReadExisting takes whatever has
        /// arrived so far, which may be part of a reading or more than one. Only this new chunk is
        /// tested for a terminator, not the whole buffer. For example, chunks 'R\r-1.25' and then
        /// '\r\n' restart the timer after the first and call ReadData1 after the second.
        /// </summary>
        private void AddRecieve1(object s, EventArgs  e)
        {
            if (serial1 == null)
                return;
            string temp=serial1.ReadExisting();
            receivedB1.Append(temp);

            if (temp.Contains("\x03") || temp.Contains("\n"))
            {
                timer1.Stop();
                // Invoke from the UI thread runs ReadData1 at once. An EventHandler invoked
                // without arguments gets the form as sender and EventArgs.Empty, so ReadData1 sees
                // a non-null s and restarts timer1.
                this.Invoke(new EventHandler(ReadData1));
            }
            else
            {
                // Interval is reloaded from timerstop and the timer is restarted, so the countdown
                // always runs from the latest chunk. A reading ends by timeout only after
                // timerstop ms of silence.
                timer1.Interval = timerstop;
                timer1.Start();
            }
        }
        /// <summary>
        /// Same as AddRecieve1, for the second port, buffer and timer.
        /// </summary>
        private void AddRecieve2(object s, EventArgs e)
        {
            if (serial2 == null)
                return;
            string temp = serial2.ReadExisting();
            receivedB2.Append(temp);

            if (temp.Contains("\x03") || temp.Contains("\n"))
            {
                timer2.Stop();
                this.Invoke(new EventHandler(ReadData2));
            }
            else
            {
                timer2.Interval = timerstop;
                timer2.Start();
            }
        }
        /// <summary>
        /// Same as AddRecieve1, for the third port, buffer and timer.
        /// </summary>
        private void AddRecieve3(object s, EventArgs e)
        {
            if (serial3 == null)
                return;
            string temp = serial3.ReadExisting();
            receivedB3.Append(temp);

            if (temp.Contains("\x03") || temp.Contains("\n"))
            {
                timer3.Stop();
                this.Invoke(new EventHandler(ReadData3));
            }
            else
            {
                timer3.Interval = timerstop;
                timer3.Start();
            }
        }
        /// <summary>
        /// Raised on the UI thread because of SynchronizingObject. Stopping first makes one timeout
        /// produce one ReadData1 call. The null sender tells ReadData1 not to restart the timer, so
        /// processSerialData sees it stopped and writes whatever has been gathered.
        /// </summary>
        void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer1.Stop();
            this.ReadData1(null, null);
            
        }
        /// <summary>
        /// Same as timer1_Elapsed, for tab 2.
        /// </summary>
        void timer2_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer2.Stop();
            this.ReadData2(null, null);
            
        }
        /// <summary>
        /// Same as timer1_Elapsed, for tab 3.
        /// </summary>
        void timer3_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer3.Stop();
            this.ReadData3(null, null);
                    
        }
        /// <summary>
        /// Hands tab 1's buffer on without clearing it, stamps the receive time and shows the raw
        /// text in richTextBox3. When the Machine asks for acknowledgement, the ack goes back on
        /// every call, whether it came from a terminator or a timeout.
        /// </summary>
        private void ReadData1(object s, EventArgs e)
        {
            string temp = receivedB1.ToString();
            label12.Text = "Data Last Received: " + DateTime.Now.ToString();
            richTextBox3.Text = temp;
                 
            Machine man = (Machine)tabPage1.Tag;
            if (man.sendAck)
            {
                // ackNum is sent as one character, followed by a carriage return when writeln_resp
                // is on. The presets that turn ack on use code 6, so they send 6 alone or 6 then
                // 13.
                if (man.writeln_resp)
                    serial1.Write(new char[] { (char)man.ackNum, '\r' }, 0, 2);
                else
                    serial1.Write(new char[] { (char)man.ackNum}, 0, 1);
            }
           
            if (s != null)//s is null from the timer
            {
                // Restarting leaves timer1.Enabled true. processSerialData reads that as more text
                // possibly to come, and a later silence can still finish the reading.
                timer1.Stop();
                timer1.Start();
            }

            // mach1 names both the output subfolder and the files, e.g. outputdir\mach1\mach1.txt.
            processSerialData(temp, man, "mach1",receivedB1,timer1);
            
        }

        /// <summary>
        /// Decides whether the gathered text is a finished reading. If it is, the method writes
        /// every output the Machine enables into outputdir\name and empties sb. A call with the
        /// timer stopped, as from a timeout, always writes.
        /// </summary>
        private void processSerialData(string temp, Machine man,string name, StringBuilder sb, System.Timers.Timer timer)
        {
            // With the timer running, the reading counts as finished only in two cases. Either
            // chkOutputChar is on and the text holds outputChar, or chkOutputChar is off, the text
            // holds character 3 and, if sendAck is on, also character 4. Traced for a preset with
            // ack on and chkOutputChar off: text with 3 but no 4 waits, and text with both is
            // written. Otherwise nothing is written and the buffer is kept for more chunks or the
            // timeout.
            if (timer.Enabled && (!((!man.chkOutputChar || temp.Contains(((char)man.outputChar).ToString())) && (man.chkOutputChar || !man.sendAck || temp.Contains("\x04"))) || (!man.chkOutputChar && !temp.Contains("\x03"))))
            {
                if (chkLogging.Checked)
                {
                    // Shown only with logging on; the box lists the last character code and each
                    // part of the test above. MessageBox.Show blocks the UI thread, so queued
                    // chunks wait until the box is closed.
                    MessageBox.Show("No end of output file detected..." +
                        ((int)temp[temp.Length - 1]).ToString() +
                        "\r\ntimer.Enabled=" + timer.Enabled.ToString()+
                        "\r\nman.outputChar=" + man.outputChar.ToString()+
                        " \r\n!temp.Contains(((char)man.outputChar).ToString())=" +
                        (!temp.Contains(((char)man.outputChar).ToString())).ToString()
                        + "\r\n!man.chkOutputChar=" + (!man.chkOutputChar).ToString()
                        + "\r\nman.sendAck && !temp.Contains(\"\x04\")" + (man.sendAck && !temp.Contains("\x04")).ToString()
                        + "\r\n!temp.Contains(\"\x03\")=" + (!temp.Contains("\x03")).ToString());
                }
                    
            }
            else
            {
                 // Stopped so that a later timeout doesn't write this reading again.
                 timer.Stop();
                // Setting notes raises notes_TextChanged, which shows the tray balloon when the
                // text differs.
                notes.Text = temp;
                try
                {
                    // The subfolder is created on demand. outputdir itself comes from the Machine,
                    // e.g. rootDir\mach from a preset.
                    if (!Directory.Exists(man.outputdir + "\\"+name))
                        Directory.CreateDirectory(man.outputdir + "\\"+name);

                    // WriteAllText replaces any earlier file, so each output file holds only the
                    // newest reading.
                    if (man.outputtxt)
                        File.WriteAllText(man.outputdir + "\\"+name+"\\"+name+".txt", temp);

                    if (man.outputxml)
                        File.WriteAllText(man.outputdir + "\\"+name+"\\" + name + ".xml", makeXML(temp));

                    // Four exact device names each pick one CPM builder: makeKRXML, makeKRXML2,
                    // makeKRXML3 or makeCTXML2. Any other name writes no .cpm file, even when
                    // outputcpm is on.
                    if (man.outputcpm)
                    {
                        if (man.name.Equals("TOPCON KR-8800"))
                            File.WriteAllText(man.outputdir + "\\" + name + "\\" + name + ".cpm", makeKRXML(temp));
                        else if (man.name.Equals("TOPCON KR-7000"))
                            File.WriteAllText(man.outputdir + "\\" + name + "\\" + name + ".cpm", makeKRXML2(temp));
                        else if (man.name.Equals("TOPCON KR-8800 spacing 2"))
                            File.WriteAllText(man.outputdir + "\\" + name + "\\" + name + ".cpm", makeKRXML3(temp));
                        else if (man.name.Equals("TOPCON CT-80"))
                            File.WriteAllText(man.outputdir + "\\" + name + "\\" + name + ".cpm", makeCTXML2(temp));
                    }
                    if (man.outputcsv)
                        File.WriteAllText(man.outputdir + "\\" + name + "\\" + name + ".csv", makeCSV(temp));

                    if (chkLogging.Checked)
                    {
                        // The logs grow by appending: first the raw text, then the same text with
                        // its character codes from outPutCharCodes, each followed by a START line.
                        File.AppendAllText(man.outputdir + "\\" + name + "\\" + name + ".log", temp + "------START------\r\n");
                        File.AppendAllText(man.outputdir + "\\" + name + "\\" + name + "chk.log", outPutCharCodes(temp) + "------START------\r\n");
                    }
                }
                catch (Exception ex)
                {
                    // A failing write skips the later writes for this reading, and the exception
                    // is shown in label17.
                    label17.Text = "Serial 1: Unable to write to output files.\r\n" + ex;
                }
                // The timer was stopped above, so Enabled is false here and sb is emptied after
                // every written reading, ready for the next one.
                if (!man.sendAck || !timer.Enabled)
                    sb.Length = 0;
            }
        }
        /// <summary>
        /// Returns the text, a line break, the decimal code of each character followed by a space,
        /// and a final line break. E.g. 'R1\r' gives 'R1\r', a line break, '82 49 13 ' and a line
        /// break.
        /// </summary>
        private string outPutCharCodes(string val)
        {
            StringBuilder ret = new StringBuilder();
            ret.Append(val);
            ret.AppendLine();
            char[] arr = val.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
                ret.Append((int)arr[i]).Append(' ');
            ret.AppendLine();
            return ret.ToString();
        }
        /// <summary>
        /// Same as ReadData1, for tab 2, except that the raw text goes to notes rather than
        /// richTextBox3. That also raises the tray balloon when the text differs.
        /// </summary>
        private void ReadData2(object s, EventArgs e)
        {
            string temp = receivedB2.ToString();
            label13.Text = "Data Last Received: " + DateTime.Now.ToString();
            notes.Text = temp; 
            
            Machine man = (Machine)tabPage2.Tag;
            if (man.sendAck)
            {
                if (man.writeln_resp)
                    serial2.Write(new char[] { (char)man.ackNum, '\r' }, 0, 2);
                else
                    serial2.Write(new char[] { (char)man.ackNum }, 0, 1);
            }
           
            if (s != null)//s is null from the timer
            {
                timer2.Stop();
                timer2.Start();
            }
            processSerialData(temp, man, "mach2", receivedB2,timer2);
        }
        /// <summary>
        /// Same as ReadData2, for tab 3 with serial3, receivedB3 and timer3.
        /// </summary>
        private void ReadData3(object s, EventArgs e)
        {
            string temp = receivedB3.ToString();
            label15.Text = "Data Last Received: " + DateTime.Now.ToString();
            notes.Text = temp; 
            
            Machine man = (Machine)tabPage3.Tag;
            if (man.sendAck)
            {
                if (man.writeln_resp)
                    serial3.Write(new char[] { (char)man.ackNum, '\r' }, 0, 2);
                else
                    serial3.Write(new char[] { (char)man.ackNum }, 0, 1);
            }
            if (s != null)//s is null from the timer
            {
                timer3.Stop();
                timer3.Start();
            }
            processSerialData(temp, man, "mach3", receivedB3,timer3);
        }

        /////////////////////////
        // INI FILE HANDLING
        ////////////////////////

        public string getIniValue(string value)
        {
            // Scans mach.ini line by line and returns the text after 'key=' on the first line that
            // starts with it; 'stoptimer=3000' gives '3000'. Because the '=' is part of the test,
            // key mach1 doesn't match a line starting 'mach10='. A missing file, a missing key or
            // any read error gives null.
            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(inifile);
                string line;
                while ((line = reader.ReadLine()) != null)
                {

                    if (line.StartsWith(value + "="))
                    {
                        reader.Close();
                        return line.Substring(value.Length + 1);
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
            }

            return null;

        }
        public void setIniValue(string pattern, string value)
        {
            // Replaces the first key= line in place, drops later duplicates and appends the key if
            // absent, then rewrites the whole file. If the file can't be read or written, the
            // error is shown in label17.
            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(inifile);
                System.Collections.ArrayList placeHolder = new System.Collections.ArrayList();
                string line;
                bool found = false;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith(pattern + "="))
                    {
                        if (!found)
                        {
                            found = true;
                            placeHolder.Add(pattern + "=" + value);
                        }
                    }
                    else
                        placeHolder.Add(line);
                }
                reader.Close();
                if (!found)
                    placeHolder.Add(pattern + "=" + value);

                // StreamWriter truncates the file, so mach.ini is rebuilt from placeHolder. Each
                // value from getXML fits on one line.
                System.IO.StreamWriter writer = new System.IO.StreamWriter(inifile);

                string[] newText = (string[])placeHolder.ToArray(System.Type.GetType("System.String"));

                for (int j = 0; j < newText.Length; j++)
                {
                    writer.WriteLine(newText[j]);
                }


                writer.Flush();
                writer.Close();

            }
            catch (Exception ex)
            {
                label17.Text = "Unable to save settings to inifile. \r\n   " + inifile + "\r\n\r\n" + ex;
            }

        }

        /// <summary>
        /// The empty body ignores data on the designer's serialPort1; the tabs read through
        /// serial1, serial2 and serial3.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            
        }

        /// <summary>
        /// Lists the COM ports, makes sure mach.ini exists and applies stoptimer. It then rebuilds
        /// each configured tab from its machN line. setTab toggles each such tab's connect button
        /// once, and since all buttons start at Connect, every configured tab opens its port here.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            
            string[] ports = SerialPort.GetPortNames();
            cboCOMPorts.Items.AddRange(ports);


            if (!System.IO.File.Exists(inifile))
            {
                try
                {
                    // The new file holds one 'Created ...' line, which matches no key, so every
                    // lookup below returns null.
                    File.WriteAllText(inifile, "Created " + DateTime.Now.ToString());
                }
                catch(Exception ex){
                    label17.Text = "Unable to create inifile. \r\n   " + inifile + "\r\n\r\n"+ex;
                }
            }
            
            string stoptimer = getIniValue("stoptimer");
            if (stoptimer != null)
            {
                try
                {
                    // A value that isn't an integer leaves the 2000 ms default.
                    timerstop = int.Parse(stoptimer);
                }catch (Exception ex){}
            }
            // Keys are numbered from 0 but tabs and output folders from 1: mach0 fills tabPage1,
            // whose files go to the mach1 subfolder.
            string line1 = getIniValue("mach0");
            string line2 = getIniValue("mach1");
            string line3 = getIniValue("mach2");
            string line4 = getIniValue("mach3");
            
            // An empty or absent value leaves the tab unconfigured, and its Connect button stays
            // disabled.
            if (line1 != null && !line1.Equals(""))
            {
                // getMach parses the attribute line that getXML wrote; see Machine for which
                // attributes it requires.
                Machine man = Machine.getMach(line1);
                setTab(man,tabPage1);
            }
            if (line2 != null && !line2.Equals(""))
            {
                Machine man = Machine.getMach(line2);
                setTab(man, tabPage2);
            }
            if (line3 != null && !line3.Equals(""))
            {
                Machine man = Machine.getMach(line3);
                setTab(man, tabPage3);
            }
            // The form starts hidden with only the tray icon; notifyIcon1_MouseDoubleClick or
            // ShowMe brings it back.
            WindowState = FormWindowState.Minimized;
            Hide();
        }

        /// <summary>
        /// Joins the non-empty lines of the reading with commas, dropping every CR and LF. E.g.
        /// 'A\r\nB\r\n' gives 'A,B'. Input with no non-empty line makes the Length - 1 step throw,
        /// and in processSerialData that lands in its catch.
        /// </summary>
        private string makeCSV(string data)
        {
            StringBuilder ret = new StringBuilder();
            string[] arr = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arr.Length; i++)
            {
                ret.Append(arr[i] + ",");
            }
            ret.Length = ret.Length - 1;
            return ret.ToString();
        }
        /// <summary>
        /// Keeps the first three non-empty lines as they are and replaces every later line with the
        /// number getNum finds in it, or 0, joining all with commas. E.g. lines 'A', 'B', 'C' and '
        /// R 1.25' give 'A,B,C,125'.
        /// </summary>
        private string makeCTXML(string data)
        {
            StringBuilder ret = new StringBuilder();
            string[] arr = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < arr.Length; i++)
            {
                if (i > 2)
                {
                    int number = getNum(arr[i]);
                    if (number != int.MinValue)
                        ret.Append(number.ToString() + ",");
                    else
                        ret.Append("0,");
                }
                else
                    ret.Append(arr[i] + ",");
            }
            ret.Length = ret.Length - 1;
            return ret.ToString();
        }
        /// <summary>
        /// Builds the CPM line from the first two lines, trimmed, and the numbers after ' R' and '
        /// L', each read up to the next CR. E.g. text ending ' R 12\r L -4\r' adds '12,-4'. Both
        /// labels are found by their first occurrence anywhere in the text, and a missing label
        /// yields 0. The first two lines are added only when there are more than two lines.
        /// </summary>
        private string makeCTXML2(string data)
        {
            StringBuilder ret = new StringBuilder();
            string[] arr = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 2)
            {
                ret.Append(arr[0].Trim() + ",");
                ret.Append(arr[1].Trim() + ",");
            }
            int number ;
            number = getNum(getValbyLabel(data, " R", "\r"));
            if (number != int.MinValue)
                ret.Append(number.ToString() + ",");
            else
                ret.Append("0,");

            number = getNum(getValbyLabel(data, " L", "\r"));
            if (number != int.MinValue)
                ret.Append(number);
            else
                ret.Append("0");
            return ret.ToString();
        }
        /// <summary>
        /// Wraps the i-th non-empty line in a one-letter tag starting at 'a', with no root element.
        /// E.g. 'X\r\nY' gives '&lt;a&gt;X&lt;/a&gt;&lt;b&gt;Y&lt;/b&gt;'. Past 26 lines, the tag
        /// names continue with the characters that follow 'z'.
        /// </summary>
        private string makeXML(string data)
        {
            StringBuilder ret = new StringBuilder();
            string[] arr = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < arr.Length; i++)
            {
                char ch = (char)(97 + i);
                ret.Append("<" + ch + ">" + arr[i] + "</" + ch + ">");
            }
            return ret.ToString();
        }
        private string getDataBetween(string data, string pattern1, string pattern2)
        {
            return getDataBetween(data, pattern1, pattern2, null);
        }
        /// <summary>
        /// Returns the text after the first pattern1, up to the nearer of pattern2 and pattern3,
        /// both searched from just after pattern1. E.g. 'xR\rABC\rLxx' with 'R\r' and '\rL' gives
        /// 'ABC'. No pattern1 gives ''. With no pattern2, the slice stops one character before the
        /// end of data unless pattern3 comes earlier. Any exception gives ''.
        /// </summary>
        private string getDataBetween(string data, string pattern1, string pattern2, string pattern3)
        {
            int start;
            int end;
            try
            {
                start = data.IndexOf(pattern1);

                if (start == -1) return "";
                start = start + pattern1.Length;
                end = data.IndexOf(pattern2, start);
                if (end == -1)
                    end = data.Length - 1;
                if (pattern3 != null)
                {
                    int end3 = data.IndexOf(pattern3, start);

                    if (end3 != -1 && end3 < end)
                    {
                        end = end3;
                    }
                }
                return data.Substring(start, end - start);
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns the trimmed text between label and the next endStr after it; e.g. ' R' and '\r'
        /// on 'x R 12\r' give '12'. Gives '' when either is missing.
        /// </summary>
        private string getValbyLabel(string data,string label,string endStr)
        {
            int start = data.IndexOf(label);
            if (start == -1) return "";
            int end=data.IndexOf(endStr, start+label.Length);
            if (end == -1) return "";
            int start2 = start + label.Length;
            return data.Substring(start2, end - start2).Trim();
            
        }
        /// <summary>
        /// Builds new text line by line from each non-empty line. It joins the column slices in
        /// locs, each [from, to) with an optional third value 1 meaning the slice goes through
        /// convertDiopter. It then inserts each patterns pair, a position and a string, into the
        /// joined line. Lines are joined with CR LF and only the final LF is removed, so a
        /// non-empty result ends with CR.
        /// </summary>
        private string getSection(string data, int[][] locs, string[][] patterns)
        {
            if (data.Equals("")) return "";
            string[] lines = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                string val = "";
                for (int j = 0; j < locs.Length; j++)
                {
                    string temp = "";
                    // A line shorter than a slice gives the part after from, or nothing when it
                    // ends before from, so short lines don't throw.
                    if (lines[i].Length > locs[j][1])
                        temp = lines[i].Substring(locs[j][0], locs[j][1] - locs[j][0]);
                    else if (lines[i].Length > locs[j][0])
                        temp = lines[i].Substring(locs[j][0]);
                    
                    // A converted slice can change length, so later pattern positions count in the
                    // converted text.
                    if (locs[j].Length > 2 && locs[j][2] == 1)
                        temp = convertDiopter(temp);
                    val += temp;
                }
                if (patterns != null)
                {
                    for (int j = 0; j < patterns.Length; j++)
                    {
                        // Insertions run in order on the growing line, so each position counts the
                        // earlier inserts, and a position at or past the end is skipped. E.g.
                        // '-1.25 -0.50 175' with ('11', ' x') becomes '-1.25 -0.50 x 175'.
                        int loc = int.Parse(patterns[j][0]);
                        if (loc < val.Length)
                            val = val.Insert(loc, patterns[j][1]);
                    }
                }
                sb.Append(val);
                sb.Append('\r');
                sb.Append('\n');
            }
            if (sb.Length > 0)
                sb.Length = sb.Length - 1;
            return sb.ToString();
        }
        /// <summary>
        /// Averages the numbers found in columns [start, end) of each line, truncating to an int.
        /// type 1 returns the average as is. Other types round it to a multiple of step when step
        /// isn't 0 and format it with displayNum. E.g. 785, 790 and 788 give 2363/3 = 787, which
        /// type 2 shows as '787'. Empty data, or no line with a digit, which divides by zero inside
        /// the try, gives '0.00' for type 0 and '0' otherwise.
        /// </summary>
        private string getAverage(string data, int start, int end, int type, int step)
        {
            try
            {
                if (!data.Equals(""))
                {
                    string section = getSection(data, new int[][] { new int[] { start, end } }, null);
                    // Splitting on CR and LF separately leaves empty entries between them. getNum
                    // returns int.MinValue for those, so they are skipped.
                    string[] sel = section.Split(new char[] { '\r', '\n' });
                    int total = 0;
                    int count = 0;
                    for (int i = 0; i < sel.Length; i++)
                    {
                        int num = getNum(sel[i]);

                        if (num != int.MinValue)
                        {
                            total += num;
                            count++;
                        }
                    }
                    int avg = total / count;

                    if (type == 1)
                        return avg.ToString();

                    if (step !=0)
                        avg = getRound(avg, step);
                    return displayNum(avg, type);

                }
            }
            catch (Exception ex)
            {

            }
            if (type == 0)
                return "0.00";
            else
                return "0";
        }

        /// <summary>
        /// Rounds to the nearest multiple of step, with halves going up. With step 25, 767 has
        /// remainder 17, and 34 is not below 25, so the result is 750 + 25 = 775. 762 has remainder
        /// 12 and gives 750.
        /// </summary>
        private int getRound(int avg, int step)
        {
            int mod = avg % step;
            if (Math.Abs(mod * 2) < step)
                mod = 0;
            else
                mod = step;
            return (avg / step) * step + mod;
        }

        /// <summary>
        /// Returns the middle of the numbers in columns [start, end) across the lines. Each number
        /// is inserted before the first larger one, so the list stays ascending. Index Count / 2 is
        /// taken, which is the upper middle for an even count. E.g. -25, -50 and 0 sort to -50,
        /// -25, 0 and give -25, which type 0 shows as '-0.25'. Empty data or an exception gives '',
        /// and no numbers give displayNum(0, type).
        /// </summary>
        private string getMedian(string data, int start, int end, int type)
        {
            try
            {
                if (!data.Equals(""))
                {
                    string section = getSection(data, new int[][] { new int[] { start, end } }, null);
                    string[] sel = section.Split(new char[] { '\r', '\n' });
                    System.Collections.ArrayList list = new System.Collections.ArrayList();
                    for (int i = 0; i < sel.Length; i++)
                    {
                        bool gotit = false;
                        int num = getNum(sel[i]);

                        if (num != int.MinValue)
                        {
                            for (int j = 0; j < list.Count; j++)
                            {
                                if (num < (int)list[j])
                                {
                                    list.Insert(j, num);
                                    gotit = true;
                                    break;
                                }
                            }
                            if (!gotit)
                                list.Add(num);
                        }

                    }
                    if (list.Count == 0)
                        return displayNum(0, type);
                    return displayNum((int)list[list.Count / 2], type);
                }
            }
            catch (Exception ex)
            {

            }
            return "";
        }
      
        /// <summary>
        /// Formats an integer. type 2 zero-pads to three digits (5 gives '005'), and type 1 is
        /// plain. type 0 adds '+' or '-' and a point before the last two digits (125 gives '+1.25',
        /// -5 gives '-0.05'). type 3 is the same with no sign, plus a leading space only for one-
        /// or two-digit values (775 gives '7.75', 5 gives ' 0.05').
        /// </summary>
        private string displayNum(int num, int type)
        {
            string ret = num.ToString();
            if (type == 2)
            {
                while (ret.Length < 3)
                {
                    ret = "0" + ret;
                }
                return ret;

            }
            else if (type == 1)
                return ret;
            char sign = '+';
            if (ret.StartsWith("-"))
            {
                sign = '-';
                ret = ret.Substring(1);
            }
            if (type == 3) sign = ' ';
            if (ret.Length == 1) return sign + "0.0" + ret;
            else if (ret.Length == 2) return sign + "0." + ret;
            else if (sign == ' ')
                return ret.Substring(0, ret.Length - 2) + "." + ret.Substring(ret.Length - 2);
            else
                return sign + ret.Substring(0, ret.Length - 2) + "." + ret.Substring(ret.Length - 2);
        }
        /// <summary>
        /// Reads an integer from loose text: every digit anywhere is kept, in order, and a '-'
        /// counts only as the very first character. E.g. '-1.25' gives -125, '+0.50' gives 50 and '
        /// -1.25' gives 125. No digits at all gives int.MinValue, which callers treat as no value.
        /// A lone '-' or too many digits makes int.Parse throw.
        /// </summary>
        private int getNum(string data)
        {
            if (data.Length == 0) return int.MinValue;
            char[] arr = data.ToCharArray();
            StringBuilder sb = new StringBuilder();
            if (arr[0] == '-')
                sb.Append('-');

            for (int i = 0; i < arr.Length; i++)
                if (Char.IsDigit(arr[i]))
                    sb.Append(arr[i]);
            if (sb.ToString().Equals("")) return int.MinValue;

            return int.Parse(sb.ToString());
        }
        /// <summary>
        /// Turns a reading with R, L, KRC and KLC blocks into a '&lt;cpm&gt;' string of one-letter
        /// tags. Its column layout is R and L columns 0–5, 6–11 and 12–14, and K columns 0–4, 5–9,
        /// 10–14 and 15–17. Any exception appends its text after what was built so far and also
        /// shows it in notes.
        /// </summary>
        private string makeKRXML2(string data)
        {
            StringBuilder ret = new StringBuilder();
            try
            {
                // Each block starts after its label and a CR and ends at the CR before the next
                // label. The last block runs to a CR followed by character 4.
                string R = getDataBetween(data, "R\r", "\rL", "\rKRC");
                string L = getDataBetween(data, "L\r", "\rKRC", "\rKLC");
                string RKR = getDataBetween(data, "KRC\r", "\rL", "\rKLC");
                string LKR = getDataBetween(data, "KLC\r", "\r\x04");
                // Medians over every line of the block: the first two are shown signed with two
                // decimals (type 0), the third as a plain number (type 1).
                string R1 = getMedian(R, 0, 6, 0);
                string R2 = getMedian(R, 6, 12, 0);
                string R3 = getMedian(R, 12, 15, 1);
                string L1 = getMedian(L, 0, 6, 0);
                string L2 = getMedian(L, 6, 12, 0);
                string L3 = getMedian(L, 12, 15, 1);
                // K columns 0–4 and 5–9 are averaged with step 1 and zero-padded to three digits;
                // columns 10–14 and 15–17 use medians.
                string RK1 = getAverage(RKR, 0, 5, 2, 1);
                string RK2 = getAverage(RKR, 5, 10, 2, 1);
                string RK3 = getMedian(RKR, 10, 15, 0);
                string RK4 = getMedian(RKR, 15, 18, 1);
                string LK1 = getAverage(LKR, 0, 5, 2, 1);
                string LK2 = getAverage(LKR, 5, 10, 2, 1);
                string LK3 = getMedian(LKR, 10, 15, 0);
                string LK4 = getMedian(LKR, 15, 18, 1);
                ret.Append("<cpm>");

                // Tags a to d carry the four raw blocks.
                ret.Append("<a>" + R + "</a>");

                ret.Append("<b>" + L + "</b>");

                ret.Append("<c>" + RKR + "</c>");

                ret.Append("<d>" + LKR + "</d>");

                // Tags e and j keep the first 15 columns of each line, with ' x' inserted at
                // position 11.
                ret.Append("<e>" + getSection(R, new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "11", " x" } }) + "</e>");



                ret.Append("<f>" + R1 + "</f>");

                ret.Append("<g>" + R2 + "</g>");
                ret.Append("<h>" + R3 + "</h>");
                // Tag i joins the medians; e.g. '-1.25', '-0.50' and '175' give '-1.25-0.50x175'.
                ret.Append("<i>" + R1 + R2 + "x" + R3 + "</i>");




                ret.Append("<j>" + getSection(L, new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "11", " x" } }) + "</j>");

                ret.Append("<k>" + L1 + "</k>");
                ret.Append("<l>" + L2 + "</l>");
                ret.Append("<m>" + L3 + "</m>");
                ret.Append("<n>" + L1 + L2 + "x" + L3 + "</n>");


                // The positions 5 and 11 count in the text after convertDiopter, and 11 counts the
                // "/" already inserted at 5.
                ret.Append("<o>" + getSection(RKR, new int[][] { new int[] { 0, 5, 1 }, new int[] { 5, 10, 1 }, new int[] { 15, 18 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</o>");
                ret.Append("<p>" + RK1 + "</p>");
                ret.Append("<q>" + RK2 + "</q>");
                ret.Append("<r>" + RK3 + "</r>");
                ret.Append("<s>" + RK4 + "</s>");
                // Tag t joins the two K averages and the median axis with ' @'; e.g. '787', '790'
                // and '175' give '787790 @175'.
                ret.Append("<t>" + RK1 + RK2 + " @" + RK4 + "</t>");


                ret.Append("<u>" + getSection(LKR, new int[][] { new int[] { 0, 5, 1 }, new int[] { 5, 10, 1 }, new int[] { 15, 18 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</u>");
                ret.Append("<v>" + LK1 + "</v>");
                ret.Append("<w>" + LK2 + "</w>");
                ret.Append("<x>" + LK3 + "</x>");
                ret.Append("<y>" + LK4 + "</y>");
                ret.Append("<z>" + LK1 + LK2 + " @" + LK4 + "</z>");

                // Tags A and B convert each average with convertDiopter. For example, '787' gives
                // 3375000 / 787 = 4288, which rounds to 4300 with step 25 and shows as '43.00'.
                ret.Append("<A>" + convertDiopter(RK1) + "/ " + convertDiopter(RK2) + " @" + RK4 + "</A>");
                ret.Append("<B>" + convertDiopter(LK1) + "/ " + convertDiopter(LK2) + " @" + LK4 + "</B>");

                // Tags C and D take the same columns as o and u but leave the K values
                // unconverted.
                ret.Append("<C>" + getSection(RKR, new int[][] { new int[] { 0, 5 }, new int[] { 5, 10 }, new int[] { 15, 18 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</C>");
                ret.Append("<D>" + getSection(LKR, new int[][] { new int[] { 0, 5 }, new int[] { 5, 10 }, new int[] { 15, 18 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</D>");
                ret.Append("<E>" + convertDiopter(RK1) + "</E>");
                ret.Append("<F>" + convertDiopter(RK2) + "</F>");
                ret.Append("<G>" + convertDiopter(LK1) + "</G>");
                ret.Append("<H>" + convertDiopter(LK2) + "</H>");
                ret.Append("<I>" + convertPAxis(RK4, 1) + "</I>");
                ret.Append("<J>" + convertPAxis(LK4, 1) + "</J>");
                ret.Append("</cpm>");
            }
            catch (Exception ex)
            {
                ret.Append("Error: " + ex);
                notes.Text = "Error: " + ex;
            }
            return ret.ToString();
        }
        /// <summary>
        /// Same tag layout as makeKRXML2, but with R and L columns 0–5, 6–10 and 11–14. The KRC
        /// block ends at the nearer of the KLC and L labels, as it does there.
        /// </summary>
        private string makeKRXML(string data)
        {
            StringBuilder ret = new StringBuilder();
            try
            {
                string R = getDataBetween(data, "R\r", "\rL", "\rKRC");
                string L = getDataBetween(data, "L\r", "\rKRC", "\rKLC");
                string RKR = getDataBetween(data, "KRC\r", "\rKLC", "\rL");
                string LKR = getDataBetween(data, "KLC\r", "\r\x04");
                string R1 = getMedian(R, 0, 6, 0);
                string R2 = getMedian(R, 6, 11, 0);
                string R3 = getMedian(R, 11, 15, 1);
                string L1 = getMedian(L, 0, 6, 0);
                string L2 = getMedian(L, 6, 11, 0);
                string L3 = getMedian(L, 11, 15, 1);
                string RK1 = getAverage(RKR, 0, 5, 2, 1);
                string RK2 = getAverage(RKR, 5, 10, 2, 1);
                string RK3 = getMedian(RKR, 10, 15, 0);
                // The axis column here is four wide, 15–18, where makeKRXML2 uses three.
                string RK4 = getMedian(RKR, 15, 19, 1);
                string LK1 = getAverage(LKR, 0, 5, 2, 1);
                string LK2 = getAverage(LKR, 5, 10, 2, 1);
                string LK3 = getMedian(LKR, 10, 15, 0);
                string LK4 = getMedian(LKR, 15, 19, 1);
                ret.Append("<cpm>");

                ret.Append("<a>" + R + "</a>");

                ret.Append("<b>" + L + "</b>");

                ret.Append("<c>" + RKR + "</c>");

                ret.Append("<d>" + LKR + "</d>");

                ret.Append("<e>" + getSection(R, new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "11", " x" } }) + "</e>");



                ret.Append("<f>" + R1 + "</f>");

                ret.Append("<g>" + R2 + "</g>");
                ret.Append("<h>" + R3 + "</h>");
                ret.Append("<i>" + R1 + R2 + "x" + R3 + "</i>");




                ret.Append("<j>" + getSection(L, new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "11", " x" } }) + "</j>");

                ret.Append("<k>" + L1 + "</k>");
                ret.Append("<l>" + L2 + "</l>");
                ret.Append("<m>" + L3 + "</m>");
                ret.Append("<n>" + L1 + L2 + "x" + L3 + "</n>");


                ret.Append("<o>" + getSection(RKR, new int[][] { new int[] { 0, 5, 1 }, new int[] { 5, 10, 1 }, new int[] { 15, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</o>");
                ret.Append("<p>" + RK1 + "</p>");
                ret.Append("<q>" + RK2 + "</q>");
                ret.Append("<r>" + RK3 + "</r>");
                ret.Append("<s>" + RK4 + "</s>");
                ret.Append("<t>" + RK1 + RK2 + " @" + RK4 + "</t>");


                ret.Append("<u>" + getSection(LKR, new int[][] { new int[] { 0, 5, 1 }, new int[] { 5, 10, 1 }, new int[] { 15, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</u>");
                ret.Append("<v>" + LK1 + "</v>");
                ret.Append("<w>" + LK2 + "</w>");
                ret.Append("<x>" + LK3 + "</x>");
                ret.Append("<y>" + LK4 + "</y>");
                ret.Append("<z>" + LK1 + LK2 + " @" + LK4 + "</z>");

                ret.Append("<A>" + convertDiopter(RK1) + "/ " + convertDiopter(RK2) + " @" + RK4 + "</A>");
                ret.Append("<B>" + convertDiopter(LK1) + "/ " + convertDiopter(LK2) + " @" + LK4 + "</B>");

                ret.Append("<C>" + getSection(RKR, new int[][] { new int[] { 0, 5 }, new int[] { 5, 10 }, new int[] { 15, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</C>");
                ret.Append("<D>" + getSection(LKR, new int[][] { new int[] { 0, 5 }, new int[] { 5, 10 }, new int[] { 15, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</D>");
                ret.Append("<E>" + convertDiopter(RK1) + "</E>");
                ret.Append("<F>" + convertDiopter(RK2) + "</F>");
                ret.Append("<G>" + convertDiopter(LK1) + "</G>");
                ret.Append("<H>" + convertDiopter(LK2) + "</H>");
                ret.Append("<I>" + convertPAxis(RK4, 1) + "</I>");
                ret.Append("<J>" + convertPAxis(LK4, 1) + "</J>");
                ret.Append("</cpm>");
            }
            catch (Exception ex)
            {
                ret.Append("Error: " + ex);
                notes.Text = "Error: " + ex;
            }
            return ret.ToString();
        }
        /// <summary>
        /// Same layout again, with R and L columns 0–5, 6–11 and 12–14, and columns 10–15 and 16–18
        /// for the K median and axis. The third R and L values and the axes are zero-padded to
        /// three digits (type 2). The K averages use type 3, and tags t and z put '/' between the
        /// averages.
        /// </summary>
        private string makeKRXML3(string data)
        {
            StringBuilder ret = new StringBuilder();
            try
            {
                string R = getDataBetween(data, "R\r", "\rL", "\rKRC");
                string L = getDataBetween(data, "L\r", "\rKRC", "\rKLC");
                string RKR = getDataBetween(data, "KRC\r", "\rKLC", "\rL");
                string LKR = getDataBetween(data, "KLC\r", "\r\x04");
                string R1 = getMedian(R, 0, 6, 0);
                string R2 = getMedian(R, 6, 12, 0);
                string R3 = getMedian(R, 12, 15, 2);
                string L1 = getMedian(L, 0, 6, 0);
                string L2 = getMedian(L, 6, 12, 0);
                string L3 = getMedian(L, 12, 15, 2);
                // type 3 averages print with a point before the last two digits and no sign; e.g.
                // 787 gives '7.87'.
                string RK1 = getAverage(RKR, 0, 5, 3, 1);
                string RK2 = getAverage(RKR, 5, 10, 3, 1);
                string RK3 = getMedian(RKR, 10, 16, 0);
                string RK4 = getMedian(RKR, 16, 19, 2);
                string LK1 = getAverage(LKR, 0, 5, 3, 1);
                string LK2 = getAverage(LKR, 5, 10, 3, 1);
                string LK3 = getMedian(LKR, 10, 16, 0);
                string LK4 = getMedian(LKR, 16, 19, 2);
                ret.Append("<cpm>");

                ret.Append("<a>" + R + "</a>");

                ret.Append("<b>" + L + "</b>");

                ret.Append("<c>" + RKR + "</c>");

                ret.Append("<d>" + LKR + "</d>");

                // The ' x' goes in at position 12 here, one later than in the other two builders.
                ret.Append("<e>" + getSection(R, new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "12", " x" } }) + "</e>");



                ret.Append("<f>" + R1 + "</f>");

                ret.Append("<g>" + R2 + "</g>");
                ret.Append("<h>" + R3 + "</h>");
                ret.Append("<i>" + R1 + R2 + "x" + R3 + "</i>");




                ret.Append("<j>" + getSection(L, new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "12", " x" } }) + "</j>");

                ret.Append("<k>" + L1 + "</k>");
                ret.Append("<l>" + L2 + "</l>");
                ret.Append("<m>" + L3 + "</m>");
                ret.Append("<n>" + L1 + L2 + "x" + L3 + "</n>");


                ret.Append("<o>" + getSection(RKR, new int[][] { new int[] { 0, 5, 1 }, new int[] { 5, 10, 1 }, new int[] { 16, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</o>");
                ret.Append("<p>" + RK1 + "</p>");
                ret.Append("<q>" + RK2 + "</q>");
                ret.Append("<r>" + RK3 + "</r>");
                ret.Append("<s>" + RK4 + "</s>");
                ret.Append("<t>" + RK1 + "/" + RK2 + " @" + RK4 + "</t>");


                ret.Append("<u>" + getSection(LKR, new int[][] { new int[] { 0, 5, 1 }, new int[] { 5, 10, 1 }, new int[] { 16, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</u>");
                ret.Append("<v>" + LK1 + "</v>");
                ret.Append("<w>" + LK2 + "</w>");
                ret.Append("<x>" + LK3 + "</x>");
                ret.Append("<y>" + LK4 + "</y>");
                ret.Append("<z>" + LK1 + "/" + LK2 + " @" + LK4 + "</z>");

                ret.Append("<A>" + convertDiopter(RK1) + "/ " + convertDiopter(RK2) + " @" + RK4 + "</A>");
                ret.Append("<B>" + convertDiopter(LK1) + "/ " + convertDiopter(LK2) + " @" + LK4 + "</B>");

                ret.Append("<C>" + getSection(RKR, new int[][] { new int[] { 0, 5 }, new int[] { 5, 10 }, new int[] { 16, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</C>");
                ret.Append("<D>" + getSection(LKR, new int[][] { new int[] { 0, 5 }, new int[] { 5, 10 }, new int[] { 16, 19 } }, new string[][] { new string[] { "5", "/" }, new string[] { "11", " @" } }) + "</D>");
                ret.Append("<E>" + convertDiopter(RK1) + "</E>");
                ret.Append("<F>" + convertDiopter(RK2) + "</F>");
                ret.Append("<G>" + convertDiopter(LK1) + "</G>");
                ret.Append("<H>" + convertDiopter(LK2) + "</H>");
                ret.Append("<I>" + convertPAxis(RK4, 2) + "</I>");
                ret.Append("<J>" + convertPAxis(LK4, 2) + "</J>");
                ret.Append("</cpm>");
            }
            catch (Exception ex)
            {
                ret.Append("Error: " + ex);
                notes.Text = "Error: " + ex;
            }
            return ret.ToString();
        }
        /// <summary>
        /// Adds 90 to an axis and wraps any value above 180 back by 180, so 45 gives 135 and 100
        /// gives 10, then formats it with displayNum. Empty input gives ''. Text that int.Parse
        /// rejects counts as 0 and gives 90.
        /// </summary>
        private string convertPAxis(string numSt, int type)
        {
            if (numSt.Equals(""))
                return "";
            int num = 0;
            try
            {
                num = int.Parse(numSt);
            }
            catch (Exception ex) { }
            int convert = num + 90;
            if (convert > 180)
                convert = convert - 180;
            return displayNum(convert, type);
        }
        /// <summary>
        /// Divides 3375000 by the number getNum finds, rounds to a multiple of 25 and shows the
        /// result unsigned with two decimals. E.g. '800' gives 4218, rounded to 4225 and shown as
        /// '42.25'. No number, or zero, gives '0'.
        /// </summary>
        private string convertDiopter(string numSt)
        {
            int num = getNum(numSt);
            if (num == int.MinValue || num == 0)
                return "0";
            int convert = 3375000 / num;
            convert = getRound(convert, 25);
            return displayNum(convert, 3);
        }
        /// <summary>
        /// Copies a Machine into the settings controls, and an empty port picks the first listed
        /// COM port when there is one. ackNum and outputChar must lie in the 0–10000 range set in
        /// the designer, or the Value assignment throws. Assigning notes raises notes_TextChanged
        /// when the text differs, so the balloon appears here too.
        /// </summary>
        private void displayMan(Machine man)
        {
            deviceName.Text = man.name;
            if (man.port.Equals("") && cboCOMPorts.Items.Count > 0)
                cboCOMPorts.SelectedIndex = 0;
            else
                cboCOMPorts.Text = man.port;
            cboSpeed.Text = man.baud + "";
            cbodatabits.Text = man.dbits + "";
            cboParity.Text = man.parity.ToString();
            cboStopBits.Text = man.sbits.ToString();
            cboFlowcontrol.Text = man.hshake.ToString();
            notes.Text = man.notes;
            chkTextOut.Checked = man.outputtxt;
            chkXMLOut.Checked = man.outputxml;
            txtSavepath.Text = man.outputdir;

            sendAck.Checked = man.sendAck;
            chkoutputcsv.Checked = man.outputcsv;
            ackNum.Value = man.ackNum;
            checkBox1.Checked = man.chkOutputChar;
            numericUpDown1.Value = man.outputChar;
            chkCPMOut.Checked = man.outputcpm;
            writeln_resp.Checked = man.writeln_resp;
        }
        /// <summary>
        /// Picking a known device name loads a preset Machine into the controls and fills the two
        /// instruction boxes. Nothing is saved or reconnected until Save Settings. Every preset
        /// starts with no port, all three text outputs on and rootDir\mach as its output folder.
        /// Any other name, OTHER included, keeps the current fields and clears the instruction
        /// boxes.
        /// </summary>
        private void deviceName_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            if (deviceName.Text.Equals("TOPCON CL-2500 /CL-100"))
            {
                // The six values after the folder are sendAck, ackNum, chkOutputChar, outputChar,
                // outputcpm and writeln_resp; this preset leaves all of them off.
                Machine man = new Machine(deviceName.Text, "", 2400, Parity.None, 8, StopBits.One, Handshake.None, "", true, true, true, rootDir + "\\mach",false,0,false,0,false,false);
                displayMan(man);
                richTextBox1.Text = @"For details about the setting procedure, see the Instruction Manual attached to the main body.

(1) On the Initial Setting menu screen, set “RS232C FORM” to “OLD” in the ON-LINE menu.

(2) Additionally, the communication speed is set at 2400bps by the initial setting, and to change it
to 2400bps, likewise set “BAUD-RATE” to “2400” in the ON-LINE menu.

(3) On the menu screen, set RS232C to “YES”.
* For the KR-8000 series, the type of output measurement data (REF, KRT, ALL) can be set. On
the Initial Setting menu screen, set “RS232C OUT TYPE” in the ON-LINE menu:
REF (refractometer data only)
KRT (keratometer data only)
ALL (both REF and KRT data)
Additionally, in the initial status, REF is set.";
                richTextBox2.Text = @"(1) Measure the patient's eye or the model eye.

(2) Press the PRINT SWITCH. The measurement result is printed out. After printing, the
measurement result is sent out (“RS232C DATAOUT” is displayed on the main body monitor,

and when transmission is done successfully “RS232C SUCCESS” is displayed).

NOTE:
• If the print-out of the not desired, raise the printer head before pressing the PRINT
SWITCH.
• Even when measurement is done more than once, only typical values are sent as
measurement result.
";
            }
            else if (deviceName.Text.Equals("TOPCON RM/KR-8000") || deviceName.Text.Equals("TOPCON KR-7000"))
            {

                // outputcpm is on for both names here. processSerialData has a CPM builder,
                // makeKRXML2, for only one of them, so the other writes no .cpm.
                Machine man = new Machine(deviceName.Text, "", 9600, Parity.None, 8, StopBits.One, Handshake.None, "", true, true, true, rootDir + "\\mach",false,0,false,0,true,false);
                displayMan(man);
                richTextBox1.Text = @"Change the communication format to the STD1 format.
(Select [RS-232C] [STD1 FORMAT] from the menu.)";
                richTextBox2.Text = @"1. Measurement of lenses.

2. Press the print switch. Data will be outputted.
  (Printer will also operate, in the case of selection [PRINTER] [ON] from menu.)

3. During outputting, “RS232C DATA OUT” will be displayed on the monitor.

4. Upon transmission “RS232C SUCCESS” will be displayed on the monitor, returning to the
   screen before the print switch is pressed.
   NOTE 1 : If the DSR signal is not reached to high level in the instrument, the data will not
   be outputted.
   NOTE 2 : While CTS signal is L-level, error message (INCOMPLETE! blinking) will be
   displayed.
   NOTE 3 : While error message (INCOMPLETE!) is displayed, by pushing print switch,
   transmission is concluded compulsorily.
   NOTE 4 : If other error happens while outputting data, “RS232C DATA FAIL” will be
   displayed then transmission will be concluded.
";
            }
            else if (deviceName.Text.Equals("TOPCON KR-8800") || deviceName.Text.Equals("TOPCON KR-8800 spacing 2"))
            {
                // Both names share this preset with outputcpm off; turning on Output CPM then
                // selects makeKRXML or makeKRXML3 by the exact name.
                Machine man = new Machine(deviceName.Text, "", 9600, Parity.None, 8, StopBits.One, Handshake.None, "", true, true, true, rootDir + "\\mach",false,0,false,0,false,false);
                displayMan(man);

                richTextBox1.Text = @"Set the Data Format to ALL
Baud Output to 9600
Output Data Type to ALL";
               
                richTextBox2.Text = @"1. Measurement of eyes.

2. Press the print switch. Data will be outputted.
  (Printer will also operate, in the case of selection [PRINTER] [ON] from menu.)

3. During outputting, “RS232C DATA OUT” will be displayed on the monitor.

4. Upon transmission “RS232C SUCCESS” will be displayed on the monitor, returning to the
   screen before the print switch is pressed.";
            }
            else if (deviceName.Text.Equals("TOPCON CT-80"))
            {
                // Two stop bits with outputcpm on; the CPM file for this name comes from
                // makeCTXML2.
                Machine man = new Machine(deviceName.Text, "", 2400, Parity.None, 8, StopBits.Two, Handshake.None, "", true, true, true, rootDir + "\\mach",false,0,false,0,true,false);
                displayMan(man);

                richTextBox1.Text = @"Set the Data Format to Mode1
Baud Output to 2400";
                
                richTextBox2.Text = @"1. Measurement of eyes.

2. Press the print switch. Data will be outputted.
  (Printer will also operate, in the case of selection [PRINTER] [ON] from menu.)

3. During outputting, “RS232C DATA OUT” will be displayed on the monitor.

4. Upon transmission “RS232C SUCCESS” will be displayed on the monitor, returning to the
   screen before the print switch is pressed.";
            }
            else if (deviceName.Text.Equals("TOPCON CV 5000, KB-50"))
            {
                Machine man = new Machine(deviceName.Text, "", 2400, Parity.None, 8, StopBits.One, Handshake.None, "", true, true, true, rootDir + "\\mach",false,0,false,0,false,false);
                displayMan(man);

                richTextBox1.Text = "Integration requires that you set the DIP switch 1 for the KB-50/CV5000 equipment to the STD1 format (No. 1=OFF; No. 2=ON; No. 3=OFF). Set DIP switch 2 to the following format: No. 1=OFF; No. 2=ON; No. 3=ON; No. 4=OFF; No. 5=OFF; No. 6=OFF; No. 7=OFF; No. 8=OFF. \r\nIn addition to setting the DIP switches, follow the instructions below to set up the KB-50/CV5000 controller\r\nHold down the Shift key and press the Menu key on the KB-50/CV-5000 controller.\r\nThe Settings window opens.\r\nPress Other.\r\nThe Other window opens.\r\nIn the KB section, set the Print Switch item to Print and Export.\r\n\r\nTo set up the Topcon KB-IDS/CV-3000 or CV-2500 equipment\r\nIntegration requires that you set the DIP switch 1 for the KB-IDS/CV-3000 and CV-2500 equipment to the NEW format (No. 1=ON; No. 2=OFF; No. 3=OFF) and the baud rate to 2400 (No. 4=OFF). Set DIP switch 2 to the following format: No. 1=OFF; No. 2=ON; No. 3=ON; No. 4=OFF; No. 5=OFF; No. 6=OFF; No. 7=OFF; No. 8=OFF.";
                richTextBox2.Text = "";
            }
            else if (deviceName.Text.Equals("Humphrey Lensometer 350"))
            {
                // Two stop bits, no other options and empty instruction boxes.
                Machine man = new Machine(deviceName.Text, "", 2400, Parity.None, 8, StopBits.Two, Handshake.None, "", true, true, true, rootDir + "\\mach",false,0,false,0,false,false);
                displayMan(man);

                richTextBox1.Text = "";
                richTextBox2.Text = "";
            }
            else if (deviceName.Text.Equals("Canon RK-F1"))
            {
                // Ack is on with code 6 and no CR. The notes text reaches the notes box through
                // displayMan, but Save Settings stores a Machine with empty notes, and getXML
                // writes no notes field.
                Machine man = new Machine(deviceName.Text, "", 19200, Parity.None, 8, StopBits.One, Handshake.None, "Default settings when the instrument is shipped from Canon are as follows:\r\nTRANS : OFF\r\n[FMT] : 1\r\n[BAU] : 19200.8N1\r\n [You need to set TRANS to ON and FMT to 3]", true, true, true, rootDir + "\\mach",true,6,false,0,false,false);
                displayMan(man);
                richTextBox1.Text = @"[FMT]: 3 (RK-F1 format)
- Details of Transfer Data -
Common format used in RK-3 and RK-5. Almost all of the items which are measured and
printed out with the instrument will be output.
Results in memory will also be output.
If measurement is an error or out of range and if there is no measurement data at all, error will
be output as final result.";
                richTextBox2.Text = @"(1) Enter SET mode page 2/5.
(2) Set “TRANS” to “ON”.
(3) Set “FMT” to “3”.
(4) Set “PRINT” to “ON” or “OFF” as required.
(5) Set the data transfer speed and format [BAU] (baud rate, data length, parity and stop bit)
in accordance with the external equipment.
(6) Perform refractometry.
(7) Perform keratometry.
(8) Press the PRINT switch on the operation panel to start transfer of measurement data.
However, if “AUTO PRINT” on page 3/5 of SET mode is set to “ON”, PRINT switch
does not have to be pressed, as measurement data will automatically be output.
(9) “TRANSMITTING” will be displayed on the monitor. If the external equipment is ready,
text will be output one by one. If the response is ACK, the next text will be sent. If it is
NAK, text will be sent again for maximum of five times. Timeout is about one minute.
(10) After the last text is sent, EOT will be output.
(11) “TRANS COMPLETED” will be displayed for a few seconds.";
            }
            else if (deviceName.Text.Equals("Canon RK-TX"))
            {

                // Like the previous preset but with writeln_resp on, so each ack is followed by
                // CR. The instruction boxes keep whatever text they had.
                Machine man = new Machine(deviceName.Text, "", 19200, Parity.None, 8, StopBits.One, Handshake.None, "Set Settings on instrument as follows:\r\nTRANS : ON\r\n[FMT] : 3\r\n[BAU] : 19200.8N1\r\n", true, true, true, rootDir + "\\mach",true,6,false,0,false,true);
                displayMan(man);
               
            }
            else if (deviceName.Text.Equals("Potec PDR-7000"))
            {

                // Same options as the preset above, at 9600 baud.
                Machine man = new Machine(deviceName.Text, "", 9600, Parity.None, 8, StopBits.One, Handshake.None, "", true, true, true, rootDir + "\\mach", true,6, false, 0, false, true);
                displayMan(man);

            }
            else
            {
                richTextBox1.Text = "";
                richTextBox2.Text = "";
            }
        }
       
        private void btnSave_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Opens the settings group for tab 1. Save Settings writes to the selected tab, which is
        /// this one because the button sits on it.
        /// </summary>
        private void configureMach1_Click(object sender, EventArgs e)
        {
            groupBox1.Enabled = true;
            if (tabPage1.Tag != null)
                displayMan((Machine)tabPage1.Tag);
        }
        /// <summary>
        /// Builds a Machine from the controls and stores it on the selected tab and in mach.ini as
        /// mach plus the tab index, then leaves that tab connected with the new settings. Text that
        /// doesn't parse falls back to 2400 baud, Even parity, 0 data bits, StopBits.None or
        /// Handshake.None. Enum.Parse needs the exact member name, case included.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            string port = cboCOMPorts.Text;
            if (port.Equals(""))
            {
                MessageBox.Show("Communication Port can not be blank");
                cboCOMPorts.Focus();
            }
            else
            {
                int speed = 2400;
                try
                {
                    speed = int.Parse(cboSpeed.Text);
                }
                catch (Exception ex)
                {
                }


                Parity parity = Parity.Even;
                try
                {
                    parity = (Parity)Enum.Parse(typeof(Parity), cboParity.Text);
                }
                catch (Exception ex)
                {
                }
                int bits = 0;
                try
                {
                    bits = int.Parse(cbodatabits.Text);
                }
                catch (Exception ex)
                {
                }
                StopBits sbits = StopBits.None;
                try
                {
                    sbits = (StopBits)Enum.Parse(typeof(StopBits), cboStopBits.Text);
                }
                catch (Exception ex)
                {
                }

                Handshake hand = Handshake.None;
                try
                {
                    hand = (Handshake)Enum.Parse(typeof(Handshake), cboFlowcontrol.Text);
                }
                catch (Exception ex)
                {
                }
                // This local notes hides the notes field, so every saved Machine has empty notes.
                string notes = "";

                string name = deviceName.Text;
                Machine man = new Machine(name, port, speed, parity, bits, sbits, hand, notes, chkXMLOut.Checked, chkTextOut.Checked, chkoutputcsv.Checked, txtSavepath.Text,sendAck.Checked,decimal.ToInt32(ackNum.Value),checkBox1.Checked,decimal.ToInt32(numericUpDown1.Value),chkCPMOut.Checked,writeln_resp.Checked);
                // setTab already toggles this tab's connect button once.
                setTab(man, tabControl1.SelectedTab);
                setIniValue("mach" + tabControl1.SelectedIndex, man.getXML());

                // Trace for tab 1: if the port was closed, setTab opens it and the text reads
                // Disconnect, so the two calls below close and reopen it. If it was open, setTab
                // closes it and the single call reopens it. Either way the port ends open with the
                // new Machine.
                if (tabControl1.SelectedIndex == 0)
                {
                    if (connectMach1.Text.Equals("Connect"))
                        connectMach1_Click(null, null);
                    else
                    {
                        connectMach1_Click(null, null);
                        connectMach1_Click(null, null);
                    }
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    if (button9.Text.Equals("Connect"))
                        button9_Click(null, null);
                    else
                    {
                        button9_Click(null, null);
                        button9_Click(null, null);
                    }
                }
                else if (tabControl1.SelectedIndex == 2)
                {
                    if (button6.Text.Equals("Connect"))
                        button6_Click(null, null);
                    else
                    {
                        button6_Click(null, null);
                        button6_Click(null, null);
                    }
                }
            }
        }
        /// <summary>
        /// Names the tab after the device, stores the Machine in Tag and enables every button on
        /// the tab. It then toggles that tab's connect button once through its click handler: the
        /// port connects if the button showed Connect and disconnects if it showed Disconnect. Each
        /// tab holds only its own connect button, so one toggle happens per call.
        /// </summary>
        private void setTab(Machine man,TabPage tp)
        {
            tp.Text = man.name;
            tp.Tag = man;

            for (int i = 0; i < tp.Controls.Count; i++)
                if (tp.Controls[i] is Button)
                {
                    tp.Controls[i].Enabled = true;
                    if(tp.Controls[i].Equals(connectMach1))
                        connectMach1_Click(null,null);
                    if(tp.Controls[i].Equals(button9))
                        button9_Click(null,null);
                    if(tp.Controls[i].Equals(button6))
                        button6_Click(null,null);
                }
        }

        /// <summary>
        /// A save dialog is used to pick a folder. The chosen file name is dropped and the text up
        /// to the last separator goes into txtSavepath, so out\mach.txt gives out. The folder takes
        /// effect only after Save Settings.
        /// </summary>
        private void btnChangeSavePath_Click(object sender, EventArgs e)
        {

            SaveFileDialog savefile = new SaveFileDialog();
            // set a default file name
            savefile.AddExtension = true;
            savefile.FileName = "mach.txt";
            savefile.InitialDirectory = Directory.GetCurrentDirectory();

            if (DialogResult.OK.Equals(savefile.ShowDialog()))
            {
                txtSavepath.Text = savefile.FileName.Substring(0,savefile.FileName.LastIndexOf(Path.DirectorySeparatorChar));
            }
        }

        /// <summary>
        /// The ? button widens the form from 355 to 700, showing notes and the two instruction
        /// boxes on the right.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Width = 700;
        }

        /// <summary>
        /// An unconfigured tab disables the settings group. A configured one loads its Machine into
        /// the controls but leaves the group as it was.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab.Tag == null)
            {
                groupBox1.Enabled = false;
            }
            else
                displayMan((Machine)tabControl1.SelectedTab.Tag);
        }

        private void button8_Click(object sender, EventArgs e)
        {
            groupBox1.Enabled = true;
            if (tabPage2.Tag != null)
                displayMan((Machine)tabPage2.Tag);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            groupBox1.Enabled = true;
            if (tabPage3.Tag != null)
                displayMan((Machine)tabPage3.Tag);
        }

        /// <summary>
        /// Raised by every change to notes, including each written reading, ReadData2 and
        /// ReadData3, displayMan and CPM builder errors, so each change asks for the same
        /// one-second balloon.
        /// </summary>
        private void notes_TextChanged(object sender, EventArgs e)
        {
            
            notifyIcon1.BalloonTipTitle = "Data Received";
            notifyIcon1.BalloonTipText = "Data is now ready to be imported.";
            notifyIcon1.ShowBalloonTip(1000);
        }

        /// <summary>
        /// Brings the hidden form back from the tray.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
          
        }

        /// <summary>
        /// Minimizing hides the form so only the tray icon remains, and the balloon says how to
        /// bring it back.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
            {
                notifyIcon1.BalloonTipTitle = "Lumina Machine Integration Minimized";
                notifyIcon1.BalloonTipText = "Double Click to Configure.";

                this.Hide(); 
                notifyIcon1.ShowBalloonTip(1000);
            }
        }

        /// <summary>
        /// Hidden in the designer. When shown, it runs makeKRXML on a fixed local text file, if
        /// that file exists, and puts the result in richTextBox1.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            string debugFile = "c:\\Users\\jdoe\\desktop\\mach1.txt";
            if (File.Exists(debugFile))
                richTextBox1.Text = makeKRXML( File.ReadAllText(debugFile));
        }

        /// <summary>
        /// Visible here is the form's, so the taskbar button follows whether the form is shown.
        /// </summary>
        private void label17_VisibleChanged(object sender, EventArgs e)
        {
            ShowInTaskbar = Visible;
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking the Machine Settings label loads a fixed local file into notes and shows
        /// its makeKRXML output in a message box. Nothing happens if the file is absent.
        /// </summary>
        private void label10_DoubleClick(object sender, EventArgs e)
        {
            string debugFile = "C:\\Users\\jdoe\\Desktop\\LUMINA DOCS\\Integrations\\machines\\krdata\\mach1.txt";
            if (File.Exists(debugFile))
            {
                notes.Text = File.ReadAllText(debugFile);
                MessageBox.Show(makeKRXML(notes.Text));
            }
        }

        private void sendAck_CheckedChanged(object sender, EventArgs e)
        {
            // The ack code and the CR option show only while acknowledgement is on.
            ackNum.Visible = sendAck.Checked;
            writeln_resp.Visible = sendAck.Checked;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void cboCOMPorts_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // checkBox1 is the end-of-output character option.
            numericUpDown1.Visible = checkBox1.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A .url file is plain text, and Windows opens it from the Desktop and Startup folders.
            // The program reads mach.ini from its working folder, so the shortcut starts it in its
            // own folder. A folder that GetFolderPath doesn't know gives "" and is skipped.
            string shortcut = "[InternetShortcut]\r\nURL=" + new Uri(Application.ExecutablePath).AbsoluteUri +
                "\r\nWorkingDirectory=" + Path.GetDirectoryName(Application.ExecutablePath) + "\r\n";
            // The shortcut is named after the program, so app.exe gives app.url, and an existing
            // shortcut of that name is overwritten.
            string file = Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".url";
            foreach (string dir in new string[] { Environment.GetFolderPath(Environment.SpecialFolder.Desktop), Environment.GetFolderPath(Environment.SpecialFolder.Startup) })
            {
                if (dir.Equals(""))
                    continue;
                try
                {
                    File.WriteAllText(Path.Combine(dir, file), shortcut);
                }
                catch (Exception ex)
                {
                    label17.Text = "Unable to create shortcut in " + dir + ".\r\n" + ex;
                }
            }
        }

        /// <summary>
        /// Double-clicking tab 3's status label loads fixed local files into notes and
        /// richTextBox1, the second through makeKRXML3; any failure is ignored.
        /// </summary>
        private void label16_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                notes.Text = File.ReadAllText("D:\\Old\\desktop\\machines\\topcon\\kr3\\mach1.txt");
                richTextBox1.Text = makeKRXML3( File.ReadAllText("C:\\Users\\jdoe\\Desktop\\mach1.txt"));
            }
            catch (Exception ex)
            {
            }
        }

        private void label16_Click(object sender, EventArgs e)
        {

        }

        private void label15_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking tab 1's status label writes the CSV and XML forms of notes to a fixed
        /// folder. It then passes the file whose path is the notes text through each KR builder in
        /// turn, and the first failure silently ends the rest.
        /// </summary>
        private void label1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                File.WriteAllText("D:\\Old\\desktop\\machines\\topcon\\data.csv", makeCSV(notes.Text));
                File.WriteAllText("D:\\Old\\desktop\\machines\\topcon\\data.xml", makeXML(notes.Text));
                MessageBox.Show(makeKRXML(File.ReadAllText(notes.Text)));
                MessageBox.Show(makeKRXML2(File.ReadAllText(notes.Text)));
                MessageBox.Show(makeKRXML3(File.ReadAllText(notes.Text)));
            }
            catch (Exception ex)
            {
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void label12_Click(object sender, EventArgs e)
        {

        }
        // delegate added to the class
        delegate void ShowMeDelegate();

        // this opens the window up.
        public void ShowMe()
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run ShowMe, where
                // InvokeRequired is false.
                this.Invoke(new ShowMeDelegate(ShowMe));
            }
            else
            {
                Show();
                WindowState = FormWindowState.Normal;
                // FixedSingle stops the user from resizing the shown window.
                FormBorderStyle = FormBorderStyle.FixedSingle;

                // This forces the form to the top
                TopMost = true;
                // Dropping TopMost at once brings the form to the front without keeping it above
                // other windows.
                TopMost = false;
            }

        }


        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing goes ahead only on Yes. No or Cancel keep the form open.
            if (!DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to Close this Application", "Close Application?", MessageBoxButtons.YesNoCancel)))
                e.Cancel = true;
        }

        /// <summary>
        /// components holds the designer's serialPort1 and notifyIcon1, and disposing it also
        /// removes the tray icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
