/*
 * NUnit tests that run Form1 in a fresh temporary folder and reach its private fields, properties
 * and methods by reflection. They check start-up from mach.ini, the settings panel, how readings
 * are handled, and the numbers written to the output files. SetUp makes a new folder the current
 * directory, so Start writes mach.ini there and Form1 reads it when Show runs its load handler.
 * Readings go in one of two ways: Receive fills the tab-1 buffer and calls ReadData1, or the tests
 * call processSerialData directly with a Machine that getMach builds from a Device line. Cpm and
 * Written wrap that second way and report what landed in the mach1 folder.
 */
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
    /// Closing a Form1 asks in a message box, so only the window test closes one, answering No.
    /// </summary>
    [TestFixture]
    public class Form1Tests
    {
        /// <summary>
        /// Includes private and static members, so Get, Set and Call can reach the form's designer
        /// fields and event handlers.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        // A port that does not exist: the tests never open the machine's own ports.
        const string NoPort = "/dev/ttyNONE9";
        /// <summary>
        /// Machine is looked up by name on Form1's assembly; getMach and its constructor are then
        /// reached through this Type.
        /// </summary>
        static readonly Type MachineType = typeof(Form1).Assembly.GetType("WindowsApplication1.Machine");
        /// <summary>
        /// The current test's temporary folder; NewFolder replaces it, so a test that calls
        /// NewFolder again works in an empty folder from then on.
        /// </summary>
        string dir;

        // Readings in the layouts that makeKRXML, makeKRXML2, makeKRXML3 and makeCTXML2 read:
        // three measurements an eye, the keratometry of each eye after KRC and KLC.
        const string KR8800 = "R\r-01.25-0.50 180\r-01.00-0.75 178\r-01.50-0.50 175\rL\r+00.50-0.25  90\r+00.75-0.25  92\r+00.50-0.50  88\r" +
            "KRC\r07.8007.70-0.75 090\r07.8207.72-0.75 092\r07.7807.68-0.50 088\rKLC\r07.9007.80-0.50 180\r07.9007.80-0.50 178\r07.9007.80-0.50 179\r\x04\x03";
        /// <summary>
        /// The same measurements as KR8800, but the refraction cylinder is zero-padded to two
        /// digits and the axis follows it with no space; the keratometry lines keep a one-digit
        /// cylinder.
        /// </summary>
        const string KR7000 = "R\r-01.25-00.50180\r-01.00-00.75178\r-01.50-00.50175\rL\r+00.50-00.25090\r+00.75-00.25092\r+00.50-00.50088\r" +
            "KRC\r07.8007.70-0.75090\r07.8207.72-0.75092\r07.7807.68-0.50088\rKLC\r07.9007.80-0.50180\r07.9007.80-0.50178\r07.9007.80-0.50179\r\x04\x03";
        /// <summary>
        /// Like KR7000, but the keratometry cylinder is zero-padded as well, as in -00.75090.
        /// </summary>
        const string KR8800Spacing2 = "R\r-01.25-00.50180\r-01.00-00.75178\r-01.50-00.50175\rL\r+00.50-00.25090\r+00.75-00.25092\r+00.50-00.50088\r" +
            "KRC\r07.8007.70-00.75090\r07.8207.72-00.75092\r07.7807.68-00.50088\rKLC\r07.9007.80-00.50180\r07.9007.80-00.50178\r07.9007.80-00.50179\r\x04\x03";
        /// <summary>
        /// A short reading that ends with ETX alone: a header line, a second line copied unchanged
        /// into the output, and one value each for R and L.
        /// </summary>
        const string CT80 = "CT-80\r2026/12/14 10:30\r R  15.5\r L  16.0\r\x03";

        /// <summary>
        /// Runs before every test, and tests also call it partway through to start over in an empty
        /// folder. The current directory matters because Form1 finds mach.ini and its default save
        /// path relative to it.
        /// </summary>
        [SetUp]
        public void NewFolder()
        {
            dir = Path.Combine(Path.GetTempPath(), "wa1-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        /// <summary>
        /// Builds one Device element as mach.ini stores it after "machN=": every output is on,
        /// acknowledgements are off, and the port is NoPort, so opening it fails. outputDir decides
        /// where the mach1 folder of output files is made.
        /// </summary>
        static string Device(string name, string outputDir)
        {
            return "<Device name=\"" + name + "\" port=\"" + NoPort + "\" baud=\"9600\" databits=\"8\" parity=\"None\" stopbits=\"One\" handshake=\"None\" outputxml=\"True\" outputTxt=\"True\" outputDir=\"" + outputDir +
                "\" sendAck=\"False\" ackNum=\"6\" chkOutputChar=\"False\" outputChar=\"0\" outputcsv=\"True\" outputcpm=\"True\" writeln_resp=\"False\"/>";
        }

        /// <summary>
        /// Writes mach.ini only when ini is not null; with null the folder has none and Form1
        /// creates one. DoEvents lets queued messages run before the test looks at the form.
        /// </summary>
        Form1 Start(string ini)
        {
            if (ini != null)
                File.WriteAllText(Path.Combine(dir, "mach.ini"), ini);
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Tries a field first and falls back to a property of that name; an unknown name leaves
        /// GetProperty returning null, so the call throws NullReferenceException.
        /// </summary>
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
        /// <summary>
        /// Writes properties only, unlike Get; the tests use it for Machine's settings.
        /// </summary>
        static void Set(object target, string name, object value)
        {
            target.GetType().GetProperty(name, All).SetValue(target, value, null);
        }
        /// <summary>
        /// Takes the first method with that name and that number of parameters without checking
        /// their types. Exceptions thrown inside the method arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo method in target.GetType().GetMethods(All))
                if (method.Name == name && method.GetParameters().Length == args.Length)
                    return method.Invoke(target, args);
            throw new MissingMethodException(name);
        }
        /// <summary>
        /// Parses one Device line through the static Machine.getMach and returns the resulting
        /// Machine object.
        /// </summary>
        static object Mach(string line)
        {
            return MachineType.GetMethod("getMach").Invoke(null, new object[] { line });
        }
        /// <summary>
        /// Returns the text between the first &lt;tag&gt; and the first &lt;/tag&gt;; the +2 skips
        /// the two angle brackets. For "o" in "&lt;o&gt;ab&lt;/o&gt;", start is 0+1+2=3, the
        /// closing tag is at 5, and the result is "ab".
        /// </summary>
        static string Tag(string xml, string tag)
        {
            int start = xml.IndexOf("<" + tag + ">") + tag.Length + 2;
            return xml.Substring(start, xml.IndexOf("</" + tag + ">") - start);
        }
        /// <summary>
        /// Splitting on the marker gives one more piece than there are markers, so two START lines
        /// give three pieces and a count of 2.
        /// </summary>
        static int Count(string text, string marker)
        {
            return text.Split(new string[] { marker }, StringSplitOptions.None).Length - 1;
        }

        // As AddRecieve1 does with each chunk that holds ETX or a newline.
        static void Receive(Form1 form, string chunk)
        {
            // The chunk must be in the buffer before ReadData1 runs; the form itself is passed as
            // the sender.
            Get<StringBuilder>(form, "receivedB1").Append(chunk);
            Call(form, "ReadData1", form, EventArgs.Empty);
        }

        /// <summary>
        /// Adds NoPort to the port list and selects it, so button4_Click has a port to save and the
        /// machine's real ports are never offered.
        /// </summary>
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
            // Starts without mach.ini, so the Machine comes only from Device(name, dir) and the
            // output goes under dir/mach1.
            Form1 form = Start(null);
            // A timer that was never started takes the timer path, so the reading is written whole
            // and its ending is not checked.
            Call(form, "processSerialData", reading, Mach(Device(name, dir)), "mach1", new StringBuilder(reading), new System.Timers.Timer());
            // The .txt copy must equal the reading exactly before the .cpm is examined.
            Assert.AreEqual(reading, File.ReadAllText(Path.Combine(dir, "mach1", "mach1.txt")));
            string cpm = Path.Combine(dir, "mach1", "mach1.cpm");
            // Cpm_CT80_AndNoneForOtherNames expects null here for a machine name that has no cpm
            // layout.
            return File.Exists(cpm) ? File.ReadAllText(cpm) : null;
        }

        // processSerialData on the data path, its timer running: true when the reading was written.
        bool Written(Form1 form, object man, string reading)
        {
            // A running timer with a ten-minute interval marks the data path and never fires
            // during the call.
            System.Timers.Timer timer = new System.Timers.Timer(600000);
            timer.Start();
            Call(form, "processSerialData", reading, man, "mach1", new StringBuilder(reading), timer);
            timer.Stop();
            string txt = Path.Combine(dir, "mach1", "mach1.txt");
            // The content is compared, not just whether the file exists, because mach1.txt already
            // holds the earlier timer-path reading when Written is first called.
            return File.Exists(txt) && File.ReadAllText(txt) == reading;
        }

        [Test]
        public void Start_LoadsSavedMachineHidden_OrCreatesMachIni()
        {
            Form1 form = Start("mach0=" + Device("TOPCON KR-8800", dir) + "\r\n");
            // A saved machine on mach0 names the first tab, the failed open of NoPort shows on
            // label1, and the form starts hidden.
            Assert.AreEqual("TOPCON KR-8800", Get<TabPage>(form, "tabPage1").Text);
            StringAssert.StartsWith("Error: ", Get<Label>(form, "label1").Text);
            Assert.IsFalse(form.Visible);

            // In a fresh folder with no mach.ini, Form1 writes one itself, starting with "Created
            // ".
            NewFolder();
            Start(null);
            StringAssert.StartsWith("Created ", File.ReadAllText(Path.Combine(dir, "mach.ini")));
        }

        [Test]
        public void SecondStart_ShowsRunningForm()
        {
            Form1 form = Start(null);
            Assert.IsFalse(form.Visible);
            // Launches a second copy of the program under mono; within 30 seconds it must exit and
            // the first form must become visible.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\"");
            info.UseShellExecute = false;
            Process second = Process.Start(info);
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                // Loops until both conditions hold, pumping messages so the running form can react
                // while the second copy starts.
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
                // Kills the second copy if it is still running, so a failed test leaves no process
                // behind.
                if (!second.HasExited)
                    second.Kill();
            }
        }

        [Test]
        public void SaveSettings_KeepsWritelnResponse()
        {
            Form1 form = Start(null);
            // Opens the settings panel for tab 1 before a device is chosen.
            Call(form, "configureMach1_Click", null, EventArgs.Empty);
            ComboBox device = Get<ComboBox>(form, "deviceName");
            device.SelectedItem = "Canon RK-TX";
            PickPort(form);
            // button4_Click saves the settings; this device's preset turns writeln_resp on, and
            // both the saved mach0 line and tabPage1's Tag must keep it.
            Call(form, "button4_Click", null, EventArgs.Empty);
            StringAssert.Contains("writeln_resp=\"True\"", (string)Call(form, "getIniValue", "mach0"));
            Assert.IsTrue((bool)Get(Get<TabPage>(form, "tabPage1").Tag, "writeln_resp"));

            // Choosing another device resets the check box from that device's preset.
            device.SelectedItem = "TOPCON KR-8800";
            Assert.IsFalse(Get<CheckBox>(form, "writeln_resp").Checked);
        }

        [Test]
        public void ShortcutButton_WritesDesktopShortcut()
        {
            Form1 form = Start(null);
            // Mono reads HOME once a process, so the Desktop folder is named the XDG way.
            Directory.CreateDirectory(Path.Combine(dir, "Desktop"));
            // Set only around the click and cleared in finally, so later tests see no Desktop
            // override.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(dir, "Desktop"));
            try
            {
                Call(form, "button1_Click", null, EventArgs.Empty);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
            }
            string[] links = Directory.GetFiles(Path.Combine(dir, "Desktop"), "*.url");
            Assert.AreEqual(1, links.Length);
            // The shortcut must hold a URL line with the program's file URI and CRLF line ends on
            // both sides.
            StringAssert.Contains("\r\nURL=" + new Uri(Application.ExecutablePath).AbsoluteUri + "\r\n", File.ReadAllText(links[0]));
        }

        [Test]
        public void Reading_OnTab1_WritesEveryOutput()
        {
            Form1 form = Start("mach0=" + Device("TOPCON KR-8800", dir) + "\r\n");
            // With logging on, each reading also goes to the .log and chk.log files.
            Get<CheckBox>(form, "chkLogging").Checked = true;
            Receive(form, KR8800);
            string files = Path.Combine(dir, "mach1", "mach1");
            Assert.AreEqual(KR8800, File.ReadAllText(files + ".txt"));
            StringAssert.StartsWith("<a>R</a><b>-01.25-0.50 180</b><c>-01.00-0.75 178</c>", File.ReadAllText(files + ".xml"));
            StringAssert.StartsWith("R,-01.25-0.50 180,-01.00-0.75 178,", File.ReadAllText(files + ".csv"));
            // The .cpm text must be exactly what makeKRXML returns for the same reading.
            Assert.AreEqual(Call(form, "makeKRXML", KR8800), File.ReadAllText(files + ".cpm"));
            // label12's text must no longer end in Never once a reading has arrived.
            StringAssert.DoesNotEndWith("Never", Get<Label>(form, "label12").Text);
            StringAssert.Contains("07.9007.80-0.50 179", Get<RichTextBox>(form, "richTextBox3").Text);

            // A second reading adds a second START block to each log, so the logs grow rather than
            // being replaced.
            Receive(form, KR8800);
            Assert.AreEqual(2, Count(File.ReadAllText(files + ".log"), "------START------"));
            Assert.AreEqual(2, Count(File.ReadAllText(files + "chk.log"), "------START------"));
        }

        [Test]
        public void Reading_IsWrittenOnlyWhenComplete()
        {
            // stoptimer is set high so timer1 does not fire during the data-path steps.
            Form1 form = Start("stoptimer=600000\r\nmach0=" + Device("OTHER", dir) + "\r\n");
            string txt = Path.Combine(dir, "mach1", "mach1.txt");
            StringBuilder buffer = Get<StringBuilder>(form, "receivedB1");
            // Data path: without ETX nothing is written and the chunk waits for the next one.
            Receive(form, "R\r-01.25\r\n");
            Assert.IsFalse(File.Exists(txt));
            // The incomplete chunk stays in the buffer, waiting for the rest.
            Assert.AreEqual("R\r-01.25\r\n", buffer.ToString());
            Receive(form, "L\r+00.50\r\x03");
            Assert.AreEqual("R\r-01.25\r\nL\r+00.50\r\x03", File.ReadAllText(txt));
            // A written reading leaves the buffer empty.
            Assert.AreEqual(0, buffer.Length);
            // Timer path: whatever the buffer holds is written, on the form's thread.
            Receive(form, "R\r-01.00\r\n");
            int thread = 0;
            // notes changes when the timer path writes, so this handler records which thread did
            // the writing.
            Get<RichTextBox>(form, "notes").TextChanged += delegate { thread = Thread.CurrentThread.ManagedThreadId; };
            // A short interval makes timer1 fire within the ten-second wait.
            Get<System.Timers.Timer>(form, "timer1").Interval = 50;
            Stopwatch watch = Stopwatch.StartNew();
            while (thread == 0 && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.AreEqual(Thread.CurrentThread.ManagedThreadId, thread, "the timer wrote off the form's thread");
            Assert.AreEqual("R\r-01.00\r\n", File.ReadAllText(txt));

            // A Machine built directly, so its ack and end-character settings can change without
            // touching the form.
            object man = Mach(Device("OTHER", dir));
            Set(man, "sendAck", true);
            // With sendAck on, ETX alone no longer ends a reading, but ETX followed by EOT does.
            Assert.IsFalse(Written(form, man, "ack\x03"));
            Assert.IsTrue(Written(form, man, "ack\x03\x04"));
            // With chkOutputChar on, only the configured output character ends a reading, and ETX
            // followed by EOT no longer does.
            Set(man, "chkOutputChar", true);
            Set(man, "outputChar", 35);
            Assert.IsFalse(Written(form, man, "eof\x03\x04"));
            Assert.IsTrue(Written(form, man, "eof#"));
        }

        [Test]
        public void Cpm_KR8800()
        {
            string cpm = Cpm("TOPCON KR-8800", KR8800);
            // The first 19 characters of <o> hold the right eye's keratometry in diopters; 7.80
            // and 7.70 become 43.25 and 43.75, just as convertDiopter turns 780 into 43.25.
            Assert.AreEqual("43.25/43.75 @ 090\r\n", Tag(cpm, "o").Substring(0, 19));
            // The right eye's three refractions become one value: sphere -1.25, cylinder -0.50 and
            // axis 178.
            Assert.AreEqual("-1.25-0.50x178", Tag(cpm, "i"));
            Assert.AreEqual("+0.50-0.25x90", Tag(cpm, "n"));
            // <p> and <q> carry the first right keratometry radii as written, without the decimal
            // point.
            Assert.AreEqual("780", Tag(cpm, "p"));
            Assert.AreEqual("770", Tag(cpm, "q"));
            Assert.AreEqual("43.25/ 43.75 @90", Tag(cpm, "A"));
            Assert.AreEqual("42.75/ 43.25 @179", Tag(cpm, "B"));
            // <I> and <J> are the keratometry axes turned by 90 degrees: 090 becomes 180 and 179
            // becomes 89, as convertPAxis does.
            Assert.AreEqual("180", Tag(cpm, "I"));
            Assert.AreEqual("89", Tag(cpm, "J"));
        }

        [Test]
        public void Cpm_KR7000()
        {
            string cpm = Cpm("TOPCON KR-7000", KR7000);
            // This layout differs from Cpm_KR8800 in having no space after @ in <o> and in an <r>
            // tag that holds the cylinder -0.75.
            Assert.AreEqual("43.25/43.75 @090\r\n", Tag(cpm, "o").Substring(0, 18));
            Assert.AreEqual("-1.25-0.50x178", Tag(cpm, "i"));
            Assert.AreEqual("+0.50-0.25x90", Tag(cpm, "n"));
            Assert.AreEqual("-0.75", Tag(cpm, "r"));
            Assert.AreEqual("43.25/ 43.75 @90", Tag(cpm, "A"));
            Assert.AreEqual("42.75/ 43.25 @179", Tag(cpm, "B"));
            Assert.AreEqual("180", Tag(cpm, "I"));
            Assert.AreEqual("89", Tag(cpm, "J"));
        }

        [Test]
        public void Cpm_KR8800Spacing2()
        {
            string cpm = Cpm("TOPCON KR-8800 spacing 2", KR8800Spacing2);
            Assert.AreEqual("-1.25-0.50x178", Tag(cpm, "i"));
            // This layout keeps three-digit axes, so 90 stays 090 and <J> is 089.
            Assert.AreEqual("+0.50-0.25x090", Tag(cpm, "n"));
            // <t> and <z> keep the radii as measured, before they are converted to diopters.
            Assert.AreEqual("7.80/7.70 @090", Tag(cpm, "t"));
            Assert.AreEqual("7.90/7.80 @179", Tag(cpm, "z"));
            Assert.AreEqual("43.25/43.75 @090\r\n", Tag(cpm, "o").Substring(0, 18));
            Assert.AreEqual("43.25/ 43.75 @090", Tag(cpm, "A"));
            Assert.AreEqual("180", Tag(cpm, "I"));
            Assert.AreEqual("089", Tag(cpm, "J"));
        }

        [Test]
        public void Cpm_CT80_AndNoneForOtherNames()
        {
            // The CT80 reading gives a single comma-separated line: the header, the second line,
            // then 15.5 and 16.0 without their decimal points.
            Assert.AreEqual("CT-80,2026/12/14 10:30,155,160", Cpm("TOPCON CT-80", CT80));
            NewFolder();
            // In a fresh folder, a name with no layout still writes the .txt but no .cpm.
            Assert.IsNull(Cpm("OTHER", KR8800));
        }

        [Test]
        public void NumberRules()
        {
            Form1 form = Start(null);
            // getNum drops the decimal point; a leading space makes " -1.25" come out as 125, and
            // text it cannot read gives int.MinValue.
            Assert.AreEqual(-125, Call(form, "getNum", "-01.25"));
            Assert.AreEqual(125, Call(form, "getNum", " -1.25"));
            Assert.AreEqual(int.MinValue, Call(form, "getNum", "ab"));
            // displayNum's second argument picks the layout: 2 pads to three digits, 1 prints the
            // number as it is, 3 adds a decimal point and pads to five characters, and 0 adds a
            // sign to a two-decimal value.
            Assert.AreEqual("005", Call(form, "displayNum", 5, 2));
            Assert.AreEqual("5", Call(form, "displayNum", 5, 1));
            Assert.AreEqual(" 0.05", Call(form, "displayNum", 5, 3));
            Assert.AreEqual("43.25", Call(form, "displayNum", 4325, 3));
            Assert.AreEqual("-0.05", Call(form, "displayNum", -5, 0));
            Assert.AreEqual("+1.25", Call(form, "displayNum", 125, 0));
            // getRound rounds to the nearest step of 25: 4262 is 12 above 4250 and goes down,
            // while 4263 is 13 above and goes up to 4275.
            Assert.AreEqual(4250, Call(form, "getRound", 4262, 25));
            Assert.AreEqual(4275, Call(form, "getRound", 4263, 25));
            // The four values 10, 30, 20 and 40 give a median of 30 here.
            Assert.AreEqual("30", Call(form, "getMedian", "10\r30\r20\r40", 0, 2, 1));
            // Unreadable values average to "0.00" or "0", depending on the fourth argument.
            Assert.AreEqual("0.00", Call(form, "getAverage", "ab\rcd", 0, 2, 0, 1));
            Assert.AreEqual("0", Call(form, "getAverage", "ab\rcd", 0, 2, 2, 1));
            Assert.AreEqual("43.25", Call(form, "convertDiopter", "780"));
            // A radius of 0 gives 0 instead of failing.
            Assert.AreEqual("0", Call(form, "convertDiopter", "0"));
            Assert.AreEqual("30", Call(form, "convertPAxis", "120", 1));
            Assert.AreEqual("180", Call(form, "convertPAxis", "90", 1));
            // A missing end marker still returns text, here "123\r", while a missing start marker
            // returns an empty string.
            Assert.AreEqual("123\r", Call(form, "getDataBetween", "R\r123\rL", "R\r", "\rX"));
            Assert.AreEqual("", Call(form, "getDataBetween", "R\r123\rL", "X\r", "\rL"));
            // getSection cuts each range, end excluded, out of every \r-separated line and clips
            // ranges that run past the line's end. It ends each line with \r\n except the last,
            // which ends with \r; "abc" yields only "bc".
            Assert.AreEqual("bcef\r\nbc\r", Call(form, "getSection", "abcdef\rabc", new int[][] { new int[] { 1, 3 }, new int[] { 4, 9 } }, null));
            // The third argument inserts text at a position: " x" goes in at index 11, just before
            // L.
            Assert.AreEqual("ABCDEFGHIJK xLMNO\r", Call(form, "getSection", "ABCDEFGHIJKLMNO", new int[][] { new int[] { 0, 15 } }, new string[][] { new string[] { "11", " x" } }));
        }

        [Test]
        public void Machine_IniLineKeepsEveryField()
        {
            // Every setting gets a value that differs from Device's defaults, so a field that
            // getXML or getMach loses changes the comparison.
            object man = Activator.CreateInstance(MachineType, "TOPCON CT-80", NoPort, 19200, Parity.Odd, 7, StopBits.Two, Handshake.XOnXOff, "", true, false, true, dir, true, 6, false, 35, true, false);
            object back = Mach((string)Call(man, "getXML"));
            // Compares every public property of the round-tripped Machine with the original,
            // naming the property when one differs.
            foreach (PropertyInfo field in MachineType.GetProperties())
                Assert.AreEqual(field.GetValue(man, null), field.GetValue(back, null), field.Name);

            // A line saved before outputcpm and writeln_resp were added loads with both off.
            Set(man, "writeln_resp", true);
            object old = Mach(((string)Call(man, "getXML")).Replace(" outputcpm=\"True\" writeln_resp=\"True\"", ""));
            Assert.IsFalse((bool)Get(old, "outputcpm"));
            Assert.IsFalse((bool)Get(old, "writeln_resp"));
        }

        [Test]
        public void MachIni_KeysAndStopTimer()
        {
            string mach0 = "mach0=" + Device("OTHER", dir);
            // A mach.ini with a first line that has no '=', a stoptimer key, mach0, mach5 twice
            // and an unrelated key.
            Form1 form = Start("Created then\r\nstoptimer=1234\r\n" + mach0 + "\r\nmach5=a\r\nfoo=1\r\nmach5=b\r\n");
            // stoptimer sets timer1's interval in milliseconds.
            Assert.AreEqual(1234, Get<System.Timers.Timer>(form, "timer1").Interval);
            // Added after the start, which would read it as the second tab's machine.
            File.AppendAllText(Path.Combine(dir, "mach.ini"), "mach10=ten\r\n");
            // Keys must match whole, so mach1 does not find mach10.
            Assert.IsNull(Call(form, "getIniValue", "mach1"));
            // Replaces the first mach5 line and removes the second, leaving every other line where
            // it was.
            Call(form, "setIniValue", "mach5", "new");
            // A key that is not in the file is appended at the end.
            Call(form, "setIniValue", "mach6", "added");
            Assert.AreEqual(new string[] { "Created then", "stoptimer=1234", mach0, "mach5=new", "foo=1", "mach10=ten", "mach6=added" },
                File.ReadAllLines(Path.Combine(dir, "mach.ini")));
        }

        [Test]
        public void Presets_FillTheSettings()
        {
            Form1 form = Start(null);
            ComboBox device = Get<ComboBox>(form, "deviceName");
            device.SelectedItem = "TOPCON CT-80";
            // Choosing a device fills the port settings from its preset.
            Assert.AreEqual("2400", Get<ComboBox>(form, "cboSpeed").Text);
            Assert.AreEqual("8", Get<ComboBox>(form, "cbodatabits").Text);
            Assert.AreEqual("None", Get<ComboBox>(form, "cboParity").Text);
            Assert.AreEqual("Two", Get<ComboBox>(form, "cboStopBits").Text);
            // The default save path is the current directory plus \mach, with a backslash on any
            // platform.
            Assert.AreEqual(dir + "\\mach", Get<TextBox>(form, "txtSavepath").Text);
            StringAssert.StartsWith("Set the Data Format to Mode1", Get<RichTextBox>(form, "richTextBox1").Text);
            StringAssert.StartsWith("1. Measurement of eyes.", Get<RichTextBox>(form, "richTextBox2").Text);

            // OTHER clears the help texts but leaves the port settings as they were.
            device.SelectedItem = "OTHER";
            Assert.AreEqual("", Get<RichTextBox>(form, "richTextBox1").Text);
            Assert.AreEqual("", Get<RichTextBox>(form, "richTextBox2").Text);
            Assert.AreEqual("2400", Get<ComboBox>(form, "cboSpeed").Text);
        }

        [Test]
        public void Tabs_ConfigureSelectAndSave()
        {
            Form1 form = Start("mach0=" + Device("TOPCON KR-8800", dir) + "\r\n");
            GroupBox settings = Get<GroupBox>(form, "groupBox1");
            // configureMach1_Click enables the settings group and loads tab 1's machine into it.
            Call(form, "configureMach1_Click", null, EventArgs.Empty);
            Assert.IsTrue(settings.Enabled);
            Assert.AreEqual("TOPCON KR-8800", Get<ComboBox>(form, "deviceName").Text);
            TabControl tabs = Get<TabControl>(form, "tabControl1");
            // Selecting the third tab disables the settings group again.
            tabs.SelectedIndex = 2;
            Assert.IsFalse(settings.Enabled);

            tabs.SelectedIndex = 1;
            // button8_Click opens the settings for the second tab, whose machine is saved under
            // mach1 because keys count from mach0.
            Call(form, "button8_Click", null, EventArgs.Empty);
            Get<ComboBox>(form, "deviceName").SelectedItem = "Humphrey Lensometer 350";
            PickPort(form);
            Call(form, "button4_Click", null, EventArgs.Empty);
            Assert.AreEqual("Humphrey Lensometer 350", Get<TabPage>(form, "tabPage2").Text);
            StringAssert.StartsWith("<Device name=\"Humphrey Lensometer 350\" port=\"" + NoPort + "\"", (string)Call(form, "getIniValue", "mach1"));
            // Saving connects at once: button9 shows Disconnect and label14 shows the open error.
            Assert.AreEqual("Disconnect", Get<Button>(form, "button9").Text);
            StringAssert.StartsWith("Error: ", Get<Label>(form, "label14").Text);
        }

        [Test]
        public void ConnectButton_TogglesTheTab()
        {
            // Only mach2 is set, so the third tab gets the machine; XOnXOff shows whether
            // reconnecting keeps the handshake.
            Form1 form = Start("mach2=" + Device("OTHER", dir).Replace("handshake=\"None\"", "handshake=\"XOnXOff\"") + "\r\n");
            Button connect = Get<Button>(form, "button6");
            Label status = Get<Label>(form, "label16");
            Assert.AreEqual("Disconnect", connect.Text);
            // Data arrives and Disconnect is pressed before the form reads it.
            Call(form, "serial3_DataReceived", null, null);
            Call(form, "button6_Click", connect, EventArgs.Empty);
            // Lets pending messages run before the labels are read.
            Application.DoEvents();
            Assert.AreEqual("Status: Inactive", status.Text);
            Assert.AreEqual("Connect", connect.Text);
            // Connecting again fails on NoPort, yet the button still returns to Disconnect.
            Call(form, "button6_Click", connect, EventArgs.Empty);
            StringAssert.StartsWith("Error: ", status.Text);
            Assert.AreEqual("Disconnect", connect.Text);
            Assert.AreEqual(Handshake.XOnXOff, Get<SerialPort>(form, "serial3").Handshake);
        }

        [Test]
        public void Window_WidensAndComesBackFromTray()
        {
            // Minimizing needs a window manager, and Xvfb runs none: X11 then never reports the
            // window minimized, so Resize never sees it.
            Form1 form = Start(null);
            // Double-clicking the tray icon shows the hidden form in the normal state.
            Call(form, "notifyIcon1_MouseDoubleClick", null, null);
            Assert.IsTrue(form.Visible);
            Assert.AreEqual(FormWindowState.Normal, form.WindowState);
            Call(form, "button2_Click", null, EventArgs.Empty);
            // button2_Click widens the form to 700 pixels.
            Assert.AreEqual(700, form.Width);

            // Closing asks first, and No keeps the form open.
            bool closed = false;
            form.FormClosed += delegate { closed = true; };
            // A Forms timer ticks on this thread while Close's message box waits, and answers No
            // to the box it finds by caption.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                // Walks backwards because setting DialogResult closes the modal box, which can
                // change OpenForms.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    if (Application.OpenForms[i].Text == "Close Application?")
                        Application.OpenForms[i].DialogResult = DialogResult.No;
            };
            answer.Start();
            form.Close();
            // Stopped after Close returns, so no later message box gets an answer.
            answer.Stop();
            Assert.IsFalse(closed);
            Assert.IsTrue(form.Visible);
        }
    }
}
