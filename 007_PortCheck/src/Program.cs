/*
 * Checks whether a TCP port on a host accepts a connection, reporting the result to the console,
 * an optional log file and the exit code (1 open, 0 closed, -1 usage). Main parses the arguments
 * into static fields and starts a 100 ms timer. It then resolves the host and connects, blocking
 * while it does so. The timer callback reads the same fields and ends the process as closed once
 * its tick count passes the limit, so whichever finishes first decides the result.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Threading;

namespace PortCheck
{
    class Program
    {
        /// <summary>
        /// Number of timer ticks so far, each about 100 ms.
        /// </summary>
        internal static int counter;
        internal static string host;
        internal static string datei;
        internal static string beschreibung;
        internal static int port;
        /// <summary>
        /// Limit in 100 ms ticks, not milliseconds.
        /// </summary>
        internal static int timeout;
        internal static string text_to_log;

        #region main

        static void Main(string[] args)
        {
            // show_help ends the process, so args[0] and args[1] exist below.
            if (args.Length < 2) show_help();

            counter = 0;
            host = args[0];
            port = 0;
            if (!isNumeric(args[1], System.Globalization.NumberStyles.Integer))
                show_help();
            port = Convert.ToInt32(args[1]);

            timeout = 10; // 10 = 1 sec ; 600 = 1 minute
            if (args.Length > 2)
            {
                if (!isNumeric(args[2], System.Globalization.NumberStyles.Integer))
                    show_help();
                timeout = Convert.ToInt32(args[2]);
                // Milliseconds become ticks by integer division, e.g. 2000 gives 20 and 250 gives
                // 2.
                timeout = timeout / 100;
            }
            // Values under 100 ms divide to 0 and are raised to one tick.
            if (timeout < 1) timeout = 1;

            datei = "";
            if (args.Length > 3)
                datei = args[3];

            beschreibung = "";
            if (args.Length > 4)
                beschreibung = " (" + args[4] + ")";

            Timer t = new Timer(TimerCallback, null, 0, 100); // immer nach 1/10 sekunde

            // ---Connecting
            try
            {
                Console.WriteLine("Connecting...");
                // Only the first resolved address is tried, with a client of its address family.
                System.Net.IPAddress HostIP = System.Net.Dns.GetHostEntry(host).AddressList[0];
                TcpClient client = new TcpClient(HostIP.AddressFamily);
                Console.WriteLine(HostIP.ToString());
                System.Net.IPEndPoint ip = new System.Net.IPEndPoint(HostIP, port);
                // Blocks until connected or failed.
                client.Connect(ip);
                // Keeps the timer from being collected while Connect blocks.
                GC.KeepAlive(t);
                text_to_log = host + " - Port " + port.ToString() + beschreibung + " - OPEN";
                logg(text_to_log);
                Console.WriteLine(text_to_log);
                client.Close();
                Environment.Exit(1);
            }
            catch (Exception)
            {
                // Any exception here is reported as a closed port with exit code 0, including a
                // failed lookup, an empty address list or a refused connection.
                text_to_log = host + " - Port " + port.ToString() + beschreibung + " - closed";
                logg(text_to_log);
                Console.WriteLine(text_to_log);
                Environment.Exit(0);
            }

        }
        #endregion main

        static void TimerCallback(Object o)
        {
            counter++;
            // The first tick fires at once, so with timeout 20 the 21st tick at about 2000 ms ends
            // the run.
            if (counter > timeout)
            {
                text_to_log = host + " - Port " + port.ToString() + beschreibung + " - closed";
                logg(text_to_log);
                Console.WriteLine(text_to_log);
                Environment.Exit(0);
            }
        }

        static void logg(string logtext)
        {
            // With no log file given, results go only to the console.
            if (datei == "") return;

            DateTime systemTime = DateTime.Now;

            try
            {
                // Appends, reopening the file on each call. A write failure prints its message and
                // leaves the exit code unchanged.
                StreamWriter o = new StreamWriter(datei, true, System.Text.Encoding.Default);
                o.WriteLine(systemTime.ToShortDateString() + " " + systemTime.ToLongTimeString() + "     " + logtext);
                o.Close();
            }
            catch (Exception msg) { Console.WriteLine(msg.Message); }
        }

        static void show_help()
        {
            System.Console.WriteLine("");
            System.Console.WriteLine(" PortCheck 1.0.0.1 - Checks whether a remote TCP port is opened.");
            System.Console.WriteLine("");
            System.Console.WriteLine(" Syntax:");
            System.Console.WriteLine(" PortCheck <hostname> <port> [<timeout in ms>] [<filename of logfile>] [<description>]");
            System.Console.WriteLine("");
            System.Console.WriteLine(" Examples:");
            System.Console.WriteLine(" PortCheck www.bing.com 80");
            System.Console.WriteLine(" PortCheck oracle-server1 1521 2000 c:\\temp\\logfile.txt oracle");
            System.Console.WriteLine("");
            System.Console.WriteLine(" Returns ERRORLEVEL=0 when port is closed, ERRORLEVEL=1 when port is opened.");
            System.Console.WriteLine("");

            // Exit code -1 keeps usage errors apart from the 0 and 1 port results.
            System.Environment.Exit(-1);
        }

        /// <summary>
        /// Checks whether the text parses as an int under the given style and the current culture.
        /// The parsed value itself is discarded.
        /// </summary>
        public static bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            int result;
            return int.TryParse(val, NumberStyle,
                System.Globalization.CultureInfo.CurrentCulture, out result);
        }
    }
}
