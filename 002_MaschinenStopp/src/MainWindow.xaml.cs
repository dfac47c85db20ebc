/*
 * Runs the main window's periodic housekeeping and the whole life cycle of actions: loading action
 * definitions from .ar files and favourite groups from ActionFavorites.cfg, showing and filtering
 * them, and applying the selected action to machines. Three timer tick handlers drive the polling.
 * One imports finished task logs, triggers license checks and backups by uptime, and stores filter
 * words in a history. One counts down the closing of the share, and one handles delayed focus and
 * saving the filter text. Machines come from object list files into mypc, and the selection is
 * kept in current.txt with a step-by-step history. Applying an action follows a fixed order:
 * aktuelle_aktion_ermitteln picks the action, aktions_pcs_ermitteln fills mypc_aktiv and its
 * counters, and AktionAnwenden runs the checks and then either starts cmd.exe per target or writes
 * .cmd and .task files for a planned run.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using System.Net.Sockets;
using System.IO.Compression;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Threading;


namespace MaschinenStopp
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each tick adds 3 to uptime, so uptime counts seconds only if the tick interval is three
        /// seconds. Every scheduled step below tests uptime for exact equality, and all those
        /// targets are multiples of 3, so stepping by 3 from a multiple of 3 reaches each of them
        /// once.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Runs on every tick before anything else, so results written by scheduled runs reach
            // the log within one tick.
            durchgefuehrte_tasks_einlesen();
            uptime=uptime+3;

            if (lizenzcheck_durchfuehren == true)
            {
              // uptime is 3 after the first tick, so the first license check runs right after
              // start-up, provided lizenzcheck_durchfuehren is set.
              if (uptime == 3)
              {
                check_license();
              }
              // Later checks come at 3600, 7200, 14400, 28800 and 57600, which is 1200, 2400,
              // 4800, 9600 and 19200 ticks of 3. After the last one no further check is made here.
              if (uptime == 3600 || uptime == 7200 || uptime == 14400 || uptime == 28800 || uptime == 57600)
              {
                check_license();
              }
            }

            // A pending ping is polled on every tick until Ping_AllesGruenOderRot reports 1, and
            // only then is the pending flag cleared. The apply button state is refreshed on each
            // poll as well.
            if (PingWurdeDurchgefuehrt > 0)
            {
                PingErgebnisseUeberpruefen();
                if (Ping_AllesGruenOderRot == 1) { PingWurdeDurchgefuehrt = 0; }
                EnableDisableAnwendenButton();
            }
            if (uptime == 600 || uptime == 10800 || uptime == 28800) //nach 10 Minuten, 3 Stunden, 8 Stunden
            {
              // At uptime 28800 this backup and a license check run in the same tick.
              backup_durchfuehren();
            }

            // AktionAnwenden turns the log gold and sets this counter to 0 when it skips a server.
            // The next tick only raises it to 1. The tick after that finds it above 0 and turns
            // the log white again, so the gold lasts one to two ticks. Without a highlight the
            // counter just alternates between 0 and 1.
            if (yellowcounter_notonservers > 0)
            {
              if (ListBoxLog.Background == System.Windows.Media.Brushes.Gold)
              {
                ListBoxLog.Background = System.Windows.Media.Brushes.White;
              }
              yellowcounter_notonservers = 0;
            }
            else
            {
              yellowcounter_notonservers++;
            }

            // While the filter box is visible, every third tick compares the current filterwort
            // with the value seen at the previous check three ticks earlier.
            if (TextBoxFilter.Visibility == System.Windows.Visibility.Visible)
            {
              nur_jeden_dritten_timer++;
              if (nur_jeden_dritten_timer == 3)
              {
                nur_jeden_dritten_timer = 0;
                // The word is stored in the history only when it is unchanged since the previous
                // check. Words typed only briefly therefore never reach the history.
                if (FilterWortTimeCounter_save == filterwort)
                {
                    FilterworteSpeichern(filterwort);
                }
                FilterWortTimeCounter_save = filterwort;
                gemerktes_filterwort=filterwort;
              }
            }

            // Makes WPF re-query CanExecute of all commands, so controls bound to commands reflect
            // state changed by this tick.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// freigabe_muss_geschlossen_werden_counter is a countdown in ticks. AktionAnwenden sets it
        /// to gl_scriptdelay_whenarshare, each tick lowers it, and at 0 the share is removed once;
        /// setting it to -1 afterwards keeps this from repeating. For example, a start value of 3
        /// removes the share on the third tick. The removal is skipped if the share option is off
        /// by then.
        /// </summary>
        void dispatcherTimerSekunde_Tick(object sender, EventArgs e)
        {
            if (freigabe_muss_geschlossen_werden_counter > 0)
            {
                freigabe_muss_geschlossen_werden_counter--;
            }
            if (freigabe_muss_geschlossen_werden_counter == 0 )
            {
                if (gl_runscripts_whenarshare==true)
                {
                    FreigabeLoeschen();
                }
                freigabe_muss_geschlossen_werden_counter = -1;
            }
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Any exception ends the whole pass silently, so files not yet handled stay in place and
        /// are picked up on a later tick.
        /// </summary>
        private void durchgefuehrte_tasks_einlesen()
        {
            // AdminsRobotInterpreter schreibt nach einem geplanten Task userlogpath\<Task>.task mit einer Logzeile.
            // Die Zeilen kommen mit ihrer Ausführungszeit ins Log, die Datei wird gelöscht.
            try
            {
                // The search covers only userlogpath itself, not its subfolders.
                foreach (string datei in Directory.GetFiles(userlogpath, "*.task"))
                {
                    string[] zeilen = File.ReadAllLines(datei, Encoding.Default);
                    // Erst löschen: ist die Datei noch gesperrt, wird sie beim nächsten Timer-Tick erneut übernommen
                    File.Delete(datei);
                    foreach (string zeile in zeilen)
                    {
                        // Blank and whitespace-only lines are dropped. Each kept line is scrolled
                        // into view, so the newest entry stays visible.
                        if (zeile.Trim() != "")
                        {
                            ListBoxLog.Items.Add(zeile);
                            ListBoxLog.ScrollIntoView(zeile);
                        }
                    }
                    // The log file is saved once per imported task file, not once per line.
                    logfile_speichern();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// TextBoxSuchenNeedsFocus delays focusing the search box by that many ticks: focus is set
        /// on the tick where it reaches 0, and values at or below 0 do nothing. The filter text is
        /// checked on every fifth tick and written to filter.txt only when it differs from the text
        /// seen at the previous check.
        /// </summary>
        void dispatcherTimerNeu_Tick(object sender, EventArgs e)
        {
            if (TextBoxSuchenNeedsFocus > 0)
            {
                TextBoxSuchenNeedsFocus--;
                if (TextBoxSuchenNeedsFocus == 0)
                {
                    TextBoxSuchen.Focus();
                }
            }
            nur1xprosekunde++;
            if (nur1xprosekunde == 5)
            {
                if (TextBoxFilter.Visibility == System.Windows.Visibility.Visible)
                {
                    if (filterwort_alt != TextBoxFilter.Text)
                    {
                        suchwort_speichern();
                    }
                    filterwort_alt = TextBoxFilter.Text;
                }
                nur1xprosekunde = 0;
            }
        }

        /// <summary>
        /// Keeps filterworte_array as a most-recent-first list and writes it to filter_history.txt.
        /// Words are compared trimmed and case-insensitively, but the word is stored as passed.
        /// Every slot must hold a string, empty when unused, because each one is trimmed. Example:
        /// with b, a, c, empty and the word a, removing the old a gives b, c, empty, empty; the
        /// shift moves b and c one place down, and a goes to the front, giving a, b, c, empty.
        /// </summary>
        private void FilterworteSpeichern(string wort)
        {
            //filters Liste in filter_history.txt schreiben
            string line;
            // An empty word, or one equal to the newest entry, leaves both the list and the file
            // untouched.
            if (wort.Trim().ToLower() == "") { return; }
            if (wort.Trim().ToLower() == filterworte_array[0].Trim().ToLower()) { return; }
            // A match is removed by moving the later entries up one place and blanking the last
            // slot.
            for (int i = 0; i < filterworte_array.Length; i++)
            {
                if (wort.Trim().ToLower() == filterworte_array[i].Trim().ToLower())
                {
                    for (int j = i; j < filterworte_array.Length - 1; j++)
                    {
                        filterworte_array[j] = filterworte_array[j + 1];       
                    }
                    filterworte_array[filterworte_array.Length - 1] = "";
                }
            }
            // Moves each non-empty entry one slot toward the end, working backward so nothing is
            // overwritten before it is copied. Whatever was in the last slot is overwritten, which
            // frees index 0 for the new word.
            for (int i = filterworte_array.Length-2; i >= 0; i--)
            {
                if (filterworte_array[i] != "")
                {
                    filterworte_array[i + 1] = filterworte_array[i];
                }
            }
            filterworte_array[0] = wort;
            try
            {
                // The whole array is written, empty slots included, so the file has one line per
                // slot. A write error is kept only in line and otherwise ignored.
                StreamWriter sw = new StreamWriter(usertemppath + "\\filter_history.txt", false, Encoding.Default);
                for (int i = 0; i < filterworte_array.Length; i++)
                {
                    sw.WriteLine(filterworte_array[i]);
                }
                sw.Close();
            }
            catch (Exception ex)
            {
                line = ex.Message;
            }
            // current_filterworteindex goes back to 0, the slot that now holds the newest word.
            current_filterworteindex = 0;
        }

        private void suchwort_speichern()
        {
            //Suchwort in filter.txt schreiben, filter_txt_einlesen holt es beim nächsten Start zurück
            try
            {
                // The file is overwritten with the current filter text, and write errors are
                // ignored.
                StreamWriter sw = new StreamWriter(usertemppath + "\\filter.txt", false, Encoding.Default);
                sw.WriteLine(TextBoxFilter.Text);
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads at most 16 lines into filterworte_array, indices 0 to 15, because the break
        /// follows the sixteenth stored line. A missing or unreadable file is ignored and leaves
        /// the array as it was. Slots beyond the file's length also keep their previous content.
        /// </summary>
        private void FilterworteEinlesen()
        {
            //filters Liste aus filter_history.txt einlesen
            string line = "";
            int i = 0;
            try
            {
                StreamReader sr = new StreamReader(usertemppath + "\\filter_history.txt", System.Text.Encoding.Default);
                while (sr.Peek() != -1)
                {
                    line = sr.ReadLine();
                    filterworte_array[i] = line;
                    i++;
                    if (i > 15) { break; }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                line = ex.Message;
            }
        }

        /// <summary>
        /// Rebuilds ListViewAlleAktionen from one favourite group and builds a context menu with
        /// the same entries, which is assigned to ListViewAktionen. Nothing happens until
        /// ActionFavoritesEinlesen has created group 0, the generated 'Alle' group. An active
        /// filter word overrides the requested group, and the list then shows the matching actions
        /// of 'Alle'.
        /// </summary>
        private void AktionenAnzeigen(string favorit)
        {
            int i = 0;
            bool selection_based = false;
            bool found;
            bool foundfavorit;

            if (myaktionsfavoriten[0] == null) return;

            ContextMenu kontextmenue = new ContextMenu();
            kontextmenue.StaysOpen = true;

            ListViewAktionen.ContextMenu = kontextmenue;

            // The favourite name 'FilternVonAktionen' asks for filtering explicitly, and a
            // non-empty filterwort forces it as well.
            if ((favorit == "FilternVonAktionen") || (filterwort != ""))
            {
              favorit = "Alle";
              selection_based = true;
            }

            foundfavorit = false;
            // favcounter is the index of the last group, so favcounter + 1 groups are searched,
            // index 0 included. A name not found among them falls back to 'Standard'.
            for (int cnt=0;cnt<(favcounter+1);cnt++)
            {
                if (myaktionsfavoriten[cnt].Name == favorit)
                {
                  foundfavorit = true;
                }
            }
            if (foundfavorit == false)
            {
              favorit = "Standard";
            }
            ComboBoxAktionenFavoriten.SelectedItem = favorit;

            for (int x = 0; x < (favcounter + 1); x++)
            {
                if (myaktionsfavoriten[x].Name == favorit)
                {
                    ListViewAlleAktionen.Items.Clear();
                    // A group's action list ends at its first null slot.
                    for (i = 0; i < MAX_AKTIONENPROFAVORIT; i++)
                    {
		      if (myaktionsfavoriten[x].Aktionen[i] == null)
		      {
		  	break;
		      }
		      else
		      {
                        if (selection_based == true)
                        {
                          found = Filtern_CheckForMatch(myaktionsfavoriten[x].Aktionen[i], filterwort);
                        }
                        else {found = true;}

                        if (found == true)
                        {
                          ListViewAlleAktionen.Items.Add(myaktionsfavoriten[x].Aktionen[i]);
                          MenuItem menuepunkt = new MenuItem();
                          menuepunkt.Header = myaktionsfavoriten[x].Aktionen[i];
                          // Item names and contextmenue_array use i, the action's position in the
                          // group, not its position in the filtered list. After filtering the
                          // indices therefore have gaps, and contextmenue_array is only
                          // overwritten at the positions shown.
                          menuepunkt.Name = "ContextMenuPunkt" + i.ToString();
                          contextmenue_array[i] = myaktionsfavoriten[x].Aktionen[i];
                          menuepunkt.Click += AktionenContextMenuItem_Click;
                          kontextmenue.Items.Add(menuepunkt);
                        }
		      }
                    }
                }
            }
            // The count label is refreshed after every rebuild, filtered or not.
            LabelAnzahlAlleAktionenAktualisieren();
        }

        /// <summary>
        /// Reports whether suchtext occurs in the action's name or in its command, ignoring case.
        /// suchtext is used as a regular expression and only '$' is escaped, so 'c$' matches the
        /// literal text c$ instead of a c at the end of the text. A match is found by replacing it
        /// with a marker and comparing. Example: for the name 'DNS leeren' and suchtext 'dns', the
        /// result '-IstVorhanden- leeren' differs from the name, so matched_on_name becomes true.
        /// </summary>
        private bool Filtern_CheckForMatch(string aktionsname, string suchtext)
        {
          suchtext = suchtext.Replace("$", "\\$");
          bool matched_on_name=false;
          bool matched_on_command=false;

          string result = System.Text.RegularExpressions.Regex.Replace(aktionsname, suchtext, "-IstVorhanden-",
          System.Text.RegularExpressions.RegexOptions.IgnoreCase);
          if (result == aktionsname)
          {
            matched_on_name=false;
          }
          else
          {
            matched_on_name=true;
          }

          // The command is looked up by exact name in myaktion. If several actions share the name,
          // the last one decides matched_on_command.
          for (int i_local = 0; i_local < myaktion_counter;i_local++)
          {
            if (myaktion[i_local].Name == aktionsname)
            {
              string befehl_ersetzt;
              befehl_ersetzt = System.Text.RegularExpressions.Regex.Replace(myaktion[i_local].Befehl, suchtext, "-IstVorhanden-",
              System.Text.RegularExpressions.RegexOptions.IgnoreCase);
              if (befehl_ersetzt == myaktion[i_local].Befehl)
              {
                matched_on_command=false;
              }
              else
              {
                matched_on_command=true;
              }
            }
          }

          if  ((matched_on_name==true) || (matched_on_command==true))
          {
            return true;
          }

          return false;
        }

        /// <summary>
        /// Removes zuloeschen from every favourite group, 'Alle' included, by moving the following
        /// names up until the null that ends the list, then rewrites ActionFavorites.cfg. Passing
        /// 'KEIN_RENAME' as both old and new name turns the rename step of
        /// ActionFavoritesAktualisieren into a no-op.
        /// </summary>
        private void aktion_aus_favoriten_loeschen(string zuloeschen)
        {
            int tmp = 0;
            for (int x = 0; x <= favcounter; x++)
            {
                string faveditem = myaktionsfavoriten[x].Name;
                for (int i = 0; i < MAX_AKTIONENPROFAVORIT; i++)
                {
                    string aktion = myaktionsfavoriten[x].Aktionen[i];
                    if (aktion == null)
                    {
                        break;
                    }
                    if (aktion == zuloeschen)
                    {
                        for (tmp = i; tmp < MAX_AKTIONENPROFAVORIT; tmp++)
                        {
                            if (myaktionsfavoriten[x].Aktionen[tmp] == null)
                            {
                                break;
                            }
                            myaktionsfavoriten[x].Aktionen[tmp] = myaktionsfavoriten[x].Aktionen[tmp + 1];
                        }
                    }
                }
            }
            ActionFavoritesAktualisieren("KEIN_RENAME", "KEIN_RENAME");
        }

        /// <summary>
        /// Writes groups 1 to favcounter to ActionFavorites.cfg in the format
        /// ActionFavoritesEinlesen reads: a ':'-prefixed name line, then one action name per line.
        /// Group 0 is not written, because favorit_alle_fuellen rebuilds it from myaktion. Each
        /// occurrence of name_alt is replaced by name_neu both in the file and in memory, so a
        /// renamed action keeps its group memberships. An I/O error is not caught in this method
        /// and reaches the caller.
        /// </summary>
        private void ActionFavoritesAktualisieren(string name_alt, string name_neu)
        {
            StreamWriter sw = new StreamWriter(userpath + "\\ActionFavorites.cfg", false, Encoding.Default);
            for (int x = 1; x <= favcounter; x++)
            {
                sw.WriteLine(":" + myaktionsfavoriten[x].Name);
                for (int i = 0; i < MAX_AKTIONENPROFAVORIT; i++)
                {
                    string aktion = myaktionsfavoriten[x].Aktionen[i];
                    if (aktion == null)
                    {
                        break;
                    }
                    if (aktion == name_alt)
                    {
                        aktion = name_neu;
                    }
                    sw.WriteLine(aktion);
                    myaktionsfavoriten[x].Aktionen[i] = aktion;
                }
            }
            sw.Close();
            favorit_alle_fuellen();
            AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);
            LabelAnzahlAlleAktionenAktualisieren();
        }

       /// <summary>
       /// Rewrites Options.cfg line by line through Options.tmp to rename the action in hotkey
       /// assignments, then moves the temporary file over the original and reloads the options.
       /// Example: 'shiftF3:Ping' with name_alt 'Ping' and name_neu 'Ping alle' becomes
       /// 'shiftF3:Ping alle'. Blank lines and all other lines are copied unchanged.
       /// </summary>
       private void OptionenHotkeysAktualisieren(string name_alt, string name_neu)
       {
          string line;
          StreamReader sr = new StreamReader(useroptionspath + "\\Options.cfg",Encoding.Default);
          StreamWriter sw = new StreamWriter(useroptionspath + "\\Options.tmp",false,Encoding.Default);
          while (sr.Peek() != -1)
          {
              line = sr.ReadLine();
              if (line.Trim() == "")
              {
                sw.WriteLine(line);
              }
              else
              {
                // Only non-empty lines that start with "f" or "shiftf" and contain ":" count as hotkey lines.
                // The part after the first ":" is the action name and is compared
                // case-insensitively.
                if ((line.Substring(0,1).ToLower() == "f" || line.ToLower().StartsWith("shiftf")) && (line.Contains(":")))
                {
                  // Only the first ':' separates key from action name, so an action name that
                  // itself contains ':' is compared whole.
                  int pos = line.IndexOf(':');
                  string outputdata = line.Substring(pos + 1);
                  if (outputdata.ToLower() == name_alt.ToLower())
                  {
                    line=line.Replace(name_alt,name_neu);
                  }
                }
                sw.WriteLine(line);
              }
          }
          // Both streams are closed before the move, because Options.cfg cannot be replaced while
          // the reader still has it open.
          sr.Close();
          sw.Close();
          file_move_tolerant(useroptionspath + "\\Options.tmp",useroptionspath + "\\Options.cfg");
          optionen_einlesen();
       }

        /// <summary>
        /// Copies the names of myaktion[0 .. myaktion_counter) into group 0, 'Alle', in the order
        /// they were read. Slots past myaktion_counter are left as they are.
        /// </summary>
        private void favorit_alle_fuellen()
        {
            for (int i = 0; i < myaktion_counter; i++)
            {
                myaktionsfavoriten[0].Aktionen[i] = myaktion[i].Name;
            }
        }

        /// <summary>
        /// Rebuilds all favourite groups and the group combo box from ActionFavorites.cfg. If the
        /// file is missing nothing changes, so group 0 may stay unset and AktionenAnzeigen then
        /// shows nothing. Group 0 is set to 'Alle' and filled from myaktion, so the actions must be
        /// read before this runs. Example: the lines ':Standard', 'Ping', 'Neustart', ':Server',
        /// 'Backup' give favcounter 2, with Ping and Neustart in Standard and Backup in Server.
        /// </summary>
        private void ActionFavoritesEinlesen()
        {
            if (!System.IO.File.Exists(userpath + "\\ActionFavorites.cfg")) return;
            favcounter = 0;
            actioncounter = 0;

            myaktionsfavoriten[0] = new aktionsfavoriten();
            myaktionsfavoriten[0].Name = "Alle";
            favorit_alle_fuellen();

            string line;
            string holdcombo;
            // The combo text is saved before Items.Clear, which drops the selection, so the same
            // group can be shown again afterwards.
            holdcombo = ComboBoxAktionenFavoriten.Text;
            ComboBoxAktionenFavoriten.Items.Clear();
            ComboBoxAktionenFavoriten.Items.Add(myaktionsfavoriten[0].Name);
            StreamReader sr = new StreamReader(userpath + "\\ActionFavorites.cfg", Encoding.Default);
            while (sr.Peek() != -1)
            {
                line = sr.ReadLine().Trim();
                // Lines are trimmed. A leading ':' opens a new group and resets the slot counter,
                // other non-empty lines are appended to the current group, and empty lines are
                // skipped.
                if (line.Length > 0 && line.Substring(0, 1) == ":")
                {
                    favcounter++;
                    actioncounter = 0;
                    myaktionsfavoriten[favcounter] = new aktionsfavoriten();
                    myaktionsfavoriten[favcounter].Name = line.Substring(1);
                    ComboBoxAktionenFavoriten.Items.Add(myaktionsfavoriten[favcounter].Name);
                }
                else
                {
                    if (line.Length > 0)
                    {
                        myaktionsfavoriten[favcounter].Aktionen[actioncounter] = line;
                        actioncounter++;
                    }
                }
            }
            sr.Close();
            AktionenAnzeigen(holdcombo);
        }

        private void ComboBoxAktionenFavoriten_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items.Clear in ActionFavoritesEinlesen löst das Ereignis ohne Auswahl aus. Text zeigt hier
            // noch den vorigen Favoriten, daher gilt SelectedItem.
            if (ComboBoxAktionenFavoriten.SelectedItem == null) return;
            AktionenAnzeigen(ComboBoxAktionenFavoriten.SelectedItem.ToString());
            EnableDisableAnwendenButton();
        }

        /// <summary>
        /// Writes every action to its own file useractionpath\&lt;Name&gt;.ar, overwriting it. The
        /// inner loop writes each action whose name matches this one ignoring case, so actions that
        /// differ only in case end up together in one file. The line order is what
        /// alleaktionenfenster_einlesen expects: the name, key=value lines ending with delay, then
        /// the command and the description as plain lines.
        /// </summary>
        private void alleaktionen_speichern()
        {
            int anz = ListViewAlleAktionen.Items.Count;
            string aktionsname;
            for (int i = 0; i < myaktion_counter; i++)
            {
                aktionsname = myaktion[i].Name;                   
                System.IO.StreamWriter sw = new System.IO.StreamWriter(useractionpath + "\\" + aktionsname + ".ar", false, Encoding.Default);
                for (int i2 = 0; i2 < myaktion_counter; i2++)
                {
                    if (String.Compare(myaktion[i2].Name, aktionsname, true) == 0)
                    {
                        sw.WriteLine(myaktion[i2].Name);
                        sw.WriteLine("filetype=" + myaktion[i2].Dateityp);
                        sw.WriteLine("risk=" + myaktion[i2].Risiko);
                        sw.WriteLine("mediumrisklimit=" + myaktion[i2].Mittellimit);
                        sw.WriteLine("neverapplychecked=" + myaktion[i2].NiemalsChecked);
                        sw.WriteLine("neverapplylimit=" + myaktion[i2].Niemalslimit);
                        sw.WriteLine("applyonlylocal=" + myaktion[i2].Nurlokal);
                        sw.WriteLine("neverapplytoserver=" + myaktion[i2].NiemalsServer);
                        sw.WriteLine("input=" + myaktion[i2].Input);
                        sw.WriteLine("delay=" + myaktion[i2].Verzoegerung);
                        sw.WriteLine(myaktion[i2].Befehl);
                        sw.WriteLine(myaktion[i2].Beschreibung);
                    }
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Loads every *.ar file in useractionpath into myaktion and sets myaktion_counter. At most
        /// MAX_AKTIONENPROFAVORIT - 1 files are read; when that count is reached a message is shown
        /// and the remaining files are left out. Each action's name comes from its file name, not
        /// from the first line of the file.
        /// </summary>
        private void alleaktionenfenster_einlesen()
        {
            int anzahl_aktionen=0;
            int pos=0;
            string aktionszeile;
            string value="";
            string key="";
            foreach (string file in System.IO.Directory.GetFiles(useractionpath, "*.ar"))
            {
                if (anzahl_aktionen >= MAX_AKTIONENPROFAVORIT-1)
                {
                    msg("Es können maximal "+(MAX_AKTIONENPROFAVORIT-1).ToString()+" Aktionen verwaltet werden. Bitte reduzieren Sie die Anzahl der Aktionen durch Löschen von .ar-Dateien aus " + useractionpath);
                    break;
                }
                myaktion[anzahl_aktionen] = new aktion();
                myaktion[anzahl_aktionen].Name = pfad_und_endung_entfernen(file, ".ar");
                StreamReader sr = new StreamReader(file, Encoding.Default);
                while (sr.Peek() != -1)
                {
                    key = "";
                    aktionszeile = sr.ReadLine();
                    // A line is split at its first '='. The key is lowercased and trimmed, the
                    // value is kept as it is, and unknown keys are ignored. Lines without '=',
                    // such as the name line, set no field.
                    pos = aktionszeile.IndexOf("=");
                    if (pos>-1)
                    {
                        key = aktionszeile.Substring(0, pos).ToLower().Trim();
                        value = aktionszeile.Substring(pos + 1);
                        if (key == "filetype")
                        {
                            myaktion[anzahl_aktionen].Dateityp = value;
                        }
                        if (key == "risk")
                        {
                            myaktion[anzahl_aktionen].Risiko = value;
                        }
                        if (key == "mediumrisklimit")
                        {
                            myaktion[anzahl_aktionen].Mittellimit = value;
                        }
                        if (key == "neverapplychecked")
                        {
                            myaktion[anzahl_aktionen].NiemalsChecked = value;
                        }
                        if (key == "neverapplylimit")
                        {
                            myaktion[anzahl_aktionen].Niemalslimit = value;
                        }
                        if (key == "applyonlylocal")
                        {
                            myaktion[anzahl_aktionen].Nurlokal = value;
                        }
                        if (key == "neverapplytoserver")
                        {
                            myaktion[anzahl_aktionen].NiemalsServer = value;
                        }
                        if (key == "input")
                        {
                            myaktion[anzahl_aktionen].Input = value;
                        }
                        if (key == "delay")
                        {
                            myaktion[anzahl_aktionen].Verzoegerung = value;
                        }
                    }
                    // key is reset for each line, so only a 'delay=' line gets here. The two lines
                    // after it are taken as command and description without looking for '=', so a
                    // command that contains '=' is kept intact.
                    if (key == "delay")
                    {
                        aktionszeile = sr.ReadLine();
                        myaktion[anzahl_aktionen].Befehl = aktionszeile;
                        aktionszeile = sr.ReadLine();
                        myaktion[anzahl_aktionen].Beschreibung = aktionszeile;
                    }
                }
                // The slot is counted even when the file has no delay line; Befehl and
                // Beschreibung then stay unset.
                anzahl_aktionen++;
                sr.Close();
            }
            myaktion_counter = anzahl_aktionen;
        }

        /// <summary>
        /// Restores the selection list from current.txt, one hostname per line, and records it as a
        /// new history step. If the file cannot be read the list stays empty, and the snapshot
        /// still runs and writes an empty current.txt.
        /// </summary>
        private void aktionenfenster_anzeigen()
        {
            string line = "";
            SelectedPcCollection.Clear();

            try
            {
                StreamReader sr = new StreamReader(userverlaufpath + "\\current.txt", Encoding.Default);
                while (sr.Peek() != -1)
                {
                    line = sr.ReadLine();
                    SelectedPcCollectionAddEasy(line, "");
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                line = ex.Message;
            }
            verlauf_snapshot("Eingabe");
        }

        /// <summary>
        /// Only delegates to aktionenfenster_anzeigen.
        /// </summary>
        private void aktionenfenster_einlesen()
        {
          aktionenfenster_anzeigen();    
        }

        /// <summary>
        /// Schreibt die Auswahl nach current.txt, ein Hostname pro Zeile. Bei "Eingabe" wird sie
        /// außerdem als neuer Schritt des Verlaufs in einer eigenen Datei im Recent-Ordner abgelegt;
        /// die Schritte hinter dem aktuellen entfallen dann. Jede andere Art schreibt nur current.txt.
        /// </summary>
        private void verlauf_snapshot(string art)
        {
            // The hostnames are taken in display order from SelectedPcCollection.
            string[] hostnamen = SelectedPcCollection.Select(pd => pd.Hostname).ToArray();
            try
            {
                // current.txt is written for every art, before the history handling, so it is up
                // to date even when no history file is made.
                File.WriteAllLines(userverlaufpath + "\\current.txt", hostnamen, Encoding.Default);
                if (art == "Eingabe")
                {
                    // The first step keeps navigations_zeiger as it is, and each later one moves
                    // it forward. When the next position would reach max_verlauf the method
                    // returns without a history file; with a max_verlauf of 20, positions 0 to 19
                    // are used.
                    if (verlauf_counter > 0)
                    {
                        if (navigations_zeiger + 1 >= max_verlauf) { return; }
                        navigations_zeiger++;
                    }
                    // Der Name enthält nicht "current.txt", so löscht der nächste Start die Datei.
                    string datei = userverlaufpath + "\\" + datum_uhrzeit() + "_" + verlauf_counter.ToString() + ".txt";
                    // verlauf_counter in the name keeps apart two snapshots that get the same
                    // datum_uhrzeit value.
                    File.WriteAllLines(datei, hostnamen, Encoding.Default);
                    verlauf[navigations_zeiger] = datei;
                    // Setting the high mark to the new position drops the steps that lay ahead of
                    // it, so forward navigation ends here.
                    navigations_zeiger_hoechstwert = navigations_zeiger;
                    verlauf_counter++;
                }
            }
            catch (Exception ex)
            {
                // Write errors are logged together with the folder path and do not stop the
                // caller.
                logg(ex.Message + " (" + userverlaufpath + ")");
            }
        }

        /// <summary>
        /// Reads an object list into mypc and _PcCollection. Each line describes one host as
        /// comma-separated hostname, three MAC fields, four comments and type, and missing fields
        /// stay empty. Lines of one character or less and lines starting with '#' are skipped. The
        /// file is opened with FileShare.ReadWrite, so it can be read while another process has it
        /// open for writing. Hosts already known, compared case-insensitively, are not added again.
        /// </summary>
        private void objekte_einlesen(string datei)
        {
            bool schonvorhanden = false;
            string dataline;
            string hostname;
            string mac1;
            string mac2;
            string mac3;
            string comment1;
            string comment2;
            string comment3;
            string comment4;
            string type;
            int pos;
            int arraycounter;
            int doppelt;
            try
            {
                System.IO.FileStream station_file = new System.IO.FileStream(datei, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                StreamReader sr = new StreamReader(station_file, Encoding.Default);
                while ((dataline = sr.ReadLine()) != null)
                {
                    dataline = dataline.Trim();
                    if (dataline.Length > 1)
                    {
                        if (dataline.Substring(0, 1) != "#")
                        {
                            string[] felder = dataline.Split(',');
                            // The loop only counts the fields, giving the same value as
                            // felder.Length.
                            int anzahl_felder = 0;
                            foreach (string feld in felder)
                            {
                                anzahl_felder++;
                            }
                            hostname = "";
                            mac1 = "";
                            mac2 = "";
                            mac3 = "";
                            comment1 = "";
                            comment2 = "";
                            comment3 = "";
                            comment4 = "";
                            type = "";
                            if (anzahl_felder > 0) { hostname = felder[0]; }
                            if (anzahl_felder > 1) { mac1 = felder[1]; }
                            if (anzahl_felder > 2) { mac2 = felder[2]; }
                            if (anzahl_felder > 3) { mac3 = felder[3]; }
                            if (anzahl_felder > 4) { comment1 = felder[4]; }
                            if (anzahl_felder > 5) { comment2 = felder[5]; }
                            if (anzahl_felder > 6) { comment3 = felder[6]; }
                            if (anzahl_felder > 7) { comment4 = felder[7]; }
                            if (anzahl_felder > 8) { type = felder[8]; }

                            // After the break, pos holds the index of the matching host; it is
                            // used below to add a MAC to that entry.
                            schonvorhanden = false;
                            for (pos = 0; pos < mypc_counter; pos++)
                            {
                                if (String.Compare(hostname, mypc[pos].Name, true) == 0)
                                {
                                    schonvorhanden = true;
                                    break;
                                }
                            }
                            if (schonvorhanden == false)
                            {
                                mypc[mypc_counter] = new maschine();
                                mypc[mypc_counter].Name = hostname;
                                mypc[mypc_counter].Mac[0] = mac1;
                                mypc[mypc_counter].Mac[1] = mac2;
                                mypc[mypc_counter].Mac[2] = mac3;
                                mypc[mypc_counter].Comment1 = comment1;
                                mypc[mypc_counter].Comment2 = comment2;
                                mypc[mypc_counter].Comment3 = comment3;
                                mypc[mypc_counter].Comment4 = comment4;
                                mypc[mypc_counter].Type = type;
                                _PcCollection.Add(new PcData { Hostname = mypc[mypc_counter].Name, Mac1 = mac1, Mac2 = mac2, Mac3 = mac3, Comment1 = comment1, Comment2 = comment2, Comment3 = comment3, Comment4 = comment4, Type = type});
                                mypc_counter++;
                            }
                            else if (mac1.Length > 10)
                            {
                                for (arraycounter = 0; arraycounter < 3; arraycounter++)
                                {
                                    if (mypc[pos].Mac[arraycounter] == "")
                                    {
                                        doppelt = 0;
                                        for (int mac_nr = 0; mac_nr < 3; mac_nr++)
                                        {
                                            if (String.Compare(mypc[pos].Mac[mac_nr], mac1, true) == 0)
                                            {
                                                doppelt = 1;
                                            }
                                        }
                                        if (doppelt != 0)
                                        {
                                            break;
                                        }
                                        mypc[pos].Mac[arraycounter] = mac1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                // A read error ends the file early. Entries already read stay, and the counts
                // below are still updated.
                hostname = ex.Message;
            }

            LabelAnzahlAlleObjekteAktualisieren();

            // global_objects_counter is the total after the global file, and local_objects_counter
            // is what the local file added on top, so the global file must be read first. Example:
            // 40 global hosts and a local file with 12 new hosts give mypc_counter 52 and
            // local_objects_counter 12. Local lines for hosts already known are not counted.
            if (datei == global_objects_file) { global_objects_counter = mypc_counter; }
            if (datei == local_objects_file) { local_objects_counter = mypc_counter - global_objects_counter; }
        }

        /// <summary>
        /// Schreibt die persönlichen Objekte, die hinter den globalen in mypc stehen, in der
        /// Feldfolge, die objekte_einlesen liest. GlobalObjects.txt wird nicht geschrieben.
        /// </summary>
        private void LocalObjectsSpeichern()
        {
            try
            {
                StreamWriter sw = new StreamWriter(local_objects_file, false, Encoding.Default);
                // This range covers the hosts that the local file added after the global ones.
                for (int i = global_objects_counter; i < global_objects_counter + local_objects_counter; i++)
                {
                    // The field order matches the order in which objekte_einlesen splits a line.
                    sw.WriteLine(mypc[i].Name + "," + mypc[i].Mac[0] + "," + mypc[i].Mac[1] + "," + mypc[i].Mac[2] + "," + mypc[i].Comment1 + "," + mypc[i].Comment2 + "," + mypc[i].Comment3 + "," + mypc[i].Comment4 + "," + mypc[i].Type);
                }
                sw.Close();
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box together with the file path.
                MessageBox.Show(ex.Message + " (" + local_objects_file + ")");
            }
        }

        /// <summary>
        /// Saves every action to its .ar file and ends the process with exit code 0.
        /// Environment.Exit stops the process directly, so nothing after this call runs.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            alleaktionen_speichern();
            System.Environment.Exit(0);
        }

        private void List_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Sets aktuelle_aktion to the action named by the first selected entry of
        /// ListViewAlleAktionen. A selection must exist, because SelectedItems[0] is read
        /// unconditionally. Names are compared exactly. Without a match aktuelle_aktion is a new,
        /// empty aktion, and AktionAnwenden returns early when its Name is null.
        /// </summary>
        private void aktuelle_aktion_ermitteln()
        {
            string aktionsname = (string)ListViewAlleAktionen.SelectedItems[0];
            aktuelle_aktion = new aktion();
            for (int i = 0; i < myaktion_counter; i++)
            {
                if (myaktion[i].Name == aktionsname)
                {
                    aktuelle_aktion=myaktion[i];
                }
            }
        }

        /// <summary>
        /// Builds the context menu of ListViewAlleAktionen from two parallel arrays of names and
        /// captions, which must keep the same length and order.
        /// </summary>
        private void ContextMenuAlleAktionenFensterAufbauen()
        {
            // Die Namen der Einträge sind die, nach denen AlleAktionenContextMenuItem_Click verzweigt;
            // ein leerer Name steht für einen Trennstrich.
            string[] namen = { "AnwendenIVD", "LokalAnwendenIVD", "ZielErfragenIVD", "AnwendenPlanenIVD", "", "EigenschaftenIVD", "KopierenIVD", "", "LoeschenIVD" };
            string[] texte = { "Anwenden auf markierte Objekte", "Lokal anwenden auf " + own_hostname, "Anwenden auf...", "Anwenden planen...", "", "Eigenschaften", "Kopieren", "", "Löschen" };
            ContextMenu contextmenu = new ContextMenu();
            contextmenu.StaysOpen = true;
            ListViewAlleAktionen.ContextMenu = contextmenu;
            for (int i = 0; i < namen.Length; i++)
            {
                if (namen[i] == "")
                {
                    contextmenu.Items.Add(new Separator());
                    continue;
                }
                MenuItem menuItem = new MenuItem();
                // The first entry reuses the existing AlleAktionenContextMenuAnwenden item instead
                // of a new one, so code that refers to that field acts on the item shown in this
                // menu.
                if (i == 0)
                {
                    menuItem = AlleAktionenContextMenuAnwenden;
                }
                menuItem.Header = texte[i];
                menuItem.Name = namen[i];
                menuItem.Click += new RoutedEventHandler(AlleAktionenContextMenuItem_Click);
                contextmenu.Items.Add(menuItem);
            }
            // Das Menü gibt es erst jetzt; ohne markierte Aktion muss es von Anfang an gesperrt sein
            EnableDisableAnwendenButton();
        }

        private void aktions_pcs_ermitteln(string pcname)
        {
            // Die Ziele kommen nach mypc_aktiv[0 .. mypc_selected_counter): der angegebene Rechner oder,
            // bei leerem pcname, die markierten Objekte der Auswahl.
            int anzahl = 0;
            if (pcname != "")
            {
                // PcNummerErmitteln gives -1 for names not in mypc. The own host is then taken
                // from own_host, and any other name becomes a maschine with only its name set.
                int pcnummer = PcNummerErmitteln(pcname);
                if (pcnummer > -1)
                {
                    mypc_aktiv[0] = mypc[pcnummer];
                }
                else if (String.Compare(pcname, own_hostname, true) == 0)
                {
                    mypc_aktiv[0] = own_host;
                }
                else
                {
                    mypc_aktiv[0] = new maschine { Name = pcname };
                }
                anzahl = 1;
            }
            else
            {
                foreach (PcData pc in ListViewAktionen.SelectedItems)
                {
                    int pcnummer = PcNummerErmitteln(pc.Hostname);
                    if (pcnummer > -1)
                    {
                        mypc_aktiv[anzahl] = mypc[pcnummer];
                    }
                    else
                    {
                        // nicht in den Objektlisten: die Daten aus der Zeile der Auswahl nehmen
                        mypc_aktiv[anzahl] = new maschine { Name = pc.Hostname, Mac = new string[] { pc.Mac1, pc.Mac2, pc.Mac3 }, Comment1 = pc.Comment1, Comment2 = pc.Comment2, Comment3 = pc.Comment3, Comment4 = pc.Comment4, Type = pc.Type };
                    }
                    anzahl++;
                }
            }
            // Both counters get the same count, and the callers read mypc_selected_counter.
            mypc_selected_counter = anzahl;
            mypc_aktiv_counter = anzahl;
        }

        /// <summary>
        /// Dispatches by the Name of the clicked item, as set in
        /// ContextMenuAlleAktionenFensterAufbauen. aktionsquelle is set before each call because
        /// anwenden_auf_markierte and AktionAnwenden branch on it. The local run uses status 1 with
        /// the own host name.
        /// </summary>
        private void AlleAktionenContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuepunkt = e.Source as MenuItem;
            if (menuepunkt.Name == "AnwendenIVD")
            {
                aktionsquelle = "anwenden auf markierte";
                anwenden_auf_markierte();
            }
            if (menuepunkt.Name == "AnwendenPlanenIVD")
            {
                aktionsquelle = "planen";
                aktion_planen();
            }
            if (menuepunkt.Name == "EigenschaftenIVD")
            {
                aktion_eigenschaften_anzeigen();
            }
            if (menuepunkt.Name == "LokalAnwendenIVD")
            {
                int status = 1;
                string arsonderuser = "";
                aktionsquelle = "lokal anwenden";
                aktuelle_aktion_ermitteln();
                aktions_pcs_ermitteln(own_hostname);
                AktionAnwenden(status, own_hostname, arsonderuser);
            }
            if (menuepunkt.Name == "ZielErfragenIVD")
            {
                aktionsquelle = "erfragen";
                auf_erfragtem_pc_anwenden();
            }
            if (menuepunkt.Name == "LoeschenIVD")
            {
                aktion_loeschen();
            }
            if (menuepunkt.Name == "KopierenIVD")
            {
                aktion_kopieren();
            }
        }

        /// <summary>
        /// Applies the selected action to the objects marked in ListViewAktionen. For the source
        /// 'anwenden auf markierte' it returns when no action is marked; for other sources it goes
        /// on without that check.
        /// </summary>
        private void anwenden_auf_markierte()
        {
            int status = 0;
            string arsonderuser = "";

            if (aktionsquelle == "anwenden auf markierte" && ListViewAlleAktionen.SelectedItems.Count == 0) return;

            aktuelle_aktion_ermitteln();

            aktions_pcs_ermitteln("");

            if (aktionsquelle == "anwenden auf markierte")
            {
                AktionAnwenden(status, "", arsonderuser);
            }
            if (aktionsquelle == "anwenden lokal ueber v")
            {
                // "anwenden lokal ueber v" runs the action with status 1 and an empty name, so
                // AktionAnwenden applies it to own_hostname only, not to the PCs determined above.
                AktionAnwenden(1, "", arsonderuser);
            }
        }

        /// <summary>
        /// Prepares a scheduled run. The dialog is prefilled with the current time plus five
        /// minutes and the marked targets. On OK the AdminsRobot task in the Windows task scheduler
        /// is enabled and checked, and then AktionAnwenden writes the .cmd and .task files. The
        /// time goes to AktionAnwenden as arsonderuser, and together with aktionsquelle 'planen'
        /// this makes it plan the run instead of starting it.
        /// </summary>
        private void aktion_planen()
        {
            schtaskstxt_erzeugen();
            PlanenDlgBox PlanenDlgBox = new PlanenDlgBox();
            DateTime zeitpunkt = DateTime.Now;
            zeitpunkt = zeitpunkt.AddMinutes(5);
            string tag;
            string monat;
            string stunde;
            string minute;
            // Each part is padded to two digits. At 9:57 on the 3rd of July, day, month, hour and
            // minute become 03, 07, 10 and 02.
            tag = zeitpunkt.Day.ToString();
            if (tag.Length == 1) { tag = "0" + tag; }
            PlanenDlgBox.TextBoxTag.Text = tag;
            monat = zeitpunkt.Month.ToString();
            if (monat.Length == 1) { monat = "0" + monat; }
            PlanenDlgBox.TextBoxMonat.Text = monat;
            PlanenDlgBox.TextBoxJahr.Text = zeitpunkt.Year.ToString();
            stunde = zeitpunkt.Hour.ToString();
            if (stunde.Length == 1) { stunde = "0" + stunde; }
            PlanenDlgBox.TextBoxStunde.Text = stunde;
            minute = zeitpunkt.Minute.ToString();
            if (minute.Length == 1) { minute = "0" + minute; }
            PlanenDlgBox.TextBoxMinute.Text = minute;
            aktuelle_aktion_ermitteln();
            PlanenDlgBox.TextBoxAktion.Text = aktuelle_aktion.Name;
            aktions_pcs_ermitteln("");
            for (int i = 0; i < mypc_selected_counter; i++)
            {
                // Names are joined with a leading comma that Trim(',') removes afterwards. An
                // empty selection leaves the field empty and the label at '0 Objekte:'.
                PlanenDlgBox.TextBoxAuf.Text = PlanenDlgBox.TextBoxAuf.Text + "," + mypc_aktiv[i].Name;
            }
            PlanenDlgBox.TextBoxAuf.Text = PlanenDlgBox.TextBoxAuf.Text.Trim(',');
            PlanenDlgBox.LabelAufFett.Content = mypc_selected_counter.ToString() + " Objekte:";
            if (mypc_selected_counter == 1) { PlanenDlgBox.LabelAufFett.Content = "1 Objekt:"; }
            PlanenDlgBox.ShowDialog();
            if (PlanenDlgBox.DialogResult == true)
            {
                string content = "";
                // The task is enabled first; schtasks.txt is then read only after
                // schtaskstxt_erzeugen has run again.
                StartProcess("schtasks.exe", "/change /TN \"AdminsRobot\" /ENABLE", true);
                schtaskstxt_erzeugen();
                try
                {
                    StreamReader schtaskstxt = new StreamReader(usertemppath + "\\schtasks.txt", Encoding.Default);
                    content = schtaskstxt.ReadToEnd();
                    schtaskstxt.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // The task must be listed, and its text must contain 'Bereit' or 'Ready', the
                // status word in German or English output. If the file could not be read, content
                // is empty and this check fails too.
                if ((!content.ToLower().Contains("adminsrobot")) || ((!content.Contains("Bereit")) && (!content.Contains("Ready"))))
                {
                    msg("Der AdminsRobot-Task, der für die Taskplanung notwendig ist, ist nicht vorhanden oder nicht richtig konfiguriert. Bitte führen Sie die Aktion 'AdminsRobot-Task erstellen' aus und tragen Sie in der Aufgabenplanungsbibliothek einen Benutzer mit ausreichenden Berechtigungen ein. Planen Sie dann erneut eine Aktion.");
                    return;
                }
                bool taskuser_ok=check_for_task_user();
                if (taskuser_ok == false)
                {
                    msg("Der AdminsRobot-Task, der für die Taskplanung notwendig ist, ist nicht vorhanden oder noch nicht korrekt konfiguriert. Bitte tragen Sie hier den Benutzer und das Kennwort des Benutzers ein, unter dem Sie auch die AdminsRobot-Software starten.");
                    return;
                }
                int status = 0;
                string dt_string = PlanenDlgBox.TextBoxTag.Text + "." + PlanenDlgBox.TextBoxMonat.Text + "." + PlanenDlgBox.TextBoxJahr.Text + " " + PlanenDlgBox.TextBoxStunde.Text + ":" + PlanenDlgBox.TextBoxMinute.Text;
                AktionAnwenden(status, "", dt_string);
            }
        }

        /// <summary>
        /// Asks for one host name and applies the selected action to it with status 1; an empty
        /// entry makes AktionAnwenden use the own host. Cancelling the dialog does nothing.
        /// </summary>
        private void auf_erfragtem_pc_anwenden()
        {
            string pcname;
            int status = 1;
            aktuelle_aktion_ermitteln();
            PCErfragenDlgBox PCErfragenDlgBox = new PCErfragenDlgBox();
            PCErfragenDlgBox.LabelHostname.Content = "'" + aktuelle_aktion.Name + "' anwenden auf:";
            PCErfragenDlgBox.ShowDialog();
            string arsonderuser = "";
            if (PCErfragenDlgBox.DialogResult == true)
            {
                pcname = PCErfragenDlgBox.TextBoxPC.Text;
                AktionAnwenden(status, pcname, arsonderuser);
            }
        }

        private void AktionAnwenden(int status, string pcname, string arsonderuser)
        {
            // status 0: auf mypc_aktiv[0 .. mypc_selected_counter) anwenden, status 1: auf den einen Rechner pcname
            // (leer = lokal). arsonderuser ist nur beim Planen gefüllt und enthält dann den Zeitpunkt "dd.MM.yyyy HH:mm".
            if (aktuelle_aktion == null || aktuelle_aktion.Name == null) return;
            // With status 1 the targets are recomputed here, replacing whatever the caller put
            // into mypc_aktiv.
            if (status == 1)
            {
                aktions_pcs_ermitteln(pcname == "" ? own_hostname : pcname);
            }
            string name = aktuelle_aktion.Name;
            // Planning needs both aktionsquelle 'planen' and a time string. Otherwise the action
            // runs at once.
            bool planen = (aktionsquelle == "planen" && arsonderuser != "");
            if (mypc_selected_counter == 0)
            {
                msg("Es sind keine Objekte markiert.");
                return;
            }
            // A failed license check only shows lizenz_logtext, and the action still continues.
            if (lizenz_ok == false)
            {
                msg(lizenz_logtext);
            }
            // For a local-only action, any set of targets other than exactly the own host asks for
            // confirmation. Yes replaces the targets with the own host, and any other answer
            // cancels.
            if (aktuelle_aktion.Nurlokal == "True" && (mypc_selected_counter > 1 || String.Compare(mypc_aktiv[0].Name, own_hostname, true) != 0))
            {
                MsgDlgBox MsgDlgBox = new MsgDlgBox("Die Aktion '" + name + "' darf nur lokal ausgeführt werden. Soll sie auf " + own_hostname + " angewendet werden?", "Nur lokal ausführen", "JaNein", "Local");
                if (MsgDlgBox.ShowDialog() != true) return;
                aktions_pcs_ermitteln(own_hostname);
            }
            int anz = mypc_selected_counter;
            int limit;
            // A value that does not parse leaves limit at 0, so with the checkbox set, every run
            // on one or more objects is refused. Example: a limit of '5' with 6 targets stops
            // here.
            int.TryParse(aktuelle_aktion.Niemalslimit, out limit);
            if (aktuelle_aktion.NiemalsChecked == "True" && anz > limit)
            {
                msg("Die Aktion '" + name + "' darf niemals gleichzeitig auf mehr als " + limit.ToString() + " Objekte angewendet werden.");
                return;
            }
            // Hohes Risiko fragt eigens nach. Die Warnung mit der Anzahl kommt bei mittlerem Risiko über dem
            // Mittellimit, bei hohem Risiko auf mehreren Objekten und vor jedem Planen.
            if (aktuelle_aktion.Risiko == "3" && new RisikoDlgBox(name, anz).ShowDialog() != true) return;
            // limit is reused for Mittellimit. Example: risk 2 with Mittellimit 10 warns from 11
            // targets upward, and risk 3 warns from 2 targets upward, after its own dialog.
            int.TryParse(aktuelle_aktion.Mittellimit, out limit);
            if (planen || (aktuelle_aktion.Risiko == "2" && anz > limit) || (aktuelle_aktion.Risiko == "3" && anz > 1))
            {
                if (WarnungMehrereObjekte(name, aktuelle_aktion.Risiko, anz, planen ? "planen" : "ausfuehren") == false) return;
            }

            // Befehl wie in AktionDlgBox am " &ONCE " in den Teil je Objekt und den einmal auszuführenden Teil trennen
            string befehl = aktuelle_aktion.Befehl ?? "";
            string einmal = "";
            // The search ignores case; pos + 6 skips ' &once', and TrimStart removes the space
            // after it. Example: 'ping -n 1 X &ONCE echo fertig' gives befehl 'ping -n 1 X' and
            // einmal 'echo fertig'.
            int pos = befehl.ToLower().IndexOf(" &once ");
            if (pos > -1)
            {
                einmal = befehl.Substring(pos + 6).TrimStart();
                befehl = befehl.Substring(0, pos);
            }
            // Bis zu drei Eingaben abfragen, Abbrechen bricht die Aktion ab
            for (int n = 1; n <= 3; n++)
            {
                string nr = "Input" + n.ToString();
                string frage = InputTextExtrahieren(aktuelle_aktion.Input, nr);
                // An input without a question is skipped, and its %InputN% placeholder stays in
                // the command.
                if (frage == "") continue;
                string eingabe = InputBox(frage, MessageTextExtrahieren(aktuelle_aktion.Input, nr), DefaultTextExtrahieren(aktuelle_aktion.Input, nr), name);
                if (eingabe == "$CancelWasClicked$") return;
                // In a Regex.Replace replacement a '$' starts a substitution, so each '$' in the
                // answer is doubled to insert it literally; the answer 'C$' is inserted as C$. The
                // placeholder is matched ignoring case, so %INPUT1% and %Input1% are both
                // replaced.
                befehl = Regex.Replace(befehl, "%" + nr + "%", eingabe.Replace("$", "$$"), RegexOptions.IgnoreCase);
                einmal = Regex.Replace(einmal, "%" + nr + "%", eingabe.Replace("$", "$$"), RegexOptions.IgnoreCase);
            }

            int verzoegerung;
            // Verzoegerung is in seconds, and a value that does not parse counts as 0.
            int.TryParse(aktuelle_aktion.Verzoegerung, out verzoegerung);
            // Die Freigabe-Skripte laufen nur, wenn der Befehl die Freigabe benutzt; geschlossen wird sie über den Sekunden-Timer
            string befehl_gross = (befehl + einmal).ToUpper();
            // Both parts were uppercased, so the placeholders are found regardless of case, and
            // one in the once-part counts as well.
            bool freigabe = gl_runscripts_whenarshare && planen == false && (befehl_gross.Contains("%ARSHARE%") || befehl_gross.Contains("%ARFILE%"));
            if (freigabe)
            {
                OpenScriptAusfuehren();
            }
            string taskbefehle = "";
            // ausfuehrung_abbrechen is reset here and checked before each target.
            ausfuehrung_abbrechen = false;
            if (planen == false)
            {
                ButtonAusfuehrungAbbrechen.Visibility = Visibility.Visible;
            }
            for (int i = 0; i < anz; i++)
            {
                if (planen == false)
                {
                    // Zwischen den Objekten Verzoegerung Sekunden warten; die Oberfläche bleibt bedienbar, damit
                    // "Ausführung abbrechen" die Schleife beenden kann
                    DateTime weiter = DateTime.Now.AddSeconds(i > 0 ? verzoegerung : 0);
                    // Invoking an empty delegate at Background priority returns only after the
                    // dispatcher has handled pending work of higher priority, such as input, which
                    // is how a cancel click gets processed during the wait. Example: a delay of 10
                    // with three targets starts them at about 0, 10 and 20 seconds.
                    Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
                    while (DateTime.Now < weiter && ausfuehrung_abbrechen == false)
                    {
                        // Polls every 50 ms, so a cancel is noticed shortly after the click.
                        System.Threading.Thread.Sleep(50);
                        Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
                    }
                    // A cancel stops before the current target. Targets already started keep
                    // running, and the once-part below is skipped.
                    if (ausfuehrung_abbrechen)
                    {
                        logg("Ausführung von '" + name + "' wurde abgebrochen.");
                        break;
                    }
                }
                else if (i > 0 && verzoegerung > 0)
                {
                    // Im geplanten Task wartet wait.exe (Millisekunden) zwischen den Objekten
                    taskbefehle = taskbefehle + "\"" + ardir + "\\wait.exe\" " + (verzoegerung * 1000).ToString() + "\r\n";
                }
                // Targets whose Type is 'Server', ignoring case, are skipped when the action
                // excludes servers. The log turns gold, and yellowcounter_notonservers is reset so
                // that the timer restores white after one to two ticks.
                if (aktuelle_aktion.NiemalsServer == "True" && String.Compare(mypc_aktiv[i].Type, "Server", true) == 0)
                {
                    logg(name + ": " + mypc_aktiv[i].Name + " ist ein Server und wird übersprungen.");
                    ListBoxLog.Background = Brushes.Gold;
                    yellowcounter_notonservers = 0;
                    continue;
                }
                // variablen_ersetzen fills in the current target's values; in planning mode the
                // resulting line is only collected.
                string zeile = variablen_ersetzen(befehl, mypc_aktiv[i]);
                if (planen)
                {
                    taskbefehle = taskbefehle + zeile + "\r\n";
                    continue;
                }
                // Each target gets its own cmd.exe /c process, and none is waited for, so several
                // targets can run at the same time.
                ProzessStarten_NoWaitForExit("cmd.exe", "/c \"" + zeile + "\"");
                logg(name + " --> " + mypc_aktiv[i].Name + ": " + zeile);
            }
            ButtonAusfuehrungAbbrechen.Visibility = Visibility.Hidden;
            // The once-part runs a single time, with the own host's values, after all targets, and
            // not after a cancel. It also runs when every target was skipped as a server.
            if (einmal != "" && ausfuehrung_abbrechen == false)
            {
                string zeile = variablen_ersetzen(einmal, own_host);
                if (planen)
                {
                    taskbefehle = taskbefehle + zeile + "\r\n";
                }
                else
                {
                    ProzessStarten_NoWaitForExit("cmd.exe", "/c \"" + zeile + "\"");
                    logg("Einmal ausführen: " + zeile);
                }
            }
            if (freigabe)
            {
                // Starts the countdown after which the one-second timer removes the share again.
                freigabe_muss_geschlossen_werden_counter = gl_scriptdelay_whenarshare;
            }
            if (planen)
            {
                // Für AdminsRobotInterpreter: erst cmd\<Task>.cmd mit den Befehlen, dann <Task>.task mit dem Zeitpunkt
                string taskname = name + " " + datum_uhrzeit();
                try
                {
                    StreamWriter cmdfile = new StreamWriter(usertaskpath + "\\cmd\\" + taskname + ".cmd", false, Encoding.Default);
                    cmdfile.Write(taskbefehle);
                    cmdfile.Close();
                    StreamWriter taskfile = new StreamWriter(usertaskpath + "\\" + taskname + ".task", false, Encoding.Default);
                    taskfile.WriteLine("/sc once");
                    // arsonderuser holds the time string passed from aktion_planen.
                    taskfile.WriteLine("/st " + arsonderuser);
                    taskfile.WriteLine("/tr " + usertaskpath + "\\cmd\\" + taskname + ".cmd");
                    taskfile.Close();
                }
                catch (Exception ex)
                {
                    msg(ex.Message);
                    return;
                }
                logg("Aktion '" + name + "' wurde für " + arsonderuser + " auf " + anz.ToString() + " Objekte geplant (Task '" + taskname + "').");
            }
        }

        /// <summary>
        /// Opens the properties dialog for the first selected action, found by case-insensitive
        /// name, and writes the changes back to memory, the .ar file, the favourite groups and the
        /// hotkey lines. arfile is the quoted path of the action's companion file on arshare, built
        /// from the old name and Dateityp.
        /// </summary>
        private void aktion_eigenschaften_anzeigen()
        {
            string aktionsname = (string)ListViewAlleAktionen.SelectedItems[0];
            int selindex = 0;
            selindex = ListViewAlleAktionen.SelectedIndex;
            for (int i_local = 0; i_local < myaktion_counter; i_local++)
            {
                if (string.Compare(myaktion[i_local].Name, aktionsname, true) == 0)
                { 
                    InitializeComponent();
                    arfile = '"' + arshare + "\\Files\\" + myaktion[i_local].Name + myaktion[i_local].Dateityp + '"';
                    AktionDlgBox AktionDlgBox = new AktionDlgBox(myaktion[i_local].Name, myaktion[i_local].Befehl, myaktion[i_local].Dateityp, myaktion[i_local].Risiko, myaktion[i_local].Mittellimit, myaktion[i_local].NiemalsChecked, myaktion[i_local].Niemalslimit, myaktion[i_local].Nurlokal, myaktion[i_local].NiemalsServer, myaktion[i_local].Beschreibung, myaktion[i_local].Verzoegerung, arfile, arshare, userpath, ardir, myaktion[i_local].Name, "Eigenschaften der Aktion");
                    AktionDlgBox.Title = "Eigenschaften der Aktion";
                    // The variable list offers each non-empty name from variable_original and
                    // variable_alias, followed by the fixed placeholders.
                    for (int i = 0; i < variable_counter; i++)
                    {
                        if (variable_original[i] != "")
                        {
                            AktionDlgBox.ComboBoxVariablen.Items.Add(variable_original[i]);
                        }
                        if (variable_alias[i] != "")
                        {
                            AktionDlgBox.ComboBoxVariablen.Items.Add(variable_alias[i]);
                        }
                    }
                    AktionDlgBox.ComboBoxVariablen.Items.Add("%INPUT1%");
                    AktionDlgBox.ComboBoxVariablen.Items.Add("%INPUT2%");
                    AktionDlgBox.ComboBoxVariablen.Items.Add("%INPUT3%");
                    AktionDlgBox.ComboBoxVariablen.Items.Add("%DISPLAYTOOL%");
                    AktionDlgBox.ComboBoxVariablen.Items.Add("%PORTCHECK%");
                    AktionDlgBox.ComboBoxVariablen.Items.Add("Abbrechen");
                    AktionDlgBox.ComboBoxRemote.Items.Add("Batch-Vorlage einfügen");
                    AktionDlgBox.ComboBoxRemote.Items.Add("VBS-Vorlage einfügen");
                    AktionDlgBox.ComboBoxRemote.Items.Add("PowerShell-Vorlage einfügen");
                    AktionDlgBox.ComboBoxRemote.Items.Add("Remote-Befehl mit psexec einfügen");
                    AktionDlgBox.ComboBoxRemote.Items.Add("Remote-Befehl mit WinRM einfügen");
                    AktionDlgBox.ComboBoxRemote.Items.Add("Abbrechen");
                    // With Player_Version set the OK button is disabled, so the dialog cannot be
                    // confirmed with OK.
                    if (Player_Version == true)
                    {
                      AktionDlgBox.BtnOK.IsEnabled = false;
                    }
                    AktionDlgBox.TextBoxInput.Text = myaktion[i_local].Input;
                    AktionDlgBox.ShowDialog();
                    if (AktionDlgBox.DialogResult == true)
                    {
                        // 'existiert schon' in TextBoxRueckgabe1 blocks taking over the edits. The
                        // rename calls below then get the unchanged name and change nothing.
                        if (AktionDlgBox.TextBoxRueckgabe1.Text != "existiert schon")
                        {
                            myaktion[i_local].Name = (AktionDlgBox.TextboxAktion.Text);
                            myaktion[i_local].Befehl = AktionDlgBox.TextboxBefehl.Text;
                            myaktion[i_local].Dateityp = AktionDlgBox.ComboBoxDateityp.Text;
                            // The checkboxes are stored through IsChecked.ToString(), which gives
                            // 'True' or 'False', the values that AktionAnwenden compares against.
                            myaktion[i_local].Risiko = AktionDlgBox.SliderRisiko.Value.ToString();
                            myaktion[i_local].Mittellimit = AktionDlgBox.TextBoxWarnung.Text;
                            myaktion[i_local].NiemalsChecked = AktionDlgBox.CheckBoxNiemals.IsChecked.ToString();
                            myaktion[i_local].Niemalslimit = AktionDlgBox.TextBoxNiemals.Text;
                            myaktion[i_local].Nurlokal = AktionDlgBox.CheckBoxNurlokal.IsChecked.ToString();
                            myaktion[i_local].NiemalsServer = AktionDlgBox.CheckBoxNiemalsServer.IsChecked.ToString();
                            myaktion[i_local].Beschreibung = AktionDlgBox.TextBoxBeschreibung.Text;
                            myaktion[i_local].Verzoegerung = AktionDlgBox.TextBoxVerzoegerung.Text;
                            myaktion[i_local].Input = AktionDlgBox.TextBoxInput.Text;
                            AktionenAnzeigen(ComboBoxAktionenFavoriten.Text);
                            alleaktionen_speichern();
                            // Old files are deleted only when the name changed by more than case.
                            // The new .ar file was already written by alleaktionen_speichern, and
                            // on a case-insensitive Windows file system a rename that only changes
                            // case rewrites the same file.
                            if (String.Compare(aktionsname.ToLower(), myaktion[i_local].Name.ToLower()) != 0)
                            {
                                try
                                {
                                 File.Delete(useractionpath + "\\" + aktionsname + ".ar");  //alte .ar loeschen
                                 File.Delete(arfile.Trim('"'));       //alte .vbs, .bat, .ps1, .reg loeschen
                                }
                                catch { }
                            }
                        }
                        // Runs for every confirmed dialog, renamed or not, so group lists and
                        // hotkey lines follow the new name. F_Tasten_ComboBox_fuellen runs last,
                        // after the options have been reloaded.
                        ActionFavoritesAktualisieren(aktionsname, myaktion[i_local].Name);
                        OptionenHotkeysAktualisieren(aktionsname, myaktion[i_local].Name);
                        F_Tasten_ComboBox_fuellen();
                    }
                    break;
                }
            }
            // The previous list position is restored, because AktionenAnzeigen cleared and
            // refilled the list.
            ListViewAlleAktionen.SelectedIndex = selindex;
        }
    }
}
