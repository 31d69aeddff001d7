using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WindowsApplication1
{
    /// <summary>
    /// Brings the running copy forward when the program is started again. The first copy listens
    /// on a loopback port; a second start connects to it, which raises ShowNotifier in the first.
    /// A named Mutex or EventWaitHandle is not shared between processes under Mono, a socket is.
    /// </summary>
    class ShowWindowNotifier
    {
        public delegate void ShowWindowDelegate();
        public static event ShowWindowDelegate ShowNotifier;
        private const int port = 47811;
        private static TcpListener listener;

        /// <summary>
        /// Listens on a background thread. Only the first call in a process listens, so every
        /// Form1 can call it.
        /// </summary>
        public static void Start()
        {
            if (listener != null)
                return;
            listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                // Another copy holds the port; this one can't be brought forward.
                return;
            }
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }
        private static void Listen()
        {
            while (true)
            {
                listener.AcceptTcpClient().Close();
                if (ShowNotifier != null)
                    ShowNotifier();
            }
        }
        /// <summary>
        /// Signals the copy that is already running. False when none answers.
        /// </summary>
        public static bool NotifyRunning()
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
