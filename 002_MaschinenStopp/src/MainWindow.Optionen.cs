/*
 * Handles the main window's options, function-key bindings, list columns, log window and shutdown,
 * keeping their state in flat text files under the user folders. optionen_einlesen fills the
 * option fields from Options.cfg. The function-key combo box changes one of the 24 bindings, which
 * optionen_speichern_F writes back before the file is read again. The Shortcut handlers look up
 * the bound action by name and apply it to the marked objects. Command strings pass through
 * variablen_ersetzen, which inserts object properties, paths, a broadcast address, times and
 * environment variables. The log list box is the master copy of the log, and closing saves column
 * widths before Environment.Exit ends the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Security.Principal;
using System.IO;
using System.Media;
using System.Windows.Media;
using System.Windows.Media.Effects;


namespace MaschinenStopp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 


    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rewrites Options.cfg with the current bindings through a temporary copy. Every line is
        /// copied to Options.tmp, but a line that starts with a key prefix such as "F3:" is swapped
        /// for that key's current entry. Options.tmp then takes the old file's place. Other
        /// settings, and any keys the file lists, keep their original order.
        /// </summary>
        private void optionen_speichern_F()
        {
            // Belegung der Funktionstasten in die Optionsdatei zurückschreiben
            string zeile = "";
            // The prefixes include the colon so that "F1:" does not match the lines for F10, F11
            // or F12. tasten and neuezeilen are parallel: index i in one belongs to index i in the
            // other.
            string[] tasten = { "F1:", "F2:", "F3:", "F4:", "F5:", "F6:", "F7:", "F8:", "F9:", "F10:", "F11:", "F12:",
                                "ShiftF1:", "ShiftF2:", "ShiftF3:", "ShiftF4:", "ShiftF5:", "ShiftF6:", "ShiftF7:", "ShiftF8:", "ShiftF9:", "ShiftF10:", "ShiftF11:", "ShiftF12:" };
            string[] neuezeilen = { "F1:" + f1action, "F2:" + f2action, "F3:" + f3action, "F4:" + f4action, "F5:" + f5action, "F6:" + f6action,
                                    "F7:" + f7action, "F8:" + f8action, "F9:" + f9action, "F10:" + f10action, "F11:" + f11action, "F12:" + f12action,
                                    "ShiftF1:" + shiftf1action, "ShiftF2:" + shiftf2action, "ShiftF3:" + shiftf3action, "ShiftF4:" + shiftf4action,
                                    "ShiftF5:" + shiftf5action, "ShiftF6:" + shiftf6action, "ShiftF7:" + shiftf7action, "ShiftF8:" + shiftf8action,
                                    "ShiftF9:" + shiftf9action, "ShiftF10:" + shiftf10action, "ShiftF11:" + shiftf11action, "ShiftF12:" + shiftf12action };
            // Both files use the same Encoding.Default that optionen_einlesen uses, so action
            // names with umlauts read back as they were written.
            StreamReader optionsfile = new StreamReader(useroptionspath + "\\Options.cfg", System.Text.Encoding.Default);
            StreamWriter tempfile = new StreamWriter(useroptionspath + "\\Options.tmp", false, System.Text.Encoding.Default);
            // Peek returns -1 only at the end of the stream, so an empty line inside the file is
            // still copied.
            while (optionsfile.Peek() != -1)
            {
                zeile = optionsfile.ReadLine();
                for (int i = 0; i < tasten.Length; i++)
                {
                    // The match is ordinal, so a line is replaced only when its key is written
                    // exactly as "F1:" to "ShiftF12:". The prefixes are distinct, so at most one
                    // of them can match and break ends the search.
                    if (zeile.StartsWith(tasten[i], StringComparison.Ordinal))
                    {
                        zeile = neuezeilen[i];
                        break;
                    }
                }
                tempfile.WriteLine(zeile);
            }
            // Both streams must be closed before the delete and the move, because open handles
            // would make File.Delete or File.Move fail.
            optionsfile.Close();
            tempfile.Close();
            // The delete comes first because File.Move does not overwrite an existing target.
            // Between the two calls, Options.tmp alone holds the options.
            File.Delete(useroptionspath + "\\Options.cfg");
            File.Move(useroptionspath + "\\Options.tmp", useroptionspath + "\\Options.cfg");
        }

        private void optionen_einlesen()
        {
            // Optionen aus Options.cfg einlesen, je Zeile "Schlüssel:Wert" (geteilt am ersten ":", der
            // Wert darf selbst ":" enthalten). Was die Datei nicht nennt, behält die Vorgabe. Fehlt die
            // Datei, wird sie mit allen 24 Funktionstasten und den Vorgaben angelegt, denn
            // optionen_speichern_F ersetzt nur vorhandene Zeilen. Kein Schlüssel darf mit "F" oder
            // "ShiftF" beginnen, sonst hält OptionenHotkeysAktualisieren ihn für eine Funktionstaste.
            string optionsdatei = useroptionspath + "\\Options.cfg";
            // All keys and settings are reset before the file is read. A binding or setting
            // removed from the file therefore falls back to "<frei>" or its default when the file
            // is read again.
            for (int i = 1; i <= 12; i++)
            {
                F_Taste_belegen("F" + i.ToString(), "<frei>");
                F_Taste_belegen("ShiftF" + i.ToString(), "<frei>");
            }
            global_objektepath = ardir;
            subnetmask = "255.255.255.0";
            clearlogfileonstartup = true;
            gl_runscripts_whenarshare = false;
            gl_logentry_whenarshare = false;
            gl_windowvisible_whenarshare = false;
            gl_scriptdelay_whenarshare = 60;
            // Resetting both column counters makes a repeated call fill the column arrays from the
            // start instead of appending after the previous entries.
            spalten_objekte_counter = 0;
            spalten_auswahl_counter = 0;

            if (!File.Exists(optionsdatei))
            {
                // If the file cannot be created, the catch leaves no file behind. The read below
                // then fails as well, and all defaults set above stay in effect.
                try
                {
                    StreamWriter sw = new StreamWriter(optionsdatei, false, Encoding.Default);
                    for (int i = 1; i <= 12; i++)
                    {
                        sw.WriteLine("F" + i.ToString() + ":<frei>");
                    }
                    for (int i = 1; i <= 12; i++)
                    {
                        sw.WriteLine("ShiftF" + i.ToString() + ":<frei>");
                    }
                    // The new file holds exactly the defaults set above, so reading it back gives
                    // the same values as having no file at all.
                    sw.WriteLine("GlobaleObjekte:" + global_objektepath);
                    sw.WriteLine("Subnetzmaske:" + subnetmask);
                    sw.WriteLine("LogfileBeimStartLeeren:" + clearlogfileonstartup.ToString());
                    sw.WriteLine("ArShareSkripteAusfuehren:" + gl_runscripts_whenarshare.ToString());
                    sw.WriteLine("ArShareLogeintrag:" + gl_logentry_whenarshare.ToString());
                    sw.WriteLine("ArShareFensterSichtbar:" + gl_windowvisible_whenarshare.ToString());
                    sw.WriteLine("ArShareSkriptVerzoegerung:" + gl_scriptdelay_whenarshare.ToString());
                    sw.Close();
                }
                catch (Exception)
                {
                }
            }

            try
            {
                // Any exception while reading ends the loop silently. Settings read before the
                // failing line keep their new values, and the rest keep their defaults.
                StreamReader sr = new StreamReader(optionsdatei, Encoding.Default);
                while (sr.Peek() != -1)
                {
                    string zeile = sr.ReadLine();
                    int pos = zeile.IndexOf(':');
                    if (pos < 1)
                    {
                        continue;
                    }
                    // Keys are trimmed and lowercased, so "SUBNETZMASKE" and "Subnetzmaske" mean
                    // the same, and every case label below must be written in lower case.
                    string schluessel = zeile.Substring(0, pos).Trim().ToLower();
                    string wert = zeile.Substring(pos + 1).Trim();
                    bool janein;
                    int zahl;
                    switch (schluessel)
                    {
                        case "globaleobjekte":
                            global_objektepath = wert;
                            break;
                        case "subnetzmaske":
                            subnetmask = wert;
                            break;
                        case "logfilebeimstartleeren":
                            // bool.TryParse ignores case, so "true" and "False" are both accepted.
                            // A word it cannot read, such as "ja", leaves the default unchanged.
                            if (bool.TryParse(wert, out janein)) { clearlogfileonstartup = janein; }
                            break;
                        case "arshareskripteausfuehren":
                            if (bool.TryParse(wert, out janein)) { gl_runscripts_whenarshare = janein; }
                            break;
                        case "arsharelogeintrag":
                            if (bool.TryParse(wert, out janein)) { gl_logentry_whenarshare = janein; }
                            break;
                        case "arsharefenstersichtbar":
                            if (bool.TryParse(wert, out janein)) { gl_windowvisible_whenarshare = janein; }
                            break;
                        case "arshareskriptverzoegerung":
                            // A delay that is not a whole number keeps the default of 60.
                            if (int.TryParse(wert, out zahl)) { gl_scriptdelay_whenarshare = zahl; }
                            break;
                        case "spalteobjekte":
                        case "spalteauswahl":
                            // eine Spalte je Zeile: Eigenschaft,Überschrift,True|False (eingeblendet)
                            string[] teile = wert.Split(',');
                            spalte neuespalte = new spalte();
                            // Example: "SpalteObjekte: Hostname, Rechner, False" gives Name
                            // "Hostname", Alias "Rechner" and a hidden column. "SpalteObjekte:
                            // Type" gives a shown column headed "Type".
                            neuespalte.Name = teile[0].Trim();
                            neuespalte.Alias = neuespalte.Name;
                            neuespalte.Eingeblendet = true;
                            if (teile.Length > 1) { neuespalte.Alias = teile[1].Trim(); }
                            // A third part that is not a boolean leaves the column shown.
                            if (teile.Length > 2 && bool.TryParse(teile[2].Trim(), out janein)) { neuespalte.Eingeblendet = janein; }
                            // The column order follows the line order in the file. Entries beyond
                            // the array's capacity are dropped without any message.
                            if (schluessel == "spalteobjekte" && spalten_objekte_counter < myspalte_objekte.Length)
                            {
                                myspalte_objekte[spalten_objekte_counter] = neuespalte;
                                spalten_objekte_counter++;
                            }
                            if (schluessel == "spalteauswahl" && spalten_auswahl_counter < myspalte_auswahl.Length)
                            {
                                myspalte_auswahl[spalten_auswahl_counter] = neuespalte;
                                spalten_auswahl_counter++;
                            }
                            break;
                        default:
                            // F1 bis F12 und ShiftF1 bis ShiftF12; andere Schlüssel ändern nichts
                            F_Taste_belegen(schluessel, wert);
                            break;
                    }
                }
                sr.Close();
            }
            catch (Exception)
            {
            }

            // Nennt die Datei keine Spalten, werden alle Eigenschaften der Objekte unter ihrem Namen gezeigt
            string[] eigenschaften = { "Hostname", "Mac1", "Mac2", "Mac3", "Comment1", "Comment2", "Comment3", "Comment4", "Type" };
            // The defaults fill nine entries, so each column array must hold at least nine
            // elements. Each list gets the defaults on its own, so a file with only SpalteObjekte
            // lines still gives the selection list all nine columns.
            if (spalten_objekte_counter == 0)
            {
                foreach (string eigenschaft in eigenschaften)
                {
                    myspalte_objekte[spalten_objekte_counter] = new spalte { Name = eigenschaft, Alias = eigenschaft, Eingeblendet = true };
                    spalten_objekte_counter++;
                }
            }
            if (spalten_auswahl_counter == 0)
            {
                foreach (string eigenschaft in eigenschaften)
                {
                    myspalte_auswahl[spalten_auswahl_counter] = new spalte { Name = eigenschaft, Alias = eigenschaft, Eingeblendet = true };
                    spalten_auswahl_counter++;
                }
            }
        }

        private void F_Taste_belegen(string taste, string aktionsname)
        {
            // taste wie in Options.cfg ("F1" bis "ShiftF12"), ohne Beachtung der Groß-/Kleinschreibung
            switch (taste.ToLower())
            {
                // A name that matches no case, such as "F13" or "subnetzmaske", falls through the
                // switch and changes nothing. This is what lets optionen_einlesen pass every
                // unknown key here.
                case "f1": f1action = aktionsname; break;
                case "f2": f2action = aktionsname; break;
                case "f3": f3action = aktionsname; break;
                case "f4": f4action = aktionsname; break;
                case "f5": f5action = aktionsname; break;
                case "f6": f6action = aktionsname; break;
                case "f7": f7action = aktionsname; break;
                case "f8": f8action = aktionsname; break;
                case "f9": f9action = aktionsname; break;
                case "f10": f10action = aktionsname; break;
                case "f11": f11action = aktionsname; break;
                case "f12": f12action = aktionsname; break;
                case "shiftf1": shiftf1action = aktionsname; break;
                case "shiftf2": shiftf2action = aktionsname; break;
                case "shiftf3": shiftf3action = aktionsname; break;
                case "shiftf4": shiftf4action = aktionsname; break;
                case "shiftf5": shiftf5action = aktionsname; break;
                case "shiftf6": shiftf6action = aktionsname; break;
                case "shiftf7": shiftf7action = aktionsname; break;
                case "shiftf8": shiftf8action = aktionsname; break;
                case "shiftf9": shiftf9action = aktionsname; break;
                case "shiftf10": shiftf10action = aktionsname; break;
                case "shiftf11": shiftf11action = aktionsname; break;
                case "shiftf12": shiftf12action = aktionsname; break;
            }
        }

        private void F_Tasten_ComboBox_fuellen()
        {
            // zuerst der Platzhalter "Fx", dann die 24 Tasten mit ihrer Belegung, z.B. "F1: PingTool"
            string[] belegungen = { f1action, f2action, f3action, f4action, f5action, f6action, f7action, f8action, f9action, f10action, f11action, f12action,
                                    shiftf1action, shiftf2action, shiftf3action, shiftf4action, shiftf5action, shiftf6action,
                                    shiftf7action, shiftf8action, shiftf9action, shiftf10action, shiftf11action, shiftf12action };
            // Clearing the list and setting SelectedItem can raise SelectionChanged.
            // ComboBoxF_Tasten_SelectionChanged ignores such events through its focus test and its
            // placeholder test.
            ComboBoxF_Tasten.Items.Clear();
            ComboBoxF_Tasten.Items.Add(ComboBoxF_TastenPlatzhalter);
            for (int i = 0; i < 12; i++)
            {
                // The text before the first colon is the key name that
                // ComboBoxF_Tasten_SelectionChanged cuts out again, so the form "F1: Aktion" must
                // be kept.
                ComboBoxF_Tasten.Items.Add("F" + (i + 1).ToString() + ": " + belegungen[i]);
            }
            for (int i = 0; i < 12; i++)
            {
                // Shift keys sit at indexes 12 to 23 of belegungen, so ShiftF1 reads
                // belegungen[12].
                ComboBoxF_Tasten.Items.Add("ShiftF" + (i + 1).ToString() + ": " + belegungen[i + 12]);
            }
            ComboBoxF_Tasten.SelectedItem = ComboBoxF_TastenPlatzhalter;
        }

        private void ComboBoxF_Tasten_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Wie bei der Ping-Combobox nur auf eine Auswahl des Benutzers reagieren, nicht auf das
            // Füllen und Zurücksetzen der Liste.
            IInputElement focusedControl = Keyboard.FocusedElement;
            // When no element has focus, the check is skipped and the handler continues. Any
            // focused element whose full type name is not ComboBoxItem ends it.
            if (focusedControl != null)
            {
                if (focusedControl.GetType().ToString() != "System.Windows.Controls.ComboBoxItem")
                {
                    return;
                }
            }
            // The placeholder is compared by reference, so only the exact object added in
            // F_Tasten_ComboBox_fuellen counts as the placeholder.
            if (ComboBoxF_Tasten.SelectedItem == null || ComboBoxF_Tasten.SelectedItem == ComboBoxF_TastenPlatzhalter)
            {
                return;
            }
            // Die markierte Aktion wird auf die gewählte Taste gelegt; ohne markierte Aktion wird die
            // Taste nach Rückfrage freigegeben.
            string eintrag = ComboBoxF_Tasten.SelectedItem.ToString();
            // Example: "ShiftF3: PingTool" gives taste "ShiftF3". Every entry except the
            // placeholder contains a colon, so IndexOf cannot return -1 here.
            string taste = eintrag.Substring(0, eintrag.IndexOf(':'));
            string aktionsname = "<frei>";
            if (ListViewAlleAktionen.SelectedItems.Count > 0)
            {
                // When several actions are marked, only the first is used. The items of
                // ListViewAlleAktionen must be strings for this cast to work.
                aktionsname = (string)ListViewAlleAktionen.SelectedItems[0];
            }
            else
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Es ist keine Aktion markiert. Soll die Belegung von " + taste + " entfernt werden?", "Taste freigeben", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes)
                {
                    // Resetting to the placeholder raises this handler again, and that call
                    // returns at the placeholder test.
                    ComboBoxF_Tasten.SelectedItem = ComboBoxF_TastenPlatzhalter;
                    return;
                }
            }
            // The order matters. The field is set first, optionen_speichern_F writes all 24
            // fields, optionen_einlesen reads the file back so that fields and file agree, and
            // then the combo box is refilled from the fields. If Options.cfg has no line for this
            // key, the write changes nothing and the read-back resets the key to "<frei>".
            F_Taste_belegen(taste, aktionsname);
            optionen_speichern_F();
            optionen_einlesen();
            F_Tasten_ComboBox_fuellen();
            logg(taste + " ist belegt mit: " + aktionsname);
        }

        private void F_Taste_ausfuehren(string aktionsname)
        {
            // eine nicht belegte Taste tut nichts
            if (aktionsname == "" || aktionsname == "<frei>")
            {
                return;
            }
            // wie "PingTool auf markierte Objekte": Aktion suchen und auf die markierten Objekte anwenden
            bool gefunden = false;
            // Names are compared without regard to case, and the loop does not stop at a match. If
            // two actions share a name, the later one in myaktion is used.
            for (int zahl = 0; zahl < myaktion_counter; zahl++)
            {
                if (myaktion[zahl].Name.ToLower() == aktionsname.ToLower())
                {
                    aktuelle_aktion = myaktion[zahl];
                    gefunden = true;
                }
            }
            if (gefunden)
            {
                // aktions_pcs_ermitteln runs before AktionAnwenden, and aktionsquelle holds
                // "funktionstaste" while the action is applied.
                aktions_pcs_ermitteln("");
                aktionsquelle = "funktionstaste";
                AktionAnwenden(0, "", "");
            }
            else
            {
                // A binding whose name matches no loaded action only shows a message and runs
                // nothing.
                msg("Aktion '" + aktionsname + "' nicht vorhanden.");
            }
        }

        /// <summary>
        /// Each handler reads its binding field at the moment the key is pressed, so a new binding
        /// takes effect at once for all 24 handlers.
        /// </summary>
        private void Shortcut_ClickF1(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f1action);
        }

        private void Shortcut_ClickF2(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f2action);
        }

        private void Shortcut_ClickF3(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f3action);
        }

        private void Shortcut_ClickF4(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f4action);
        }

        private void Shortcut_ClickF5(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f5action);
        }

        private void Shortcut_ClickF6(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f6action);
        }

        private void Shortcut_ClickF7(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f7action);
        }

        private void Shortcut_ClickF8(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f8action);
        }

        private void Shortcut_ClickF9(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f9action);
        }

        private void Shortcut_ClickF10(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f10action);
        }

        private void Shortcut_ClickF11(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f11action);
        }

        private void Shortcut_ClickF12(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(f12action);
        }

        private void Shortcut_ClickShiftF1(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf1action);
        }

        private void Shortcut_ClickShiftF2(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf2action);
        }

        private void Shortcut_ClickShiftF3(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf3action);
        }

        private void Shortcut_ClickShiftF4(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf4action);
        }

        private void Shortcut_ClickShiftF5(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf5action);
        }

        private void Shortcut_ClickShiftF6(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf6action);
        }

        private void Shortcut_ClickShiftF7(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf7action);
        }

        private void Shortcut_ClickShiftF8(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf8action);
        }

        private void Shortcut_ClickShiftF9(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf9action);
        }

        private void Shortcut_ClickShiftF10(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf10action);
        }

        private void Shortcut_ClickShiftF11(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf11action);
        }

        private void Shortcut_ClickShiftF12(object sender, ExecutedRoutedEventArgs e)
        {
            F_Taste_ausfuehren(shiftf12action);
        }

        private void Shortcut_ClickCTRLF(object sender, ExecutedRoutedEventArgs e)
        {
            // Strg+F: Aktionen filtern
            SucheNachAktionen();
        }

        private void Shortcut_ClickCTRLP(object sender, ExecutedRoutedEventArgs e)
        {
            // Strg+P: Ping auf die Auswahl
            PingAufAuswahl();
        }

        private void Shortcut_ClickCTRLQ(object sender, ExecutedRoutedEventArgs e)
        {
            // Strg+Q: beenden wie Datei/Beenden, mit Window_Closing und AdminsRobotBeenden
            this.Close();
        }

        private void Shortcut_ClickCTRLS(object sender, ExecutedRoutedEventArgs e)
        {
            // Strg+S: Benutzer suchen
            SearchUser();
        }

        private void Shortcut_ClickESC(object sender, ExecutedRoutedEventArgs e)
        {
            // Esc: wirkt wie "Ausführung abbrechen", solange die Schaltfläche zu sehen ist, und schließt
            // einen offenen Aktionsfilter
            if (ButtonAusfuehrungAbbrechen.Visibility == Visibility.Visible)
            {
                // This sets the same flag that ButtonAusfuehrungAbbrechen_Click sets, and only
                // while that button is visible.
                ausfuehrung_abbrechen = true;
            }
            // The two checks are independent, so one Esc press can both cancel a run and close the
            // filter.
            if (TextBoxFilter.Visibility == Visibility.Visible)
            {
                ImageX_geklickt();
            }
        }

        private void MenuItemOptionen_Click(object sender, RoutedEventArgs e)
        {
            // Options.cfg im Editor bearbeiten; es wird gewartet, bis der Editor geschlossen ist, und die
            // Datei dann neu eingelesen. Spalten und "Logfile beim Start leeren" wirken erst beim
            // nächsten Start.
            string global_objektepath_alt = global_objektepath;
            // The path is quoted because the user folder may contain spaces. The editor is waited
            // for, so optionen_einlesen reads the saved file.
            ProzessStarten_WaitForExit("notepad.exe", "\"" + useroptionspath + "\\Options.cfg\"");
            optionen_einlesen();
            F_Tasten_ComboBox_fuellen();
            // Only a changed GlobaleObjekte path triggers a reload. Example: changing it to
            // "D:\Daten" points global_objects_file at "D:\Daten\GlobalObjects.txt" and reads the
            // objects again.
            if (global_objektepath != global_objektepath_alt)
            {
                global_objects_file = global_objektepath + "\\GlobalObjects.txt";
                ObjekteAktualisieren("click");
            }
        }

        private void VariablenSetzen()
        {
            // Registers the 18 built-in variable names in a fixed order. variablen_ersetzen walks
            // the same arrays up to variable_counter, so variable_original and variable_alias must
            // hold at least 18 entries.
            string[] variablen = { "%ARDIR%", "%ARSHARE%", "%LOGDIR%", "%LOGSHARE%", "%ARFILE%", "%HOSTNAME%", "%MACADDRESS%",
                                   "%COMMENT1%", "%COMMENT1WORD1%", "%COMMENT2%", "%COMMENT2WORD1%", "%COMMENT3%", "%COMMENT3WORD1%",
                                   "%COMMENT4%", "%COMMENT4WORD1%", "%TYPE%", "%BROADCASTADDRESS%", "%TIMEPLUS05%" };
            int nummer = 0;
            foreach (string variable in variablen)
            {
                variable_original[nummer] = variable;
                // An empty alias means there is no second spelling, and variablen_ersetzen then
                // skips the alias replacement for that entry.
                variable_alias[nummer] = "";
                nummer++;
            }
            variable_counter = nummer;
        }

        private string variablen_ersetzen(string befehl, maschine pc)
        {
            // Die Variablen aus VariablenSetzen (und ihre Aliase), %PORTCHECK%, %TIMEPLUSnn% und die
            // Umgebungsvariablen werden ohne Rücksicht auf Groß-/Kleinschreibung durch die Werte des Objekts ersetzt.
            string[] kommentare = { pc.Comment1, pc.Comment2, pc.Comment3, pc.Comment4 };
            // The built-in variables are replaced before the environment variables, so a built-in
            // name always wins over an environment variable of the same name.
            for (int i = 0; i < variable_counter; i++)
            {
                string variable = variable_original[i];
                string wert = null;
                // The ifs give each variable its value. A name not matched here, such as
                // %TIMEPLUS05%, keeps wert as null and is skipped below.
                if (variable == "%ARDIR%") { wert = ardir; }
                if (variable == "%ARSHARE%") { wert = arshare; }
                if (variable == "%LOGDIR%" || variable == "%LOGSHARE%") { wert = userlogpath; }
                // Example: action "Reboot" with Dateityp ".cmd" gives the quoted path
                // arshare\Files\Reboot.cmd. aktuelle_aktion must therefore be set before the
                // replacement runs.
                if (variable == "%ARFILE%") { wert = "\"" + arshare + "\\Files\\" + aktuelle_aktion.Name + aktuelle_aktion.Dateityp + "\""; }
                if (variable == "%HOSTNAME%") { wert = pc.Name; }
                // Only the first MAC address is used, and a null entry becomes an empty string.
                if (variable == "%MACADDRESS%") { wert = pc.Mac[0] ?? ""; }
                if (variable == "%TYPE%") { wert = pc.Type ?? ""; }
                if (variable.StartsWith("%COMMENT"))
                {
                    // %COMMENTn% ist der Kommentar n, %COMMENTnWORD1% sein erstes Wort
                    wert = kommentare[variable[8] - '1'] ?? "";
                    if (variable.EndsWith("WORD1%")) { wert = wert.Trim().Split(' ')[0]; }
                }
                // Die Namensauflösung dauert, deshalb nur, wenn die Broadcastadresse gebraucht wird
                if (variable == "%BROADCASTADDRESS%" && befehl.ToUpper().Contains(variable))
                {
                    wert = Broadcastadresse(GetDNS(pc.Name, 1000), subnetmask);
                }
                // %TIMEPLUS05% ersetzt timeplus_ersetzen weiter unten
                if (wert == null) continue;
                // Regex.Escape makes the name match literally, and IgnoreCase lets "%hostname%"
                // match as well. Doubling $ stops a value such as "a$1" from being read as a group
                // reference.
                befehl = Regex.Replace(befehl, Regex.Escape(variable), wert.Replace("$", "$$"), RegexOptions.IgnoreCase);
                if (variable_alias[i] != "")
                {
                    // The alias gets exactly the same value as its variable.
                    befehl = Regex.Replace(befehl, Regex.Escape(variable_alias[i]), wert.Replace("$", "$$"), RegexOptions.IgnoreCase);
                }
            }
            // %PORTCHECK% needs no escaping, because % and letters have no special meaning in a
            // regex. It becomes the quoted path of PortCheck.exe in arshare.
            befehl = Regex.Replace(befehl, "%PORTCHECK%", ("\"" + arshare + "\\PortCheck.exe\"").Replace("$", "$$"), RegexOptions.IgnoreCase);
            // Time variables are replaced after the fixed variables and before the environment
            // variables.
            befehl = timeplus_ersetzen(befehl);
            for (int i = 0; i < myumgebung_counter; i++)
            {
                string variable = "%" + myumgebung[i].Name + "%";
                // This cheap IndexOf test saves building a regex for each environment variable
                // that does not occur in the command.
                if (befehl.IndexOf(variable, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    befehl = Regex.Replace(befehl, Regex.Escape(variable), myumgebung[i].Wert.Replace("$", "$$"), RegexOptions.IgnoreCase);
                }
            }
            return befehl;
        }

        private void ImageImport_Click(object sender, MouseButtonEventArgs e)
        {
            pcs_importieren();

        }

        private void ImageExport_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ImageLoeschen_Click(object sender, RoutedEventArgs e)
        {

            // Only a non-empty selection list is cleared and recorded as a history step, so
            // clicking on an empty list adds no empty step.
            if (this.ListViewAktionen.Items.Count > 0)
            {
                SelectedPcCollection.Clear();
                LabelAnzahlObjekteAktualisieren();
                verlauf_snapshot("Eingabe");
                this.ComboBoxGruppen.SelectedIndex = 0;

            }
            // The apply button state and the focus are updated in either case.
            EnableDisableAnwendenButton();
            this.ListViewAktionen.Focus();
        }

        private void AlleAktionenLoeschen_Click(object sender, RoutedEventArgs e)
        {

        }
        private void SpaltenErstellen_AlleObjekte()
        {
            var bc = new BrushConverter();
            // The count is read once and RemoveAt(0) runs that many times, which empties the
            // collection. Removing at a growing index would skip columns as they move up.
            int alleSpaltenCount = GridViewControlAlleObjekte.Columns.Count;
            for (int j = 0; j < alleSpaltenCount; j++)
            {
                GridViewControlAlleObjekte.Columns.RemoveAt(0);
            }
            for (int i = 0; i < spalten_objekte_counter; i++)
            {
                // Hidden entries get no GridViewColumn at all. The visible columns are therefore
                // only the shown entries, in order, and the widths in columns.txt are matched
                // against these.
                if (myspalte_objekte[i].Eingeblendet)
                {
                    GridViewColumn gvc = new GridViewColumn();
                    GridViewColumnHeader gvch = new GridViewColumnHeader();
                    gvch.Background = (Brush)bc.ConvertFrom("#FFF9F9F9");
                    gvch.Click += new RoutedEventHandler(SortClickListViewAlleObjekte);
                    gvch.Content = myspalte_objekte[i].Alias;
                    gvch.FontSize = 11;
                    // Tag carries the property name that SortClickListViewAlleObjekte sorts by,
                    // while Content carries the visible heading, so the alias may differ from the
                    // sort key.
                    gvch.Tag = myspalte_objekte[i].Name;
                    gvc.Header = gvch;
                    // The binding path is the column's Name, so it must be a property of the row
                    // objects. A WPF binding to an unknown property leaves the cell empty instead
                    // of throwing.
                    gvc.DisplayMemberBinding = (new Binding(myspalte_objekte[i].Name));
                    GridViewControlAlleObjekte.Columns.Add(gvc);
                }
            }
        }

        /// <summary>
        /// Sortiert die Objektliste nach der Eigenschaft im Tag des Spaltenkopfs; ein zweiter Klick
        /// auf denselben Kopf kehrt die Richtung um.
        /// </summary>
        private void SortClickListViewAlleObjekte(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader spaltenkopf = sender as GridViewColumnHeader;
            string feld = spaltenkopf.Tag as string;

            // _CurSortCol and _CurAdorner are shared with SortClickListViewAktionen, so the
            // previous marker is removed even when it sat on a header of the other list. This
            // list's sort is cleared first, so it is sorted by one column at a time.
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                ListViewAlleObjekte.Items.SortDescriptions.Clear();
            }

            System.ComponentModel.ListSortDirection richtung = System.ComponentModel.ListSortDirection.Ascending;
            // Example: the first click on Hostname sorts ascending. A second click finds the same
            // header with an ascending marker and sorts descending, and a third click finds
            // descending and goes back to ascending.
            if (_CurSortCol == spaltenkopf && _CurAdorner.Direction == richtung)
            {
                richtung = System.ComponentModel.ListSortDirection.Descending;
            }

            _CurSortCol = spaltenkopf;
            // The adorner draws the direction marker on the header. It is kept in _CurAdorner so
            // the next click can remove it and read its Direction.
            _CurAdorner = new SortAdorner(_CurSortCol, richtung);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            // The sort key is the property name from Tag, not the visible heading.
            ListViewAlleObjekte.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(feld, richtung));
        }
        private void SpaltenErstellen_SelectedObjekte()
        {
            var bc = new BrushConverter();
            
            int alleSpaltenCount = GridViewControlSelectedObjekte.Columns.Count;
            // As with the object list, the count is read once and the first column is removed that
            // many times.
            for (int k = 0; k < alleSpaltenCount; k++)
            {
                GridViewControlSelectedObjekte.Columns.RemoveAt(0);
            }
            for (int i = 0; i < spalten_auswahl_counter; i++)
            {
                if (myspalte_auswahl[i].Eingeblendet)
                {
                    GridViewColumn gvc = new GridViewColumn();
                    GridViewColumnHeader gvch = new GridViewColumnHeader();
                    gvch.Background = (Brush)bc.ConvertFrom("#FFF9F9F9");
                    // Headers of the selection list are wired to SortClickListViewAktionen, which
                    // sorts ListViewAktionen rather than the object list.
                    gvch.Click += new RoutedEventHandler(SortClickListViewAktionen);
                    gvch.Content = myspalte_auswahl[i].Alias;
                    gvch.FontSize = 11;
                    gvch.Tag = myspalte_auswahl[i].Name;
                    gvc.Header = gvch;
                    gvc.DisplayMemberBinding = (new Binding(myspalte_auswahl[i].Name));
                    GridViewControlSelectedObjekte.Columns.Add(gvc);

                }
            }

        }

        private void SortClickListViewAktionen(object sender, RoutedEventArgs e)
        {
            // Sortiert die Auswahl nach der Eigenschaft im Tag des Spaltenkopfs; ein zweiter Klick auf
            // denselben Kopf kehrt die Richtung um.
            GridViewColumnHeader onClick_column_header = sender as GridViewColumnHeader;

            string column_bezeichnung = onClick_column_header.Tag as string;

            // This shares the sort state with the object list, so a click here also removes the
            // marker from a header there.
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                this.ListViewAktionen.Items.SortDescriptions.Clear();
            }

            System.ComponentModel.ListSortDirection newDir = System.ComponentModel.ListSortDirection.Ascending;
            // The direction rule is the same as in SortClickListViewAlleObjekte: only a repeated
            // click on an ascending header sorts descending.
            if (_CurSortCol == onClick_column_header && _CurAdorner.Direction == newDir)
            {
                newDir = System.ComponentModel.ListSortDirection.Descending;
            }

            _CurSortCol = onClick_column_header;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            this.ListViewAktionen.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(column_bezeichnung, newDir));
        }
        private void ListViewAlleObjekte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LabelAnzahlAlleObjekteAktualisieren();
            EnableDisableHinzufuegenButton();
        }

        private void ListViewAktionen_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string hostname = "";
            // When several rows are selected, the loop leaves the host name of the last item in
            // SelectedItems. When none is selected, the name stays empty.
            foreach (PcData pc in ListViewAktionen.SelectedItems)
            {
                hostname = pc.Hostname;

            }
                // The element directly under the mouse is compared by its full type name. Double
                // clicks on a scrollbar thumb, a scroll button, a header or the empty scroll area
                // end the handler.
                string strSender = e.MouseDevice.DirectlyOver.GetType().ToString();
                // Bei Sortierung wird auch die List.ViewDetails.Header angeklickt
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
                // Prüfung, ob Klick auf ListViewItem oder nebendran
                if (e.OriginalSource is ListViewItem)
                {

                    msg(hostname);
                }
                objekteigenschaften_anzeigen(hostname, "SelectedObjekte");
            
        }

        private void ListViewAlleObjekte_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string hostname = "";
            // As in the selection list, the last selected row gives the host name, and an empty
            // selection gives an empty name.
            foreach (PcData pc in ListViewAlleObjekte.SelectedItems)
            {
                hostname = pc.Hostname;
            }
            // Doppelklicks auf Bildlaufleiste oder Spaltenkopf (Sortierung) öffnen nichts.
            string strSender = e.MouseDevice.DirectlyOver.GetType().ToString();
            if (strSender == "System.Windows.Controls.Primitives.Thumb" || strSender == "System.Windows.Controls.Primitives.RepeatButton" ||
                strSender == "System.Windows.Controls.GridViewColumnHeader" || strSender == "System.Windows.Controls.ScrollViewer")
            {
                return;
            }
            objekteigenschaften_anzeigen(hostname, "AlleObjekte");
        }


        private void ObjekteAktualisieren_Click()
        {
            // The collection and the counter are reset first, and then the global object file is
            // read before the local one.
            PcCollection.Clear();
            mypc_counter = 0;
            objekte_einlesen(global_objects_file);
            objekte_einlesen(local_objects_file);

        }


        private void ContextMenuLogfileFensterAufbauen()
        {
            System.Windows.Controls.ContextMenu contextmenu = new System.Windows.Controls.ContextMenu();
            contextmenu.StaysOpen = true;
            this.ListBoxLog.ContextMenu = contextmenu;
            // The Name values are the keys that LogfileContextMenuItem_Click dispatches on.
            // Headers can change freely, but names must stay in step with that handler.
            System.Windows.Controls.MenuItem menuItem1 = new System.Windows.Controls.MenuItem();
            menuItem1.Header = "Befehl erneut ausführen";
            menuItem1.Name = "ErneutAusfuehrenIVD";
            menuItem1.Click += new RoutedEventHandler(LogfileContextMenuItem_Click);
            contextmenu.Items.Add(menuItem1);
            System.Windows.Controls.MenuItem menuItem2 = new System.Windows.Controls.MenuItem();
            menuItem2.Header = "Befehl in Zwischenablage kopieren";
            menuItem2.Name = "BefehlInZwischenablageIVD";
            menuItem2.Click += new RoutedEventHandler(LogfileContextMenuItem_Click);
            contextmenu.Items.Add(menuItem2);
            contextmenu.Items.Add(new System.Windows.Controls.Separator());
            System.Windows.Controls.MenuItem menuItem3 = new System.Windows.Controls.MenuItem();
            menuItem3.Header = "Logfile mit Editor öffnen";
            menuItem3.Name = "LogfileMitEditorIVD";
            menuItem3.Click += new RoutedEventHandler(LogfileContextMenuItem_Click);
            contextmenu.Items.Add(menuItem3);
            System.Windows.Controls.MenuItem menuItem4 = new System.Windows.Controls.MenuItem();
            menuItem4.Header = "Logfile löschen";
            menuItem4.Name = "LogfileLoeschenIVD";
            menuItem4.Click += new RoutedEventHandler(LogfileContextMenuItem_Click);
            contextmenu.Items.Add(menuItem4);
        }

        private void LogfileContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // e.Source is the clicked MenuItem, because all four items route to this one handler.
            System.Windows.Controls.MenuItem menuItem = e.Source as System.Windows.Controls.MenuItem;
            
            // Prüfungen, ob ein Befehl ausgeführt werden kann
            if (ListBoxLog.SelectedItems.Count > 0)
            {
                // Only the first selected log line is used.
                string zeile = ListBoxLog.SelectedItems[0].ToString();
                // Log lines start with the 19-character timestamp that logg writes, followed by
                // five spaces. Substring(20) drops the timestamp and one space, and TrimStart
                // removes the rest.
                string befehl = zeile.Substring(20).TrimStart();
                // Einmal oder einmalig ausführen
                if (menuItem.Name == "ErneutAusfuehrenIVD")
                {
                    // Lines logged as "Einmal ausführen: " start their command line directly. The
                    // prefix is 18 characters long, which Substring(18) removes.
                    if (befehl.StartsWith("Einmal ausführen: ", StringComparison.Ordinal))
                    {
                        befehl = befehl.Substring(18).Trim();
                        // Example: "ping.exe -n 1 pc17" gives datei "ping.exe" and argument "-n 1
                        // pc17". Everything up to the first space is taken as the program.
                        string[] befehle = befehl.Split(' ');
                        string datei = befehle[0].Trim();
                        string argument = befehl.Substring(datei.Length).Trim();
                        // The rerun is logged before the start, so it appears in the log even when
                        // the start fails.
                        logg("Einmal ausführen: " + befehl);
                        
                        // jetzt kann der Befehl ausgeführt werden
                        try
                        {
                            Process.Start(datei, argument);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.MessageBox.Show(ex.Message + " (" + datei + ")");
                        }
                        return;
                    }
                    // muss eine ausführbare Aktion sein, IP-Adresse muss ermittelt werden
                    int ip_positions = befehl.IndexOf("-->");
                    string aktionsname_bislang = "";
                    string pcname_bislang = "";
                    string ipadresse_bislang = "";
                    
                    if (ip_positions > -1)
                    {
                        aktionsname_bislang = befehl.Substring(0, ip_positions).Trim();
                        ipadresse_bislang = befehl.Substring(ip_positions + 3).Trim();
                        int doppelpunkt = ipadresse_bislang.IndexOf(":");
                        // If no colon follows the arrow, the host name stays empty.
                        if (doppelpunkt > -1)
                        {
                            pcname_bislang = ipadresse_bislang.Substring(0, doppelpunkt).Trim();
                        }
                    }
                    else
                    {
                        return;
                    }

                    // erst Aktion ermitteln
                    aktuelle_aktion = new aktion();
                    for (int i = 0; i < myaktion_counter; i++)
                    {
                        if (myaktion[i].Name.ToLower().Trim() == aktionsname_bislang.ToLower().Trim())
                        {
                            aktuelle_aktion = myaktion[i];
                            
                        }
                    }
                    // nach PC-Namen suchen, damit Aktion nochmal ausgeführt werden kann
                    int pcnummer = PcNummerErmitteln(pcname_bislang);
                    // The host must be a known object, or nothing runs. The log file is written in
                    // both cases.
                    if (pcnummer > -1)
                    {
                        // The found object becomes the only active object: slot 0 of mypc_aktiv,
                        // with both counters at 1, limits AktionAnwenden to this host.
                        mypc_aktiv[0] = mypc[pcnummer];
                        mypc_selected_counter = 1;
                        mypc_aktiv_counter = 1;
                        AktionAnwenden(0, pcname_bislang, "");
                    }
                    logfile_speichern();
                }
                if (menuItem.Name == "BefehlInZwischenablageIVD")
                {
                    // Copying takes the text after the first colon, with the timestamp already
                    // removed. Example: "Einmal ausführen: ping.exe pc17" copies "ping.exe pc17".
                    if (befehl.Contains("Einmal ausführen: ") || befehl.Contains(" --> "))
                    {
                        int doppelpunkt = befehl.IndexOf(":");
                        if (doppelpunkt > -1)
                        {
                            put_in_clipboard(befehl.Substring(doppelpunkt + 1).Trim());
                        }
                    }

                }
            }
            // Opening and deleting the log file work without a selected line.
            if (menuItem.Name == "LogfileMitEditorIVD")
            {
                try
                {
                    Process.Start("notepad.exe", userlogpath + "\\logfile.txt");
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
            if (menuItem.Name == "LogfileLoeschenIVD")
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("Logfile wirklich löschen?", "Löschen bestätigen", MessageBoxButton.YesNo);
                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    // The list is the master copy of the log, so clearing it and then saving
                    // writes an empty logfile.txt.
                    this.ListBoxLog.Items.Clear();
                    logfile_speichern();
                }
            }
        }

        private void ContextMenuAlleObjekteFensterAufbauen()
        {
            System.Windows.Controls.ContextMenu contextmenu = new System.Windows.Controls.ContextMenu();
            contextmenu.StaysOpen = true;
            this.ListViewAlleObjekte.ContextMenu = contextmenu;
            // Ein leerer Eintrag ist ein Trennstrich. Die Namen müssen zu AlleObjekteContextMenuItem_Click passen.
            string[] kopfzeilen = { "Zur Auswahl hinzufügen", "Eigenschaften", "", "Neues Objekt", "Löschen", "", "Objektliste neu laden", "Objekte discovern" };
            string[] namen = { "ZurAuswahlHinzufuegenIVD", "EigenschaftenIVD", "", "NeuesObjektIVD", "LoeschenIVD", "", "ObjektlisteNeuLadenIVD", "DiscoverIVD" };
            // Both arrays are walked by the same index, so they must have the same length and
            // matching positions.
            for (int i = 0; i < kopfzeilen.Length; i++)
            {
                if (kopfzeilen[i] == "")
                {
                    contextmenu.Items.Add(new System.Windows.Controls.Separator());
                    continue;
                }
                System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
                menuItem.Header = kopfzeilen[i];
                menuItem.Name = namen[i];
                menuItem.Click += new RoutedEventHandler(AlleObjekteContextMenuItem_Click);
                contextmenu.Items.Add(menuItem);
            }
        }

        private void AlleObjekteContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItem = e.Source as System.Windows.Controls.MenuItem;
            // Each name is tested on its own, and EnableDisableAnwendenButton runs after every
            // item.
            if (menuItem.Name == "ZurAuswahlHinzufuegenIVD")
            {
                ObjektHinzufuegen();
            }
            if (menuItem.Name == "EigenschaftenIVD")
            {
                ObjektEigenschaften();
            }
            if (menuItem.Name == "NeuesObjektIVD")
            {
                Geraet_Hinzufuegen();
            }
            if (menuItem.Name == "LoeschenIVD")
            {
                MarkierteObjekteAusAlleObjekteEntfernen();
            }
            if (menuItem.Name == "ObjektlisteNeuLadenIVD")
            {
                ObjekteAktualisieren("click");
            }
            if (menuItem.Name == "DiscoverIVD")
            {
                Discovery();
            }
            EnableDisableAnwendenButton();
        }
        
        public void logg(string text)
        {
            // Zeile mit Zeitstempel ins Log; die Liste ist das Original, die Logdatei wird daraus neu geschrieben
            this.ListBoxLog.Items.Add(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "     " + text);
            this.ListBoxLog.ScrollIntoView(this.ListBoxLog.Items[this.ListBoxLog.Items.Count - 1]);
            // Every call rewrites the whole file from the list, so the cost grows with the number
            // of log lines.
            logfile_speichern();
        }

        public void logg_error(string text)
        {
            // Startprotokoll: wird nur angehängt und erscheint nicht im Log-Fenster
            try
            {
                // The writer opens in append mode, so earlier start messages are kept. Any write
                // failure is ignored.
                StreamWriter sw = new StreamWriter(userlogpath + "\\logfile_start.txt", true, Encoding.Default);
                sw.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + "     " + text);
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        private void logfile_einlesen(string filter)
        {
            // Logdatei ins Log-Fenster einlesen, mit Filter nur die Zeilen, die den Filter enthalten
            this.ListBoxLog.Items.Clear();
            try
            {
                StreamReader sr = new StreamReader(userlogpath + "\\logfile.txt", Encoding.Default);
                while (sr.Peek() != -1)
                {
                    string zeile = sr.ReadLine();
                    // Both sides are lowercased, so the filter ignores case, and an empty filter
                    // keeps every line. A missing or unreadable file leaves the list empty.
                    if (filter == "" || zeile.ToLower().Contains(filter.ToLower()))
                    {
                        this.ListBoxLog.Items.Add(zeile);
                    }
                }
                sr.Close();
            }
            catch (Exception)
            {
            }
        }

        private void logfile_speichern()
        {
            // Log-Fenster komplett in die Logdatei schreiben
            try
            {
                // append is false, so the file is replaced by the lines now in the list. Errors
                // are swallowed.
                StreamWriter sw = new StreamWriter(userlogpath + "\\logfile.txt", false, Encoding.Default);
                for (int i = 0; i < this.ListBoxLog.Items.Count; i++)
                {
                    sw.WriteLine(this.ListBoxLog.Items[i].ToString());
                }
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        public void msg(string text)
        {
            System.Windows.MessageBox.Show(text);
        }

        private void ListBoxLog_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        private void put_in_clipboard(string text)
        {
            // Setting the clipboard can throw while another program holds it open. Up to ten tries
            // are made with 10 ms pauses, about 100 ms at most, and after ten failures the text is
            // not copied and no message appears.
            for (int anz = 0; anz < 10; anz++)
            {
                try
                {
                    System.Windows.Clipboard.SetData(System.Windows.DataFormats.Text, text);
                    break;
                }

                catch
                {
                }
                System.Threading.Thread.Sleep(10);

            }

        }

        private string GetByte(string ip_address, int byte_nr)
        {
            // ip_address: 192.168.0.12
            // byte_nr: Nummer des gesuchten Bytes 1...4
            if (byte_nr < 1 || byte_nr > 4)
            {
                return "";
            }
            int punkte = 0;
            foreach (char j in ip_address)
            {
                if (j == '.')
                {
                    punkte++;
                }
            }
            if (punkte != 3)
            {
                return "";
            }
            string[] bytes = ip_address.Split('.');
            return bytes[byte_nr - 1];

        }
        private string Broadcastadresse(string ip_address, string subnet_mask)
        {

            try
            {

                int subnet1 = int.Parse(GetByte(subnet_mask, 1));
                int subnet2 = int.Parse(GetByte(subnet_mask, 2));
                int subnet3 = int.Parse(GetByte(subnet_mask, 3));
                int subnet4 = int.Parse(GetByte(subnet_mask, 4));
                int anteil1 = subnet1 ^ 255;
                int anteil2 = subnet2 ^ 255;
                int anteil3 = subnet3 ^ 255;
                int anteil4 = subnet4 ^ 255;
                int zahl = 0;
                zahl = int.Parse(GetByte(ip_address, 1));
                int broad1 = zahl | anteil1;
                zahl = int.Parse(GetByte(ip_address, 2));
                int broad2 = zahl | anteil2;
                zahl = int.Parse(GetByte(ip_address, 3));
                int broad3 = zahl | anteil3;
                zahl = int.Parse(GetByte(ip_address, 4));
                int broad4 = zahl | anteil4;
                return broad1.ToString() + "." + broad2.ToString() + "." + broad3.ToString() + "." + broad4.ToString();
            }
            catch (Exception)
            { return ("0.0.0.0"); }


        }
        private string timeplus(int minuten)
        {
            // %timeplus05%
            DateTime timenow = DateTime.Now;
            // AddMinutes carries over hours and days, and only the time is returned. Example:
            // 23:58 plus 5 minutes gives "00:03:00".
            DateTime timenowplus = timenow.AddMinutes(minuten);
            string tag;
            string monat;
            string jahr;
            string stunde;
            string minute;
            tag = timenowplus.Day.ToString();
            if (tag.Length == 1)
            {
                tag = "0" + tag;
            }
            monat = timenowplus.Month.ToString();
            if (monat.Length == 1)
            {
                monat = "0" + monat;
            }
            jahr = timenowplus.Year.ToString();
            stunde = timenowplus.Hour.ToString();
            if (stunde.Length == 1)
            {
                stunde = "0" + stunde;
            }
            minute = timenowplus.Minute.ToString();
            if (minute.Length == 1)
            {
                minute = "0" + minute;
            }

            // The result has the form HH:mm:00, with the seconds always 00.
            return stunde + ":" + minute + ":" + "00";
        }
        private string timeplus_ersetzen(string aktionsstring)
        {
            bool zuendeGelaufen = false;
            int trefferpositionI = 0;
            
            // The scan runs on a lowercased copy. The replacement is made in the original string
            // with IgnoreCase, so the rest of the command keeps its case.
            string rueckgabe = aktionsstring.ToLower();
            string variablenname = "";
            do
            {
                if (rueckgabe.ToLower().Contains("%timeplus"))
                {
                    // schneide die Variable aus
                    trefferpositionI = rueckgabe.IndexOf("%timeplus");
                    // Cutting the copy just after "%timeplus" (9 characters) moves the scan
                    // forward, so the loop ends once no further occurrence is left.
                    rueckgabe = rueckgabe.Substring(trefferpositionI + 9); 
                    if (rueckgabe.Length > 2)
                    {
                        // Exactly two characters followed by % are required. "%timeplus05%" gives
                        // 5 minutes, while "%timeplus5%" and "%timeplus120%" are left unchanged.
                        if (rueckgabe.Substring(2, 1) == "%")
                        {
                            variablenname = rueckgabe.Substring(0, 2);
                            // NumberStyles.Integer also accepts a leading sign, so "%timeplus-5%"
                            // gives a time five minutes earlier.
                            if (isNumeric(variablenname, System.Globalization.NumberStyles.Integer))
                            {
                                string zeit = timeplus(int.Parse(variablenname));
                                // All occurrences of this variable are replaced at once. Later
                                // hits on it in the scan copy find nothing more to replace.
                                aktionsstring = System.Text.RegularExpressions.Regex.Replace(aktionsstring, "%timeplus" + variablenname + "%", zeit, RegexOptions.IgnoreCase);
                            }
                            
                        }
                    }
                }
                else
                {
                    zuendeGelaufen = true;
                }
            } while (zuendeGelaufen == false); 
            return aktionsstring;
        }

        public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            double result;
            // The string is parsed as a double under the current culture, and NumberStyle decides
            // which forms count as numbers.
            return double.TryParse(val, NumberStyle,
                System.Globalization.CultureInfo.CurrentCulture, out result);
        }

        private string datum_uhrzeit()
        {
            // Datum und Uhrzeit als Teil eines Dateinamens (ohne : und /)
            return DateTime.Now.ToString("dd.MM.yyyy HH-mm-ss");
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int tasks = 0;
            // Each *.task file in usertaskpath counts as one open task.
            foreach (string my_file in System.IO.Directory.GetFiles(usertaskpath, "*.task"))
            {
                tasks++;
            }
            if (tasks > 0)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show("In der Taskliste befinden sich noch nicht erledigte Tasks (offen: " + tasks.ToString() + "). Dieser Rechner muss eingeschaltet bleiben, um die Tasks zum geplanten Zeitpunkt auszuführen. AdminsRobot muss dazu nicht gestartet sein.", "Offene Tasks", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
                if (result == System.Windows.MessageBoxResult.Cancel)
                {
                    // Cancel keeps the window open and skips AdminsRobotBeenden, while OK goes on
                    // to end the program.
                    e.Cancel = true;
                    return;
                }
            }
            // AdminsRobotBeenden ends with Environment.Exit, so the process stops inside this
            // handler.
            AdminsRobotBeenden();
            
        }
        private void AdminsRobotBeenden()
        {

            // Breite der Spalten speichern

            string spaltenbreite;
            spaltenbreite = "";
            StreamWriter columnsfile;
            try
            {
                // columns.txt gets two lines: the object list's widths, then the selection list's.
                // spaltenbreiten_einstellen reads them back in that order. Example: widths 120.6,
                // 80 and 200 are written as "120,80,200", because ActualWidth is truncated to an
                // int.
                columnsfile = new StreamWriter(usertemppath + "\\columns.txt", false, System.Text.Encoding.Default);

                int anzspalten_objekte;

                anzspalten_objekte = GridViewControlAlleObjekte.Columns.Count;
                spaltenbreite = "";
                for (int i = 0; i < anzspalten_objekte; i++)
                {
                    int w;
                    w = (int)GridViewControlAlleObjekte.Columns[i].ActualWidth;
                    spaltenbreite = spaltenbreite + w.ToString() + ",";
                }
                columnsfile.WriteLine(spaltenbreite.TrimEnd(','));

                int anzspalten_auswahl;
                anzspalten_auswahl = GridViewControlSelectedObjekte.Columns.Count;
                spaltenbreite = "";
                for (int k = 0; k < anzspalten_auswahl; k++)
                {
                    int j;
                    j = (int)GridViewControlSelectedObjekte.Columns[k].ActualWidth;
                    spaltenbreite = spaltenbreite + j.ToString() + ",";
                }
                columnsfile.WriteLine(spaltenbreite.TrimEnd(','));
                columnsfile.Close();
            }
            catch (Exception ex)
            {
                string fehler = ex.Message;
            }
            StreamWriter currentfavorite;
            currentfavorite= new StreamWriter(usertemppath + "\\recent\\currentfavorite.txt", false, System.Text.Encoding.Default);
            currentfavorite.WriteLine(this.ComboBoxAktionenFavoriten.Text);
            currentfavorite.Close();
            Process currentprocess = Process.GetCurrentProcess();
            // Only when this is the last running process of this name is DomainUsers.txt deleted
            // and the close script run. Other open instances still find the file.
            if (Process.GetProcessesByName(currentprocess.ProcessName).Length == 1)
            {
                string argument = "";
                try
                {
                    File.Delete(usertemppath + "\\DomainUsers.txt");
                }
                catch (Exception)
                {
                }
            
                // The close script runs through cmd /c with no window and is not waited for. Close
                // only releases the handle, so the script keeps running after this process exits.
                if (gl_runscripts_whenarshare)
                {
                    Process closescript_prozess = new Process();
                    ProcessStartInfo closescript_info = new ProcessStartInfo();
                    closescript_prozess.StartInfo = closescript_info;
                    closescript_info.CreateNoWindow = true;
                    closescript_info.UseShellExecute = false;
                    closescript_info.FileName = "cmd.exe";
                    closescript_info.WindowStyle = ProcessWindowStyle.Normal;
                    argument = "/c \"" + userpath + "\\CloseScript.cmd\"";
                    closescript_info.Arguments = argument;
                    closescript_prozess.Start();
                    closescript_prozess.Close();

                }
            }
            // Environment.Exit(0) ends the process at once with exit code 0, whether it is reached
            // from the menu, Ctrl+Q or the window's close button.
            Environment.Exit(0);
        }


        private void spaltenbreiten_einstellen()
        {
            if (!File.Exists(usertemppath + "\\columns.txt"))
            {
                return;
            }
            int i = 0;
            string datenzeile = "";
            StreamReader columnswidthread = null;
            try
            {
                columnswidthread = new StreamReader(usertemppath + "\\columns.txt", System.Text.Encoding.Default);
                // Lines are read in pairs, matching the two lines written on exit. Extra width
                // values or changed column counts throw, and the remaining widths are then skipped
                // without notice; the file is closed in any case.
                while (columnswidthread.Peek() != -1)
                {
                    datenzeile = columnswidthread.ReadLine();
                    string[] spalten;
                    spalten = datenzeile.Split(',');
                    i = 0;
                    foreach (string s in spalten)
                    {
                        // Widths are assigned by position, so the first number goes to the first
                        // visible column. Example: "120,80" sets column 0 to 120 and column 1 to
                        // 80.
                        GridViewControlAlleObjekte.Columns[i].Width = int.Parse(s);
                        i++;
                    }
                    datenzeile = columnswidthread.ReadLine();
                    {
                        string[] spalten_auswahl;
                        spalten_auswahl = datenzeile.Split(',');
                        i = 0;
                        foreach (string t in spalten_auswahl)
                        {
                            GridViewControlSelectedObjekte.Columns[i].Width = int.Parse(t);
                            i++;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exs = ex.Message;
            }
            finally
            {
                if (columnswidthread != null) { columnswidthread.Close(); }
            }
           
        }

        private void ButtonAusfuehrungAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            // This is the same flag that Esc sets while this button is visible.
            ausfuehrung_abbrechen = true;
        }

        private void ImageAlleMarkieren_Click(object sender, MouseButtonEventArgs e)
        {
            // SelectAll marks every object in the selection list, and the apply button state is
            // refreshed right after.
            ListViewAktionen.SelectAll();
            EnableDisableAnwendenButton();
            ListViewAktionen.Focus();
        }

        private void ImageZurueck_Click(object sender, MouseButtonEventArgs e)
        {
            AktionZurueck();
            ListViewAktionen.Focus();
        }

        private void ImageVorwaerts_Click(object sender, MouseButtonEventArgs e)
        {
            AktionVor();
            ListViewAktionen.Focus();
        }

        /// <summary>
        /// Zurück und Vor blättern durch die Schritte, die verlauf_snapshot("Eingabe") abgelegt hat.
        /// </summary>
        private void AktionZurueck()
        {
            // navigations_zeiger stays between 0 and navigations_zeiger_hoechstwert, so at either
            // end a click does nothing.
            if (navigations_zeiger < 1) { return; }
            navigations_zeiger--;
            verlauf_schritt_anzeigen();
        }

        private void AktionVor()
        {
            if (navigations_zeiger >= navigations_zeiger_hoechstwert) { return; }
            navigations_zeiger++;
            verlauf_schritt_anzeigen();
        }

        private void verlauf_schritt_anzeigen()
        {
            SelectedPcCollection.Clear();
            try
            {
                // Each line of the stored step file is one object, added back with weiss.
                foreach (string zeile in File.ReadAllLines(verlauf[navigations_zeiger], Encoding.Default))
                {
                    SelectedPcCollectionAddEasy(zeile, weiss);
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable step file is logged and leaves the list empty or partly
                // filled.
                logg(ex.Message + " (" + verlauf[navigations_zeiger] + ")");
            }
            LabelAnzahlObjekteAktualisieren();
            // Nur current.txt schreiben, kein neuer Schritt im Verlauf.
            verlauf_snapshot("Navigation");
            EnableDisableAnwendenButton();
        }



        private void ListViewAktionen_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes the marked objects from the selection, and the button state is
            // refreshed after every key release.
            if (e.Key == Key.Delete)
            {
                ObjekteAusAuswahlEntfernen();
            }
            EnableDisableAnwendenButton();
        }

        private void ListViewAlleAktionen_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // Delete on the action list deletes the marked action.
                aktion_loeschen();
            }
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            string ardir;
            // The local ardir hides the field of the same name. Its value comes from the
            // AdminsRobotDir environment variable and is joined to the help file name with no
            // separator, so the variable must end with a backslash.
            ardir = System.Environment.GetEnvironmentVariable("AdminsRobotDir");
            // hh.exe opens one page inside the compiled help file through the
            // mk:@MSITStore:file::/page form.
            Process.Start("hh.exe", "mk:@MSITStore:" + ardir + "AdminsRobot.chm::/SucheVerwenden.htm");
        }

        private void MenuItemHilfeAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            string ardir;
            ardir = System.Environment.GetEnvironmentVariable("AdminsRobotDir");
            // This works like Button_Click_2 but opens a different help page.
            Process.Start("hh.exe", "mk:@MSITStore:" + ardir + "AdminsRobot.chm::/AktionDurchfuehren.htm");
        }

        private void MenuItemBeenden_Click(object sender, RoutedEventArgs e)
        {
            // Schließen statt Exit, damit Window_Closing und AdminsRobotBeenden laufen
            this.Close();
        }

        private void MenuItemUeber_Click(object sender, RoutedEventArgs e)
        {
            AboutDlgBox aboutbox = new AboutDlgBox();
            // The Player build overwrites the heading with its own text, and both use the same
            // version string.
            aboutbox.LabelAdminsRobot.Content = "AdminsRobot " + version;
            if (Player_Version)
            {
                aboutbox.LabelAdminsRobot.Content = "AdminsRobot Player " + version;
            }
            if (lizenzcheck_durchfuehren == false)
            {
                aboutbox.LabelCopyright.Content = "von Erik Muster 01/2017";
                aboutbox.LabelThankYou.Text = "Vielen Dank an Paul Kranz, Lena Vogt, Sven Ulrich, Tina Roth, Karl Weber, Nora Lindt und Olaf Brandt für die Tipps bei der Weiterentwicklung. :-)";
            }
            else
            {
                aboutbox.LabelThankYou.Text = "Vielen Dank an Paul, Lena, Sven, Tina, Karl, Nora und Olaf für die Tipps bei der Weiterentwicklung. :-)";
            }
            aboutbox.ShowDialog();
        }
        private void ObjekteAktualisieren_Click(object sender, MouseButtonEventArgs e)
        {
            ObjekteAktualisieren("click");
            // After the reload, focus moves to the search box.
            this.TextBoxSuchen.Focus(); 
        }

        private void ObjekteAktualisieren(string quelle)
        {
            // The collection and counter are cleared before both files are read, so a reload
            // replaces the list rather than adding to it.
            PcCollection.Clear();
            mypc_counter = 0;
            objekte_einlesen(global_objects_file);
            objekte_einlesen(local_objects_file);
            
            // A reload for the search logs its own message and skips the general one; both reload
            // in the same way.
            if (quelle == "suche") {
                logg("Aktualisiere Objekt-Liste für Suche...");
                return;
            }
            logg("Aktualisiere Objekt-Liste...");
        }

        private void AlleUmgebungsvariablenHolen()
        {
            // die normalen Umgebungsvariablen holen
            int varcounter = 0;
            foreach (System.Collections.DictionaryEntry eintrag in System.Environment.GetEnvironmentVariables())
            {
                // The slot index stops growing at 998. With more variables, later ones keep
                // overwriting that slot and myumgebung_counter stays at 998, so myumgebung must
                // hold at least 999 entries.
                myumgebung[varcounter] = new umgebung();
                myumgebung[varcounter].Name = eintrag.Key.ToString();
                myumgebung[varcounter].Wert = eintrag.Value.ToString();
                if (varcounter < 998) varcounter++;
            }
            myumgebung_counter = varcounter;

        }

                private void Player_Version_Anpassungen ()
        { 
            // alle Elemente zum Ändern von Aktionen ausblenden
            this.ImageNeueAktion.Visibility = Visibility.Hidden;
            
            // die Fonktionstastenkombobox weiter nach links verschieben
            this.ComboBoxF_Tasten.Margin = new Thickness(0, 3, 20, 0);
            // Thickness takes left, top, right and bottom, so these values shift the remaining
            // images by their left and right margins.
            this.ImageAktionBearbeitenInaktiv.Margin = new Thickness(-2, 0, 0, 2);
            this.ImageAktionBearbeiten.Margin = new Thickness(-2, 0, 0, 2);
            this.ImageFilter.Margin = new Thickness(22, 1, 44, 2);
            this.ImagePointsAktionen.Margin = new Thickness(44, 1,-1, 0);

        }
        private void backup_durchfuehren()
        {
            try
            {
                string filename = "";
                // Kopieren AktionenFavoriten
                long sourcefilesize = 0;

                // Each .ar file in useractionpath is passed on with its size, and
                // als_neue_version_speichern decides whether a new backup is needed.
                foreach (string sourcefile in System.IO.Directory.GetFiles(useractionpath, "*.ar"))
                {
                    FileInfo sourcefileinfo = new FileInfo(sourcefile);
                    sourcefilesize = sourcefileinfo.Length;
                    // With an empty ending, pfad_und_endung_entfernen only strips the folder, so
                    // "Reboot.ar" keeps its extension and source and target names match.
                    filename = pfad_und_endung_entfernen(sourcefile, "");
                    als_neue_version_speichern(useractionpath, usertemppath + "\\BackupActions", filename, sourcefilesize);
                }
                // Laufwerke kopieren

                filename = "";
                sourcefilesize = 0;

                // The second pass does the same for every file in ArShare\Files. An exception in
                // either pass, such as a missing folder, ends the whole backup without a message.
                foreach (string sourcefile in System.IO.Directory.GetFiles(ardir + "\\ArShare\\Files", "*.*"))
                {
                    FileInfo sourcefileinfo = new FileInfo(sourcefile);
                    sourcefilesize = sourcefileinfo.Length;
                    filename = pfad_und_endung_entfernen(sourcefile, "");
                    als_neue_version_speichern(ardir + "\\ArShare\\Files", usertemppath + "\\BackupFilesFolder", filename, sourcefilesize);
                }
            }
            catch (Exception ex) { }
        }

        private string pfad_und_endung_entfernen(string datei, string endung)
        {
            string ret;
            //Pfadanteil entfernen
            int posslash = datei.LastIndexOf('\\');
            // LastIndexOf returns -1 when there is no backslash, and the +1 then keeps the whole
            // name.
            ret = datei.Substring(posslash + 1);
            //Endung entfernen
            if (ret.Substring(ret.Length - endung.Length) == endung)
            {
                // Example: "C:\a\Liste.txt" with ".txt" gives "Liste". An empty ending matches
                // every name and removes nothing. The ending must not be longer than the name, or
                // Substring gets a negative start.
                ret = ret.Remove(ret.Length - endung.Length);
            }
            return ret;
        }

        private void als_neue_version_speichern(string quellpfad, string zielpfad, string datei, long sourcefilesize)
        {
            DateTime jetzt = DateTime.Now;
            string datum = jetzt.ToString("dd.MM.yyyy");
            // ToLongTimeString follows the current culture, and only the colons are removed.
            // Example: "14:05:09" becomes "140509".
            string zeit = jetzt.ToLongTimeString();
            zeit = zeit.Replace(":", "");
            long destinationfilesize = 0;
            string destinationfile = zielpfad + "\\" + datei;
            string sourcefile = quellpfad + "\\" + datei;
            try
            {
                if (File.Exists(destinationfile))
                {
                    FileInfo destinationfileinfo = new FileInfo(destinationfile);
                    destinationfilesize = destinationfileinfo.Length;
                                                                      
                    // Only the size is compared, so an existing copy of equal length counts as
                    // current and nothing is copied.
                    if (destinationfilesize == sourcefilesize)
                    {
                        return;
                    }
                    // The old copy is renamed with the date (fixed format dd.MM.yyyy, so no "/"
                    // whatever the culture) and the time without colons.
                    File.Move(destinationfile, destinationfile + "." + datum + "-" + zeit);
                    // Renaming first frees the target name, because File.Copy without overwrite
                    // fails on an existing file.
                    File.Copy(sourcefile, destinationfile);
                }
                else
                {
                    // With no earlier copy, the file is simply copied. Any failure, such as a
                    // missing target folder, is ignored.
                    File.Copy(sourcefile, destinationfile);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void run_lgconvert()
        {
            string argument = "";
            try
            {
                // The key file is copied into usertemppath, overwriting any older copy. A failed
                // copy is ignored.
                File.Copy(ardir + "\\bin\\adminsrobot.key", usertemppath + "\\adminsrobot.key", true);
            }
            catch (Exception)
            {
            }
            try
            {
                Process processconvert = new Process();
                ProcessStartInfo processconvertinfo = new ProcessStartInfo();
                processconvert.StartInfo = processconvertinfo;
                processconvertinfo.CreateNoWindow = true;
                processconvertinfo.UseShellExecute = false;
                processconvertinfo.FileName = ardir + "\\bin\\lgconvert.exe";
                processconvertinfo.WindowStyle = ProcessWindowStyle.Normal;
                argument = usertemppath + "\\adminsrobot.key";
                processconvertinfo.Arguments = argument;
                // lgconvert.exe gets the copy's path as its only argument and runs without a
                // window. WaitForExit keeps the copy in place until the program ends.
                processconvert.Start();
                processconvert.WaitForExit();
                processconvert.Close();
            }
            catch (Exception xy)
            {
                System.Windows.MessageBox.Show(xy.Message + ": lgconvert.exe");
            }
            try
            {
                // The temporary copy is deleted afterwards, and a failed delete is ignored.
                File.Delete(usertemppath + "\\adminsrobot.key");
            }
            catch (Exception)
            {
            }
        }
    }
}
