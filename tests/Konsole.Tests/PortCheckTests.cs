/*
 * Runs PortCheck.exe against loopback listeners. The open-port theory covers IPv4 and IPv6 and
 * expects exit code 1, the result line on stdout and that line appended to the given log file. A
 * port that was bound and released is expected to report closed with exit code 0. A non-numeric
 * port prints usage and exits 255 without connecting.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Konsole.Tests
{
    public class PortCheckTests : IDisposable
    {
        readonly string ordner = Lauf.NeuerOrdner();

        public void Dispose()
        {
            Directory.Delete(ordner, true);
        }

        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("::1")]
        public void Offener_Port_meldet_OPEN_und_haengt_die_Zeile_ans_Log(string host)
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Parse(host), 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                string log = Path.Combine(ordner, "portcheck.log");
                File.WriteAllText(log, "alte Zeile\n");

                // Arguments in order: host, port, timeout in ms, log file, description. The log
                // path is quoted because the temp path may contain spaces.
                var (code, ausgabe) = Lauf.Starte("PortCheck.exe", host + " " + port + " 2000 \"" + log + "\" Test");

                string zeile = host + " - Port " + port + " (Test) - OPEN";
                Assert.Equal(1, code);
                Assert.Contains(zeile, ausgabe);
                string[] zeilen = File.ReadAllLines(log);
                // Exactly two lines, with the old one first, show the result was appended rather
                // than written over the file.
                Assert.Equal(2, zeilen.Length);
                Assert.Equal("alte Zeile", zeilen[0]);
                Assert.EndsWith("     " + zeile, zeilen[1]);
            }
            finally
            {
                // Runs even when an assertion fails, so the port is released.
                listener.Stop();
            }
        }

        [Fact]
        public void Geschlossener_Port_meldet_closed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener frees the port, so the connection attempt finds nothing
            // listening.
            listener.Stop();

            var (code, ausgabe) = Lauf.Starte("PortCheck.exe", "127.0.0.1 " + port);

            Assert.Equal(0, code);
            Assert.Contains("127.0.0.1 - Port " + port + " - closed", ausgabe);
        }

        [Fact]
        public void Port_ohne_Zahl_zeigt_die_Hilfe()
        {
            var (code, ausgabe) = Lauf.Starte("PortCheck.exe", "127.0.0.1 abc");

            Assert.Equal(255, code);
            Assert.Contains(" PortCheck <hostname> <port> [<timeout in ms>] [<filename of logfile>] [<description>]", ausgabe);
            // The missing "Connecting" text shows no connection was tried after the argument
            // error.
            Assert.DoesNotContain("Connecting", ausgabe);
        }
    }
}
