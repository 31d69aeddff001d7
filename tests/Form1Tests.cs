using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace WindowsApplication1
{
    /// <summary>
    /// Drives Form1 as Program runs it: a working folder holding mach.ini, then Show, which runs
    /// Form1_Load. Mono raises no DataReceived, so a reading is put into the tab's buffer and
    /// ReadData1 is called as AddRecieve1 does. Private members are reached through reflection.
    /// No Form1 is disposed or finalized, since its Dispose asks in a message box.
    /// </summary>
    [TestFixture]
    public class Form1Tests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // A port that does not exist: the tests never open the machine's own ports.
        const string NoPort = "/dev/ttyNONE9";
        static readonly Type MachineType = typeof(Form1).Assembly.GetType("WindowsApplication1.Machine");
        string dir;

        // Readings in the layouts that makeKRXML, makeKRXML2, makeKRXML3 and makeCTXML2 read:
        // three measurements an eye, the keratometry of each eye after KRC and KLC.
        const string KR8800 = "R\r-01.25-0.50 180\r-01.00-0.75 178\r-01.50-0.50 175\rL\r+00.50-0.25  90\r+00.75-0.25  92\r+00.50-0.50  88\r" +
            "KRC\r07.8007.70-0.75 090\r07.8207.72-0.75 092\r07.7807.68-0.50 088\rKLC\r07.9007.80-0.50 180\r07.9007.80-0.50 178\r07.9007.80-0.50 179\r\x04\x03";
        const string KR7000 = "R\r-01.25-00.50180\r-01.00-00.75178\r-01.50-00.50175\rL\r+00.50-00.25090\r+00.75-00.25092\r+00.50-00.50088\r" +
            "KRC\r07.8007.70-0.75090\r07.8207.72-0.75092\r07.7807.68-0.50088\rKLC\r07.9007.80-0.50180\r07.9007.80-0.50178\r07.9007.80-0.50179\r\x04\x03";
        const string KR8800Spacing2 = "R\r-01.25-00.50180\r-01.00-00.75178\r-01.50-00.50175\rL\r+00.50-00.25090\r+00.75-00.25092\r+00.50-00.50088\r" +
            "KRC\r07.8007.70-00.75090\r07.8207.72-00.75092\r07.7807.68-00.50088\rKLC\r07.9007.80-00.50180\r07.9007.80-00.50178\r07.9007.80-00.50179\r\x04\x03";
        const string CT80 = "CT-80\r2026/12/14 10:30\r R  15.5\r L  16.0\r\x03";

        [SetUp]
        public void NewFolder()
        {
            dir = Path.Combine(Path.GetTempPath(), "wa1-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        static string Device(string name, string outputDir)
        {
            return "<Device name=\"" + name + "\" port=\"" + NoPort + "\" baud=\"9600\" databits=\"8\" parity=\"None\" stopbits=\"One\" handshake=\"None\" outputxml=\"True\" outputTxt=\"True\" outputDir=\"" + outputDir +
                "\" sendAck=\"False\" ackNum=\"6\" chkOutputChar=\"False\" outputChar=\"0\" outputcsv=\"True\" outputcpm=\"True\" writeln_resp=\"False\"/>";
        }

        Form1 Start(string ini)
        {
            if (ini != null)
                File.WriteAllText(Path.Combine(dir, "mach.ini"), ini);
            Form1 form = new Form1();
            GC.SuppressFinalize(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static object Get(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, All);
            if (field != null)
                return field.GetValue(target);
            return target.GetType().GetProperty(name, All).GetValue(target, null);
        }
        static T Get<T>(object target, string name)
        {
            return (T)Get(target, name);
        }
        static void Set(object target, string name, object value)
        {
            target.GetType().GetProperty(name, All).SetValue(target, value, null);
        }
        static object Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo method in target.GetType().GetMethods(All))
                if (method.Name == name && method.GetParameters().Length == args.Length)
                    return method.Invoke(target, args);
            throw new MissingMethodException(name);
        }
        static object Mach(string line)
        {
            return MachineType.GetMethod("getMach").Invoke(null, new object[] { line });
        }
        static string Tag(string xml, string tag)
        {
            int start = xml.IndexOf("<" + tag + ">") + tag.Length + 2;
            return xml.Substring(start, xml.IndexOf("</" + tag + ">") - start);
        }
        static int Count(string text, string marker)
        {
            return text.Split(new string[] { marker }, StringSplitOptions.None).Length - 1;
        }

        // As AddRecieve1 does with each chunk that holds ETX or a newline.
        static void Receive(Form1 form, string chunk)
        {
            Get<StringBuilder>(form, "receivedB1").Append(chunk);
            Call(form, "ReadData1", form, EventArgs.Empty);
        }

        static void PickPort(Form1 form)
        {
            ComboBox ports = Get<ComboBox>(form, "cboCOMPorts");
            ports.Items.Add(NoPort);
            ports.SelectedItem = NoPort;
        }

        // Writes the reading for a machine of that name on tab 1, as the timer path does, and
        // gives the .cpm text, or null when none was written.
        string Cpm(string name, string reading)
        {
            Form1 form = Start(null);
            Call(form, "processSerialData", reading, Mach(Device(name, dir)), "mach1", new StringBuilder(reading), new System.Timers.Timer());
            Assert.AreEqual(reading, File.ReadAllText(Path.Combine(dir, "mach1", "mach1.txt")));
            string cpm = Path.Combine(dir, "mach1", "mach1.cpm");
            return File.Exists(cpm) ? File.ReadAllText(cpm) : null;
        }

        // processSerialData on the data path, its timer running: true when the reading was written.
        bool Written(Form1 form, object man, string reading)
        {
            System.Timers.Timer timer = new System.Timers.Timer(600000);
            timer.Start();
            Call(form, "processSerialData", reading, man, "mach1", new StringBuilder(reading), timer);
            timer.Stop();
            string txt = Path.Combine(dir, "mach1", "mach1.txt");
            return File.Exists(txt) && File.ReadAllText(txt) == reading;
        }

        [Test]
        public void Start_LoadsSavedMachineHidden_OrCreatesMachIni()
        {
            Form1 form = Start("mach0=" + Device("TOPCON KR-8800", dir) + "\r\n");
            Assert.AreEqual("TOPCON KR-8800", Get<TabPage>(form, "tabPage1").Text);
            StringAssert.StartsWith("Error: ", Get<Label>(form, "label1").Text);
            Assert.IsFalse(form.Visible);

            NewFolder();
            Start(null);
            StringAssert.StartsWith("Created ", File.ReadAllText(Path.Combine(dir, "mach.ini")));
        }

        [Test]
        public void SecondStart_ShowsRunningForm()
        {
            Form1 form = Start(null);
            Assert.IsFalse(form.Visible);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\"");
            info.UseShellExecute = false;
            Process second = Process.Start(info);
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!(form.Visible && second.HasExited) && watch.ElapsedMilliseconds < 30000)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.IsTrue(second.HasExited, "the second copy still runs");
                Assert.IsTrue(form.Visible);
            }
            finally
            {
                if (!second.HasExited)
                    second.Kill();
            }
        }

        [Test]
        public void SaveSettings_KeepsWritelnResponse()
        {
            Form1 form = Start(null);
            Call(form, "button3_Click", null, EventArgs.Empty);
            ComboBox device = Get<ComboBox>(form, "deviceName");
            device.SelectedItem = "Canon RK-TX";
            PickPort(form);
            Call(form, "button4_Click", null, EventArgs.Empty);
            StringAssert.Contains("writeln_resp=\"True\"", (string)Call(form, "getIniValue", "mach0"));
            Assert.IsTrue((bool)Get(Get<TabPage>(form, "tabPage1").Tag, "writeln_resp"));

            device.SelectedItem = "TOPCON KR-8800";
            Assert.IsFalse(Get<CheckBox>(form, "writeln_resp").Checked);
        }

        [Test]
        public void ShortcutButton_WritesDesktopShortcut()
        {
            Form1 form = Start(null);
            // Mono reads HOME once a process, so the Desktop folder is named the XDG way.
            Directory.CreateDirectory(Path.Combine(dir, "Desktop"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(dir, "Desktop"));
            try
            {
                Call(form, "button1_Click_1", null, EventArgs.Empty);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
            }
            string[] links = Directory.GetFiles(Path.Combine(dir, "Desktop"), "*.url");
            Assert.AreEqual(1, links.Length);
            StringAssert.Contains("\r\nURL=" + new Uri(Application.ExecutablePath).AbsoluteUri + "\r\n", File.ReadAllText(links[0]));
        }
    }
}
