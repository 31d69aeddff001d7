/*
 * Holds one instrument's serial and output settings and converts them to a SerialPort and to a
 * one-line attribute string and back. getXML writes the string that Form1 keeps as a machN line in
 * mach.ini, and getMach rebuilds a Machine from it with getAttr. getSerial makes the unopened port
 * that the connect handlers open.
 */
using System;
using System.IO.Ports;

namespace WindowsApplication1
{
    class Machine
    {
        public String name { get; set; }
        public String port { get; set; }
        public int baud { get; set; }
        public string notes { get; set; }
        public bool outputxml { get; set; }
        public bool outputtxt { get; set; }
        public bool outputcpm { get; set; }
        public bool outputcsv { get; set; }
        public string outputdir { get; set; }
        /// <summary>
        /// sendAck and ackNum give the character code sent back at each hand-off, followed by a CR
        /// when writeln_resp is set.
        /// </summary>
        public bool sendAck { get; set; }
        public int ackNum { get; set; }
        public Parity parity { get; set; }
        public int dbits { get; set; }
        public StopBits sbits { get; set; }
        public Handshake hshake { get; set; }
        /// <summary>
        /// With chkOutputChar set, a reading counts as complete once its text holds the character
        /// whose code is outputChar.
        /// </summary>
        public bool chkOutputChar { get; set; }
        public int outputChar { get; set; }
        public bool writeln_resp { get; set; }
        public Machine(String name, String port, int baud, Parity parity, int bits, StopBits sbits, Handshake hand,string notes,bool outputXML,bool outputTXT, bool outputcsv, string outputDir,bool sendAck,int ackNum,bool chkOutputChar,int outputChar,bool outputcpm, bool writeln_resp)
        {
            this.name = name;
            this.port = port;
            this.baud = baud;
            this.dbits = bits;
            this.parity = parity;
            this.sbits = sbits;
            this.hshake = hand;
            this.notes = notes;
            this.outputxml = outputXML;
            this.outputtxt = outputTXT;
            this.outputdir = outputDir;
            this.ackNum = ackNum;
            this.sendAck = sendAck;
            this.chkOutputChar = chkOutputChar;
            this.outputChar = outputChar;
            this.outputcsv = outputcsv;
            this.outputcpm = outputcpm;
            this.writeln_resp = writeln_resp;
        }
        public SerialPort getSerial()
        {
            // The port gets name, baud, parity, data bits, stop bits and hshake.
            return new SerialPort(port, baud, parity, dbits, sbits) { Handshake = hshake };
        }
        /// <summary>
        /// Values go in unescaped, so a value holding a double quote ends its attribute early when
        /// read back. notes isn't written, so it comes back empty.
        /// </summary>
        public string getXML()
        {
            return "<Device name=\""+name+"\" port=\""+port+"\" baud=\""+baud+"\" databits=\""+dbits+"\" parity=\""+parity+"\" stopbits=\""+sbits+"\" handshake=\""+hshake+"\" outputxml=\""+outputxml+"\" outputTxt=\""+outputtxt+"\" outputDir=\""+outputdir+"\" sendAck=\""+sendAck+"\" ackNum=\""+ackNum+"\" chkOutputChar=\""+chkOutputChar+"\" outputChar=\""+outputChar+"\" outputcsv=\""+outputcsv+"\" outputcpm=\""+outputcpm+"\" writeln_resp=\"" + writeln_resp + "\"/>";
        }
        /// <summary>
        /// Every attribute up to outputcsv is required: a missing one gives '' and the Parse call
        /// throws. outputcpm and writeln_resp are optional and stay false when absent. writeln_resp
        /// isn't tried when outputcpm fails to parse.
        /// </summary>
        public static Machine getMach(string xml)
        {
            string name = getAttr(xml, "<Device name=");
            string port = getAttr(xml, "port=");
            int baud =int.Parse(getAttr(xml, "baud="));
            int dbits = int.Parse(getAttr(xml, "databits="));
            Parity parity = (Parity)Enum.Parse(typeof(Parity),getAttr(xml, "parity="));
            StopBits sbits = (StopBits)Enum.Parse(typeof(StopBits), getAttr(xml, "stopbits="));
            Handshake hand = (Handshake)Enum.Parse(typeof(Handshake), getAttr(xml, "handshake="));
            bool outputxml = bool.Parse(getAttr(xml, "outputxml="));
            bool outputtxt = bool.Parse(getAttr(xml, "outputTxt="));
            string outputDir = getAttr(xml, "outputDir=");
            bool sendAck = bool.Parse(getAttr(xml, "sendAck="));
            int ackNum = int.Parse(getAttr(xml, "ackNum="));
            bool chkOutputChar = bool.Parse(getAttr(xml, "chkOutputChar="));
            int outputChar = int.Parse(getAttr(xml, "outputChar="));
            bool outputcsv = bool.Parse(getAttr(xml, "outputcsv="));
            bool outputcpm = false;
            bool writeln_resp = false;
            try
            {
                outputcpm = bool.Parse(getAttr(xml, "outputcpm="));
                writeln_resp = bool.Parse(getAttr(xml, "writeln_resp="));
            }
            catch (Exception) { }
            string notes = "";

            
            return new Machine(name,port,baud,parity,dbits,sbits,hand,notes,outputxml,outputtxt,outputcsv,outputDir,sendAck,ackNum,chkOutputChar,outputChar,outputcpm,writeln_resp);
        }
        public static string getAttr(string xml,string name)
        {
            // Finds name followed by a quote and returns the text up to the next quote; e.g.
            // 'port=' on 'port="COM3" baud="9600"' gives COM3. Matching is case-sensitive, so
            // 'outputChar=' doesn't hit 'chkOutputChar='.
            int start = xml.IndexOf(name+"\"");
            if (start==-1)
            {
                return "";
            }
            int end=xml.IndexOf("\"",start+name.Length+1);
            return xml.Substring(start+name.Length+1,end-(start+name.Length+1));
            

        }
    }
}
