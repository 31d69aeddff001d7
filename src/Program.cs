using System;
using System.Windows.Forms;

namespace WindowsApplication1
{
    static class Program
    {
        /// <summary>
        /// Runs the form hidden in the tray. A second start only brings the running copy forward.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (ShowWindowNotifier.NotifyRunning())
                return;
            Application.Run(new Form1());
        }
    }
}
