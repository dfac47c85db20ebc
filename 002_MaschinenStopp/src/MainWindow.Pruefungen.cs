/*
 * Handles several jobs for the main window: license checks, pinging the current selection, share
 * probes and share scripts, the first-setup dialog, input dialogs, action filtering and the
 * enabling of buttons. Most external work runs through cmd.exe, schtasks.exe or cscript.exe, and
 * results come back as text files under usertemppath, such as flag files, one .ping file per host,
 * and scheduled-task output. The ping workflow has two steps. PingAufAuswahl clears old results
 * and starts one ping per host, marking each host Gold. PingErgebnisseUeberpruefen later reads the
 * files and recolours each host green or red. Every change to the selection goes through
 * SelectedPcCollectionAddEasy, which skips duplicates and fills in details from mypc. Many
 * handlers end with EnableDisableAnwendenButton, so the image pairs and the context menu match the
 * current marks.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using DragDrop = System.Windows.DragDrop;
using DragDropEffects = System.Windows.DragDropEffects;
using Process = System.Diagnostics.Process;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;
using ProcessWindowStyle = System.Diagnostics.ProcessWindowStyle;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using FolderAnalyzer;

namespace MaschinenStopp
{
    public partial class MainWindow : Window
    {
        // prüft, ob eine Lizenz für die Menge der gerade eingelesenen Maschinen/Objekte vorliegt
        // und gibt oben rechts am Windows-Rand eine entsprechende Meldung aus, falls dem nicht so ist
        private void check_license()
        {
            // Reads up to two flag files in usertemppath. NoLicense.flag can set lizenz_ok to
            // false, and ValidLicense.flag can then set it again, so the second file decides
            // whenever both exist. Each failure case shows a message box, logs the text, tints
            // ListBoxLog and changes the window title.
            string inhalt = "";
            StreamReader SR;
            // Only the last line of the file counts. The loop overwrites inhalt on every line, so
            // a file with several lines is judged by its final line alone.
            if (File.Exists(usertemppath + "\\NoLicense.flag"))
            {
                SR = new StreamReader(usertemppath + "\\NoLicense.flag" , Encoding.Default);
                while (SR.Peek() != -1)
                {
                    // einfach nur lesen, dass da etwas nicht stimmt, inhalt muss kein bisschen ausgewertet werden
                    inhalt = SR.ReadLine();
                }
                SR.Close();
                // Exact, case-sensitive comparisons. A line that matches none of the three cases
                // leaves lizenz_ok and the window title unchanged.
                if (inhalt == "No valid license file")
                {
                    lizenz_logtext = "Ihre Lizenzdatei adminsrobot.key ist ungültig. Bitte kopieren Sie eine gültige Lizenzdatei ins Verzeichnis " + ardir + "\\bin oder wenden Sie sich an www.vendor.example.";
                    MessageBox.Show(lizenz_logtext, "Ungültige Lizenzdatei", MessageBoxButton.OK, MessageBoxImage.Warning);
                    logg(lizenz_logtext);
                    ListBoxLog.Background = Brushes.LightSalmon;
                    lizenz_ok = false;
                    ArMainWindow.Title = "AdminsRobot (ungültige Lizenzdatei)";
                }
                if (inhalt == "License file not found")
                {
                    lizenz_logtext = "Die Lizenzdatei adminsrobot.key konnte im Verzeichnis " + ardir + "\\bin nicht gefunden werden. Bitte kopieren Sie eine gültige Lizenzdatei in das Verzeichnis oder wenden Sie sich an www.vendor.example.";
                    MessageBox.Show(lizenz_logtext, "Fehlende Lizenzdatei", MessageBoxButton.OK, MessageBoxImage.Warning);
                    logg(lizenz_logtext);
                    ListBoxLog.Background = Brushes.LightSalmon;
                    lizenz_ok = false;
                    ArMainWindow.Title = "AdminsRobot (Lizenzdatei fehlt)";
                }
                // The Length > 32 guard keeps Substring(0, 32) in range. The prefix "Evaluation
                // license expired since" is exactly 32 characters long, and the whole line is used
                // as the message box title.
                if (inhalt.Length > 32)
                {
                    if (inhalt.Substring(0, 32) == "Evaluation license expired since")
                    {
                        // Abgelaufene Evaluationslizenz
                        lizenz_logtext = "Ihre 30-Tage-Evaluierungslizenz ist abgelaufen. Bitte wenden Sie sich an support@vendor.example, falls Sie den Evalierungszeitraum verlängern möchten oder erwerben Sie die Vollversion unter www.vendor.example.";
                        MessageBox.Show(lizenz_logtext, inhalt, MessageBoxButton.OK, MessageBoxImage.Warning);
                        logg(lizenz_logtext);
                        ListBoxLog.Background = Brushes.LightSalmon;
                        lizenz_ok = false;
                        ArMainWindow.Title = "AdminsRobot (30-Tage-Lizenz abgelaufen)";
                    }
                }
            }
            // Both variables stay empty when ValidLicense.flag is missing, and then neither the
            // "F" branch nor the "E" branch runs.
            string lizenzart = "";
            string lizenzanzahl = "";
            if (File.Exists(usertemppath + "\\ValidLicense.flag"))
            {
                // Vollversion (falls adminsrobot.key eine Vollversion enthält. Es muss sonst im Verzeichnis noch evaluation.key liegen)
                StreamReader LIZ = new StreamReader(usertemppath + "\\ValidLicense.flag", Encoding.Default);
                // The file is read in pairs of lines, type then count. With more than one pair,
                // the last pair wins. With an odd number of lines, the final ReadLine returns null
                // for the count.
                while (LIZ.Peek() != -1)
                {
                    lizenzart = LIZ.ReadLine();
                    lizenzanzahl = LIZ.ReadLine();
                }
                LIZ.Close();
                // Vollversion
                if (lizenzart == "F")
                {
                    // The count line must be a plain integer. int.Parse throws otherwise, and
                    // nothing in this method catches that exception.
                    anzahl_lizenzen = int.Parse(lizenzanzahl);
                    // The license is fully OK when the object count is at or below the limit. For
                    // example, 10 licenses with 10 objects passes here and no message is shown.
                    if (anzahl_lizenzen >= mypc_counter)
                    {
                        // In diesem Fall müssen die Eintragungen im neu geschriebenen Log nicht mehr durchgeführt werden. Ist alles in Ordnung
                        lizenz_ok = true;
                    }

                    // This is a grace band of up to 5 objects over the licensed count. For
                    // example, with 10 licenses and 13 objects, 10 >= 8 holds, so lizenz_ok stays
                    // true and the warning appears only when uptime is 3. With 16 objects, 10 <
                    // 11, so the next block marks the license as not OK.
                    if (anzahl_lizenzen < mypc_counter && anzahl_lizenzen >= mypc_counter - 5 && uptime == 3)
                    {
                        lizenz_logtext = "In Ihrer Objektliste befinden sich " + mypc_counter.ToString() + " Objekte. Ihre Lizenz ermöglicht Ihnen, maximal " + anzahl_lizenzen.ToString() + " Objekte einzubinden. Bitte erweitern Sie Ihre Lizenz oder fordern Sie einen 30-Tage-Evaluierungsschlüssel unter www.vendor.example an.";
                        MessageBox.Show(lizenz_logtext + '\r' + '\r' + "AdminsRobot wird weiterhin funktionieren, allerdings immer wieder auf die Lizenzerweiterung hinweisen.", "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                        logg(lizenz_logtext);
                        lizenz_ok = true;
                    }
                    // Beyond the grace band, the license is marked as not OK on every call,
                    // whatever the uptime. If the count is inside the band and uptime is not 3,
                    // none of the three blocks runs and lizenz_ok keeps its earlier value.
                    if (anzahl_lizenzen < mypc_counter-5)
                    {
                        lizenz_logtext = "In Ihrer Objektliste befinden sich " + mypc_counter.ToString() + " Objekte. Ihre Lizenz ermöglicht Ihnen, maximal " + anzahl_lizenzen.ToString() + " Objekte einzubinden. Bitte erweitern Sie Ihre Lizenz oder fordern Sie einen 30-Tage-Evaluierungsschlüssel unter www.vendor.example an.";
                        MessageBox.Show(lizenz_logtext + '\r' + '\r' + "AdminsRobot wird weiterhin funktionieren, allerdings immer wieder auf die Lizenzerweiterung hinweisen.", "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                        logg(lizenz_logtext);
                        ListBoxLog.Background = Brushes.LightSalmon;
                        lizenz_ok = false;
                    }                    
                }


                // Evaluierungslizenz
                if (lizenzart == "E")
                {
                    // The evaluation period is counted in whole days from a fixed start date, so
                    // that today and the timestamp in the key file can be compared as plain
                    // integers.
                    DateTime thisday = DateTime.Now;
                    DateTime startday = DateTime.Parse(Convert.ToDateTime("01/01/2011").ToString("dd/MM/yyyy"));
                    TimeSpan interval = thisday.Subtract(startday);
                    // interval.Days truncates toward zero, so a partial day is not counted until
                    // it is complete.
                    int daten_heute = interval.Days;
                    int tagestamp = 0;
                    string tagestimestamp = "";
                    int diff;
                    int myverfuegbareTage;
                    try
                    {
                        // aus adminsrobot.key den Timestamp lesen
                        SR = new StreamReader(ardir + "\\bin\\adminsrobot.key", Encoding.Default);
                        while (SR.Peek() != -1)
                        {
                            inhalt = SR.ReadLine();
                            // "Timestamp:" has 10 characters. Substring(11) also skips the one
                            // character after the colon, so the line "Timestamp: 4500" yields
                            // "4500".
                            if (inhalt.Length > 10)
                            {
                                if (inhalt.Substring(0, 10) == "Timestamp:")
                                {
                                    tagestimestamp = inhalt.Substring(11);
                                }
                            }
                        }
                        SR.Close();
                        // If the key file has no timestamp line, tagestamp stays 0. The remaining
                        // days are then counted from the start date itself.
                        if (tagestimestamp != "")
                        {
                            tagestamp = int.Parse(tagestimestamp);
                        }
                        // Tagesstempel bestimmen. Tagesstempel bedeutet: Jeder Tag seit 1. Januar 2011, nur 01.01.2011 ist Tag 0.
                        diff = daten_heute - tagestamp;
                        // Worked example: today is day 4515 and the stamp is 4500, so diff is 15
                        // and 30 - 15 leaves 15 days. After day 4530 the value turns zero or
                        // negative and appears in the title as it is.
                        myverfuegbareTage = 30 - diff;
                        ArMainWindow.Title = "AdminsRobot (30-Tage-Lizenz, " + myverfuegbareTage.ToString() + " Tage verbleiben)";
                        // Only the singular form differs. All other values, including 0 and
                        // negative ones, keep the plural title set just above.
                        if (myverfuegbareTage == 1)
                        {
                            ArMainWindow.Title = "AdminsRobot (30-Tage-Lizenz, " + myverfuegbareTage.ToString() + " Tag verbleibt)";
                        }
                    }
                    catch (Exception ex)
                    {
                        // A missing key file or a timestamp that is not a number ends up here. The
                        // remaining days and the title are then not updated.
                        MessageBox.Show(ex.Message + ": adminsrobot.key");                        
                    }
                }
            }
        }

        // Unterscheidung bei Ping-Aufruf: Es wardie Auswahl geändert, oder die bisherigen Ergebnisse dürfen nicht überschrieben werden.

        private void PingAufAuswahl()
        {
            // In diesem Fall werden immer alle Ergebnisse neu erstellt und as alte vorher gelöscht.

            // Alle Dateien im Unterordner ping des temp-Verzeichnisses löschen
            Process PO = new Process();
            // Rebuilds all ping results for the objects in ListViewAktionen. It deletes the old
            // .ping files, starts one ping per host and puts every host back into the selection
            // marked "Gold" as pending. The green or red colouring comes later, from
            // PingErgebnisseUeberpruefen.
            ProcessStartInfo PSI = new ProcessStartInfo();
            PO.StartInfo = PSI;
            PSI.CreateNoWindow = true;
            PSI.UseShellExecute = false;
            PSI.FileName = "cmd.exe";
            PSI.WindowStyle = ProcessWindowStyle.Normal;
            // This deletes the old results in the ping subfolder quietly (/q) before the run.
            // WaitForExit makes sure the deletion has finished before any ping starts.
            string mycmd = "/c del \"" + usertemppath + "\\ping\\*.*\" /q";
            PSI.Arguments = mycmd;
            PO.Start();
            // Waiting here matters: if the delete ran at the same time as the new pings, it could
            // remove result files the pings have just written.
            PO.WaitForExit();
            PO.Close();

            // The dialog is always created, even when it is not shown, and it is closed at the end
            // in both cases.
            WartenDlgBox WartenBox = new WartenDlgBox(ListViewAktionen.Items.Count);
            WartenBox.LabelText.Content = "Ping auf " + ListViewAktionen.Items.Count.ToString() + " Objekte wird durchgeführt...";
            // Dialogbox nur anzeigen, falls der Ping mehr als 100 Pingdurchläufe benötigt. Sonst geht kurz ein Fenster auf und wieder zu, was doof ist.
            if (ListViewAktionen.Items.Count >= 100)
            {
                // The LabelText refresh and the short sleep come right after Show, so the dialog's
                // text is drawn before the loop of pings begins.
                WartenBox.Show();
                WartenBox.LabelText.Refresh();
                System.Threading.Thread.Sleep(100);
            }
            

            // Hostnames in Array laden
            string[] hostnames = new string[20000];

            int anzahl = 0;
            // The hostnames are copied into a local array first, so the ping loop and the rebuild
            // after SelectedPcCollection.Clear work from a fixed list and not from
            // ListViewAktionen.Items.
            foreach (PcData pd in ListViewAktionen.Items)
            {
                hostnames[anzahl] = pd.Hostname;
                anzahl++;
            }



            // ping_ausfuehren does not wait for the child process, so these pings run side by side
            // and their output files fill in afterwards.
            for (int i = 0; i < anzahl; i++)
            {

                ping_ausfuehren(hostnames[i]);
            }
            // Every host is added back as "Gold", which marks it as pinged but not yet evaluated.
            // SelectedPcCollectionAddEasy restores its details from mypc when a matching object
            // exists.
            SelectedPcCollection.Clear();
            // 2. Durchlauf zum auswerten
            for (int i = 0; i < anzahl; i++)
            {
                SelectedPcCollectionAddEasy(hostnames[i], "Gold");
            }
            
            // Auch ein nie angezeigtes Fenster wird geschlossen, damit sein Timer endet
            WartenBox.Close();

        }

        /// <summary>
        /// Starts a single ping for one host in the background and redirects its output to
        /// usertemppath\ping\&lt;hostname&gt;.ping. It sets PingWurdeDurchgefuehrt to 1 on every
        /// path: after skipping an invalid name, after a start error, and after a successful start.
        /// </summary>
        private void ping_ausfuehren(string hostname)
        {
            try
            {
                // The hostname goes straight into a cmd.exe command line and into a file name, so
                // names that fail the character check are never passed to cmd.
                if (!HostnameIstGueltig(hostname))
                {
                    PingWurdeDurchgefuehrt = 1;
                    return;
                }
                
                Process PO = new Process();
                ProcessStartInfo PSI = new ProcessStartInfo();
                PO.StartInfo = PSI;
                PSI.CreateNoWindow = true;
                PSI.UseShellExecute = false;
                PSI.FileName = "cmd.exe";
                PSI.WindowStyle = ProcessWindowStyle.Normal;
                // Ping ausfuehren und Ergebnis via > in Datei schreiben
                string mycmd = "/c ping -4 -n 1 -w 1000 " + hostname + " >\"" + usertemppath + "\\ping\\" + hostname + ".ping\"";
                // -4 forces IPv4, -n 1 sends one echo request and -w 1000 waits at most 1000 ms
                // for the reply. The shell redirection writes the output to the per-host file.
                PSI.Arguments = mycmd;
                PO.Start();
                // Close releases only the Process handle. The ping itself keeps running, so the
                // .ping file may still be empty or missing when this method returns.
                PO.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            PingWurdeDurchgefuehrt = 1;
        }

        // nur Zeichen zulassen, die in Hostnamen vorkommen, damit nichts in die Kommandozeile gelangt
        private bool HostnameIstGueltig(string hostname)
        {
            if (string.IsNullOrEmpty(hostname))
            {
                return false;
            }
            foreach (char c in hostname)
            {
                // Only letters, digits, '.', '-' and '_' are accepted. For example, "pc-01.lan"
                // passes, while "pc 01" (space) and "a&b" fail. char.IsLetterOrDigit also accepts
                // non-ASCII letters such as 'ü'.
                if (!char.IsLetterOrDigit(c) && c != '.' && c != '-' && c != '_')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads each host's .ping file and rebuilds the selection with the colour gruen or rot. A
        /// host whose file does not exist is not added back, so it drops out of the selection. A
        /// host whose file cannot be read is added back as "Gold".
        /// </summary>
        private void PingErgebnisseUeberpruefen()
        {
            int gruen_count = 0;
            int rot_count = 0;
            int gesamtanzahl = ListViewAktionen.Items.Count;

            string resultstring = "";
            // This flag starts at 1 and is set to 0 as soon as any file read fails.
            Ping_AllesGruenOderRot = 1;

            // Hostnames in Array laden
            string[] hostnames = new string[20000];

            int anzahl = 0;
            foreach (PcData pd in ListViewAktionen.Items)
            {
                hostnames[anzahl] = pd.Hostname;
                anzahl++;
            }

            // The selection is cleared before the loop. Any host that the loop does not re-add,
            // for example because its file is missing, is gone from the selection afterwards.
            SelectedPcCollection.Clear();


            for (int i = 0; i < anzahl; i++)
            {

                string hostname = hostnames[i];
                // The path is built from the same hostname that ping_ausfuehren used for its
                // redirection, so both sides refer to the same file.
                if (File.Exists(usertemppath + "\\ping\\" + hostname + ".ping"))
                {
                    try
                    {
                        // Die ping-Datei enthält bei erfogreichem Ping ein "ytes=" in der Datei, denn der Ping liefert immer sowas wie
                        // Ping wird mit 32 Bytes ausgeführt.
                        // Antwort von <Adresse>: Bytes=32 Zeit=1ms TTL=62
                        // Eine noch leere Datei liefert nichts, das Ergebnis des vorigen Hosts gilt nicht
                        resultstring = "";
                        StreamReader sr = new StreamReader(usertemppath + "\\ping\\" + hostname + ".ping", Encoding.Default);
                        while (sr.Peek() != -1)
                        {
                            resultstring = sr.ReadToEnd();
                        }
                        sr.Close();
                        // The match is case-sensitive and written without the leading letter, so
                        // both "Bytes=" and "bytes=" count as a reply.
                        if (resultstring.Contains("ytes="))
                        {
                            SelectedPcCollectionAddEasy(hostnames[i], gruen);
                            gruen_count++;
                        }
                        else
                        {
                            SelectedPcCollectionAddEasy(hostnames[i], rot);
                            rot_count++;
                        }
                    }
                    catch (Exception)
                    {                        
                        // On a read error, for example because the ping is still writing to the
                        // file, the host stays "Gold" and is counted neither green nor red.
                        SelectedPcCollectionAddEasy(hostnames[i], "Gold");
                        Ping_AllesGruenOderRot = 0;
                    }

                }                
            }
            LabelAnzahlObjekteAktualisieren();
            // The summary is logged only when every listed host produced a readable result. For
            // example, with 5 hosts, 3 green and 2 red, the line is logged; if one host is Gold or
            // dropped, nothing is logged.
            if (gruen_count + rot_count == gesamtanzahl)
            {
                logg("Ping auf komplette Auswahl - Erreichbar: " + gruen_count.ToString() + " - Nicht erreichbar: " + rot_count.ToString());
            }
        }

        /// <summary>
        /// Refills the ping menu, with the placeholder first and selected. The item texts must stay
        /// equal, ignoring case, to the strings compared in ComboBoxPing_SelectionChanged.
        /// </summary>
        private void Ping_ComboBox_fuellen()
        {
            ComboBoxPing.Items.Clear();
            ComboBoxPing.Items.Add(ComboBoxPingPlatzhalter);
            // Einfache Zeichenketten, denn ComboBoxPing_SelectionChanged vergleicht SelectedValue.ToString().
            ComboBoxPing.Items.Add("Ping durchführen");
            ComboBoxPing.Items.Add("Alle roten Objekte entfernen");
            ComboBoxPing.Items.Add("Alle grünen Objekte entfernen");
            ComboBoxPing.Items.Add("PingTool starten");
            ComboBoxPing.Items.Add("PingTool auf markierte Objekte");
            ComboBoxPing.Items.Add("PingTool - alle Objekte entfernen");
            // Selecting the placeholder means the next choice of a real entry is a change, so it
            // raises SelectionChanged.
            ComboBoxPing.SelectedItem = ComboBoxPingPlatzhalter;
        }

        /// <summary>
        /// Runs the ping menu command that was picked, then resets the menu to the placeholder.
        /// Commands are matched by comparing the lower-cased item text with fixed strings, so
        /// renaming an entry in Ping_ComboBox_fuellen means changing its comparison here too.
        /// </summary>
        private void ComboBoxPing_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // So kann ich verhindern, dass das Selection-Change-Event auf OnStart ausgelöst wird
            IInputElement focusedControl = Keyboard.FocusedElement;
            // The handler only goes on when no element has keyboard focus or when the focused
            // element is a ComboBoxItem, which is the case when the user picks from the open
            // drop-down list.
            if (focusedControl != null)
            {
                if (focusedControl.GetType().ToString() != "System.Windows.Controls.ComboBoxItem")
                {
                    return;
                }
            }
            string myvalue = "";
            // The placeholder's text matches none of the commands below, so selecting it does
            // nothing except the reset at the end.
            myvalue = ComboBoxPing.SelectedValue.ToString();
            if (myvalue.ToLower() == "ping durchführen")
            {
                PingAufAuswahl();
            }
            if (myvalue.ToLower() == "alle roten objekte entfernen")
            {
                AlleRotenObjekteEntfernen();
            }
            if (myvalue.ToLower() == "alle grünen objekte entfernen")
            {
                AlleGruenenObjekteEntfernen();
            }
            if (myvalue.ToLower() == "pingtool starten")
            {
                try
                {
                    Process.Start(ardir + "\\PingTool.exe");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            if (myvalue.ToLower() == "pingtool auf markierte objekte")
            {
                // Aktion- PingTool suchen
                int gefunden = 0;
                // Searches the myaktion_counter loaded actions for one named "pingtool", ignoring
                // case. If several match, the last one wins and becomes aktuelle_aktion.
                for (int zahl = 0; zahl < myaktion_counter; zahl++)
                {
                    if (myaktion[zahl].Name.ToLower() == "pingtool")
                    {
                        aktuelle_aktion = myaktion[zahl];
                        gefunden = 1;
                    }
                }
                if (gefunden == 1)
                {
                    // aktions_pcs_ermitteln runs before aktionsquelle is set and before
                    // AktionAnwenden, so the action is applied to the objects determined at this
                    // point.
                    aktions_pcs_ermitteln("");
                    aktionsquelle = "ping combo";
                    AktionAnwenden(0, "", "");
                }
                else
                {
                    msg("Aktion 'PingTool' nicht vorhanden.");
                }
            }

            if (myvalue.ToLower() == "pingtool - alle objekte entfernen")
            {
                // Aktion- PingTool suchen
                int gefunden = 0;
                for (int zahl = 0; zahl < myaktion_counter; zahl++)
                {
                    if (myaktion[zahl].Name.ToLower() == "pingtool - alle objekte entfernen")
                    {
                        aktuelle_aktion = myaktion[zahl];
                        gefunden = 1;
                    }
                }
                if (gefunden == 1)
                {
                    aktions_pcs_ermitteln("");
                    aktionsquelle = "ping combo";
                    // Same flow as the entry above, but for a different action, and AktionAnwenden
                    // receives 1 and own_hostname instead of 0 and an empty string.
                    AktionAnwenden(1, own_hostname, "");
                }
                else
                {
                    msg("Aktion 'PingTool - alle Objekte entfernen' nicht vorhanden.");
                }
            }        

            // Going back to the placeholder lets the same command be chosen again. Picking the
            // item that is already selected would not raise SelectionChanged.
            ComboBoxPing.SelectedItem = ComboBoxPingPlatzhalter;
            EnableDisableAnwendenButton();                        
        }

        /// <summary>
        /// Keeps only objects coloured weiss or gruen and rebuilds the selection from them. Red
        /// objects and any other colour, such as "Gold" for a pending ping, are removed.
        /// </summary>
        private void AlleRotenObjekteEntfernen()
        {
            // Hostnames in Array laden
            string[] hostnames = new string[20000];
            string[] farben = new string[20000];

            int anzahl = 0;
            foreach (PcData pd in ListViewAktionen.Items)
            {
                hostnames[anzahl] = pd.Hostname;
                farben[anzahl] = pd.Farbe;
                anzahl++;
            }

            SelectedPcCollection.Clear();

 
            for (int i = 0; i < anzahl; i++)
            {
                // The colours are compared as strings with the weiss and gruen fields, so an
                // object whose Farbe is set to something else is dropped.
                if (farben[i] == weiss || farben[i] == gruen)
                {
                    SelectedPcCollectionAddEasy(hostnames[i], farben[i]);
                }
            }
            LabelAnzahlObjekteAktualisieren();
            verlauf_snapshot("Eingabe");
        }
        /// <summary>
        /// Mirror of AlleRotenObjekteEntfernen: keeps weiss and rot objects, drops green and
        /// pending ("Gold") ones, and records the same "Eingabe" snapshot afterwards.
        /// </summary>
        private void AlleGruenenObjekteEntfernen()
        {
            // Hostnames in Array laden
            string[] hostnames = new string[20000];
            string[] farben = new string[20000];

            int anzahl = 0;
            foreach (PcData pd in ListViewAktionen.Items)
            {
                hostnames[anzahl] = pd.Hostname;
                farben[anzahl] = pd.Farbe;
                anzahl++;
            }

            SelectedPcCollection.Clear();

            for (int i = 0; i < anzahl; i++)
            {
                // Colours are compared exactly as strings, in the same way as in
                // AlleRotenObjekteEntfernen.
                if (farben[i] == weiss || farben[i] == rot)
                {
                    SelectedPcCollectionAddEasy(hostnames[i], farben[i]);
                }
            }
            LabelAnzahlObjekteAktualisieren();
            verlauf_snapshot("Eingabe");
        }

        /// <summary>
        /// Nimmt einen Host in die Auswahl auf, mit den Feldern des gleichnamigen Objekts (Groß- und
        /// Kleinschreibung egal) oder nur mit dem Namen, wenn es kein solches Objekt gibt. Leere Namen
        /// und bereits ausgewählte Hosts werden übergangen; eine leere Farbe wird weiß.
        /// </summary>
        private void SelectedPcCollectionAddEasy(string hostname, string farbe)
        {
            if (String.IsNullOrWhiteSpace(hostname)) { return; }
            // Trimming comes after the whitespace check, so " pc1 " is stored and compared as
            // "pc1".
            hostname = hostname.Trim();
            if (String.IsNullOrEmpty(farbe)) { farbe = weiss; }
            foreach (PcData pd in SelectedPcCollection)
            {
                // A linear scan over the whole selection on every call, so rebuilding a list of n
                // hosts costs about n² comparisons.
                if (String.Compare(pd.Hostname, hostname, true) == 0) { return; }
            }
            // PcNummerErmitteln returns an index into mypc, or -1 when no object of that name
            // exists. In that case only Hostname and Farbe are filled in.
            int pcnummer = PcNummerErmitteln(hostname);
            if (pcnummer > -1)
            {
                SelectedPcCollection.Add(PcDataErstellen(mypc[pcnummer], farbe));
            }
            else
            {
                SelectedPcCollection.Add(new PcData() { Hostname = hostname, Farbe = farbe });
            }
        }

        /// <summary>
        /// Copies one maschine into a new PcData row with the given colour. pc.Mac must have at
        /// least three entries, because indexes 0 to 2 are read.
        /// </summary>
        private PcData PcDataErstellen(maschine pc, string farbe)
        {
            return new PcData() { Hostname = pc.Name, Mac1 = pc.Mac[0], Mac2 = pc.Mac[1], Mac3 = pc.Mac[2], Comment1 = pc.Comment1, Comment2 = pc.Comment2, Comment3 = pc.Comment3, Comment4 = pc.Comment4, Type = pc.Type, Farbe = farbe };
        }


        /// <summary>
        /// Tests whether files can be written to arshare by copying a small icon file there and
        /// deleting it again. The result is left in AR_Kopiervorgang_OK, which is true only if the
        /// copy succeeded.
        /// </summary>
        private void check_arshare()
        {
            AR_Kopiervorgang_OK = true;

            // AdminsRobotIcon.ico löschen (falls aus irgendeinem Grund vorhanden)
            try
            {
                // The delete beforehand matters because File.Copy without the overwrite flag
                // throws when the target already exists. A leftover file would otherwise make the
                // test fail.
                System.IO.File.Delete(arshare + "\\AdminsRobotIcon.ico");
            }
            catch (Exception)
            {
            }
            // Testfile kopieren
            try
            {
                // Any exception here, such as a missing share, access denied or a missing source
                // file, counts as failure.
                System.IO.File.Copy(ardir + "\\bin\\AdminsRobotIcon.ico", arshare + "\\AdminsRobotIcon.ico");
            }
            catch (Exception)
            {
                AR_Kopiervorgang_OK = false;
            }
            // AdminsRobotIcon.ico löschen
            try
            {
                System.IO.File.Delete(arshare + "\\AdminsRobotIcon.ico");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when any line of the file contains "\arshare$", ignoring case. A file that
        /// cannot be opened or read returns false, or keeps true if a match was found before the
        /// error.
        /// </summary>
        private bool check_for_arshare_in_file(string datei)
        {
            string inhalt = "";
            bool found_arshare = false;
            System.IO.StreamReader SR;
            try
            {
                // Datei OpenScript.cmd o.ä. wurde bei der Installation geschrieben und enthält mehrere Befehle
                SR = new StreamReader(datei, Encoding.Default);
                while (SR.Peek() != -1)
                {
                    inhalt = SR.ReadLine();
                    // This is a substring test, so "\\server\arshare$\x" also matches, and the
                    // whole file is read even after the first match.
                    if (inhalt.ToLower().Contains("\\arshare$"))
                    {
                        found_arshare = true;
                    }
                }
                SR.Close();

            }
            catch (Exception)
            {
            }
            // Read errors are ignored and leave found_arshare unchanged, so a missing file simply
            // gives false.
            return found_arshare;
        }

        /// <summary>
        /// Runs userpath\OpenScript.cmd through cmd /c and blocks until it finishes.
        /// gl_windowvisible_whenarshare decides whether the console window is visible, and
        /// gl_logentry_whenarshare decides whether the call is logged.
        /// </summary>
        private void OpenScriptAusfuehren()
        {
            if (gl_logentry_whenarshare)
            {
                logg("OpenScript wird ausgeführt");
            }
            // In "OpenScript.cmd" wird eine Freigabe-Erstellung mit einem zufälligen Namen vorgenommen. Falls irgendein Fehler beim Erstellen ausgelöst wird, steht
            // der als Fehlermeldung im CMD-Fenster.
            try
            {
                // Kleinigkeit: Das Script muss mit "cmd /c" aufgerufen werden, damit die Exit-Codes interpretiert werden
                Process PO = new Process();
                ProcessStartInfo PSI = new ProcessStartInfo();
                PO.StartInfo = PSI;
                PSI.CreateNoWindow = false;
                // With UseShellExecute false, CreateNoWindow alone decides whether the console
                // appears, which is why the flag sets it here.
                if (gl_windowvisible_whenarshare == false)
                {
                    PSI.CreateNoWindow = true;
                }
                PSI.UseShellExecute = false;
                PSI.FileName = "cmd.exe";
                PSI.WindowStyle = ProcessWindowStyle.Normal;
                PSI.Arguments = "/c \"" + userpath + "\\OpenScript.cmd\"";
                PO.Start();
                // WaitForExit blocks the calling thread, which is the UI thread when called from
                // the window, until the script ends.
                PO.WaitForExit();
                PO.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Counterpart of OpenScriptAusfuehren, using the same window and logging flags, that runs
        /// CloseScript.cmd and also waits for it to finish.
        /// </summary>
        private void FreigabeLoeschen()
        {
            if (gl_logentry_whenarshare)
            {
                logg("CloseScript wird ausgeführt");
            }
            try
            {
                Process PO = new Process();
                ProcessStartInfo PSI = new ProcessStartInfo();
                PO.StartInfo = PSI;
                PSI.CreateNoWindow = false;
                if (gl_windowvisible_whenarshare == false)
                {
                    PSI.CreateNoWindow = true;
                }
                PSI.UseShellExecute = false;
                PSI.FileName = "cmd.exe";
                PSI.WindowStyle = ProcessWindowStyle.Normal;
                PSI.Arguments = "/c \"" + userpath + "\\CloseScript.cmd\"";
                PO.Start();
                PO.WaitForExit();
                PO.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds the local computer as a new object at index mypc_counter and mirrors it into
        /// _PcCollection. It then raises both counters, saves the local objects and refreshes the
        /// count label.
        /// </summary>
        private void localhost_hinzufuegen()
        {
            mypc[mypc_counter] = new maschine();
            mypc[mypc_counter].Name = own_hostname;
            mypc[mypc_counter].Mac[0] = "";
            mypc[mypc_counter].Mac[1] = "";
            mypc[mypc_counter].Mac[2] = "";
            mypc[mypc_counter].Comment1 = "";
            // The current Windows user name goes into Comment2, while all other comment and MAC
            // fields stay empty.
            mypc[mypc_counter].Comment2 = Environment.UserName;
            mypc[mypc_counter].Comment3 = "";
            mypc[mypc_counter].Comment4 = "";
            mypc[mypc_counter].Type = "Workstation";

            _PcCollection.Add(new PcData()
            {
                Hostname = mypc[mypc_counter].Name,
                Mac1 = mypc[mypc_counter].Mac[0],
                Mac2 = mypc[mypc_counter].Mac[1],
                Mac3 = mypc[mypc_counter].Mac[2],
                Comment1 = mypc[mypc_counter].Comment1,
                Comment2 = mypc[mypc_counter].Comment2,
                Comment3 = mypc[mypc_counter].Comment3,
                Comment4 = mypc[mypc_counter].Comment4,
                Type = mypc[mypc_counter].Type
            });
            // The counter is incremented only after every use of mypc[mypc_counter] above, so all
            // writes go to the same new entry.
            mypc_counter++;
            local_objects_counter++;
            LocalObjectsSpeichern();
            LabelAnzahlAlleObjekteAktualisieren();
        }

        /// <summary>
        /// Shows a modal InputDlgBox and returns the text typed in. On cancel or close, it returns
        /// the literal "$CancelWasClicked$", which callers compare against instead of null.
        /// </summary>
        string InputBox(string fragetext, string anzeigetext, string defaulttext, string titel)
        {
            InputDlgBox InputBox = new InputDlgBox();
            InputBox.TextBoxFrage.Text = fragetext;
            InputBox.TextBoxAnzeige.Text = anzeigetext;
            InputBox.TextBoxInput.Text = defaulttext;
            InputBox.TextBoxInput.SelectionStart = 0;
            // The whole default text is preselected, so typing replaces it. defaulttext must not
            // be null because its Length is read.
            InputBox.TextBoxInput.SelectionLength = defaulttext.Length;
            InputBox.Title = titel;
            if (anzeigetext.Length < 60)
            {
                InputBox.ButtonOK.Margin = new Thickness(186, 150, 0, 0);
                InputBox.ButtonAbbrechen.Margin = new Thickness(266, 150, 0, 0);
            }
            else
            {
                InputBox.ButtonOK.Margin = new Thickness(186, 160, 0, 0);
                InputBox.ButtonAbbrechen.Margin = new Thickness(266, 160, 0, 0);
            }
            // This check comes after the length-based margins and overrides them. An empty or
            // blank display text puts the buttons at 130, a short text (under 60 characters) at
            // 150, and a longer one at 160.
            if (anzeigetext.Trim() == "")
            {
                InputBox.ButtonOK.Margin = new Thickness(186, 130, 0, 0);
                InputBox.ButtonAbbrechen.Margin = new Thickness(266, 130, 0, 0);
            }
            InputBox.ShowDialog();
            if (InputBox.DialogResult == true)
            {
                return InputBox.TextBoxInput.Text;
            }
            else
            {
                // A dialog closed by its window button also has a DialogResult other than true, so
                // it ends up here as well.
                return "$CancelWasClicked$";
            }
        }

        /// <summary>
        /// Returns the text between the marker "$messageN:$" and the next '$', for N taken from
        /// "Input1" to "Input3". Example: "x$message1:$Name?$y" with "Input1" gives "Name?". A null
        /// input, a missing marker or no closing '$' gives "".
        /// </summary>
        string MessageTextExtrahieren(string inputstring, string nr)
        {
            int abfrage = 0;
            string tmpstr = "";
            string querystring = "<unbekannt>";
            if (nr == "Input1") { querystring = "$message1:$"; }
            if (nr == "Input2") { querystring = "$message2:$"; }
            if (nr == "Input3") { querystring = "$message3:$"; }
            
            if (inputstring == null) 
            { 
                inputstring = ""; 
            }
            abfrage = inputstring.IndexOf(querystring);
            if (abfrage > -1)
            {
                // 11 is the length of the marker "$message1:$", so the substring starts right
                // after it.
                tmpstr = inputstring.Substring(abfrage + 11);
                // weiteren Dollar finden
                abfrage = tmpstr.IndexOf("$");
                if (abfrage > -1)
                {
                    return tmpstr.Substring(0, abfrage);
                }
            }
            return "";
        }

        /// <summary>
        /// Same scheme as MessageTextExtrahieren, but the markers start with '&amp;' and are upper
        /// case ("&amp;INPUT1:$"). Example: "a&amp;INPUT2:$Wert$b" with "Input2" gives "Wert".
        /// </summary>
        string InputTextExtrahieren(string inputstring, string nr)
        {
            int abfrage = 0;
            string tmpstr = "";
            string querystring = "<unbekannt>";
            if (nr == "Input1") { querystring = "&INPUT1:$"; }
            if (nr == "Input2") { querystring = "&INPUT2:$"; }
            if (nr == "Input3") { querystring = "&INPUT3:$"; }
            if (inputstring == null) { inputstring = ""; }
            abfrage = inputstring.IndexOf(querystring);
            if (abfrage > -1)
            {
                // 9 is the length of "&INPUT1:$", so the offset skips exactly one marker.
                tmpstr = inputstring.Substring(abfrage + 9);
                // weiteren Dollar finden
                abfrage = tmpstr.IndexOf("$");
                if (abfrage > -1)
                {
                    return tmpstr.Substring(0, abfrage);
                }
            }
            return "";
        }

        /// <summary>
        /// Same scheme for "$defaultN:$" markers, which are also 11 characters long. Example:
        /// "$default3:$abc$" with "Input3" gives "abc".
        /// </summary>
        string DefaultTextExtrahieren(string inputstring, string nr)
        {
            int abfrage = 0;
            string tmpstr = "";
            string querystring = "<unbekannt>";
            if (nr == "Input1") { querystring = "$default1:$"; }
            if (nr == "Input2") { querystring = "$default2:$"; }
            if (nr == "Input3") { querystring = "$default3:$"; }

            if (inputstring == null) { inputstring = ""; }
            abfrage = inputstring.IndexOf(querystring);
            if (abfrage > -1)
            {
                tmpstr = inputstring.Substring(abfrage + 11);
                // weiteren Dollar finden
                abfrage = tmpstr.IndexOf("$");
                if (abfrage > -1)
                {
                    return tmpstr.Substring(0, abfrage);
                }
            }
            return "";
        }

        /// <summary>
        /// Switches the actions list into filter mode. It restores the filter word saved by
        /// ImageX_geklickt, focuses and selects it so typing replaces it, and then shows all
        /// actions.
        /// </summary>
        private void FilterAnwenden()
        {
            TextBoxFilter.Text = gemerktes_filterwort;
            TextBoxFilter.Visibility = Visibility.Visible;
            TextBoxFilter.Focus();
            TextBoxFilter.SelectAll();
            ImageX.Visibility = Visibility.Visible;            
            ImageDown.Visibility = Visibility.Visible;
            AktionenAnzeigen("Alle");
        }

        private void TextBoxSuchen_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void TextBoxFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filterwort übernehmen und die gefilterten Aktionen anzeigen
            filterwort = TextBoxFilter.Text;
            try
            {
                AktionenAnzeigen("FilternVonAktionen");
            }
            catch (ArgumentException)
            {
                // Das Filterwort ist beim Tippen noch kein gültiger regulärer Ausdruck, z.B. "(". Es gilt
                // dann nicht, sonst scheitert jede spätere Anzeige der Aktionen (FilterAnwenden, Bearbeiten).
                filterwort = "";
            }
        }

        /// <summary>
        /// This handler serves both text boxes and tells them apart by sender.
        /// </summary>
        private void TextBoxSuchen_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter im Suchfeld sucht in den Objekten, Pfeil nach unten im Filterfeld zeigt die letzten Filterwörter
            if (sender == TextBoxSuchen && e.Key == Key.Enter)
            {
                in_objekten_suchen();
            }
            if (sender == TextBoxFilter && e.Key == Key.Down)
            {
                FilterwoerterEinblenden();
            }
        }

        private void TextBoxSuchen_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// Beim Klick in das noch nicht fokussierte Feld wird der ganze Text markiert.
        /// </summary>
        private void TextBoxSuchen_SelectAll(object sender, MouseButtonEventArgs e)
        {
            // The full selection happens only on the click that brings focus into the box. Later
            // clicks place the caret as usual.
            var textBox = sender as TextBox;
            if (textBox == null) return;
            if (textBox.IsKeyboardFocusWithin == false)
            {
                textBox.SelectAll();
                // Marking the click as handled stops the text box from placing the caret and
                // removing the selection that was just made.
                e.Handled = true;
                textBox.Focus();
            }
        }

        private void TextBoxFilter_SelectAll(object sender, MouseButtonEventArgs e)
        {
            TextBoxSuchen_SelectAll(sender, e);
        }

        private void ImageFilter_Click(object sender, MouseButtonEventArgs e)
        {
            SucheNachAktionen();
        }

        /// <summary>
        /// Hides the favourites box and shows the filter controls. The current favourite text is
        /// kept so ImageX_geklickt can return to it.
        /// </summary>
        private void SucheNachAktionen()
        {
            ComboBoxAktionenFavoriten.Visibility = Visibility.Hidden;
            ComboBoxFilter.Visibility = Visibility.Visible;
            gemerkter_favorit_beim_filtern = ComboBoxAktionenFavoriten.Text;

            FilterAnwenden();            
            EnableDisableAnwendenButton();
        }

        private void ImageX_Click(object sender, MouseButtonEventArgs e)
        {            
            ImageX_geklickt();
        }

        /// <summary>
        /// Leaves filter mode. It keeps the typed word for the next FilterAnwenden, clears the
        /// active filter and shows the favourite that was remembered when filtering began.
        /// </summary>
        private void ImageX_geklickt()
        {
            gemerktes_filterwort = TextBoxFilter.Text;
            ComboBoxAktionenFavoriten.Visibility = Visibility.Visible;
            ComboBoxFilter.Visibility = Visibility.Hidden;
            TextBoxFilter.Visibility = Visibility.Hidden;
            // Setting Text raises TextBoxFilter_TextChanged, which runs one more filtered display
            // with the empty word. AktionenAnzeigen below runs afterwards, so the favourite view
            // is the one that stays.
            TextBoxFilter.Text = "";
            ImageX.Visibility = Visibility.Hidden;
            ImageDown.Visibility = Visibility.Hidden;
            ImageFilter.Visibility = Visibility.Visible;
            filterwort = "";
            AktionenAnzeigen(gemerkter_favorit_beim_filtern);
            EnableDisableAnwendenButton();
        }


        private void ListViewAktionen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            EnableDisableAnwendenButton();
        }

        private void ListViewAktionen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LabelAnzahlObjekteAktualisieren();
            EnableDisableAnwendenButton();
        }

        private void ListViewAktionen_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            // geänderte Daten der Auswahl: Anzahl und Schaltflächen wie bei einer neuen Markierung
            LabelAnzahlObjekteAktualisieren();
            EnableDisableAnwendenButton();
        }

        /// <summary>
        /// Clicking the count label removes the mark from objects in the selection and updates the
        /// buttons that depend on it.
        /// </summary>
        private void LabelAnzahlObjekte_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ListViewAktionen.SelectedItem = null;
            EnableDisableAnwendenButton();
        }

        private void ButtonAnwendenAufMarkierte_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void ListViewAlleAktionen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            EnableDisableAnwendenButton();
        }

        private void ListViewAlleAktionen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LabelAnzahlAlleAktionenAktualisieren();
            EnableDisableAnwendenButton();
        }

        private void ListViewAlleAktionen_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Doppelklicks auf Bildlaufleiste, Spaltenkopf oder leere Fläche öffnen nichts
            string strSender = e.MouseDevice.DirectlyOver.GetType().ToString();
            // Exact type names are compared, so only these four element types are excluded. A
            // subclass of one of them would not match.
            if (strSender == "System.Windows.Controls.Primitives.Thumb")
            {
                return;
            }
            if (strSender == "System.Windows.Controls.Primitives.RepeatButton")
            {
                return;
            }
            if (strSender == "System.Windows.Controls.GridViewColumnHeader")
            {
                return;
            }
            if (strSender == "System.Windows.Controls.ScrollViewer")
            {
                return;
            }
            // wie ImageAktionBearbeiten: Eigenschaften der einen markierten Aktion
            if (ListViewAlleAktionen.SelectedItems.Count != 1) return;
            aktion_eigenschaften_anzeigen();
        }

        private void EnableDisableAnwendenButton()
        {
            int aktionen_markiert = ListViewAlleAktionen.SelectedItems.Count;
            int objekte_markiert = ListViewAktionen.SelectedItems.Count;
            // Anwenden braucht eine Aktion und markierte Objekte, lokal Anwenden nur eine Aktion,
            // Bearbeiten genau eine Aktion, Entfernen aus der Auswahl markierte Objekte.
            BildpaarSchalten(ImageAnwenden, ImageAnwendenInaktiv, aktionen_markiert > 0 && objekte_markiert > 0);
            BildpaarSchalten(ImageLokalAnwenden, ImageLokalAnwendenInaktiv, aktionen_markiert > 0);
            BildpaarSchalten(ImageAktionBearbeiten, ImageAktionBearbeitenInaktiv, aktionen_markiert == 1);
            BildpaarSchalten(ImageMinusAuswahl, ImageMinusAuswahlInaktiv, objekte_markiert > 0);
            // Das Kontextmenü der Aktionen (beim Start erst nach der ersten Anzeige gebaut) braucht eine
            // markierte Aktion, sein erster Eintrag "Anwenden" zusätzlich markierte Objekte.
            if (ListViewAlleAktionen.ContextMenu != null)
            {
                ListViewAlleAktionen.ContextMenu.IsEnabled = aktionen_markiert > 0;
            }
            // This must follow the BildpaarSchalten call for ImageAnwenden, because it copies that
            // image's IsEnabled value.
            AlleAktionenContextMenuAnwenden.IsEnabled = ImageAnwenden.IsEnabled;
        }

        private void EnableDisableHinzufuegenButton()
        {
            int objekte_markiert = ListViewAlleObjekte.SelectedItems.Count;
            // Hinzufügen zur Auswahl braucht markierte Objekte, Bearbeiten genau ein Objekt
            BildpaarSchalten(ImageRechts, ImageRechtsInaktiv, objekte_markiert > 0);
            BildpaarSchalten(ImageObjektBearbeiten, ImageObjektBearbeitenInaktiv, objekte_markiert == 1);
        }

        private void BildpaarSchalten(Image aktiv, Image inaktiv, bool freigeben)
        {
            // Das Inaktiv-Bild liegt über dem aktiven und wird eingeblendet, solange die Funktion
            // gesperrt ist. Es ist nur Anzeige und nimmt keine Klicks an (ImageLokalAnwendenInaktiv
            // hat einen MouseUp-Handler, der ohne markierte Aktion scheitern würde).
            aktiv.IsEnabled = freigeben;
            // The inactive image is always disabled, so it never takes input whether it is shown
            // or hidden.
            inaktiv.IsEnabled = false;
            if (freigeben)
            {
                inaktiv.Visibility = Visibility.Hidden;
            }
            else
            {
                inaktiv.Visibility = Visibility.Visible;
            }
        }
        
        // prüft, ob die geplante Aufgabe AdminsRobot nicht unter dem Benutzer SYSTEM läuft
        private bool check_for_task_user()
        {
            // Exe ausführen
            try
            {
                // Returns true when the scheduled task's "run as user" line does not end in
                // "system". It returns false when it does, or when no such line is found.
                File.Delete(usertemppath + "\\schtasks_user.txt");
                Process PO = new Process();
                ProcessStartInfo PSI = new ProcessStartInfo();
                PO.StartInfo = PSI;
                PSI.CreateNoWindow = true;
                PSI.UseShellExecute = false;
                PSI.FileName = "cmd.exe";
                PSI.WindowStyle = ProcessWindowStyle.Hidden;

                // /FO LIST /v prints one "Field: value" line per field, including the run-as user,
                // and the output goes to a file that is read below.
                string cmdstring = "/c schtasks.exe /query /FO LIST /v /TN AdminsRobot >\"" + usertemppath + "\\schtasks_user.txt\"";
                PSI.Arguments = cmdstring;
                PO.Start();
                PO.WaitForExit();
                PO.Close();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // ergebnis auwerten
            bool laeuft_als_system = true;
            // The default true means that a query that failed or printed no matching line leads to
            // a return value of false.
            try
            {
                string inhalt = "";
                System.IO.StreamReader SR = new StreamReader(usertemppath + "\\schtasks_user.txt", Encoding.Default);
                while (SR.Peek() != -1)
                {
                    inhalt = SR.ReadLine();
                    if (inhalt.ToLower().Contains("run as user") || inhalt.ToLower().Contains("als benutzer"))
                    {
                        int len = inhalt.Length;
                        // Only the last six characters are compared, ignoring case. If several
                        // lines match, the last one decides.
                        if (inhalt.Substring(len - 6).ToLower() == "system")
                        {
                            laeuft_als_system = true;
                        }
                        else
                        {
                            laeuft_als_system = false;
                        }

                    }
                }
                SR.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The result is the opposite of laeuft_als_system: true means the task runs under some
            // other account.
            if (laeuft_als_system == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        void ersteinrichtung_todo_einblenden(string grund)
        {

            ErsterStartDlgBox ErsterStart = new ErsterStartDlgBox();

            if (grund == "FirstStart")
            {
                ErsterStart.CheckBoxDialog.Visibility = Visibility.Hidden;
                ErsterStart.LabelFortfahren.Content = "Klicken Sie auf Weiter, um mit der Ersteinrichtung für Benutzer " + Environment.UserName + " fortzufahren.";
            }
            // psexec vorhanden?
            bool boolPsexecOK = false;
            bool boolPslistOK = false;
            // Die Checkliste hat nur die Punkte PsExec und PsList, ein dritter Punkt fehlt nie
            bool boolItem3OK = true;

            // A missing tool hides the item's tick and enables its label and explain button.
            if (psexec_vorhanden())
            {
                boolPsexecOK = true;
            }
            if (boolPsexecOK == false)
            {
                ErsterStart.Imagebox1ok.Visibility = Visibility.Hidden;
                ErsterStart.LabelPsexec.IsEnabled = true;
                ErsterStart.ButtonPsexec.Content = "Was bedeutet das?";
                ErsterStart.ButtonPsexec.IsEnabled = true;
            }
            // pslist vorhanden?
            if (File.Exists(ardir + "\\pslist.exe"))
            {
                boolPslistOK = true;
            }
            if (boolPslistOK == false)
            {
                ErsterStart.Imagebox2ok.Visibility = Visibility.Hidden;
                ErsterStart.LabelPslist.IsEnabled = true;
                ErsterStart.ButtonPslist.Content = "Was bedeutet das?";
                ErsterStart.ButtonPslist.IsEnabled = true;
            }
            if (grund == "Help")
            {
                ErsterStart.LabelFortfahren.Visibility = Visibility.Hidden;
            }
            if (grund == "Help")
            {
                ErsterStart.CheckBoxDialog.IsChecked = true;
            }
            // The dialog is considered when this is a first start or a tool is missing. With grund
            // "Help" and everything present, only the else branch below shows it.
            if (grund == "FirstStart" || boolPsexecOK == false || boolPslistOK == false || boolItem3OK == false)
            {
                if (grund == "ToDo" || grund == "Help")
                {
                    ErsterStart.LabelFortfahren.Visibility = Visibility.Hidden;
                    ErsterStart.LabelWelcome.Content = "AdminsRobot startklar machen";
                }
                // Um x Uhr soll auch das Info-Fenster als Dialogbox erscheinen (Standardanzeige bei Aufruf: ErsterStart.Show())
                if (!File.Exists(usertemppath + "\\DontShowStartupDialog.flag"))
                {
                    ErsterStart.ShowDialog();
                }
                // gab es eine Abfrage, ob das Fenster weitergehin unterdrückt werden soll?
                if (ErsterStart.CheckBoxDialog.IsChecked == true)
                {
                    // Datei flach, damit das Fenster nicht mehr erscheint. wird nur gelöscht, wenn über MenuItemErsteinrichtung aufgerufen
                    StreamWriter sw = new StreamWriter(usertemppath + "\\DontShowStartupDialog.flag", false, Encoding.Default);
                    // The content of the flag file does not matter; only its existence suppresses
                    // the dialog. For "Help" the box is pre-checked, so the flag is written again
                    // unless the user unchecks it.
                    sw.WriteLine(" ");
                    sw.Close();
                }
            }
            else if (grund == "Help")
            {
                // In this branch nothing is written afterwards, whatever the checkbox state.
                ErsterStart.ShowDialog();
            }
        }

        private void MenuItemErsteinrichtung_Click(object sender, RoutedEventArgs e)
        {
            // Deleting the flag first makes sure the "Help" call is not suppressed and that the
            // user can decide again whether to hide the dialog.
            File.Delete(usertemppath + "\\DontShowStartupDialog.flag");
            ersteinrichtung_todo_einblenden("Help");
        }

        // getestet, geht
        private bool psexec_vorhanden()
        {
            if (File.Exists(ardir + "\\psexec.exe"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as the inline File.Exists check for pslist.exe in
        /// ersteinrichtung_todo_einblenden.
        /// </summary>
        private bool pslist_vorhanden()
        {
            if (File.Exists(ardir + "\\pslist.exe"))
            {
                return true;
            }
            return false;
        }

        private void MenuItemHilfe_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void ButtonSearchUser_Click(object sender, RoutedEventArgs e)
        {
            SearchUser();
        }

        /// <summary>
        /// Opens the user search dialog with the text from TextBoxSuchen and writes the chosen name
        /// back. A leading '&lt;' means prefix-only search: it is removed before the search and put
        /// back in front of the result.
        /// </summary>
        private void SearchUser()
        {
            string outputfile = "";
            string suchstring = "";
            // Wenn ein < in der Searchbox steht, ist die Suche auf den Anfang des Strings beschränkt
            bool suchstring_auf_anfang_beschraenkt = false;
            outputfile = usertemppath + "\\DomainUsers.txt";
            suchstring = TextBoxSuchen.Text;
            // The marker is only recognised when more text follows, so a lone "<" is passed on
            // unchanged.
            if (suchstring.Length > 1)
            {
                if (suchstring.Substring(0, 1) == "<")
                {
                    suchstring = suchstring.Substring(1);
                    suchstring_auf_anfang_beschraenkt = true;
                }
            }
            // The placeholder text counts as an empty search.
            if (suchstring == "Suche...")
            {
                suchstring = "";
            }
            // The dialog reads its results from DomainUsers.txt in usertemppath, which is the file
            // CreateDomainUserList writes.
            BenutzerSucheDlgBox BenutzerSucheBox = new BenutzerSucheDlgBox(outputfile, suchstring, lizenzcheck_durchfuehren, ardir);
            BenutzerSucheBox.ListViewBenutzerSuche.Focus();
            BenutzerSucheBox.ShowDialog();
            if (BenutzerSucheBox.DialogResult == true)
            {
                TextBoxSuchen.Text = BenutzerSucheBox.TextBoxErgebnis.Text;

                // Example: the input "<mei" searches for "mei", and a chosen result "meier"
                // becomes "<meier" in the box again.
                if (suchstring_auf_anfang_beschraenkt) 
                { 
                    TextBoxSuchen.Text = "<" + TextBoxSuchen.Text; 
                }                
            }
            // This is set to 3 whether the dialog was confirmed or cancelled.
            TextBoxSuchenNeedsFocus = 3;            
        }

        // Domänenbenutzer per ListDomainUsers.vbs in DomainUsers.txt schreiben
        private void CreateDomainUserList()
        {
            // Both paths are wrapped in double quotes so spaces in ardir or usertemppath do not
            // split the arguments.
            string cmdstring = String.Concat('"', ardir, "\\bin\\ListDomainUsers.vbs", '"', " ", '"', usertemppath, "\\DomainUsers.txt", '"');
            try
            {
                ProcessStartInfo PSI = new ProcessStartInfo();
                PSI.CreateNoWindow = true;
                PSI.UseShellExecute = false;
                PSI.FileName = "cscript.exe";
                PSI.WindowStyle = ProcessWindowStyle.Normal;
                PSI.Arguments = cmdstring;
                // The process is not waited for, so DomainUsers.txt may still be incomplete when
                // this method returns.
                Process.Start(PSI);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void TextBoxSuchen_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab in the search box opens the user search instead of only moving focus on.
            if (e.Key == Key.Tab)
            {
                SearchUser();
            }
        }

        private void ButtonSearchUser_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void TextBoxSuchen_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxSuchen.SelectAll();
        }
        

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role.
        /// Under User Account Control, a process that is not elevated returns false even for an
        /// administrator account.
        /// </summary>
        private bool isAdmin()
        {
            System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);
            bool ist_admin = false;
            ist_admin = principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            return ist_admin;
        }
    }
}
