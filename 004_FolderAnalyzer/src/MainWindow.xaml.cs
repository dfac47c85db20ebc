/*
 * Lists a folder's top-level files and filters them by name terms, by text inside them and by a
 * minimum line count, keeping shown and hidden names apart. Start arguments fill the filter boxes.
 * Every refresh path ends in aktualisieren, which rebuilds listenElement, the shown and hidden
 * arrays and their counters; ButtonAusgeblendet_Click later swaps between those arrays. Filter
 * boxes take comma-separated, case-insensitive terms. Other handlers act on listed or selected
 * rows: exporting their contents to a temp file for Notepad, opening, copying, deleting, adding
 * them to the name filter, and sorting by a header click.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace FolderAnalyzer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Upper bound checked in aktualisieren before filling AlleDateien, AngezeigteDateien and
        /// VersteckteDateien, whose fixed size this value also sets.
        /// </summary>
        public const int max_files = 200000;

        /// <summary>
        /// Counters refilled by aktualisieren: anzahl_dateien counts shown files,
        /// gesamtanzahl_dateien all files read, and anzahl_ausgeblendete_dateien hidden files.
        /// After a refresh, shown plus hidden equals the total, and each count is the number of
        /// valid leading entries in its array.
        /// </summary>
        public int anzahl_dateien = 0;
        public int gesamtanzahl_dateien = 0;
        public int anzahl_ausgeblendete_dateien = 0;

        /// <summary>
        /// Source for ListViewDateien; aktualisieren and ButtonAusgeblendet_Click clear and refill
        /// this one collection rather than replacing it.
        /// </summary>
        private ObservableCollection<Teilnehmer> _listenElement = 
           new ObservableCollection<Teilnehmer>();
        /// <summary>
        /// Recreates the collection if it is null, so callers can add rows without checking.
        /// </summary>
        public ObservableCollection<Teilnehmer> listenElement 
        { get 
          {
              if (_listenElement == null)
                  _listenElement = new ObservableCollection<Teilnehmer>();
              return _listenElement;
          } 
        }

        /// <summary>
        /// Header currently sorted by and the arrow drawn on it; both stay null until the first
        /// header click and are always set together.
        /// </summary>
        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;

        /// <summary>
        /// Folder whose files are listed; every file path in this class is built as pfad + \ +
        /// name.
        /// </summary>
        public String pfad = "c:\\temp\\share\\LokalerAdmin";
        /// <summary>
        /// Name arrays filled by aktualisieren from index 0; slots past the matching counter keep
        /// names from earlier refreshes and are not read by the loops that use the counters.
        /// </summary>
        public String[] AlleDateien = new String[max_files];
        public String[] AngezeigteDateien = new String[max_files];
        public String[] VersteckteDateien = new String[max_files];
        /// <summary>
        /// Either Eingeblendete_sind_angezeigt or Ausgeblendete_sind_angezeigt;
        /// ButtonAusgeblendet_Click compares it to choose which array to show next, and
        /// aktualisieren resets it to the first.
        /// </summary>
        public String status = "Eingeblendete_sind_angezeigt";
        /// <summary>
        /// %TEMP% expanded once at construction; both export buttons write alles.txt there.
        /// </summary>
        public string temp_Verzeichnis = System.Environment.ExpandEnvironmentVariables("%TEMP%");
        
        /// <summary>
        /// Last accepted folder; the refresh methods put it back into the text box when a new path
        /// is rejected. It is empty at startup, so a missing start folder leaves the box empty.
        /// </summary>
        public String pfad_alt = "";

        public MainWindow()
        {
            InitializeComponent();

            ButtonAusgeblendet.Visibility = System.Windows.Visibility.Visible;
            ButtonAusgeblendet.Foreground = System.Windows.Media.Brushes.Crimson;

            // Arguments are positional: 0 folder, 1 name filter, 2 content filter, 3 minimum line
            // count, 4 ignored whole lines, 5 ignored substrings, 6 included substrings, 7
            // description. Without a folder argument the list starts at c:\.
            string[] argumente = App.mArgs;

            if (App.anzahl_argumente == 0)
            {
                TextBoxFolder.Text = "c:\\";
            }
            else
            {
                TextBoxFolder.Text = argumente[0];
            }

            if (App.anzahl_argumente > 1)
            {
                if ((argumente[1] != ""))
                {
                    TextBoxFilterDateiname.Text = argumente[1];
                    CheckBoxFilterDateiname.IsChecked = true;
                }
            }

            pfad = TextBoxFolder.Text;

            if (App.anzahl_argumente > 2)
            {
                if ((argumente[2] != ""))
                {
                    TextBoxFilterEinblenden.Text = argumente[2];
                    CheckBoxEinblenden.IsChecked = true;
                }
            }

            if (App.anzahl_argumente > 3)
            {
                // The count text is copied even when empty, but only a non-empty one turns the
                // line-count filter on.
                TextBoxAnzahlZeilen.Text = argumente[3];

                if (argumente[3] != "")
                {
                    CheckBoxFilterAnzahlZeilen.IsChecked = true;
                }
            }

            if (App.anzahl_argumente > 4)
            {
                TextBoxIgnoreLines.Text = argumente[4];
            }

            if (App.anzahl_argumente > 5)
            {
                TextBoxIgnoreString.Text = argumente[5];
            }

            if (App.anzahl_argumente > 6)
            {
                TextBoxIncludeLines.Text = argumente[6];
            }

            if (App.anzahl_argumente > 7)
            {
                LabelDescription.Content = argumente[7];
            }
            else
            {
                LabelDescription.Content = "";
            }


            // The binding is set before the first refresh; aktualisieren detaches it and
            // reattaches it around its rebuild.
            ListViewDateien.ItemsSource = listenElement;

            GridView gridView = ListViewDateien.View as GridView;
            gridView.Columns[0].Width = 300;
            
            // Runs without the wait dialog, while pfad_alt is still empty.
            aktualisieren();
        }
        
        /// <summary>
        /// Keeps the text after the last backslash, so c:\a\b.txt gives b.txt; with no backslash
        /// LastIndexOf returns -1 and the whole string is kept.
        /// </summary>
        private String pfad_entfernen(String datei)
        {
            int pos = datei.LastIndexOf('\\');
            return datei.Substring(pos + 1);
        }

        /// <summary>
        /// Writes every row now in the list, in displayed order and for whichever set is on screen,
        /// into alles.txt in %TEMP%. Each file goes under a ==== name ==== header with a blank line
        /// after it, and the result opens in Notepad. Lines equal to an ignore-lines term, or
        /// containing an ignore-string term, are left out (case-insensitive).
        /// </summary>
        private void ButtonAllesInDatei_Click(object sender, RoutedEventArgs e)
        {
            WartenDlgBox wartenDlgBox = new WartenDlgBox();
            wartenDlgBox.LabelText.Content = "Datei wird erzeugt...";
            wartenDlgBox.Show();

            // Overwrites any earlier alles.txt because append is false; Button_Click_1 writes the
            // same file.
            StreamWriter sw = new StreamWriter(temp_Verzeichnis + "\\alles.txt", false, Encoding.Default);
            String line = "";

            String filter_line = TextBoxIgnoreLines.Text;
            // A comma separates terms and \, keeps a literal comma. For example, a\,b,c becomes
            // a\°b°c, then a,b°c, which Split('°') turns into a,b and c. A ° typed by the user
            // also splits.
            filter_line = filter_line.Replace(",", "°");
            filter_line = filter_line.Replace("\\°", ",");

            String filter_string = TextBoxIgnoreString.Text;
            filter_string = filter_string.Replace(",", "°");
            filter_string = filter_string.Replace("\\°", ",");

            foreach (Teilnehmer teilnehmer in ListViewDateien.Items)
            {
                sw.WriteLine("======================== " + teilnehmer.Name + " ========================");

                // A file that cannot be read is reported and the loop goes on; its header and
                // trailing blank line are still written.
                try
                {
                    StreamReader sr = new StreamReader(pfad + "\\" + teilnehmer.Name, Encoding.Default);
                    while (sr.Peek() != -1)
                    {
                        bool schreiben = true;
                        line = sr.ReadLine();

                        if (filter_line != "")
                        {
                            String[] filterArray = filter_line.Split('°');

                            foreach (string filtertext in filterArray)
                            {
                                if (line.ToLower() == filtertext.ToLower())
                                    schreiben = false;
                            }
                        }

                        // An empty term, for example from a trailing comma, is contained in every
                        // line and so drops all of that file's lines.
                        if (filter_string != "")
                        {
                            String[] filterArray = filter_string.Split('°');

                            foreach (string filtertext in filterArray)
                            {
                                if (line.ToLower().Contains(filtertext.ToLower()))
                                    schreiben = false;
                            }
                        }

                        if (schreiben)
                        {
                            sw.WriteLine(line);
                        }
                    }
                    sr.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                sw.WriteLine("");
            }


            sw.Close();

            // The wait dialog closes before Notepad is launched.
            wartenDlgBox.Close();

            try
            {
                System.Diagnostics.Process.Start("notepad.exe", temp_Verzeichnis + "\\alles.txt");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        public void msg(string text)
        {
            MessageBox.Show(text);
        }

        private void CheckBoxEinblenden_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void ListViewDateien_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void CheckBoxEinblenden_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Double-clicks that land directly on a RepeatButton, such as the parts of the list's
        /// scroll bars, are ignored so fast scrolling does not open files.
        /// </summary>
        private void ListViewDateien_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            String type = e.MouseDevice.DirectlyOver.GetType().ToString();

            if (type == "System.Windows.Controls.Primitives.RepeatButton")
                return;

            ausgewaehlte_datei_anzeigen();
        }

        /// <summary>
        /// Launches every selected file through Process.Start with its full path; each failure is
        /// shown and the remaining files are still tried.
        /// </summary>
        public void ausgewaehlte_datei_anzeigen()
        {
            string sFilename = "";

            foreach (Teilnehmer item in ListViewDateien.SelectedItems)
            {
                sFilename = item.Name;

                try
                {
                    System.Diagnostics.Process.Start(pfad + "\\" + sFilename);
                }
                catch (Exception ex)
                {

                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void ListViewDateien_KeyUp(object sender, KeyEventArgs e)
        {
         
            // Enter acts like a double-click on the current selection.
            if (e.Key == Key.Return)
            {
                ausgewaehlte_datei_anzeigen();
            }

        }


        /// <summary>
        /// Same export as ButtonAllesInDatei_Click with the test inverted: a line is written only
        /// when it contains at least one TextBoxIncludeLines term, case-insensitive.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            WartenDlgBox wartenDlgBox = new WartenDlgBox();
            wartenDlgBox.LabelText.Content = "Datei wird erzeugt...";
            wartenDlgBox.Show();

            StreamWriter sw = new StreamWriter(temp_Verzeichnis + "\\alles.txt", false, Encoding.Default);
            String line = "";
            
            String filter = TextBoxIncludeLines.Text;
            filter = filter.Replace(",", "°");
            filter = filter.Replace("\\°", ",");

            String filter_ignorestring = TextBoxIgnoreString.Text;
            filter_ignorestring = filter_ignorestring.Replace(",", "°");
            filter_ignorestring = filter_ignorestring.Replace("\\°", ",");

            foreach (Teilnehmer teilnehmer in ListViewDateien.Items)
            {
                sw.WriteLine("======================== " + teilnehmer.Name + " ========================");

                try
                {
                    StreamReader sr = new StreamReader(pfad + "\\" + teilnehmer.Name, Encoding.Default);
                    while (sr.Peek() != -1)
                    {
                        bool schreiben = false;
                        line = sr.ReadLine();

                        // With an empty include box the only term is the empty string, which every
                        // line contains, so all lines are written.
                        String[] filterArray = filter.Split('°');

                        foreach (string filtertext in filterArray)
                        {
                            if (line.ToLower().Contains(filtertext.ToLower()))
                                schreiben = true;
                        }

                        if (schreiben)
                        {
                            sw.WriteLine(line);
                        }



                    }
                    sr.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                sw.WriteLine("");
            }


            sw.Close();

            wartenDlgBox.Close();

            try
            {
                System.Diagnostics.Process.Start("notepad.exe", temp_Verzeichnis + "\\alles.txt");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        private void ButtonAktualisieren_Click(object sender, RoutedEventArgs e)
        {
            Aktualisieren_Routine();
        }

        /// <summary>
        /// Saves the current folder in pfad_alt before taking the new one, so this method and
        /// aktualisieren can restore it. A missing folder is rejected here before the wait dialog
        /// appears.
        /// </summary>
        private void Aktualisieren_Routine()
        {
            pfad_alt = pfad;
            pfad = TextBoxFolder.Text;

            if (!Directory.Exists(pfad))
            {
                msg("Pfad existiert nicht!");
                TextBoxFolder.Text = pfad_alt;
                pfad = pfad_alt;
                TextBoxFolder.Focus();
                return;
            }

            WartenDlgBox wartenDlgBox = new WartenDlgBox();
            wartenDlgBox.Show();
            aktualisieren();
            wartenDlgBox.Close();

        }

        /// <summary>
        /// Rebuilds the list from disk. It rejects a missing folder or one with more than max_files
        /// files, restoring pfad_alt, and rejects an invalid line count, leaving the list
        /// untouched. Otherwise each top-level file must pass three tests: name filter, content
        /// filter and line count. Passing names go to listenElement and AngezeigteDateien, the rest
        /// to VersteckteDateien.
        /// </summary>
        private void aktualisieren()
        {
            pfad = TextBoxFolder.Text;

            if (!Directory.Exists(pfad))
            {
                msg("Pfad existiert nicht!");
                TextBoxFolder.Text = pfad_alt;
                TextBoxFolder.Focus();
                pfad = pfad_alt;
                return;
            }

            try
            {
                // This count guards the fixed-size arrays filled below; an access error here is
                // reported and ends the refresh.
                var anzahl_dateien_im_ordner = Directory.GetFiles(pfad, "*.*", SearchOption.TopDirectoryOnly).Length;
                if (anzahl_dateien_im_ordner > max_files)
                {
                    msg("Verzeichnis enthält mehr als " + max_files.ToString() + " Dateien (" + anzahl_dateien_im_ordner + "). Kann von FolderAnalyzer nicht bearbeitet werden.");
                    TextBoxFolder.Text = pfad_alt;
                    TextBoxFolder.Focus();
                    pfad = pfad_alt;
                    return;
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
                return;
            }

            String line = "";

            if (CheckBoxFilterAnzahlZeilen.IsChecked==true)
            {
                // Checked before the list is detached, so an invalid text leaves the list as it
                // was; Int32.TryParse rejects decimals and values beyond the Int32 range.
                if (!isNumeric(TextBoxAnzahlZeilen.Text, System.Globalization.NumberStyles.Integer))
                {
                    msg("Bitte gültige Zeilenanzahl angeben.");
                    return;
                }
            }

            // The list is detached while its collection is rebuilt and reattached at the end;
            // colours and status return to the shown-files view.
            ListViewDateien.ItemsSource = null;
            ListViewDateien.Foreground = System.Windows.Media.Brushes.Black;
            LabelAnzahlObjekte.Foreground = System.Windows.Media.Brushes.Black;
            ButtonAusgeblendet.Foreground = System.Windows.Media.Brushes.Crimson;
            status = "Eingeblendete_sind_angezeigt";

            // An empty filter box unchecks its filter, because splitting it gives one empty term
            // that matches every name and every line. An active empty content filter would
            // therefore still hide files with no lines.
            if (TextBoxFilterDateiname.Text == "")
            {
                CheckBoxFilterDateiname.IsChecked = false;
            }
            
            if (TextBoxFilterEinblenden.Text == "")
            {
                CheckBoxEinblenden.IsChecked = false;
            }
            


            listenElement.Clear();

            string filtertext_eingeblendet = TextBoxFilterEinblenden.Text;
            filtertext_eingeblendet = filtertext_eingeblendet.Replace(",", "°");
            filtertext_eingeblendet = filtertext_eingeblendet.Replace("\\°", ",");

            string filter_text_dateiname = TextBoxFilterDateiname.Text;
            filter_text_dateiname = filter_text_dateiname.Replace(",", "°");
            filter_text_dateiname = filter_text_dateiname.Replace("\\°", ",");
            
            gesamtanzahl_dateien = 0;
            anzahl_dateien = 0;
            anzahl_ausgeblendete_dateien = 0;

            int anzahl_zeilen = 0;
            int mindestanzahl_zeilen = 0;

            // Parse cannot fail here, because the same text passed isNumeric above with the same
            // style and culture.
            if (CheckBoxFilterAnzahlZeilen.IsChecked == true)
            {
                mindestanzahl_zeilen = Int32.Parse(TextBoxAnzahlZeilen.Text);
            }
            
            // Top-level files only, as in the count above.
            foreach (var file in Directory.GetFiles(pfad, "*.*"))
            {
                bool anzeigen = false;
                bool datei_wird_geoeffnet = false;
                bool datei_wird_nicht_ausgeblendet = false;
                bool datei_zeilenanzahl_wird_angezeigt = false;

                String dateiname = pfad_entfernen(file);
                // The line count restarts for each file and stays 0 for files that are not read.
                anzahl_zeilen = 0;

                AlleDateien[gesamtanzahl_dateien] = dateiname;
                gesamtanzahl_dateien++;

                // Name test: with the name filter on, the name must contain any term,
                // case-insensitive; for example, the terms log,.tmp accept error.log and a.tmp.
                if (CheckBoxFilterDateiname.IsChecked == true)
                {
                    String[] filterArray = filter_text_dateiname.Split('°');

                    foreach (string filtertext in filterArray)
                    {
                        if (dateiname.ToLower().Contains(filtertext.ToLower()))
                        {
                            datei_wird_geoeffnet = true;
                        }
                    }
                }
                else
                {
                    datei_wird_geoeffnet = true;
                }

                if (datei_wird_geoeffnet)
                {
                    // The file is read only when a test needs its content. Each line raises the
                    // line count and sets the content flag if it contains any content term. On a
                    // read failure the error is shown and the file is judged on the lines read so
                    // far.
                    if (CheckBoxEinblenden.IsChecked == true || CheckBoxFilterAnzahlZeilen.IsChecked == true)
                    {
                        try
                        {
                            StreamReader sr = new StreamReader(file, Encoding.Default);
                            while (sr.Peek() != -1)
                            {
                                line = sr.ReadLine();
                                anzahl_zeilen++;

                                String[] filterArray = filtertext_eingeblendet.Split('°');

                                foreach (string filtertext in filterArray)
                                {
                                    if (line.ToLower().Contains(filtertext.ToLower()))
                                    {
                                        datei_wird_nicht_ausgeblendet = true;
                                    }
                                }
                            }
                            sr.Close();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }

                // A filter that is off passes automatically, so only active filters can hide a
                // file.
                if (CheckBoxEinblenden.IsChecked == false)
                {
                    datei_wird_nicht_ausgeblendet = true;
                }

                if (CheckBoxFilterAnzahlZeilen.IsChecked == false)
                {
                    datei_zeilenanzahl_wird_angezeigt = true;
                }

                // With the filter off the minimum is 0, which every file passes.
                if (anzahl_zeilen >= mindestanzahl_zeilen)
                {
                    datei_zeilenanzahl_wird_angezeigt = true;
                }

                // A file is shown only when it passes all three tests; for example, a minimum of
                // 10 shows a 10-line file but hides a 9-line one.
                if (datei_wird_geoeffnet && datei_wird_nicht_ausgeblendet != false && datei_zeilenanzahl_wird_angezeigt != false)
                {
                    anzeigen = true;
                }
                else
                {
                    anzeigen = false;
                }

                if (anzeigen)
                {
                    listenElement.Add(new Teilnehmer()
                    {
                        Name = dateiname,
                        Datum = "",
                        Groesse = ""
                    });

                    // The index equals the count before it is incremented, so each array stays
                    // dense from 0.
                    AngezeigteDateien[anzahl_dateien] = dateiname;
                    anzahl_dateien++;
                }
                else
                {
                    VersteckteDateien[anzahl_ausgeblendete_dateien] = dateiname;
                    anzahl_ausgeblendete_dateien++;
                }

            }

            // Equals anzahl_ausgeblendete_dateien, since every file read went to exactly one of
            // the two arrays.
            int ausgebl = gesamtanzahl_dateien - anzahl_dateien;

            LabelAnzahlObjekte.Content = anzahl_dateien.ToString() + " Datei(en)";
            ButtonAusgeblendet.Content = "Ausgeblendet: " + ausgebl.ToString();
            LabelGesamt.Content = "Gesamt: " + gesamtanzahl_dateien.ToString();

            ListViewDateien.ItemsSource = listenElement;


        }

        /// <summary>
        /// Entering a filter box switches its filter on; aktualisieren switches it off again if the
        /// box is empty.
        /// </summary>
        private void TextBoxFilterDateiname_GotFocus(object sender, RoutedEventArgs e)
        {
            CheckBoxFilterDateiname.IsChecked = true;
        }

        private void TextBoxFilterEinblenden_GotFocus(object sender, RoutedEventArgs e)
        {
            CheckBoxEinblenden.IsChecked = true;
        }


        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
        }

        private void TextBoxAnzahlZeilen_GotFocus(object sender, RoutedEventArgs e)
        {
            CheckBoxFilterAnzahlZeilen.IsChecked = true;
        }

        private void TextBoxAnzahlZeilen_KeyDown(Object sender, KeyEventArgs e)
        {
         
        }

        /// <summary>
        /// True when val parses as Int32 under the current culture and the given style; the parsed
        /// value is discarded.
        /// </summary>
        public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            Int32 result;
            return Int32.TryParse(val, NumberStyle,
                System.Globalization.CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// On the first click into the unfocused box, selects all its text and marks the event
        /// handled, so the click does not place the caret and clear the selection. Clicks inside
        /// the focused box act normally.
        /// </summary>
        private void TextBoxFolder_SelectAll(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
                return;
            if (!textBox.IsKeyboardFocusWithin)
            {
                textBox.SelectAll();
                e.Handled = true;
                textBox.Focus();
            }
        }



        /// <summary>
        /// Swaps the list between the shown and hidden names of the last refresh without reading
        /// the disk, and draws the hidden view in red. The button then shows the count of the set
        /// not on screen: with 7 shown and 3 hidden, one click lists 3 names, shows 3 Datei(en) and
        /// Ausgeblendet: 7.
        /// </summary>
        private void ButtonAusgeblendet_Click(object sender, RoutedEventArgs e)
        {
         
            ListViewDateien.ItemsSource = null;
           
            listenElement.Clear();

            if (status == "Eingeblendete_sind_angezeigt")
            {
                ListViewDateien.Foreground = System.Windows.Media.Brushes.Red;
                LabelAnzahlObjekte.Foreground = System.Windows.Media.Brushes.Red;
                ButtonAusgeblendet.Foreground = System.Windows.Media.Brushes.Black;

                for (int x = 0; x < anzahl_ausgeblendete_dateien; x++)
                {
                    listenElement.Add(new Teilnehmer()
                    {
                        Name = VersteckteDateien[x],
                        Datum = "",
                        Groesse = ""
                    });
                }

                ListViewDateien.ItemsSource = listenElement;
                
                ButtonAusgeblendet.Content = "Ausgeblendet: " + anzahl_dateien.ToString();
                LabelAnzahlObjekte.Content = anzahl_ausgeblendete_dateien.ToString() + " Datei(en)";
                
                status = "Ausgeblendete_sind_angezeigt";
                
            }
            else
            {
                ListViewDateien.Foreground = System.Windows.Media.Brushes.Black;
                LabelAnzahlObjekte.Foreground = System.Windows.Media.Brushes.Black;
                ButtonAusgeblendet.Foreground = System.Windows.Media.Brushes.Crimson;

                for (int x = 0; x < anzahl_dateien; x++)
                {
                    listenElement.Add(new Teilnehmer()
                    {
                        Name = AngezeigteDateien[x],
                        Datum = "",
                        Groesse = ""
                    });
                }

                ListViewDateien.ItemsSource = listenElement;
                
                ButtonAusgeblendet.Content = "Ausgeblendet: " + anzahl_ausgeblendete_dateien.ToString();
                LabelAnzahlObjekte.Content = anzahl_dateien.ToString() + " Datei(en)";
                
                status = "Eingeblendete_sind_angezeigt";
                
            }

          
        }

        /// <summary>
        /// Ends the process directly with exit code 0.
        /// </summary>
        private void MenuItemBeenden_Click(object sender, RoutedEventArgs e)
        {
            Environment.Exit(0);
        }

        private void MenuItemUeber_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("FolderAnalyzer" + " " + "1.0.0.2" + "\r" + "\r" + "(c) Garnelor Software GmbH");
        }

        /// <summary>
        /// Sorts by the property named in the clicked header's Tag. The previous arrow and sort are
        /// removed first, so only one sort key is active. Clicking the column that is sorted
        /// ascending sorts it descending; any other click sorts ascending.
        /// </summary>
        private void SortClickListViewDateien(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = (sender as GridViewColumnHeader);
            string sortBy = column.Tag as string;
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                ListViewDateien.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            ListViewDateien.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
        }



        /// <summary>
        /// Draws a small blue triangle on a column header for the sort direction: the ascending
        /// shape points down, the descending one up.
        /// </summary>
        public class SortAdorner : Adorner
        {
            private static readonly Geometry _AscGeometry =
                Geometry.Parse("M 0,0 L 6,0 L 3,3 Z");

            private static readonly Geometry _DescGeometry =
                Geometry.Parse("M 0,3 L 6,3 L 3,0 Z");

            public ListSortDirection Direction { get; private set; }

            public SortAdorner(UIElement element, ListSortDirection dir)
                : base(element)
            {
                this.Direction = dir;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                // Headers narrower than 20 pixels get no arrow.
                if (AdornedElement.RenderSize.Width < 20)
                    return;
                // Puts the 6 by 3 triangle's left edge at the header's horizontal centre, above
                // the middle; for a 25-pixel header the vertical offset is (25 - 5) / 2 - 6 = 4.
                drawingContext.PushTransform(
                    new TranslateTransform(
                        AdornedElement.RenderSize.Width / 2,
                        (
                            AdornedElement.RenderSize.Height - 5
                        ) / 2 - 6)
                        );
                drawingContext.DrawGeometry(Brushes.Blue, null,
                    this.Direction == ListSortDirection.Ascending ?
                        _AscGeometry : _DescGeometry);
                drawingContext.Pop();
            }
        }

        /// <summary>
        /// Saves clipboard text into the current folder as Zwischenablage-HH-MM-SS.txt; at 9:05:03
        /// the name is Zwischenablage-09-05-03.txt. A file saved within the same second overwrites
        /// the earlier one.
        /// </summary>
        private void MenuItemTextdatei_Click(object sender, RoutedEventArgs e)
        {
            string text = Clipboard.GetData(DataFormats.Text) as string;
            bool fehler = false;

            DateTime dateTimeNow = DateTime.Now;
            String Stunde, Minute, Sekunde;

            // Single digits get a leading zero.
            Stunde = dateTimeNow.Hour.ToString();
            if (Stunde.Length == 1) Stunde = "0" + Stunde;

            Minute = dateTimeNow.Minute.ToString();
            if (Minute.Length == 1) Minute = "0" + Minute;

            Sekunde = dateTimeNow.Second.ToString();
            if (Sekunde.Length == 1) Sekunde = "0" + Sekunde;

            string filename = "Zwischenablage-" + Stunde + "-" + Minute + "-" + Sekunde + ".txt";

            if (Clipboard.ContainsData(DataFormats.Text))
            {
                try
                {
                    StreamWriter sw = new StreamWriter(pfad + "\\" + filename, false, Encoding.Default);
                    sw.Write(text);
                    sw.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    fehler = true;
                }

                if (fehler == false)
                {
                    // With any filter on, the new file might not pass it, so the list is not
                    // refreshed and the user is told to clear the filters; otherwise the list is
                    // refreshed.
                    if (CheckBoxFilterDateiname.IsChecked == true || CheckBoxEinblenden.IsChecked == true || CheckBoxFilterAnzahlZeilen.IsChecked == true)
                    {
                        String txt = "Datei '" + filename + "' wurde erstellt." + "\r" + "\r" + "Bitte entfernen Sie die Filter und klicken Sie auf 'Aktualisieren', um die Datei anzuzeigen.";
                        MessageBox.Show(txt, "Datei erstellt", 
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                    else
                    {
                        String txt = "Datei '" + filename + "' wurde erstellt.";
                        MessageBox.Show(txt, "Datei erstellt", 
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);

                        WartenDlgBox wartenDlgBox = new WartenDlgBox();
                        wartenDlgBox.Show();
                        aktualisieren();
                        wartenDlgBox.Close();

                    }
                }
            }
            else
            {
                MessageBox.Show("In der Zwischenablage befindet sich kein Text.");
            }
        }

        /// <summary>
        /// Names are copied out of the selection before the confirmation. Each file is then deleted
        /// and the list rebuilt from disk. DateiLoeschen drops deletion errors, so a file that
        /// could not be deleted reappears after the refresh.
        /// </summary>
        private void Loeschen_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] dateienArray = new String[100000];
            int anzahl = 0;

            foreach (Teilnehmer item in ListViewDateien.SelectedItems)
            {
                dateienArray[anzahl] = item.Name;
                anzahl = anzahl + 1;
            }

            int count = ListViewDateien.SelectedItems.Count;


            if (count > 0)
            {
                String msg = "Möchten Sie diese Datei wirklich löschen?";

                if (count > 1)
                {
                    msg = "Möchten Sie diese " + count.ToString() + " Dateien wirklich löschen?";
                }

                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(msg, "Löschen bestätigen",
                    System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                if (messageBoxResult == System.Windows.MessageBoxResult.Yes)
                {
                    for (int x = 0; x < anzahl; x++)
                    {
                        DateiLoeschen(pfad + "\\" + dateienArray[x]);
                    }

                    WartenDlgBox wartenDlgBox = new WartenDlgBox();
                    wartenDlgBox.Show();
                    aktualisieren();
                    wartenDlgBox.Close();
                }
            }

        }

        /// <summary>
        /// Copies every listed file into a subfolder of pfad named in the dialog; existing target
        /// files are overwritten, a file that cannot be copied is reported and skipped.
        /// </summary>
        private void EingeblendeteKopieren_ContextMenu(object sender, RoutedEventArgs e)
        {
            KopierenDlgBox kopierenDlgBox = new KopierenDlgBox();
            kopierenDlgBox.TextBoxKopieren.Text = "FolderAnalyzer";

            kopierenDlgBox.ShowDialog();
            // DialogResult is null when the dialog closes without a result; only true starts the
            // copy.
            if (kopierenDlgBox.DialogResult != null)
            {
                if ((bool)kopierenDlgBox.DialogResult == true)
                {
                    // CreateDirectory does nothing when the folder already exists. Items holds
                    // whichever set is on screen, so the hidden files are copied while they are
                    // displayed.
                    System.IO.Directory.CreateDirectory(pfad + "\\" + kopierenDlgBox.TextBoxKopieren.Text);

                    foreach (Teilnehmer item in ListViewDateien.Items)
                    {
                        try
                        {
                            System.IO.File.Copy(pfad + "\\" + item.Name, pfad + "\\" + 
                                kopierenDlgBox.TextBoxKopieren.Text + "\\" + item.Name, true);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
            kopierenDlgBox.Close();

        }

        /// <summary>
        /// Opens Explorer with the first selected file highlighted through the /select, switch; the
        /// path is quoted so spaces stay inside one argument.
        /// </summary>
        private void Explorer_ContextMenu(object sender, RoutedEventArgs e)
        {
            if (ListViewDateien.SelectedItems.Count == 0)
                return;

            Teilnehmer item = (Teilnehmer)ListViewDateien.SelectedItems[0];

            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + pfad + "\\" + item.Name + "\"");

        }

        /// <summary>
        /// Appends the selected names to the name filter, comma-separated, and checks it without
        /// refreshing. Names are not escaped, so a name containing a comma becomes two terms.
        /// Matching is by substring, so a.txt also matches ba.txt.
        /// </summary>
        private void FilterHinzufuegen_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] dateienArray = new String[100000];
            int anzahl = 0;

            foreach (Teilnehmer item in ListViewDateien.SelectedItems)
            {
                dateienArray[anzahl] = item.Name;
                anzahl = anzahl + 1;
            }

            int count = ListViewDateien.SelectedItems.Count;


            if (count > 0)
            {

                for (int x = 0; x < anzahl; x++)
                {
                    if (TextBoxFilterDateiname.Text.Trim() == "")
                    {
                        TextBoxFilterDateiname.Text = dateienArray[x];
                    }
                    else
                    {
                        TextBoxFilterDateiname.Text = TextBoxFilterDateiname.Text + "," + dateienArray[x];
                    }

                }

                CheckBoxFilterDateiname.IsChecked = true;
            }

        }

        /// <summary>
        /// Opens only the first selected file in Notepad, quoted so a path with spaces stays one
        /// argument.
        /// </summary>
        private void Notepad_ContextMenu(object sender, RoutedEventArgs e)
        {
            if (ListViewDateien.SelectedItems.Count == 0)
                return;

            Teilnehmer item = (Teilnehmer)ListViewDateien.SelectedItems[0];

            System.Diagnostics.Process.Start("notepad.exe", "\"" + pfad + "\\" + item.Name + "\"");

        }

        /// <summary>
        /// Deletes one file; any exception is caught and dropped, so callers learn nothing of a
        /// failure.
        /// </summary>
        public void DateiLoeschen(String datei)
        {
            try
            {
                System.IO.File.Delete(datei);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Lets the user pick a folder, starting at the current one, and refreshes only if the path
        /// changed. Cancelling leaves SelectedPath at its preset, which equals the old text, so
        /// nothing is refreshed; an empty result is ignored too.
        /// </summary>
        private void ButtonOeffnen_Click(object sender, RoutedEventArgs e)
        {
            String aktuellerpfad = TextBoxFolder.Text;

            System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            folderDlg.ShowNewFolderButton = false;
            folderDlg.SelectedPath = TextBoxFolder.Text;
            folderDlg.ShowDialog();

            if (folderDlg.SelectedPath!="")
            {
                TextBoxFolder.Text = folderDlg.SelectedPath;

                if (TextBoxFolder.Text != aktuellerpfad)
                { 
                    Aktualisieren_Routine();
                }
            }
         }
    }
}
