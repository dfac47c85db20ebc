/*
 * Starts the console programs built into the test output folder under mono, with stdout
 * redirected, and returns the exit code and the whole output. NeuerOrdner gives each test class a
 * fresh temp folder, which the caller deletes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Konsole.Tests
{
    // Startet ein Konsolenprogramm der Suite so, wie es das README zeigt: mono <exe> <argumente>.
    static class Lauf
    {
        /// <summary>
        /// With appdata null the child inherits the environment unchanged.
        /// </summary>
        public static (int Code, string Ausgabe) Starte(string exe, string argumente, string appdata = null)
        {
            string ordner = AppDomain.CurrentDomain.BaseDirectory;
            // Only the exe path is quoted. argumente is appended raw, so callers must quote
            // arguments that contain spaces themselves.
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ordner, exe) + "\" " + argumente)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            if (appdata != null)
            {
                // APPDATA=<ordner> MONO_IOMAP=all PATH="$PWD/stubs:$PATH", wie der Startbefehl von 003 im README
                psi.EnvironmentVariables["APPDATA"] = appdata;
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                // Putting stubs first lets its programs shadow same-named ones on PATH. The
                // separator is the Unix ':'.
                psi.EnvironmentVariables["PATH"] = Path.Combine(Wurzel(ordner), "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");
            }
            using (var p = Process.Start(psi))
            {
                // Output is read asynchronously before waiting, so a full pipe cannot block the
                // child while WaitForExit runs.
                var ausgabe = p.StandardOutput.ReadToEndAsync();
                bool beendet = p.WaitForExit(60000);
                // After 60 s the process is killed and the following assertion fails the test.
                if (!beendet) p.Kill();
                Assert.True(beendet, exe + " " + argumente + " endet nicht");
                Assert.True(ausgabe.Wait(10000), exe + " schließt seine Ausgabe nicht");
                return (p.ExitCode, ausgabe.Result);
            }
        }

        // Der Ordner mit Suite.sln, in dem stubs/ liegt.
        static string Wurzel(string ordner)
        {
            var d = new DirectoryInfo(ordner);
            while (!File.Exists(Path.Combine(d.FullName, "Suite.sln"))) d = d.Parent;
            return d.FullName;
        }

        public static string NeuerOrdner()
        {
            // Creates the folder under a random name and returns its full path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "konsole-" + Path.GetRandomFileName())).FullName;
        }
    }
}
