/*
 * Manages the action list of the main window: copying an action, creating a new one, deleting one,
 * and running one from the context menu. Copy and create open an AktionDlgBox filled with the
 * action's data and the known variables. On OK, the dialog's fields are written into the shared
 * myaktion array, either over a same-named entry found by UeberschreibAktionErmitteln or into the
 * slot at myaktion_counter, which is then advanced. New entries are also added to the favorite
 * currently shown in ComboBoxAktionenFavoriten before the list is saved and redrawn. Deleting
 * renames the action's .ar file to .del, moves its script files into the user's temp folder,
 * removes it from favorites and frees function-key slots bound to it.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.IO.Compression;

using Microsoft.Win32;


namespace MaschinenStopp
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Copies the first action whose name matches the selected list entry, ignoring case. A
        /// selection must exist, since SelectedItems[0] is read without a check. The dialog
        /// proposes the old name plus " - Kopie", so "Ping" becomes "Ping - Kopie". It also
        /// receives the original name and the mode text "Aktion kopieren".
        /// </summary>
        private void aktion_kopieren()
        {
            int max_aktionen;
            // One slot is held back: with MAX_AKTIONENPROFAVORIT of 1000 the check stops at 999
            // actions, so a copy never writes past the last index used for new entries below.
            if (myaktion_counter >= (MAX_AKTIONENPROFAVORIT - 1))
            {
                max_aktionen = MAX_AKTIONENPROFAVORIT - 1;
                msg("Es können maximal " + max_aktionen.ToString() + " Aktionen verwaltet werden.");
                return;
            }

            // List items are plain strings, so the selected item is the action name itself.
            string deleteaktion = (string)ListViewAlleAktionen.SelectedItems[0];
            for (int j = 0; j < myaktion_counter; j++)
            {
                // String.Compare with ignoreCase true treats "ping" and "Ping" as the same action,
                // and the break at the end of this block stops after the first match.
                if (String.Compare(myaktion[j].Name, deleteaktion, true) == 0)
                {
                    InitializeComponent();

                    // The path is wrapped in double quotes. For example, Name "Ping" with Dateityp
                    // ".cmd" gives a quoted path ending in \Files\Ping.cmd below arshare.
                    arfile = "\"" + arshare + "\\Files\\" + myaktion[j].Name + myaktion[j].Dateityp + "\"";
                    AktionDlgBox kopieraktion = new AktionDlgBox(myaktion[j].Name + " - Kopie", myaktion[j].Befehl, myaktion[j].Dateityp, myaktion[j].Risiko, myaktion[j].Mittellimit, myaktion[j].NiemalsChecked, myaktion[j].Niemalslimit, myaktion[j].Nurlokal, myaktion[j].NiemalsServer, myaktion[j].Beschreibung, myaktion[j].Verzoegerung, arfile, arshare, userpath, ardir, myaktion[j].Name, "Aktion kopieren");
                    kopieraktion.Title = "Aktion kopieren";
                    kopieraktion.TextboxAktion.Focus();
                    kopieraktion.TextboxAktion.SelectAll();
                    //nachträglich eingefügte variablen den Auswahboxen des AktionsDlgBox anfügen
                    int i;
                    // Each known variable can add two entries, its original form and its alias.
                    // Empty strings in either array are skipped, so the box holds no blank
                    // entries.
                    for (i = 0; i < variable_counter; i++)
                    {
                        if (variable_original[i] != "")
                        {
                            kopieraktion.ComboBoxVariablen.Items.Add(variable_original[i]);
                        }
                        if (variable_alias[i] != "")
                        {
                            kopieraktion.ComboBoxVariablen.Items.Add(variable_alias[i]);
                        }
                    }
                    // Fixed placeholders follow the configured variables, and "Abbrechen" is added
                    // last in both combo boxes.
                    kopieraktion.ComboBoxVariablen.Items.Add("%INPUT1%");
                    kopieraktion.ComboBoxVariablen.Items.Add("%INPUT2%");
                    kopieraktion.ComboBoxVariablen.Items.Add("%INPUT3%");
                    kopieraktion.ComboBoxVariablen.Items.Add("%DISPLAYTOOL%");
                    kopieraktion.ComboBoxVariablen.Items.Add("%PORTCHECK%");
                    kopieraktion.ComboBoxVariablen.Items.Add("Abbrechen");
                    kopieraktion.ComboBoxRemote.Items.Add("Batch-Vorlage einfügen");
                    kopieraktion.ComboBoxRemote.Items.Add("VBS-Vorlage einfügen");
                    kopieraktion.ComboBoxRemote.Items.Add("PowerShell-Vorlage einfügen");
                    kopieraktion.ComboBoxRemote.Items.Add("Remote-Befehl mit psexec einfügen");
                    kopieraktion.ComboBoxRemote.Items.Add("Remote-Befehl mit WinRM einfügen");
                    kopieraktion.ComboBoxRemote.Items.Add("Abbrechen");

                    // Input Feld befüllen
                    kopieraktion.TextBoxInput.Text = myaktion[j].Input;

                    // ShowDialog blocks until the dialog closes, and DialogResult is true only
                    // when it was confirmed.
                    kopieraktion.ShowDialog();
                    //bei OK die Daten temporär speichern
                    int k, l, help_counter;
                    if ((kopieraktion.DialogResult) == true)
                    {
                        // The dialog reports a clash with an existing action's name by writing
                        // this exact text into TextBoxRueckgabe1. Any other text leads to a new
                        // entry.
                        if (kopieraktion.TextBoxRueckgabe1.Text == "existiert schon")
                        {
                            // die alte Aktion überschreiben
                            k = UeberschreibAktionErmitteln(kopieraktion.TextboxAktion.Text);

                            // UeberschreibAktionErmitteln returns -1 when no entry carries the
                            // name. In that case nothing is overwritten, but the list is still
                            // saved.
                            if (k != -1)
                            {
                                myaktion[k].Name = kopieraktion.TextboxAktion.Text;
                                myaktion[k].Befehl = kopieraktion.TextboxBefehl.Text;
                                myaktion[k].Dateityp = kopieraktion.ComboBoxDateityp.Text;
                                // The slider's double value is stored as text. The nullable
                                // checkbox states below become "True", "False", or an empty string
                                // when unset, which matches the "False" strings passed to the
                                // dialog for a new action.
                                myaktion[k].Risiko = kopieraktion.SliderRisiko.Value.ToString();
                                myaktion[k].Mittellimit = kopieraktion.TextBoxWarnung.Text;
                                myaktion[k].NiemalsChecked = kopieraktion.CheckBoxNiemals.IsChecked.ToString();
                                myaktion[k].Niemalslimit = kopieraktion.TextBoxNiemals.Text;
                                myaktion[k].NiemalsServer = kopieraktion.CheckBoxNiemalsServer.IsChecked.ToString();
                                myaktion[k].Nurlokal = kopieraktion.CheckBoxNurlokal.IsChecked.ToString();
                                myaktion[k].Beschreibung = kopieraktion.TextBoxBeschreibung.Text;
                                myaktion[k].Verzoegerung = kopieraktion.TextBoxVerzoegerung.Text;
                                myaktion[k].Input = kopieraktion.TextBoxInput.Text;
                            }
                            alleaktionen_speichern();
                        }
                        else
                        {
                            // neue Aktion anlegen
                            myaktion[myaktion_counter] = new aktion();
                            // The slot at myaktion_counter is filled first and the counter is
                            // advanced afterwards. The counter then points at the next free slot
                            // for the following insert.
                            myaktion[myaktion_counter].Name = kopieraktion.TextboxAktion.Text;
                            myaktion[myaktion_counter].Befehl = kopieraktion.TextboxBefehl.Text;
                            myaktion[myaktion_counter].Dateityp = kopieraktion.ComboBoxDateityp.Text;
                            myaktion[myaktion_counter].Risiko = kopieraktion.SliderRisiko.Value.ToString();
                            myaktion[myaktion_counter].Mittellimit = kopieraktion.TextBoxWarnung.Text;
                            myaktion[myaktion_counter].NiemalsChecked = kopieraktion.CheckBoxNiemals.IsChecked.ToString();
                            myaktion[myaktion_counter].Niemalslimit = kopieraktion.TextBoxNiemals.Text;
                            myaktion[myaktion_counter].NiemalsServer = kopieraktion.CheckBoxNiemalsServer.IsChecked.ToString();
                            myaktion[myaktion_counter].Nurlokal = kopieraktion.CheckBoxNurlokal.IsChecked.ToString();
                            myaktion[myaktion_counter].Beschreibung = kopieraktion.TextBoxBeschreibung.Text;
                            myaktion[myaktion_counter].Verzoegerung = kopieraktion.TextBoxVerzoegerung.Text;
                            myaktion[myaktion_counter].Input = kopieraktion.TextBoxInput.Text;

                            myaktion_counter++;

                            AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);

                            alleaktionen_speichern();
                            //passende Favoriten suchen und mit der gleichen (neuen) Aktion erweitern
                            for (l = 1; l <= favcounter; l++)
                            {
                                // Favorites are scanned from index 1 up to favcounter inclusive.
                                // Only those whose name equals the current favorite text exactly,
                                // case-sensitively, receive the new action name.
                                if (myaktionsfavoriten[l].Name == ComboBoxAktionenFavoriten.Text)
                                {
                                    //erste freie aktion_favorit suchen
                                    for (help_counter = 0; help_counter < MAX_AKTIONENPROFAVORIT; help_counter++)
                                    {
                                        // The first null slot takes the name. If all
                                        // MAX_AKTIONENPROFAVORIT slots of that favorite are
                                        // filled, the favorite stays unchanged.
                                        if (myaktionsfavoriten[l].Aktionen[help_counter] == null)
                                        {
                                            myaktionsfavoriten[l].Aktionen[help_counter] = (kopieraktion.TextboxAktion.Text);
                                            break;
                                        }
                                    }
                                }
                            }

                            ActionFavoritesAktualisieren("KEIN_RENAME", "KEIN_RENAME");
                        }
                    }

                    // This runs whether the dialog was confirmed or cancelled, so the list and its
                    // count label are redrawn in both cases.
                    AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);
                    LabelAnzahlAlleAktionenAktualisieren();
                    // Die neue oder überschriebene Aktion wird über ihren Namen markiert, eine
                    // überschriebene steht nicht unbedingt am Ende der Liste.
                    if (kopieraktion.DialogResult == true)
                    {
                        // Because items are strings, assigning the name selects the matching row,
                        // and ScrollIntoView then brings that row into sight.
                        ListViewAlleAktionen.SelectedItem = kopieraktion.TextboxAktion.Text;
                        ListViewAlleAktionen.ScrollIntoView(ListViewAlleAktionen.SelectedItem);
                    }
                    // Only the first matching action is copied, even if later entries share the
                    // name.
                    break;
                }
            }
        }

        /// <summary>
        /// Creates an action from an empty dialog. The defaults passed are file type ".cmd", the
        /// three flags set to "False", delay "0", an empty arfile and original name, and the mode
        /// text "Neue Aktion".
        /// </summary>
        private void AktionHinzufuegen()
        {
            int max_aktionen;
            // wie aktion_kopieren, nur ohne Quellaktion
            if (myaktion_counter >= (MAX_AKTIONENPROFAVORIT - 1))
            {
                max_aktionen = MAX_AKTIONENPROFAVORIT - 1;
                msg("Es können maximal " + max_aktionen.ToString() + " Aktionen verwaltet werden.");
                return;
            }

            // Leeres Risiko wird im Dialog zu "hoch"; arfile darf nicht null sein.
            AktionDlgBox neueaktion = new AktionDlgBox("", "", ".cmd", "", "", "False", "", "False", "False", "", "0", "", arshare, userpath, ardir, "", "Neue Aktion");
            neueaktion.Title = "Neue Aktion";
            neueaktion.TextboxAktion.Focus();
            //nachträglich eingefügte variablen den Auswahboxen des AktionsDlgBox anfügen
            int i;
            for (i = 0; i < variable_counter; i++)
            {
                if (variable_original[i] != "")
                {
                    neueaktion.ComboBoxVariablen.Items.Add(variable_original[i]);
                }
                if (variable_alias[i] != "")
                {
                    neueaktion.ComboBoxVariablen.Items.Add(variable_alias[i]);
                }
            }
            neueaktion.ComboBoxVariablen.Items.Add("%INPUT1%");
            neueaktion.ComboBoxVariablen.Items.Add("%INPUT2%");
            neueaktion.ComboBoxVariablen.Items.Add("%INPUT3%");
            neueaktion.ComboBoxVariablen.Items.Add("%DISPLAYTOOL%");
            neueaktion.ComboBoxVariablen.Items.Add("%PORTCHECK%");
            neueaktion.ComboBoxVariablen.Items.Add("Abbrechen");
            neueaktion.ComboBoxRemote.Items.Add("Batch-Vorlage einfügen");
            neueaktion.ComboBoxRemote.Items.Add("VBS-Vorlage einfügen");
            neueaktion.ComboBoxRemote.Items.Add("PowerShell-Vorlage einfügen");
            neueaktion.ComboBoxRemote.Items.Add("Remote-Befehl mit psexec einfügen");
            neueaktion.ComboBoxRemote.Items.Add("Remote-Befehl mit WinRM einfügen");
            neueaktion.ComboBoxRemote.Items.Add("Abbrechen");

            // Input Feld befüllen
            neueaktion.TextBoxInput.Text = "";

            neueaktion.ShowDialog();
            int k, l, help_counter;
            if ((neueaktion.DialogResult) == true)
            {
                // "existiert schon": der Benutzer hat dem Überschreiben der gleichnamigen Aktion zugestimmt,
                // sonst kommt die Aktion auf den nächsten freien Platz
                bool ueberschreiben = (neueaktion.TextBoxRueckgabe1.Text == "existiert schon");
                // k is the slot to fill: the index of the same-named action when overwriting,
                // otherwise the next free slot. For example, with 5 actions a new one goes to
                // index 5 and the counter becomes 6.
                k = ueberschreiben ? UeberschreibAktionErmitteln(neueaktion.TextboxAktion.Text) : myaktion_counter;
                // -1 only arises when overwriting and no name matched. In that case the fields are
                // not written, but the list is still saved.
                if (k != -1)
                {
                    if (!ueberschreiben)
                    {
                        // Only a fresh slot gets a new object. An overwritten entry keeps its
                        // object and has only its fields replaced.
                        myaktion[k] = new aktion();
                    }
                    myaktion[k].Name = neueaktion.TextboxAktion.Text;
                    myaktion[k].Befehl = neueaktion.TextboxBefehl.Text;
                    myaktion[k].Dateityp = neueaktion.ComboBoxDateityp.Text;
                    myaktion[k].Risiko = neueaktion.SliderRisiko.Value.ToString();
                    myaktion[k].Mittellimit = neueaktion.TextBoxWarnung.Text;
                    myaktion[k].NiemalsChecked = neueaktion.CheckBoxNiemals.IsChecked.ToString();
                    myaktion[k].Niemalslimit = neueaktion.TextBoxNiemals.Text;
                    myaktion[k].NiemalsServer = neueaktion.CheckBoxNiemalsServer.IsChecked.ToString();
                    myaktion[k].Nurlokal = neueaktion.CheckBoxNurlokal.IsChecked.ToString();
                    myaktion[k].Beschreibung = neueaktion.TextBoxBeschreibung.Text;
                    myaktion[k].Verzoegerung = neueaktion.TextBoxVerzoegerung.Text;
                    myaktion[k].Input = neueaktion.TextBoxInput.Text;
                }
                if (ueberschreiben)
                {
                    // An overwrite leaves the counter and the favorites unchanged and only saves.
                    alleaktionen_speichern();
                }
                else
                {
                    myaktion_counter++;

                    AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);

                    alleaktionen_speichern();
                    //passende Favoriten suchen und mit der neuen Aktion erweitern
                    for (l = 1; l <= favcounter; l++)
                    {
                        // This uses the same favorite extension as aktion_kopieren: indices 1 to
                        // favcounter, a case-sensitive name match, and the first null slot.
                        if (myaktionsfavoriten[l].Name == ComboBoxAktionenFavoriten.Text)
                        {
                            //erste freie aktion_favorit suchen
                            for (help_counter = 0; help_counter < MAX_AKTIONENPROFAVORIT; help_counter++)
                            {
                                if (myaktionsfavoriten[l].Aktionen[help_counter] == null)
                                {
                                    myaktionsfavoriten[l].Aktionen[help_counter] = (neueaktion.TextboxAktion.Text);
                                    break;
                                }
                            }
                        }
                    }

                    ActionFavoritesAktualisieren("KEIN_RENAME", "KEIN_RENAME");
                }
            }

            AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);
            LabelAnzahlAlleAktionenAktualisieren();
            if (neueaktion.DialogResult == true)
            {
                ListViewAlleAktionen.SelectedItem = neueaktion.TextboxAktion.Text;
                ListViewAlleAktionen.ScrollIntoView(ListViewAlleAktionen.SelectedItem);
            }
        }

        /// <summary>
        /// Finds the index of the first action whose name equals aktionsname after both are
        /// lowercased, so "NEUSTART" finds "Neustart". Returns -1 when none of the first
        /// myaktion_counter entries matches.
        /// </summary>
        private int UeberschreibAktionErmitteln(string aktionsname)
        {
            int index = -1;

            for (int i = 0; i < myaktion_counter; i++)
            {
                if (myaktion[i].Name.ToLower() == aktionsname.ToLower())
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Deletes the selected action after a Yes/No confirmation. Nothing happens when no row is
        /// selected or when the user answers No.
        /// </summary>
        private void aktion_loeschen()
        {
            string deleteaktion = "";
            if (ListViewAlleAktionen.SelectedItems.Count > 0)
            {
                deleteaktion = (string)ListViewAlleAktionen.SelectedItems[0];
            }
            else
            {
                return;
            }

            MessageBoxResult result = MessageBox.Show("Aktion '" + deleteaktion + "' wirklich löschen?", "Löschen bestätigen", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                //wieder leere Liste herstellen	                
                ListViewAlleAktionen.Items.Clear();

                //Datei löschen
                try
                {
                    // Any older .del is removed first because File.Move fails when the target
                    // exists; a missing .ar file is no error.
                    file_move_tolerant(useractionpath + "\\" + deleteaktion + ".ar", useractionpath + "\\" + deleteaktion + ".del");
                }
                catch (System.Exception ex)
                {
                    // Die .ar-Datei ist noch da (z.B. gesperrt oder keine Rechte), die Aktion bleibt also bestehen
                    msg("Die Aktion '" + deleteaktion + "' konnte nicht gelöscht werden: " + ex.Message);
                    // The list view was cleared before the move, so it is refilled here even
                    // though nothing was deleted.
                    AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);
                    return;
                }

                //zugehörige Dateien im arshare in den temp-Ordner verschieben

                string deletefile;

                // Only the three script extensions .cmd, .vbs and .ps1 are moved from the share
                // into userpath\temp, each replacing an older same-named copy there. Unlike the
                // .ar rename, these moves sit outside the try block.
                deletefile = arshare + "\\Files\\" + deleteaktion + ".cmd";
                if (System.IO.File.Exists(deletefile))
                {
                    file_move_tolerant(deletefile, userpath + "\\temp\\" + deleteaktion + ".cmd");
                }

                deletefile = arshare + "\\Files\\" + deleteaktion + ".vbs";
                if (System.IO.File.Exists(deletefile))
                {
                    file_move_tolerant(deletefile, userpath + "\\temp\\" + deleteaktion + ".vbs");
                }

                deletefile = arshare + "\\Files\\" + deleteaktion + ".ps1";
                if (System.IO.File.Exists(deletefile))
                {
                    file_move_tolerant(deletefile, userpath + "\\temp\\" + deleteaktion + ".ps1");
                }

                // One action fewer is counted before the list is rebuilt from
                // alleaktionenfenster_einlesen.
                myaktion_counter--;


                //Aktionsliste neu aufbauen
                alleaktionenfenster_einlesen();


                //Löschen der Aktion in allen Favoriten
                aktion_aus_favoriten_loeschen(deleteaktion);
                AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);
                LabelAnzahlAlleAktionenAktualisieren();

                //löschen in FTasten falls vorhanden
                if (deleteaktion.ToLower() == f1action.ToLower())
                {
                    // Each of the 24 function-key slots, F1 to F12 and Shift+F1 to Shift+F12, is
                    // compared with the deleted name case-insensitively. Any slot bound to that
                    // name is reset to "<frei>".
                    f1action = "<frei>";
                }

                if (deleteaktion.ToLower() == f2action.ToLower())
                {
                    f2action = "<frei>";
                }

                if (deleteaktion.ToLower() == f3action.ToLower())
                {
                    f3action = "<frei>";
                }

                if (deleteaktion.ToLower() == f4action.ToLower())
                {
                    f4action = "<frei>";
                }

                if (deleteaktion.ToLower() == f5action.ToLower())
                {
                    f5action = "<frei>";
                }

                if (deleteaktion.ToLower() == f6action.ToLower())
                {
                    f6action = "<frei>";
                }

                if (deleteaktion.ToLower() == f7action.ToLower())
                {
                    f7action = "<frei>";
                }

                if (deleteaktion.ToLower() == f8action.ToLower())
                {
                    f8action = "<frei>";
                }

                if (deleteaktion.ToLower() == f9action.ToLower())
                {
                    f9action = "<frei>";
                }

                if (deleteaktion.ToLower() == f10action.ToLower())
                {
                    f10action = "<frei>";
                }

                if (deleteaktion.ToLower() == f11action.ToLower())
                {
                    f11action = "<frei>";
                }

                if (deleteaktion.ToLower() == f12action.ToLower())
                {
                    f12action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf1action.ToLower())
                {
                    shiftf1action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf2action.ToLower())
                {
                    shiftf2action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf3action.ToLower())
                {
                    shiftf3action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf4action.ToLower())
                {
                    shiftf4action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf5action.ToLower())
                {
                    shiftf5action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf6action.ToLower())
                {
                    shiftf6action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf7action.ToLower())
                {
                    shiftf7action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf8action.ToLower())
                {
                    shiftf8action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf9action.ToLower())
                {
                    shiftf9action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf10action.ToLower())
                {
                    shiftf10action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf11action.ToLower())
                {
                    shiftf11action = "<frei>";
                }

                if (deleteaktion.ToLower() == shiftf12action.ToLower())
                {
                    shiftf12action = "<frei>";
                }

                //Schaltflächen ggf. updaten
                optionen_speichern_F();
                // After optionen_speichern_F has written the cleared slots, the options are read
                // again and the function-key boxes are refilled.
                optionen_einlesen();
                F_Tasten_ComboBox_fuellen();
            }
        }

        /// <summary>
        /// Moves quelle to ziel after deleting any existing ziel. If quelle is missing, ziel is
        /// still deleted and nothing is moved. Exceptions from File.Delete or File.Move reach the
        /// caller, which aktion_loeschen relies on for the .ar file.
        /// </summary>
        private void file_move_tolerant(string quelle, string ziel)
        {
            if (System.IO.File.Exists(ziel))
            {
                System.IO.File.Delete(ziel);
            }

            if (System.IO.File.Exists(quelle))
            {
                System.IO.File.Move(quelle, ziel);
            }
        }

        /// <summary>
        /// Works like file_move_tolerant but copies, leaving quelle in place. A missing quelle
        /// still removes an existing ziel.
        /// </summary>
        private void file_copy_tolerant(string quelle, string ziel)
        {
            if (System.IO.File.Exists(ziel))
            {
                System.IO.File.Delete(ziel);
            }

            if (System.IO.File.Exists(quelle))
            {
                System.IO.File.Copy(quelle, ziel);
            }
        }

        /// <summary>
        /// Runs the action chosen from the context menu of the middle list. The entry's number is
        /// everything after the first 16 characters of the menu item's name, parsed as an integer;
        /// a 7 there selects contextmenue_array[7].
        /// </summary>
        private void AktionenContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            foreach (PcData mypc in ListViewAktionen.SelectedItems)
            {
                string pc = mypc.Hostname;
            }

            MenuItem mi = e.Source as MenuItem;
            int eintragsnummer = Int32.Parse(mi.Name.Substring(16)); // Zahl hinter dem Namensanfang des ContextMenü-Eintrags
            // aktuelle_aktion starts as a fresh empty action. If no name matches, that empty
            // object is what gets run.
            aktuelle_aktion = new aktion();

            for (int i = 0; i < myaktion_counter; i++)
            {
                // The comparison is case-sensitive, and there is no break, so with duplicate names
                // the last match wins.
                if (myaktion[i].Name == contextmenue_array[eintragsnummer]) // Aktionsnamen aus ContextMenü-Eintrag vergleichen und korrektes Aktionsobjekt finden
                {
                    aktuelle_aktion = myaktion[i];
                }
            }

            // aktionsquelle is set to the middle-list source before aktions_pcs_ermitteln is
            // called and the action is applied.
            aktionsquelle = "mittleres fenster";
            aktions_pcs_ermitteln("");
            int Returncode = 0;
            string Stdout = "";
            // AktionAnwenden receives a return code of 0 and empty strings for its other two
            // arguments.
            AktionAnwenden(Returncode, "", Stdout);
        }

        // Runbutton
        private void AktionAnwenden_Click(object sender, RoutedEventArgs e)
        {
        }

        // LocalRun Button
        private void AktionLokalAnwenden_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
