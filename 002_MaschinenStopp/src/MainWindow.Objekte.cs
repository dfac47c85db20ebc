/*
 * Keeps the window's machine list in the mypc array, with mypc_counter as its fill level, and
 * mirrors it in PcCollection for the full list and in SelectedPcCollection for the working
 * selection. Dialogs such as PCDlgBox, DiscoverDlgBox, ImportDlgBox, PCDollarSucheDlgBox and
 * GruppenDlgBox collect input; the handlers copy it into mypc, add or replace PcData rows, adjust
 * the counters, save with LocalObjectsSpeichern and refresh the count labels. Global objects fill
 * the front of mypc below global_objects_counter and are never changed or deleted here, and every
 * name match ignores case. Selection changes end with LabelAnzahlObjekteAktualisieren and
 * verlauf_snapshot("Eingabe"). Groups are text files that are read back after each edit, and many
 * small handlers only switch the cursor or highlight icons.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Reads only the first line of filter.txt in the user temp folder into
        /// gemerktes_filterwort. If the file is missing, the remembered word stays as it was. If
        /// the file exists but is empty, ReadLine returns null and the word becomes null.
        /// </summary>
        private void filter_txt_einlesen()
        {
            if (File.Exists(usertemppath + "\\filter.txt"))
            {
                String gelesenes_filterwort = "";
                try
                {
                    // Encoding.Default is also used by every other text file this class reads or
                    // writes, so all of them share one encoding.
                    StreamReader reader = new StreamReader(usertemppath + "\\filter.txt", Encoding.Default);
                    gelesenes_filterwort = reader.ReadLine();
                    reader.Close();
                }
                catch (Exception ex)
                {
                    // A read failure leaves gelesenes_filterwort at "", so the assignment below
                    // then clears the remembered filter word.
                    String s = ex.Message; 
                }
                gemerktes_filterwort = gelesenes_filterwort;

            }
        }

        /// <summary>
        /// Starts befehl with argumente without a shell or console window and blocks the calling UI
        /// thread until the process exits. A start failure, such as a missing executable, is shown
        /// in a message box instead of being thrown.
        /// </summary>
        private void ProzessStarten_WaitForExit(string befehl, string argumente)
        {
            try
            {
                // und jetzt das Programm starten
                Process myProcess = new Process();
                ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
                myProcess.StartInfo = myProcessStartInfo;
                myProcessStartInfo.CreateNoWindow = true;
                // With UseShellExecute false, FileName must name an executable that can be found
                // directly, and CreateNoWindow takes effect.
                myProcessStartInfo.UseShellExecute = false;
                myProcessStartInfo.FileName = befehl;
                myProcessStartInfo.WindowStyle = ProcessWindowStyle.Normal;
                myProcessStartInfo.Arguments = argumente;
                myProcess.Start();
                // auf Fertigstellung warten, wenn benoetigt
                myProcess.WaitForExit();
                // den Process schließen und Ressourcen frei geben
                myProcess.Close();
            }
            catch (Exception ex)
            {
                // Jetzt kommen wir zur Fehlerbehandlung
                // in einem Fehler-Kasten melden wir die Ausnahme
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same start settings as ProzessStarten_WaitForExit, but it returns at once. Close only
        /// frees this Process object's handle, and the started program keeps running.
        /// </summary>
        private void ProzessStarten_NoWaitForExit(string befehl, string argumente)
        {
            try
            {
                // und jetzt das Programm starten
                Process myProcess = new Process();
                ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
                myProcess.StartInfo = myProcessStartInfo;
                myProcessStartInfo.CreateNoWindow = true;
                myProcessStartInfo.UseShellExecute = false;
                myProcessStartInfo.FileName = befehl;
                myProcessStartInfo.WindowStyle = ProcessWindowStyle.Normal;
                myProcessStartInfo.Arguments = argumente;
                myProcess.Start();
                // den Process schließen und Ressourcen frei geben
                myProcess.Close();
            }
            catch (Exception ex)
            {
                // Jetzt kommen wir zur Fehlerbehandlung
                // in einem Fehler-Kasten melden wir die Ausnahme
                MessageBox.Show(ex.Message);
            }
        }

        private void MenuItemNeuesObjekt_Click(object sender, RoutedEventArgs e)
        {
            // Shares the add path with ButtonNeuesGeraet_Click, so menu and button behave the
            // same.
            Geraet_Hinzufuegen();
        }

        /// <summary>
        /// Legt über PCDlgBox ein neues persönliches Objekt an und speichert PersonalObjects.txt.
        /// </summary>
        private void Geraet_Hinzufuegen()
        {
            PCDlgBox dlg = new PCDlgBox(ardir);
            dlg.Title = "Neues Objekt";
            // Gives the dialog the ",a,b," list of all current names so it can reject duplicates
            // itself.
            dlg.TextBoxAlleHostnamen.Text = AlleHostnamenErmitteln("");
            dlg.ComboBoxType.SelectedItem = "Workstation";
            dlg.ShowDialog();
            // DialogResult is a nullable bool, so Cancel and closing the window both end here
            // without changing anything.
            if (dlg.DialogResult != true) { return; }

            // Der Dialog prüft den Namen ungetrimmt auf Doppelte, darum hier noch einmal getrimmt.
            string hostname = dlg.TextBoxHostname.Text.Trim();
            // Compares against every object in mypc, global ones included, ignoring case.
            if (CheckForDoublettes(hostname))
            {
                logg(hostname + " wurde nicht hinzugefügt, da bereits vorhanden");
                return;
            }
            // mypc_counter is the first unused slot. Deletion shifts later entries down, so slots
            // 0..mypc_counter-1 stay packed with no gaps.
            mypc[mypc_counter] = new maschine();
            mypc[mypc_counter].Name = hostname;
            mypc[mypc_counter].Mac[0] = dlg.TextBoxMac0.Text;
            mypc[mypc_counter].Mac[1] = dlg.TextBoxMac1.Text;
            mypc[mypc_counter].Mac[2] = dlg.TextBoxMac2.Text;
            mypc[mypc_counter].Comment1 = dlg.TextBoxKommentar1.Text;
            mypc[mypc_counter].Comment2 = dlg.TextBoxKommentar2.Text;
            mypc[mypc_counter].Comment3 = dlg.TextBoxKommentar3.Text;
            mypc[mypc_counter].Comment4 = dlg.TextBoxKommentar4.Text;
            mypc[mypc_counter].Type = dlg.ComboBoxType.Text;
            // Passing null as the color builds a plain row for the full list.
            PcData neu = PcDataErstellen(mypc[mypc_counter], null);
            _PcCollection.Add(neu);
            // Both counters rise together because a new object is always personal. The global part
            // at the front of mypc does not grow.
            mypc_counter++;
            local_objects_counter++;
            // Writes the personal objects to disk at once, so the new machine survives a restart.
            LocalObjectsSpeichern();
            LabelAnzahlAlleObjekteAktualisieren();
            logg(hostname + " wurde den Objekten hinzugefügt");
            // Selects and scrolls to the new row so the user sees where it landed.
            ListViewAlleObjekte.SelectedItem = neu;
            ListViewAlleObjekte.ScrollIntoView(neu);
        }

        private void MenuItemNeueAktion_Click(object sender, RoutedEventArgs e)
        {
            AktionHinzufuegen();
        }

        private void BtnAktionHinzufuegen_Click(object sender, MouseButtonEventArgs e)
        {
            AktionHinzufuegen();
        }

        private void MenuItemTasks_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets the task folder and returns the names to delete in two text boxes.
            TaskDlgBox TaskDlgBox = new TaskDlgBox(usertaskpath);
            TaskDlgBox.ShowDialog();
            if (TaskDlgBox.DialogResult == true)
            {
                // Der Dialog merkt sich die gelöschten Tasks nur als ",a,b": offene liegen in Tasks, erledigte in
                // Tasks\processed, die .cmd beider in Tasks\cmd. Gelöscht werden die Dateien hier.
                string[] zuloeschen = { TaskDlgBox.TextBoxZuLoeschen.Text, TaskDlgBox.TextBoxZuLoeschenErledigt.Text };
                // ordner[k] pairs with zuloeschen[k]: index 0 is the open tasks, index 1 the
                // processed ones.
                string[] ordner = { usertaskpath, usertaskpath + "\\processed" };
                for (int k = 0; k < 2; k++)
                {
                    // A ",backup,reboot" list splits into "", "backup" and "reboot"; the leading
                    // empty part is skipped below.
                    foreach (string taskname in zuloeschen[k].Split(','))
                    {
                        if (taskname == "") continue;
                        try
                        {
                            // File.Delete does not throw for a missing file, so the log line also
                            // appears when only one of the two files existed.
                            File.Delete(ordner[k] + "\\" + taskname + ".task");
                            // The .cmd file always lives in Tasks\cmd, whichever folder held the
                            // task.
                            File.Delete(usertaskpath + "\\cmd\\" + taskname + ".cmd");
                            logg("Task '" + taskname + "' wurde gelöscht.");
                        }
                        catch (Exception ex)
                        {
                            // A failure is reported and the loop goes on with the next task name.
                            msg(ex.Message);
                        }
                    }
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Same discovery dialog as the menu entry and ButtonDiscovery_Click.
            Discovery();
        }

        private void MenuItemObjekteDiscovern_Click(object sender, RoutedEventArgs e)
        {
            Discovery();
        }

        private void MenuItemObjektlisteNeuLaden_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the object list and hands the keyboard back to the search box.
            ObjekteAktualisieren("click");
            TextBoxSuchen.Focus();
        }

        private void Discovery()
        {
            InitializeComponent();
            DiscoverDlgBox dlg = new DiscoverDlgBox();
            // The caller fills the dialog's action choices; the dialog itself adds none.
            dlg.ComboBoxAktionen.Items.Add("Domain aus Hostnamen entfernen");
            dlg.ComboBoxAktionen.Items.Add("Typ für markierte Objekte neu setzen");
            dlg.ComboBoxAktionen.Items.Add("Benutzernamen zufällig vergeben");
            dlg.ComboBoxAktionen.Items.Add("Abbrechen");
            // Pre-fills the start address and count from the last run, which are stored after the
            // dialog closes.
            if (sich_discover_start_ip_address != "")
            {
                dlg.TextBoxStartip.Text = sich_discover_start_ip_address;
            }
            if (sich_discover_anzahl != "")
            {
                dlg.TextboxAnzahl.Text = sich_discover_anzahl;
            }

            dlg.ShowDialog();

            // On OK, each selected grid row with a non-blank hostname that is not already present,
            // ignoring case, becomes a new personal object.
            if (dlg.DialogResult == true)
            {
                int cnt = 0;
                string zuletzt_hinzugefuegt = "";
                if (dlg.DataGridDiscover.SelectedItems.Count > 0)
                {
                    foreach (var row in dlg.DataGridDiscover.SelectedItems)
                    {
                        // The as cast yields null for any selected item that is not a DiscoverData
                        // row, and such items are skipped.
                        DiscoverData discoverzeile = row as MaschinenStopp.DiscoverData;
                        if (discoverzeile != null)
                        {
                            if (discoverzeile.Hostname.Trim().Length > 0)
                            {
                                if (CheckForDoublettes(discoverzeile.Hostname) == false)
                                {
                                    mypc[mypc_counter] = new maschine();
                                    mypc[mypc_counter].Name = discoverzeile.Hostname;
                                    mypc[mypc_counter].Mac[0] = "";
                                    mypc[mypc_counter].Mac[1] = "";
                                    mypc[mypc_counter].Mac[2] = "";
                                    mypc[mypc_counter].Comment1 = "";
                                    mypc[mypc_counter].Comment2 = discoverzeile.Benutzer;
                                    // Null user and IP values become empty strings in mypc. The
                                    // PcData row below takes discoverzeile's values as they are.
                                    if (discoverzeile.Benutzer == null)
                                    {
                                        mypc[mypc_counter].Comment2 = "";
                                    }

                                    mypc[mypc_counter].Comment3 = discoverzeile.IP;
                                    if (discoverzeile.IP == null)
                                    {
                                        mypc[mypc_counter].Comment3 = "";
                                    }

                                    mypc[mypc_counter].Comment4 = "";
                                    // The type comes straight from discovery, unlike the manual
                                    // add, which takes it from the dialog's combo box.
                                    mypc[mypc_counter].Type = discoverzeile.Typ;
                                    // The row is built from discoverzeile directly, so null user
                                    // or IP values reach the PcData row as null.
                                    _PcCollection.Add(new PcData() { Hostname = mypc[mypc_counter].Name, Mac1 = "", Mac2 = "", Mac3 = "", Comment1 = "", Comment2 = discoverzeile.Benutzer, Comment3 = discoverzeile.IP, Comment4 = "", Type = discoverzeile.Typ });
                                    mypc_counter++;
                                    local_objects_counter++;
                                    // Saving runs once per added machine, so an interruption
                                    // midway still leaves the earlier additions on disk.
                                    LocalObjectsSpeichern();
                                    LabelAnzahlAlleObjekteAktualisieren();
                                    logg(discoverzeile.Hostname.Trim() + " wurde den zu den Objekten hinzugefügt");
                                    cnt++;
                                    // Only the last added name is kept; it decides which row is
                                    // selected after the loop.
                                    zuletzt_hinzugefuegt = discoverzeile.Hostname;
                                }
                                else
                                {
                                    logg(discoverzeile.Hostname.Trim() + " wurde nicht hinzugefügt, da bereits vorhanden");
                                }
                            }
                        }
                    }
                    // The summary count covers only rows really added, not those skipped as blank
                    // or duplicate.
                    logg(cnt.ToString() + " Objekt(e) wurde(n) den Persönlichen Objekten hinzugefügt");
                }
                // The start address and count are remembered on every OK, even when no row was
                // selected.
                sich_discover_start_ip_address = dlg.TextBoxStartip.Text;
                sich_discover_anzahl = dlg.TextboxAnzahl.Text;

                // Finds the row of the last added machine in the full list, selects it and scrolls
                // it into view, then stops at the first match.
                foreach (PcData pd in ListViewAlleObjekte.Items)
                {
                    if (pd.Hostname == zuletzt_hinzugefuegt)
                    {
                        ListViewAlleObjekte.SelectedItem = pd;
                        ListViewAlleObjekte.ScrollIntoView(pd);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any object in mypc[0..mypc_counter) has the same name, ignoring case.
        /// For example, "PC01" matches an existing "pc01". The loop does not stop at the first hit,
        /// but the result is the same.
        /// </summary>
        private bool CheckForDoublettes(String hostname)
        {
            bool bFound = false;
            for (int z = 0; z < mypc_counter; z++)
            {
                if (String.Compare(hostname, mypc[z].Name, true) == 0)
                {
                    bFound = true;
                }
            }
            if (bFound == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Liefert den Index des ersten Objekts in mypc mit diesem Namen (Groß- und Kleinschreibung
        /// egal) oder -1.
        /// </summary>
        private int PcNummerErmitteln(string hostname)
        {
            // Null or empty names return -1 without scanning. Callers treat an index below
            // global_objects_counter as a global object.
            if (String.IsNullOrEmpty(hostname)) { return -1; }
            for (int i = 0; i < mypc_counter; i++)
            {
                if (String.Compare(hostname, mypc[i].Name, true) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Alle Objektnamen als ",a,b,", wie PCDlgBox und ImportDlgBox sie erwarten; ohne den Namen
        /// in ausser.
        /// </summary>
        private string AlleHostnamenErmitteln(string ausser)
        {
            // Every name ends up between commas, for example ",A,B," for objects A and B, or just
            // "," when there are none.
            StringBuilder alle = new StringBuilder(",");
            for (int i = 0; i < mypc_counter; i++)
            {
                // The excluded name is compared ignoring case; passing "" leaves out only names
                // equal to "".
                if (String.Compare(mypc[i].Name, ausser, true) != 0)
                {
                    alle.Append(mypc[i].Name + ",");
                }
            }
            return alle.ToString();
        }
        private void ListViewAlleObjekte_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes the marked objects after confirmation.
            if (e.Key == Key.Delete)
            {
                MarkierteObjekteAusAlleObjekteEntfernen();
            }
            // Runs on every key release, because arrow keys can change the selection that the
            // apply button depends on.
            EnableDisableAnwendenButton();
        }

        /// <summary>
        /// Löscht die markierten persönlichen Objekte nach Rückfrage aus mypc und PersonalObjects.txt.
        /// Globale Objekte bleiben, denn GlobalObjects.txt wird vom Programm nicht geschrieben.
        /// </summary>
        private void MarkierteObjekteAusAlleObjekteEntfernen()
        {
            // The count shown in the question is the number of marked rows, global ones included.
            int anzahl = ListViewAlleObjekte.SelectedItems.Count;
            if (anzahl == 0) { return; }
            MessageBoxResult result = MessageBox.Show(anzahl.ToString() + " Objekt(e) wirklich löschen?", "Löschen bestätigen", MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes) { return; }

            // Iterates over a copy, because removing a row from PcCollection also shrinks
            // SelectedItems.
            foreach (PcData pd in new System.Collections.ArrayList(ListViewAlleObjekte.SelectedItems))
            {
                int pcnummer = PcNummerErmitteln(pd.Hostname);
                // Globals occupy the front of mypc, so any index below global_objects_counter is
                // global and is kept.
                if (pcnummer < global_objects_counter)
                {
                    logg(pd.Hostname + " ist ein globales Objekt und wurde nicht gelöscht");
                    continue;
                }
                // Shifts later entries left to close the gap. For example, with mypc_counter 5 and
                // index 2 removed, entries 3 and 4 move to 2 and 3 and the counter drops to 4.
                for (int i = pcnummer; i < mypc_counter - 1; i++)
                {
                    mypc[i] = mypc[i + 1];
                }
                mypc_counter--;
                local_objects_counter--;
                PcCollection.Remove(pd);
                logg(pd.Hostname + " wurde aus den Objekten gelöscht");
            }
            // Saves once after the whole batch rather than once per row.
            LocalObjectsSpeichern();
            LabelAnzahlAlleObjekteAktualisieren();
        }

        private void ButtonDiscovery_Click(object sender, MouseButtonEventArgs e)
        {
            Discovery();
        }

        private void LabelAnzahlAlleObjekteAktualisieren()
        {
            int nr_selected_items = ListViewAlleObjekte.SelectedItems.Count;
            int nr_items_total = ListViewAlleObjekte.Items.Count;
            if (nr_selected_items == 0)
            {
                // "n Objekt(e)" when nothing is marked, otherwise "k markiert (von n)".
                LabelAnzahlAlleObjekte.Content = nr_items_total.ToString() + " Objekt(e)";
            }
            else
            {
                LabelAnzahlAlleObjekte.Content = nr_selected_items.ToString() + " markiert (von " + nr_items_total.ToString() + ")";
            }

            int textlaenge = LabelAnzahlAlleObjekte.Content.ToString().Length;
            // Places the refresh icon just right of the label text at 5 pixels per character plus
            // 40. For example, "12 Objekt(e)" has 12 characters, giving a left margin of 100.
            ImageAktualisieren.Margin = new Thickness(5 * textlaenge + 40, 3, 20, 0);

        }

        /// <summary>
        /// Same text rules as for the full list, but counted on ListViewAktionen, whose rows are
        /// the PcData entries of the working selection.
        /// </summary>
        private void LabelAnzahlObjekteAktualisieren()
        {
            int nr_selected_items = ListViewAktionen.SelectedItems.Count;
            int nr_items_total = ListViewAktionen.Items.Count;
            if (nr_selected_items == 0)
            {
                LabelAnzahlObjekte.Content = nr_items_total.ToString() + " Objekt(e)";
            }
            else
            {
                LabelAnzahlObjekte.Content = nr_selected_items.ToString() + " markiert (von " + nr_items_total.ToString() + ")";
            }
        }

        private void LabelAnzahlAlleObjekte_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the count label clears the full list's selection and then rechecks the
            // apply button.
            ListViewAlleObjekte.SelectedItem = null;
            EnableDisableAnwendenButton();
        }

        private void LabelAnzahlAlleAktionenAktualisieren()
        {
            int nr_selected_items = ListViewAlleAktionen.SelectedItems.Count;
            int nr_items_total = ListViewAlleAktionen.Items.Count;
            // wie bei den Objekten: "12 Aktion(en)" oder "1 markiert (von 12)"
            if (nr_selected_items == 0)
            {
                LabelAnzahlAlleAktionen.Content = nr_items_total.ToString() + " Aktion(en)";
            }
            else
            {
                LabelAnzahlAlleAktionen.Content = nr_selected_items.ToString() + " markiert (von " + nr_items_total.ToString() + ")";
            }
        }

        private void TextBoxFilter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FilterwoerterEinblenden();
        }

        private void FilterwoerterEinblenden()
        {
            // Opening the drop-down fires ComboBoxFilter_DropDownOpened, which refills the items
            // from filterworte_array before they show.
            if (ComboBoxFilter.IsDropDownOpen == false)
            {
                ComboBoxFilter.IsDropDownOpen = true;
            }
            ComboBoxFilter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the confirmation dialog for an action on many machines and returns true only when
        /// it closes with OK. Closing it any other way returns false.
        /// </summary>
        private bool WarnungMehrereObjekte(string aktuelle_aktion_Name, string aktuelle_aktion_Risiko, int anz_anzuwendende_pcs, string art)
        {
            WarningManyMachinesDlgBox dlg = new WarningManyMachinesDlgBox();
            string risiko = "Niedrig";
            String risikofarbe = "#FF38B824";
            // Reset to -1 on every call, before the dialog is shown.
            freigabe_muss_geschlossen_werden_counter = -1;
            dlg.ImagePC2.Visibility = System.Windows.Visibility.Hidden;
            // For 2 to 10 machines, the picture for that count is shown and the count label moves
            // 8 pixels per machine. For example, 5 machines give a left margin of 186 + 40 = 226.
            // Counts of 0 or 1 show no picture.
            switch (anz_anzuwendende_pcs)
            {
                case 2:
                    {
                        dlg.ImagePC2.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;
                case 3:
                    {
                        dlg.ImagePC3.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 4:
                    {
                        dlg.ImagePC4.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 5:
                    {
                        dlg.ImagePC5.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 6:
                    {
                        dlg.ImagePC6.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 7:
                    {
                        dlg.ImagePC7.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 8:
                    {
                        dlg.ImagePC8.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 9:
                    {
                        dlg.ImagePC9.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;

                case 10:
                    {
                        dlg.ImagePC10.Visibility = System.Windows.Visibility.Visible;
                        dlg.LabelAnzahl.Margin = new Thickness(186 + anz_anzuwendende_pcs * 8, 94, 0, 0);
                    }
                    break;
            }

            // Above 10 the picture goes by range: 11–19 puts the label at 272, 20–49 at 304, 50–99
            // at 314. At 100 and above only the picture changes and the label keeps its earlier
            // margin.
            if (anz_anzuwendende_pcs > 10 && anz_anzuwendende_pcs < 20)
            {
                dlg.ImagePCMoreThan10.Visibility = System.Windows.Visibility.Visible;
                dlg.LabelAnzahl.Margin = new Thickness(272, 94, 0, 0);
            }
            if (anz_anzuwendende_pcs > 19 && anz_anzuwendende_pcs < 50)
            {
                dlg.ImagePCMoreThan19.Visibility = System.Windows.Visibility.Visible;
                dlg.LabelAnzahl.Margin = new Thickness(304, 94, 0, 0);
            }
            if (anz_anzuwendende_pcs > 49 && anz_anzuwendende_pcs < 100)
            {
                dlg.ImagePCMoreThan49.Visibility = System.Windows.Visibility.Visible;
                dlg.LabelAnzahl.Margin = new Thickness(314, 94, 0, 0);
            }
            if (anz_anzuwendende_pcs > 99 && anz_anzuwendende_pcs < 200)
            {
                dlg.ImagePCMoreThan99.Visibility = System.Windows.Visibility.Visible;
            }
            if (anz_anzuwendende_pcs > 199)
            {
                dlg.ImagePCMoreThan199.Visibility = System.Windows.Visibility.Visible;
            }

            // Risk "2" is shown as Mittel and "3" as Hoch; any other value keeps Niedrig with its
            // default color.
            if (aktuelle_aktion.Risiko == "2")
            {
                risikofarbe = "#FFF98007";
                risiko = "Mittel";
            }
            if (aktuelle_aktion.Risiko == "3")
            {
                risikofarbe = "#FFF1433B";
                risiko = "Hoch";
            }
            dlg.LabelAktion.Content = aktuelle_aktion.Name;
            dlg.LabelRisiko.Content = risiko;
            // BrushConverter turns the color string into the brush used for both the risk text and
            // the rectangle.
            BrushConverter bc = new BrushConverter();
            dlg.LabelRisiko.Foreground = (Brush)bc.ConvertFrom(risikofarbe);
            dlg.RectangleRisiko.Fill = (Brush)bc.ConvertFrom(risikofarbe);
            dlg.LabelAnzahl.Content = anz_anzuwendende_pcs.ToString();
            // "ausfuehren" asks whether to apply now; any other art value asks whether to
            // schedule.
            if (art == "ausfuehren")
            {
                dlg.LabelFrage.Content = "Soll diese Aktion auf " + anz_anzuwendende_pcs.ToString() + " Objekte angewendet werden?";
            }
            else
            {
                dlg.LabelFrage.Content = "Soll diese Aktion für " + anz_anzuwendende_pcs.ToString() + " Objekte geplant werden?";
            }
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same start settings as the ProzessStarten helpers, but exceptions from Start go to the
        /// caller. With wait true, the calling thread blocks until the program exits.
        /// </summary>
        public void StartProcess(string befehl, string argumente, bool wait)
        {
            Process myProcess = new Process();
            ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
            myProcess.StartInfo = myProcessStartInfo;
            myProcessStartInfo.CreateNoWindow = true;
            myProcessStartInfo.UseShellExecute = false;
            myProcessStartInfo.FileName = befehl;
            myProcessStartInfo.WindowStyle = ProcessWindowStyle.Normal;
            myProcessStartInfo.Arguments = argumente;
            myProcess.Start();
            if (wait == true)
            {
                myProcess.WaitForExit();
            }
            myProcess.Close();
        }
        private void schtaskstxt_erzeugen()
        {
            // Runs "schtasks /query" through cmd and keeps only lines containing AdminsRobot,
            // ignoring case, in schtasks.txt. The quotes keep a temp path with spaces intact. cmd
            // creates the output file before the pipeline runs, so it exists, possibly empty, even
            // when nothing matches.
            String args = "/c schtasks.exe /query | find /I " + '"' + "AdminsRobot" + '"' + " >" + '"' + usertemppath + "\\schtasks.txt" + '"';
            String application = "cmd.exe";
            // Waits, so the file is complete before the caller goes on.
            StartProcess(application, args, true);
        }

        /// <summary>
        /// Counts only files directly in dir, not in subfolders. A missing directory throws
        /// DirectoryNotFoundException to the caller.
        /// </summary>
        private int anzahl_files_in_folder(String dir)
        {
            DirectoryInfo d = new DirectoryInfo(dir);

            FileInfo[] Files = d.GetFiles();
            return Files.Length;
        }
        private void TextBoxLogFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The log view is read again and filtered on every keystroke.
            logfile_einlesen(TextBoxLogFilter.Text);
        }

        private void RectangleAuswahl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The selection rectangle and its label both start a ping on the selected machines.
            PingAufAuswahl();
        }

        private void Label_MouseUp(object sender, MouseButtonEventArgs e)
        {
            PingAufAuswahl();
        }

        private void RectangleAuswahl_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void RectangleAuswahl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ButtonAnwendenLokal_Click(object sender, RoutedEventArgs e)
        {
            // aktionsquelle is set before the shared apply routine runs, so that routine sees
            // which control started it.
            aktionsquelle = "anwenden lokal ueber v";
            anwenden_auf_markierte();
        }

        private void ButtonAnwendenAufMarkierte_Click(object sender, MouseButtonEventArgs e)
        {
            aktionsquelle = "anwenden auf markierte";
            anwenden_auf_markierte();
        }

        private void ImageLokalAnwenden_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Local apply always targets exactly one machine, this computer's own hostname, with
            // an empty arsonderuser.
            int status = 1;
            String arsonderuser = "";
            aktionsquelle = "lokal anwenden";
            // The current action is determined first, then the target machines, then the action is
            // applied.
            aktuelle_aktion_ermitteln();
            aktions_pcs_ermitteln(own_hostname);
            AktionAnwenden(status, own_hostname, arsonderuser);
        }

        private void ObjekteHinzufuegen_Click(object sender, MouseButtonEventArgs e)
        {
            ObjektHinzufuegen();
            EnableDisableAnwendenButton();
        }

        private void ObjektHinzufuegen()
        {
            // With nothing marked in the full list, neither the selection nor the history changes.
            if (ListViewAlleObjekte.SelectedItems.Count == 0) { return; }
            foreach (PcData pd in ListViewAlleObjekte.SelectedItems)
            {
                // Each marked object joins the working selection with the color weiss.
                SelectedPcCollectionAddEasy(pd.Hostname, weiss);
            }
            LabelAnzahlObjekteAktualisieren();
            // Records the new selection state in the history under "Eingabe".
            verlauf_snapshot("Eingabe");
        }

        private void ObjektAusSelectionEntfernen_Click(object sender, MouseButtonEventArgs e)
        {
            ObjekteAusAuswahlEntfernen();
            EnableDisableAnwendenButton();

        }

        private void ObjekteAusAuswahlEntfernen()
        {
            // Without marked rows in the selection list, nothing is removed and no history entry
            // is written.
            if (ListViewAktionen.SelectedItems.Count == 0) { return; }
            // Kopie, weil jedes Entfernen SelectedItems verkleinert.
            foreach (PcData pd in new System.Collections.ArrayList(ListViewAktionen.SelectedItems))
            {
                SelectedPcCollection.Remove(pd);
            }
            LabelAnzahlObjekteAktualisieren();
            verlauf_snapshot("Eingabe");
        }

        private void ImageObjektBearbeiten_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageAnwenden_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            // Hovering the apply icon darkens the two neighbouring rectangles, and leaving it
            // restores them.
            RectangleRight1.Fill = System.Windows.Media.Brushes.DarkGray; 
            RectangleRight2.Fill = System.Windows.Media.Brushes.DarkGray; 

        }

        private void ImageAnwenden_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            RectangleRight1.Fill = System.Windows.Media.Brushes.LightGray;
            RectangleRight2.Fill = System.Windows.Media.Brushes.LightGray; 
        }

        private void ImageLokalAnwenden_MouseEnter(object sender, MouseEventArgs e)
        {
            // The local apply icon shares RectangleRight2 with the apply icon but pairs it with
            // RectangleRight3.
            RectangleRight2.Fill = System.Windows.Media.Brushes.DarkGray;
            RectangleRight3.Fill = System.Windows.Media.Brushes.DarkGray;
            this.Cursor = Cursors.Hand;
        }

        private void ImageLokalAnwenden_MouseLeave(object sender, MouseEventArgs e)
        {
            RectangleRight2.Fill = System.Windows.Media.Brushes.LightGray;
            RectangleRight3.Fill = System.Windows.Media.Brushes.LightGray;
            this.Cursor = Cursors.Arrow;
        }

        private void ImagePointsAuswahl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A left click opens the image's own context menu anchored at the image, as a right
            // click would.
            if (e.ChangedButton == MouseButton.Left)
            {
                Image mysender = sender as Image;
                ContextMenu cm = mysender.ContextMenu;
                cm.PlacementTarget = mysender;
                cm.IsOpen = true;
            }
        }

        private void Import_Click(object sender, RoutedEventArgs e)
        {
            pcs_importieren();
        }

        /// <summary>
        /// Übernimmt die Hosts, die ImportDlgBox in einer eingefügten Liste erkannt hat, in die
        /// Auswahl. TextBoxTransfer liefert sie als ",a,b", teils kleingeschrieben.
        /// </summary>
        private void pcs_importieren()
        {
            // The dialog gets all known names so it can recognise hosts in the pasted list.
            ImportDlgBox dlg = new ImportDlgBox(AlleHostnamenErmitteln(""));
            dlg.ShowDialog();
            if (dlg.DialogResult != true) { return; }
            // "Bisherige Auswahl vorher leeren"
            if (dlg.CheckBoxLeerenTransfer.IsChecked == true)
            {
                SelectedPcCollection.Clear();
            }
            // Each element, including the empty one before the first comma, is handed to
            // SelectedPcCollectionAddEasy.
            foreach (string hostname in dlg.TextBoxTransfer.Text.Split(','))
            {
                SelectedPcCollectionAddEasy(hostname, weiss);
            }
            LabelAnzahlObjekteAktualisieren();
            verlauf_snapshot("Eingabe");
            EnableDisableAnwendenButton();
        }

        /// <summary>
        /// Writes the selection list as tab-separated text, one line per row and columns in their
        /// on-screen order, to a file named by the current date and time in the user temp folder,
        /// then opens it in Notepad.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            string sHeader = "";
            string sZeile = "";
            string[] mySpaltenAlias = new string[20];
            string[] mySpaltenName = new string[20];
            int anzspalten = GridViewControlSelectedObjekte.Columns.Count;
            for (int i = 0; i < anzspalten; i++)
            {
                // Only the header text after the last colon counts as the column alias.
                int position = GridViewControlSelectedObjekte.Columns[i].Header.ToString().LastIndexOf(":");
                if (position > -1)
                {
                    sHeader = GridViewControlSelectedObjekte.Columns[i].Header.ToString().Substring(position + 1).Trim();
                }
                mySpaltenAlias[i] = sHeader;
                // Maps the alias back to the PcData property name through myspalte_auswahl. Both
                // arrays have room for 20 columns.
                for (int z = 0; z < spalten_auswahl_counter; z++)
                {
                    if (myspalte_auswahl[z].Alias == sHeader)
                    {
                        mySpaltenName[i] = myspalte_auswahl[z].Name;
                    }
                }
            }
            String filepath = usertemppath + "\\\\" + datum_uhrzeit() + ".txt"; ;
            StreamWriter zeile = new StreamWriter(filepath, false, Encoding.Default);
            foreach (PcData pcD in ListViewAktionen.Items)
            {
                sZeile = "";
                // Columns whose property name none of the checks know add nothing to the line.
                for (int z = 0; z < anzspalten; z++)
                {
                    if (mySpaltenName[z] == "Hostname")
                    {
                        sZeile = sZeile + '\t' + pcD.Hostname;
                    }
                    if (mySpaltenName[z] == "Comment1")
                    {
                        sZeile = sZeile + '\t' + pcD.Comment1;
                    }
                    if (mySpaltenName[z] == "Comment2")
                    {
                        sZeile = sZeile + '\t' + pcD.Comment2;
                    }
                    if (mySpaltenName[z] == "Comment3")
                    {
                        sZeile = sZeile + '\t' + pcD.Comment3;
                    }
                    if (mySpaltenName[z] == "Comment4")
                    {
                        sZeile = sZeile + '\t' + pcD.Comment4;
                    }
                    if (mySpaltenName[z] == "Mac1")
                    {
                        sZeile = sZeile + '\t' + pcD.Mac1;
                    }
                    if (mySpaltenName[z] == "Mac2")
                    {
                        sZeile = sZeile + '\t' + pcD.Mac2;
                    }
                    if (mySpaltenName[z] == "Mac3")
                    {
                        sZeile = sZeile + '\t' + pcD.Mac3;
                    }
                    if (mySpaltenName[z] == "Type")
                    {
                        sZeile = sZeile + '\t' + pcD.Type;
                    }
                }
                // Nur das Trennzeichen vor dem ersten Wert entfällt; ein leerer erster Wert behält
                // so seine Spalte.
                if (sZeile.Length > 0) { sZeile = sZeile.Substring(1); }
                zeile.WriteLine(sZeile);

            }
            zeile.Close();

            try
            {
                // A failure to start Notepad is shown; the file has already been written.
                System.Diagnostics.Process.Start("notepad.exe", filepath);
            }
            catch (Exception ex)
            {
                // Jetzt kommen wir zur Fehlerbehandlung
                // in einem Fehler-Kasten melden wir die Ausnahme
                MessageBox.Show(ex.Message);
            }
        }

        private void ImageMinusAuswahl_Click(object sender, MouseButtonEventArgs e)
        {
            ObjekteAusAuswahlEntfernen();
            EnableDisableAnwendenButton();
        }

        private void ImageRechts_MouseEnter(object sender, MouseEventArgs e)
        {
            RectangleLeft1.Fill = System.Windows.Media.Brushes.DarkGray;
            RectangleLeft2.Fill = System.Windows.Media.Brushes.DarkGray;
            this.Cursor = Cursors.Hand;

        }

        private void ImageRechts_MouseLeave(object sender, MouseEventArgs e)
        {
            RectangleLeft1.Fill = System.Windows.Media.Brushes.LightGray;
            RectangleLeft2.Fill = System.Windows.Media.Brushes.LightGray;
            this.Cursor = Cursors.Arrow;
        }

        private void ImageObjektBearbeiten_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ObjektEigenschaften();
        }

        private void ObjektEigenschaften()
        {
            if (ListViewAlleObjekte.SelectedItems.Count == 0) { return; }
            // Only the first marked row is opened, even when several are marked.
            objekteigenschaften_anzeigen(((PcData)ListViewAlleObjekte.SelectedItems[0]).Hostname, "AlleObjekte");
        }

        /// <summary>
        /// Zeigt die Eigenschaften eines Objekts in PCDlgBox. Bei OK werden mypc, beide Listen und
        /// PersonalObjects.txt angepasst und die Zeile in der Liste aus quelle ("AlleObjekte" oder
        /// "SelectedObjekte") wieder markiert. Globale Objekte werden nur angezeigt.
        /// </summary>
        private void objekteigenschaften_anzeigen(string hostname, string quelle)
        {
            // Blank names end the call without a message; unknown names get a message.
            if (String.IsNullOrWhiteSpace(hostname)) { return; }
            int pcnummer = PcNummerErmitteln(hostname);
            if (pcnummer < 0)
            {
                msg("'" + hostname + "' ist nicht in der Objektliste vorhanden.");
                return;
            }
            // The old name is kept because the list rows are found by it after a possible rename.
            string name_alt = mypc[pcnummer].Name;
            PCDlgBox dlg = new PCDlgBox(ardir);
            dlg.Title = "Objekteigenschaften";
            dlg.TextBoxHostname.Text = mypc[pcnummer].Name;
            dlg.TextBoxMac0.Text = mypc[pcnummer].Mac[0];
            dlg.TextBoxMac1.Text = mypc[pcnummer].Mac[1];
            dlg.TextBoxMac2.Text = mypc[pcnummer].Mac[2];
            dlg.TextBoxKommentar1.Text = mypc[pcnummer].Comment1;
            dlg.TextBoxKommentar2.Text = mypc[pcnummer].Comment2;
            dlg.TextBoxKommentar3.Text = mypc[pcnummer].Comment3;
            dlg.TextBoxKommentar4.Text = mypc[pcnummer].Comment4;
            // The combo box shows the stored type only if that text is one of its items.
            dlg.ComboBoxType.SelectedItem = mypc[pcnummer].Type;
            // Ohne den eigenen Namen, sonst meldet OK ihn als bereits vorhanden.
            dlg.TextBoxAlleHostnamen.Text = AlleHostnamenErmitteln(name_alt);
            // Global objects open with OK disabled, so they can be viewed but not changed here.
            if (pcnummer < global_objects_counter)
            {
                dlg.Title = "Objekteigenschaften (globales Objekt, nicht änderbar)";
                dlg.BtnOK.IsEnabled = false;
            }
            dlg.ShowDialog();
            if (dlg.DialogResult != true) { return; }

            // Only the name is trimmed; MAC and comment fields are stored as typed.
            mypc[pcnummer].Name = dlg.TextBoxHostname.Text.Trim();
            mypc[pcnummer].Mac[0] = dlg.TextBoxMac0.Text;
            mypc[pcnummer].Mac[1] = dlg.TextBoxMac1.Text;
            mypc[pcnummer].Mac[2] = dlg.TextBoxMac2.Text;
            mypc[pcnummer].Comment1 = dlg.TextBoxKommentar1.Text;
            mypc[pcnummer].Comment2 = dlg.TextBoxKommentar2.Text;
            mypc[pcnummer].Comment3 = dlg.TextBoxKommentar3.Text;
            mypc[pcnummer].Comment4 = dlg.TextBoxKommentar4.Text;
            mypc[pcnummer].Type = dlg.ComboBoxType.Text;

            // PcData meldet keine Änderungen, darum werden die Zeilen ersetzt.
            PcData neu = PcDataErstellen(mypc[pcnummer], null);
            // Replaces the first full-list row carrying the old name, ignoring case.
            for (int i = 0; i < PcCollection.Count; i++)
            {
                if (String.Compare(PcCollection[i].Hostname, name_alt, true) == 0)
                {
                    PcCollection[i] = neu;
                    break;
                }
            }
            PcData neu_auswahl = null;
            for (int i = 0; i < SelectedPcCollection.Count; i++)
            {
                if (String.Compare(SelectedPcCollection[i].Hostname, name_alt, true) == 0)
                {
                    // The selection row keeps its previous Farbe, so the object's color in the
                    // selection stays the same.
                    neu_auswahl = PcDataErstellen(mypc[pcnummer], SelectedPcCollection[i].Farbe);
                    SelectedPcCollection[i] = neu_auswahl;
                    break;
                }
            }
            // Saves the changed object and refreshes both count labels.
            LocalObjectsSpeichern();
            LabelAnzahlAlleObjekteAktualisieren();
            LabelAnzahlObjekteAktualisieren();
            // current.txt soll den neuen Namen enthalten.
            if (mypc[pcnummer].Name != name_alt)
            {
                verlauf_snapshot("Umbenennen");
            }
            // Selects the edited row again in the list the dialog was opened from. If the object
            // was not in the selection, neu_auswahl stays null and that list ends up with no
            // selection.
            if (quelle == "SelectedObjekte")
            {
                ListViewAktionen.SelectedItem = neu_auswahl;
            }
            else
            {
                ListViewAlleObjekte.SelectedItem = neu;
                ListViewAlleObjekte.ScrollIntoView(neu);
            }
        }

        private void ImageAktionBearbeiten_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Editing needs exactly one marked action.
            if (ListViewAlleAktionen.SelectedItems.Count != 1) return;
            aktion_eigenschaften_anzeigen();
        }

        private void GruppenBearbeiten_Click(object sender, RoutedEventArgs e)
        {

        }

        private void EditGroups_Click(object sender, RoutedEventArgs e)
        {
            // Opens the group dialog that saves or deletes groups.
            Gruppen_Bearbeiten();
        }

        /// <summary>
        /// Eine Gruppe ist usergrouppath\Gruppenname.txt mit einem Hostnamen pro Zeile. Eine Zeile
        /// mit ":" vorn nennt den zugewiesenen Aktionsfavoriten. Eintrag 0 von ComboBoxGruppen heißt
        /// "keine Gruppe", Eintrag i+1 ist mygroup[i].
        /// </summary>
        private void GruppenEinlesen()
        {
            int anzahl = 0;
            string zeile;
            // The list is rebuilt from the files each time, so groups deleted on disk disappear
            // here.
            ComboBoxGruppen.Items.Clear();
            ComboBoxItem keine_gruppe = new ComboBoxItem();
            keine_gruppe.Content = "Gruppen";
            // The disabled header item takes index 0 and cannot be chosen, which keeps group i at
            // index i+1.
            keine_gruppe.IsEnabled = false;
            ComboBoxGruppen.Items.Add(keine_gruppe);
            // The order of the files from Directory.GetFiles decides the order of the groups.
            foreach (string file in Directory.GetFiles(usergrouppath, "*.txt"))
            {
                // Files beyond the capacity of mygroup are skipped after one message.
                if (anzahl >= mygroup.Length)
                {
                    msg("Es können maximal " + mygroup.Length.ToString() + " Gruppen verwaltet werden. Bitte reduzieren Sie die Anzahl der Gruppen durch Löschen von .txt-Dateien aus " + usergrouppath);
                    break;
                }
                mygroup[anzahl] = new gruppe();
                mygroup[anzahl].Name = pfad_und_endung_entfernen(file, ".txt");
                int mitglied = 0;
                StreamReader sr = new StreamReader(file, Encoding.Default);
                while (sr.Peek() != -1)
                {
                    zeile = sr.ReadLine().Trim();
                    // A line starting with ":" sets the favorite; if several appear, the last one
                    // wins.
                    if (zeile.Length > 0 && zeile.Substring(0, 1) == ":")
                    {
                        mygroup[anzahl].Favorit = zeile.Substring(1);
                    }
                    else if (zeile.Length > 0 && mitglied < mygroup[anzahl].Mitglied.Length)
                    {
                        mygroup[anzahl].Mitglied[mitglied] = zeile;
                        mitglied++;
                    }
                }
                sr.Close();
                ComboBoxGruppen.Items.Add(mygroup[anzahl].Name);
                anzahl++;
            }
            // Only the first mygroup_counter entries of mygroup are valid after reading.
            mygroup_counter = anzahl;
        }

        /// <summary>
        /// GruppenDlgBox liest und schreibt nichts selbst. Auf "Speichern" wird die Auswahl unter dem
        /// Gruppennamen gespeichert, auf "Verwalten" werden die Dateien der entfernten Gruppen gelöscht.
        /// </summary>
        private void Gruppen_Bearbeiten()
        {
            GruppenDlgBox dlg = new GruppenDlgBox(ComboBoxGruppen.Text);
            string zuordnungen = "";
            for (int i = 0; i < mygroup_counter; i++)
            {
                dlg.ComboBoxDateiname.Items.Add(mygroup[i].Name);
                dlg.ListBoxGruppen.Items.Add(mygroup[i].Name);
                // Builds "Name:Favorit" pairs joined by "|". For example, group A with favorite X
                // and group B without one give "A:X|B:" after the leading bar is trimmed.
                zuordnungen = zuordnungen + "|" + mygroup[i].Name + ":" + mygroup[i].Favorit;
            }
            dlg.TextBoxUebergabeFavoriten.Text = zuordnungen.TrimStart('|');
            dlg.ComboBoxFavoritZuweisen.Items.Add("<kein Favorit zugewiesen>");
            // Runs up to favcounter inclusive and skips empty favorite slots.
            for (int x = 0; x <= favcounter; x++)
            {
                if (myaktionsfavoriten[x] != null)
                {
                    dlg.ComboBoxFavoritZuweisen.Items.Add(myaktionsfavoriten[x].Name);
                }
            }
            dlg.ComboBoxFavoritZuweisen.Text = "<kein Favorit zugewiesen>";
            dlg.ShowDialog();
            if (dlg.DialogResult != true) { return; }

            // Which tab is open when OK is pressed decides between saving and deleting.
            if (dlg.tabIitemSpeichern.IsSelected)
            {
                string gruppenname = dlg.ComboBoxDateiname.Text.Trim();
                string favorit = dlg.ComboBoxFavoritZuweisen.Text;
                // The group file is overwritten completely, and the name is trimmed before it
                // becomes the file name.
                StreamWriter sw = new StreamWriter(usergrouppath + "\\" + gruppenname + ".txt", false, Encoding.Default);
                // The favorite line is written first so that GruppenEinlesen recognises it by its
                // leading ":".
                if (favorit != "" && favorit != "<kein Favorit zugewiesen>")
                {
                    sw.WriteLine(":" + favorit);
                }
                // The members are the rows currently in the selection list, not the rows that were
                // in the group before.
                foreach (PcData pd in ListViewAktionen.Items)
                {
                    sw.WriteLine(pd.Hostname);
                }
                sw.Close();
                logg("Gruppe '" + gruppenname + "' wurde gespeichert");
            }
            else
            {
                // Every known group whose name, ignoring case, no longer appears in the dialog's
                // list has its file deleted.
                for (int i = 0; i < mygroup_counter; i++)
                {
                    bool bleibt = false;
                    foreach (object item in dlg.ListBoxGruppen.Items)
                    {
                        if (String.Compare(item.ToString(), mygroup[i].Name, true) == 0) { bleibt = true; }
                    }
                    if (bleibt == false)
                    {
                        File.Delete(usergrouppath + "\\" + mygroup[i].Name + ".txt");
                        logg("Gruppe '" + mygroup[i].Name + "' wurde gelöscht");
                    }
                }
            }
            // Reads the groups back, resets the combo box to the header item and stores the new
            // item count.
            GruppenEinlesen();
            ComboBoxGruppen.SelectedIndex = 0;
            AnzahlItemsInComboBoxGruppen = ComboBoxGruppen.Items.Count;
        }

        private void ComboBoxGruppen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // -1 beim Leeren der Liste, 0 ist "keine Gruppe" (Start und "Auswahl leeren").
            if (ComboBoxGruppen.SelectedIndex <= 0) { return; }
            // Index i in the combo box maps to mygroup[i-1], matching the order GruppenEinlesen
            // used.
            gruppe g = mygroup[ComboBoxGruppen.SelectedIndex - 1];
            // Choosing a group replaces the whole working selection.
            SelectedPcCollection.Clear();
            for (int i = 0; i < g.Mitglied.Length; i++)
            {
                // GruppenEinlesen fills members from index 0 without gaps, so the first null ends
                // the list.
                if (g.Mitglied[i] == null) { break; }
                SelectedPcCollectionAddEasy(g.Mitglied[i], weiss);
            }
            LabelAnzahlObjekteAktualisieren();
            verlauf_snapshot("Eingabe");
            EnableDisableAnwendenButton();
            // A group with an assigned favorite also switches the shown actions to it.
            if (!String.IsNullOrEmpty(g.Favorit))
            {
                AktionenAnzeigen(g.Favorit);
            }
        }

        private void ImagePointsAktionen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                Image mysender = sender as Image;
                ContextMenu cm = mysender.ContextMenu;
                cm.PlacementTarget = mysender;
                cm.IsOpen = true;
            }
        }

        private void EditFavorites_Click(object sender, RoutedEventArgs e)
        {
            // Without a valid license only the message is shown, and editing continues anyway.
            if (lizenz_ok == false)
            {
                msg(lizenz_logtext);
            }
            favoriten_bearbeiten();
        }

        private void favoriten_bearbeiten()
        {
            // FavoritenDlgBox liest ActionFavorites.cfg ohne Prüfung ein; ohne Datei wird sie mit dem
            // Favoriten "Standard" angelegt.
            if (!File.Exists(userpath + "\\ActionFavorites.cfg"))
            {
                StreamWriter sw = new StreamWriter(userpath + "\\ActionFavorites.cfg", false, Encoding.Default);
                sw.WriteLine(":Standard");
                sw.Close();
            }
            // The dialog opens on the favorite currently chosen in the main window.
            FavoritenDlgBox favdlg = new FavoritenDlgBox(ComboBoxAktionenFavoriten.Text);
            // Die Liste aller Aktionen füllt nur der Aufrufer
            for (int i = 0; i < myaktion_counter; i++)
            {
                favdlg.ListBoxAlleElemente.Items.Add(myaktion[i].Name);
            }
            favdlg.ShowDialog();
            // Auch "Übernehmen" speichert, daher die Favoriten in jedem Fall neu einlesen
            ActionFavoritesEinlesen();
            // The apply button is rechecked because the favorite set may have changed.
            EnableDisableAnwendenButton();
        }

        private void ImageUserSearch_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The user search icon starts SearchUser.
            SearchUser();
        }

        private void ImageSearch_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Icon and button share the same search routine.
            in_objekten_suchen();
        }

        private void BtnSuche_Click(object sender, RoutedEventArgs e)
        {
            in_objekten_suchen();
        }

        /// <summary>
        /// Sucht den Text aus TextBoxSuchen in allen Feldern aller Objekte, ohne Rücksicht auf Groß-
        /// und Kleinschreibung; ein führendes "&lt;" beschränkt die Suche auf den Anfang der Felder, wie
        /// in SearchUser. Die Treffer werden in PCDollarSucheDlgBox angeboten, die gewählten kommen
        /// in die Auswahl.
        /// </summary>
        private void in_objekten_suchen()
        {
            string suchstring = TextBoxSuchen.Text;
            bool suchstring_auf_anfang_beschraenkt = false;
            // A lone "<" is searched as text, because the prefix marker needs at least one more
            // character.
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
            // Both sides are lowercased and compared ordinally, so case never matters.
            suchstring = suchstring.ToLower();
            // The object list is loaded again before the search runs.
            ObjekteAktualisieren("suche");

            // Die sichtbaren Spalten der Objektliste, soweit PcDataSuche sie hat.
            string spaltennamen = "";
            string spaltenaliase = "";
            for (int i = 0; i < spalten_objekte_counter; i++)
            {
                // Takes a column only if it is shown and PcDataSuche has a property of that name,
                // found by reflection.
                if (myspalte_objekte[i].Eingeblendet && typeof(PcDataSuche).GetProperty(myspalte_objekte[i].Name) != null)
                {
                    spaltennamen = spaltennamen + "," + myspalte_objekte[i].Name;
                    spaltenaliase = spaltenaliase + "," + myspalte_objekte[i].Alias;
                }
            }
            PCDollarSucheDlgBox dlg = new PCDollarSucheDlgBox(suchstring, spaltennamen.TrimStart(','), spaltenaliase.TrimStart(','));
            for (int i = 0; i < mypc_counter; i++)
            {
                // Searches the name, the three MACs, the four comments and the type; null fields
                // are skipped.
                string[] felder = { mypc[i].Name, mypc[i].Mac[0], mypc[i].Mac[1], mypc[i].Mac[2], mypc[i].Comment1, mypc[i].Comment2, mypc[i].Comment3, mypc[i].Comment4, mypc[i].Type };
                foreach (string feld in felder)
                {
                    if (feld == null) { continue; }
                    int position = feld.ToLower().IndexOf(suchstring, StringComparison.Ordinal);
                    // A hit at position 0 always counts, later hits only without "<". For example,
                    // "<pc" matches "PC01" but not "MYPC". An empty search string matches at 0, so
                    // every object with a non-null field is listed.
                    if (position == 0 || (position > 0 && suchstring_auf_anfang_beschraenkt == false))
                    {
                        dlg.GeraeteCollection.Add(new PcDataSuche() { Hostname = mypc[i].Name, Mac1 = mypc[i].Mac[0], Mac2 = mypc[i].Mac[1], Mac3 = mypc[i].Mac[2], Comment1 = mypc[i].Comment1, Comment2 = mypc[i].Comment2, Comment3 = mypc[i].Comment3, Comment4 = mypc[i].Comment4, Type = mypc[i].Type });
                        // Each object is added once, on its first matching field.
                        break;
                    }
                }
            }
            if (dlg.GeraeteCollection.Count == 0)
            {
                // The log shows the text as typed, including any "<".
                logg("Kein Objekt gefunden für '" + TextBoxSuchen.Text + "'");
            }
            else
            {
                // Erst jetzt gibt es Zeilen; so übernimmt Return sofort den ersten Treffer.
                dlg.ListViewPCDollarSuche.SelectedIndex = 0;
                dlg.ShowDialog();
                if (dlg.DialogResult == true)
                {
                    // The dialog's check box decides whether the old selection is cleared before
                    // the chosen hits are added.
                    if (dlg.CheckBoxLeeren.IsChecked == true)
                    {
                        SelectedPcCollection.Clear();
                    }
                    foreach (string hostname in dlg.TextBoxErgebnis.Text.Split(','))
                    {
                        SelectedPcCollectionAddEasy(hostname, weiss);
                    }
                    LabelAnzahlObjekteAktualisieren();
                    verlauf_snapshot("Eingabe");
                    EnableDisableAnwendenButton();
                }
            }
            TextBoxSuchenNeedsFocus = 3;
        }

        private void RectangleAktionen_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;

        }

        private void RectangleAktionen_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void RectangleAktionen_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The actions rectangle starts the action search.
            SucheNachAktionen();
        }

        private void ImageDown_MouseUp(object sender, MouseButtonEventArgs e)
        {
            FilterwoerterEinblenden();
        }

        private void TextBoxSuchen_GotFocus(object sender, MouseButtonEventArgs e)
        {
        }

        private void RectangleObjekte_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the objects rectangle selects the whole search text so typing replaces it.
            TextBoxSuchen.SelectAll();
            TextBoxSuchen.Focus();
        }

        private void RectangleObjekte_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;

        }

        private void RectangleObjekte_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ButtonNeuesGeraet_Click(object sender, MouseButtonEventArgs e)
        {
            // Same add path as the menu entry "Neues Objekt".
            Geraet_Hinzufuegen();
        }

        private void ImageNeuesGeraet_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageNeuesGeraet_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        private void ImageObjektBearbeiten_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ComboBoxFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the chosen filter word into the filter box; a null selection, as when the
            // items are cleared, is ignored.
            if (ComboBoxFilter.SelectedItem != null)
            {
                TextBoxFilter.Text = ComboBoxFilter.SelectedItem.ToString();
            }
        }

        private void ComboBoxFilter_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        private void ComboBoxFilter_DropDownOpened(object sender, EventArgs e)
        {
            // Refills the list from the 16 slots of filterworte_array and skips empty words; every
            // slot must be non-null, since Length is read.
            ComboBoxFilter.Items.Clear();
            for (int i = 0; i < 16; i++)
            {
                if (filterworte_array[i].Length > 0)
                {
                    ComboBoxFilter.Items.Add(filterworte_array[i]);
                }
            }

        }

        private void FontSmaller_Click(object sender, RoutedEventArgs e)
        {
            // Shrinking stops at 6, one point per click.
            if (ListViewAktionen.FontSize > 6)
            {

                ListViewAktionen.FontSize = ListViewAktionen.FontSize - 1;
            }
        }

        private void FontBigger_Click(object sender, RoutedEventArgs e)
        {
            // Growth speeds up with size: +1 up to 14, +2 once past 14, +3 once past 20. For
            // example, 14 becomes 16, and 20 becomes 23. The limit is checked before growing, so
            // 79 can reach 82.
            if (ListViewAktionen.FontSize < 80)
            {
                ListViewAktionen.FontSize = ListViewAktionen.FontSize + 1;
                if (ListViewAktionen.FontSize > 14)
                {
                    ListViewAktionen.FontSize = ListViewAktionen.FontSize + 1;
                }
                if (ListViewAktionen.FontSize > 20)
                {
                    ListViewAktionen.FontSize = ListViewAktionen.FontSize + 1;
                }

            }
        }

        private void FontNormal_Click(object sender, RoutedEventArgs e)
        {
            // The presets set fixed sizes of 9, 12 and 16 for the selection list.
            ListViewAktionen.FontSize = 12;
        }

        private void FontSmall_Click(object sender, RoutedEventArgs e)
        {
            ListViewAktionen.FontSize = 9;
        }

        private void FontBig_Click(object sender, RoutedEventArgs e)
        {
            ListViewAktionen.FontSize = 16;
        }

        private void ComboBoxFilter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // Shows the text of the filter item the mouse last hovered over.
                msg(ComboBoxFilterHighlighted);
                for (int z = 0; z < ComboBoxFilter.Items.Count; z++)
                {
                }
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            ComboBoxItem myComboBoxItem = sender as ComboBoxItem;
            // Records the hovered item's text for the Delete handler of the filter box.
            ComboBoxFilterHighlighted = myComboBoxItem.ToString();
        }

        private void ImageAktualisieren_MouseEnter(object sender, MouseEventArgs e)
        {
            // The refresh, discovery, search, delete, mark-all and history icons all show a hand
            // cursor on hover and restore the arrow on leave.
            this.Cursor = Cursors.Hand;
        }

        private void ImageAktualisieren_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;

        }

        private void Discover_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void Discover_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageUserSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageUserSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageMinusAuswahl_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageMinusAuswahl_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageLoeschen_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageLoeschen_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageAlleMarkieren_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageAlleMarkieren_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageZurueck_MouseEnter(object sender, MouseEventArgs e)
        {
            // The back and forward history icons follow the same hover rule.
            this.Cursor = Cursors.Hand;
        }

        private void ImageZurueck_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ImageVorwaerts_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }



    }
} 
