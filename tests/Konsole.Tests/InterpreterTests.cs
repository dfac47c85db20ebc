/*
 * Runs the interpreter executable against a temporary APPDATA tree. xUnit creates a new instance
 * for each test, so each test gets its own folder. The constructor builds Tasks, Tasks/cmd,
 * Tasks/processed and Log in that folder, and Dispose deletes it recursively. Plane writes a task
 * file and a script that creates a marker file. The tests then start the interpreter and check its
 * exit code, where the task files end up, what the logs contain and whether the marker appeared.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Konsole.Tests
{
    public class InterpreterTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so tasks and log can be built from
        /// this folder there.
        /// </summary>
        readonly string appdata = Lauf.NeuerOrdner();
        readonly string tasks;
        readonly string log;

        public InterpreterTests()
        {
            tasks = Path.Combine(appdata, "AdminsRobot", "Tasks");
            log = Path.Combine(appdata, "AdminsRobot", "Log");
            Directory.CreateDirectory(Path.Combine(tasks, "cmd"));
            Directory.CreateDirectory(Path.Combine(tasks, "processed"));
            Directory.CreateDirectory(log);
        }

        public void Dispose()
        {
            Directory.Delete(appdata, true);
        }

        // Legt Tasks\<name>.task und Tasks\cmd\<name>.cmd an, wie 002 sie plant; die .cmd legt <name>.lief an.
        string Plane(string name, string sc, DateTime st)
        {
            // Writes three CRLF-separated lines: /sc, /st in yyyy-MM-dd HH:mm:ss, and /tr with the
            // quoted, backslash-separated script path. Lauf.Starte sets MONO_IOMAP=all for runs
            // that pass appdata.
            File.WriteAllText(Path.Combine(tasks, name + ".task"), "/sc " + sc + "\r\n/st " + st.ToString("yyyy-MM-dd HH:mm:ss")
                + "\r\n/tr \"" + appdata + @"\AdminsRobot\Tasks\cmd\" + name + ".cmd\"\r\n");
            // The marker lies directly in appdata, outside Tasks, so moving or deleting task files
            // never touches it.
            string marke = Path.Combine(appdata, name + ".lief");
            File.WriteAllText(Path.Combine(tasks, "cmd", name + ".cmd"), "echo lief > '" + marke + "'\n");
            return marke;
        }

        // Startet den Interpreter; er muss mit 0 enden und die .cmd, die marke anlegt, ausführen.
        void StarteUndWarteAuf(string marke)
        {
            // Only the exit code matters here; standard output is discarded.
            var (code, _) = Lauf.Starte("AdminsRobotInterpreter.exe", "", appdata);

            Assert.Equal(0, code);
            // The marker is polled every 100 ms for up to 10 s instead of checked once, because
            // the script may finish after the interpreter has exited.
            var uhr = Stopwatch.StartNew();
            while (!File.Exists(marke) && uhr.ElapsedMilliseconds < 10000) Thread.Sleep(100);
            Assert.True(File.Exists(marke), "die .cmd ist nicht gelaufen");
        }

        [Fact]
        public void Faelliger_Task_laeuft_und_kommt_nach_processed()
        {
            // A start time 10 s in the past with /sc once is the case expected to run.
            string marke = Plane("Neustart", "once", DateTime.Now.AddSeconds(-10));

            StarteUndWarteAuf(marke);
            // A task that ran is moved from Tasks to processed, not copied.
            Assert.False(File.Exists(Path.Combine(tasks, "Neustart.task")));
            Assert.True(File.Exists(Path.Combine(tasks, "processed", "Neustart.task")));
            // The per-task log has the task file's name, and its last line ends with five spaces
            // and the message.
            Assert.EndsWith("     Geplanter Task wird ausgeführt: Neustart", File.ReadAllText(Path.Combine(log, "Neustart.task")).TrimEnd());
            Assert.Contains("Task wird ausgeführt: " + appdata + @"\AdminsRobot\Tasks\cmd\Neustart.cmd", File.ReadAllText(Path.Combine(log, "AdminsRobotInterpreter.log")));
        }

        [Fact]
        public void Abgelaufener_oder_nicht_einmaliger_Task_bleibt_liegen()
        {
            // Ten seconds in the past is run in the first test, while 120 s here is not, so only
            // recent once-tasks count as due. The daily task shows that /sc other than once is
            // never run, even when recent.
            string alt = Plane("Alt", "once", DateTime.Now.AddSeconds(-120));
            string taeglich = Plane("Taeglich", "daily", DateTime.Now.AddSeconds(-10));

            var (code, _) = Lauf.Starte("AdminsRobotInterpreter.exe", "", appdata);

            Assert.Equal(0, code);
            Assert.True(File.Exists(Path.Combine(tasks, "Alt.task")));
            Assert.True(File.Exists(Path.Combine(tasks, "Taeglich.task")));
            // Nothing moved, no per-task log and no markers, checked right after exit without
            // waiting.
            Assert.Empty(Directory.GetFiles(Path.Combine(tasks, "processed")));
            Assert.Empty(Directory.GetFiles(log, "*.task"));
            Assert.False(File.Exists(alt));
            Assert.False(File.Exists(taeglich));
        }

        [Fact]
        public void Task_ohne_lesbare_Startzeit_bleibt_liegen_und_die_anderen_laufen()
        {
            // OhneZeit has no /st line. FalscheZeit has an unparseable /st and no /tr at all.
            File.WriteAllText(Path.Combine(tasks, "OhneZeit.task"), "/sc once\r\n/tr \"" + appdata + @"\AdminsRobot\Tasks\cmd\OhneZeit.cmd" + "\"\r\n");
            File.WriteAllText(Path.Combine(tasks, "FalscheZeit.task"), "/sc once\r\n/st gestern\r\n");
            string marke = Plane("Neustart", "once", DateTime.Now.AddSeconds(-10));

            // Neustart still runs, so a bad task file does not stop the others from being
            // processed.
            StarteUndWarteAuf(marke);
            Assert.True(File.Exists(Path.Combine(tasks, "OhneZeit.task")));
            Assert.True(File.Exists(Path.Combine(tasks, "FalscheZeit.task")));
        }
    }
}
