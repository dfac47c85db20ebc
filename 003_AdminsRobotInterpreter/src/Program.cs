/*
 * Runs every "once" task in the AdminsRobot Tasks folder under %APPDATA% whose start time fell
 * within the last 90 seconds. Each *.task file is read for its /sc, /st and /tr lines. A task that
 * is due has its same-named .cmd file from the cmd subfolder started through cmd.exe, and its
 * .task file is moved to the processed subfolder. A per-task line is written to the Log folder,
 * and events and errors are appended to AdminsRobotInterpreter.log. Main must set the three path
 * fields before calling logg or building any path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace AdminsRobotInterpreter {
    class Program {
        /// <summary>
        /// Expanded when the Program instance is created; Main derives userpath, usertaskpath and
        /// userlogpath from it.
        /// </summary>
        string appdatapath = Environment.ExpandEnvironmentVariables("%APPDATA%");
        string userpath;
        string usertaskpath;
        string userlogpath;

        static void Main(string[] args) {
            Program LogInterpreter = new Program();
            LogInterpreter.userpath = LogInterpreter.appdatapath + @"\AdminsRobot";
            LogInterpreter.usertaskpath = LogInterpreter.userpath + @"\Tasks";
            LogInterpreter.userlogpath = LogInterpreter.userpath + @"\Log";

            string zeile;
            string sc = "";
            string st = "";
            string tr = "";
            string dateiname = "";
            foreach (String datei in Directory.GetFiles(LogInterpreter.usertaskpath, "*.task")) {
                dateiname = LogInterpreter.pfad_und_endung_entfernen(datei, ".task");
                LogInterpreter.msg(datei);
                // sc, st and tr are reset per file, so a file without a /st line has no start time.
                sc = "";
                st = "";
                tr = "";
                StreamReader SR = new StreamReader(datei);
                while (SR.Peek() != -1) {
                    // The whole line is lowercased, so the switches match in any case; Contains
                    // lets a switch appear anywhere in the line, and when several lines carry the
                    // same switch the last one wins.
                    zeile = SR.ReadLine().ToLower();
                    if (zeile.Contains(@"/sc ")) {
                        sc = zeile.Replace(@"/sc ", "").ToLower().Trim();
                    }
                    if (zeile.Contains(@"/st ")) {
                        st = zeile.Replace(@"/st ", "").ToLower().Trim();
                    }
                    if (zeile.Contains(@"/tr ")) {
                        tr = zeile.Replace(@"/tr ", "").ToLower().Trim();
                    }                    
                }
                SR.Close();
                // Trimming CR and LF keeps DateTime.TryParse from seeing line-break characters; a
                // file with an empty or unreadable st is skipped and stays in the task folder.
                st = st.Trim('\r').Trim('\n');
                DateTime jetzt = DateTime.Now;
                DateTime geplant;
                if (!DateTime.TryParse(st, out geplant)) continue;
                // The window is open at both ends: for a start time of 10:00:00 the task runs only
                // when now is after 10:00:00 and before 10:01:30. Outside it, nothing happens and
                // the file stays where it is.
                if ((sc == "once") && (jetzt > geplant) && (jetzt < geplant.AddSeconds(90))) {
                    string task = LogInterpreter.usertaskpath + @"\cmd\" + dateiname + ".cmd";
                    LogInterpreter.logg(@"Task wird ausgeführt: " + task);
                    try {
                        // The quotes keep a path with spaces in one argument; Process.Start
                        // returns without waiting for the script to end.
                        System.Diagnostics.Process.Start(@"cmd.exe", @"/c " + '"' + task + '"');
                    }
                    catch (Exception fehlermeldung) {
                        LogInterpreter.logg(fehlermeldung.Message + " (" + task + ")");
                    }
                    // This follows the catch, so the task file is moved even when starting cmd.exe
                    // threw.
                    LogInterpreter.file_move_tolerant(LogInterpreter.usertaskpath + @"\" + dateiname + ".task", LogInterpreter.usertaskpath + @"\processed\" + dateiname + ".task");
                    string logdatei = LogInterpreter.userlogpath + @"\" + dateiname + ".task";
                    DateTime tmp = DateTime.Now;
                    // Opened with append false, so a later task with the same name overwrites this
                    // log file.
                    StreamWriter SW = new StreamWriter(logdatei, false, Encoding.Default);
                    SW.WriteLine(tmp.ToShortDateString() + " " + tmp.ToLongTimeString() + @"     Geplanter Task wird ausgeführt: " + dateiname);
                    SW.Close();
                    LogInterpreter.logg(@"Folgende Datei für Logeintrag wird erstellt: " + logdatei);
                }
            }
        }
        public void msg(string text) {   //Ausgabe am Bildschirm
            Console.WriteLine(text);
        }
        /// <summary>
        /// The target is deleted first because File.Move throws when the destination exists; if the
        /// source is missing, only the deletion takes place.
        /// </summary>
        private void file_move_tolerant(string quelle, string ziel) {
            if (File.Exists(ziel)) {
                File.Delete(ziel);
            }
            if (File.Exists(quelle)) {
                File.Move(quelle, ziel);
            }
        }
        /// <summary>
        /// Example: "C:\a\Tasks\backup.task" with ".task" gives "backup". With no separator,
        /// pos_slash is -1, so the whole string is kept.
        /// </summary>
        private string pfad_und_endung_entfernen(string datei, string endung) {
            string filex;
            //Es wird der Rest des Strings nach dem letzten \- oder /-Zeichen genommen.
            int pos_slash = datei.LastIndexOfAny(new char[] { '\\', '/' });
            filex = datei.Substring(pos_slash + 1);
            // zunächst muss die Gesamtlänge des Strings bestimmt werden
            int lang = filex.Length;
            // dann die Länge der Endung
            int lang_ext = endung.Length;
            // danach wird geschaut, ob das Dateiende wirklich die Endung ist
            if (filex.Substring(lang - lang_ext) == endung) {
                // wenn ja, wird die Endung entfernt
                filex = filex.Remove(filex.Length - endung.Length);
            }
            return filex;
        }
        /// <summary>
        /// Appends one timestamped line; a write failure is only printed to the console, so the
        /// task loop goes on.
        /// </summary>
        public void logg(string logtext) {  //Loggen in Logdatei
            DateTime tmp = DateTime.Now;
            try {
                StreamWriter SW = new StreamWriter(userlogpath + @"\AdminsRobotInterpreter.log", true, Encoding.Default);
                SW.WriteLine(tmp.ToShortDateString() + " " + tmp.ToLongTimeString() + @"     " + logtext);
                SW.Close();
            }
            catch (Exception e) {
                msg(e.Message);
            }
        }

    }
}
