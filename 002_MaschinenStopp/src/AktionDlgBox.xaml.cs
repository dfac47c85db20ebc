/*
 * Edits one action in a modal dialog. The constructor fills the controls from the passed strings,
 * splits an optional " &ONCE " tail off the command, loads an existing script from the
 * ArShare\Files folder, and then snapshots every field. OK_Routine checks and normalises the
 * fields, deletes the scripts stored under the name the dialog opened with, writes the script
 * under the current name and type, and joins the &ONCE tail back on, leaving the results in the
 * controls. Abbrechen_Click compares the fields with the snapshot to ask about unsaved changes,
 * and a one-second timer restores the Esc behaviour it switches off. Export and import carry all
 * fields as [tag]value[/tag] pairs, through a temp file and the clipboard.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Media;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Controls;
using System.Globalization;

namespace MaschinenStopp
{
    public partial class AktionDlgBox : System.Windows.Window
    {
        /// <summary>
        /// Extension of the selected script type. Checkbox_Content_setzen caches it and
        /// TextboxAktion_TextChanged reuses it when it rebuilds the file label; it stays "" until a
        /// type has been selected.
        /// </summary>
        public string erweiterung = "";
        /// <summary>
        /// Holds "Befehl" or "Once", set when that text box loses focus.
        /// ComboBoxVariablen_SelectionChanged inserts the chosen variable into that box, and
        /// inserts nothing while this is still "".
        /// </summary>
        public string AktionFocusKommtVon = "";

        /// <summary>
        /// Title passed by the caller. Only the value "Eigenschaften der Aktion" matters here: with
        /// it, an existing script file uncovers the editor icon.
        /// </summary>
        public string uebergebener_titel = "";
        /// <summary>
        /// Script path passed in, with surrounding double quotes removed. It can feed the file
        /// label, but OK_Routine never writes to it.
        /// </summary>
        public string arfile_global;
        /// <summary>
        /// Action name as passed to the constructor. OK_Routine deletes the .vbs, .ps1 and .cmd
        /// files under this name before writing, so a renamed action or a changed type leaves no
        /// old script behind.
        /// </summary>
        public string name_global;
        /// <summary>
        /// Script folder, ardir plus \ArShare\Files. Both the write in OK_Routine and the editor
        /// launch use it.
        /// </summary>
        public string pathtofiles_global;
        public string arshare_global;
        /// <summary>
        /// Risk level as text. TextBoxMittelEinstellen rewrites it from the slider on every change.
        /// </summary>
        public string risiko_global;
        /// <summary>
        /// userpath\Actions. OK_Routine looks for &lt;name&gt;.ar here to detect a name clash.
        /// </summary>
        public string useractionpath_global;
        /// <summary>
        /// userpath\temp. It holds export.txt and the optional Editor.txt.
        /// </summary>
        public string usertemppath_global;

        /// <summary>
        /// Disabled placeholder entries that act as the combo boxes' captions. They cannot be
        /// picked from the list, and each is reselected after every choice so the same entry can be
        /// chosen again.
        /// </summary>
        ComboBoxItem ComboBoxVariablenItem1 = new ComboBoxItem();
        ComboBoxItem ComboBoxRemoteItem1 = new ComboBoxItem();
        /// <summary>
        /// Name at open. OK_Routine compares it case-insensitively with the entered name to tell a
        /// rename from a save under the same name.
        /// </summary>
        public string aktionsname_alt_global;
        public string ardir;

        /// <summary>
        /// Snapshot of each control after the constructor has filled it, compared field by field in
        /// Abbrechen_Click. Checkbox and slider states are stored as their ToString text, for
        /// example "True" or "3".
        /// </summary>
        public string initial_TextboxAktion = "";
        public string initial_TextboxBefehl = "";
        public string initial_TextBoxOnce = "";
        public string initial_TextBoxDatei = "";
        public string initial_TextBoxBeschreibung = "";
        public string initial_TextBoxWarnung = "";
        public string initial_TextBoxNiemals = "";
        public string initial_TextBoxVerzoegerung = "";
        public string initial_SliderRisiko = "";
        public string initial_CheckBoxNiemals = "";
        public string initial_CheckBoxNurlokal = "";
        public string initial_CheckBoxNiemalsServer = "";
        //-----------------------start constructor---------------------------

        public AktionDlgBox(string name, string befehl, string dateityp, string risiko,
                            string mittellimit, string niemalschecked, string niemalslimit,
                            string nurlokal, string niemalsserver, string beschreibung,
                            string verzoegerung, string arfile, string arshare, string userpath,
                            string ardir_lokal, string name_alt, string uebergebener_titel_temp)
        {

            // Part of the command after " &ONCE ", shown separately in TextBoxOnce; it stays ""
            // when the marker is absent.
            string aronce_string = "";

            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            // TextBoxInput is never shown. It only carries the &INPUT specification that
            // ButtonInput_Click builds and that export and import read and write.
            TextBoxInput.Visibility = Visibility.Hidden;

            ComboBoxVariablenItem1.Content = "Variablen";
            ComboBoxVariablenItem1.IsEnabled = false;
            ComboBoxVariablen.Items.Add(ComboBoxVariablenItem1);
            ComboBoxVariablen.SelectedItem = ComboBoxVariablenItem1;

            ComboBoxRemoteItem1.Content = "Vorlagen";
            ComboBoxRemoteItem1.IsEnabled = false;
            ComboBoxRemote.Items.Add(ComboBoxRemoteItem1);
            ComboBoxRemote.SelectedItem = ComboBoxRemoteItem1;

            // The editor icon starts disabled and covered by ImageEditorInaktiv. Only a loaded
            // script file, or checking the file box under the properties title, uncovers it.
            ImageEditor.IsEnabled = false;
            ImageEditorInaktiv.Visibility = Visibility.Visible;

            TextBoxRueckgabe1.Text = "existiert nicht";

            // A null command becomes "" so that the ToLower search below cannot throw.
            if (befehl == null)
            {
                befehl = "";
            }

            int pos;
            // The match ignores case. For "cmd /c a.cmd &ONCE b.cmd", pos is the space before '&'
            // and pos + 6 is the space after "once", which TrimStart removes, giving "b.cmd"; the
            // command keeps "cmd /c a.cmd". Only the first marker splits; any later marker stays
            // in the once part.
            if (befehl.ToLower().Contains(" &once "))
            {
                pos = befehl.ToLower().IndexOf(" &once ");
                if (pos > -1)
                {
                    aronce_string = befehl.Substring(pos + 6).TrimStart();
                    befehl = befehl.Substring(0, pos);
                }
            }

            TextboxBefehl.Text = befehl;
            TextBoxOnce.Text = aronce_string;
            name_global = name;
            aktionsname_alt_global = name;
            arshare_global = arshare;
            risiko_global = risiko;
            ardir = ardir_lokal;
            // Script folder below ardir, action and temp folders below userpath, joined with a
            // backslash each.
            pathtofiles_global = ardir + @"\ArShare\Files";
            useractionpath_global = userpath + @"\Actions";
            usertemppath_global = userpath + @"\temp";

            TextboxAktion.Text = name;
            TextBoxDatei.AcceptsReturn = true;
            TextBoxDatei.Text = "";
            uebergebener_titel = uebergebener_titel_temp;
            // The three offered script types. The passed dateityp becomes selected only when it
            // matches one of these strings.
            ComboBoxDateityp.Items.Add(".cmd");
            ComboBoxDateityp.Items.Add(".vbs");
            ComboBoxDateityp.Items.Add(".ps1");
            ComboBoxDateityp.SelectedItem = dateityp;

            // An empty risk becomes high (3). A null risk leaves the slider at its XAML value. Any
            // other text must be an integer, since int.Parse throws otherwise.
            if (risiko == "") { risiko = "3"; }
            if (risiko != null)
            {
                SliderRisiko.Value = int.Parse(risiko);
            }

            if (mittellimit != null) { TextBoxWarnung.Text = mittellimit; }
            // Only the exact strings "True" and "False" change the checkbox; "False" also disables
            // the limit box. Any other value leaves both as the XAML defines them.
            if (niemalschecked != null)
            {
                if (niemalschecked == "True")
                { CheckBoxNiemals.IsChecked = true; }

                if (niemalschecked == "False")
                {
                    CheckBoxNiemals.IsChecked = false;
                    TextBoxNiemals.IsEnabled = false;
                }
            }

            if (niemalsserver != null)
            {
                if (niemalsserver == "True")
                { CheckBoxNiemalsServer.IsChecked = true; }

                if (niemalsserver == "False")
                {
                    CheckBoxNiemalsServer.IsChecked = false;
                }
            }
            if (niemalslimit != null) { TextBoxNiemals.Text = niemalslimit; }

            if (nurlokal != null)
            {
                if (nurlokal == "True") { CheckBoxNurlokal.IsChecked = true; }
                if (nurlokal == "False") { CheckBoxNurlokal.IsChecked = false; }
            }

            // Enables the warning limit box only when the slider is at medium (2).
            TextBoxMittelEinstellen();

            if (beschreibung != null) { TextBoxBeschreibung.Text = beschreibung; }

            if (verzoegerung != null) { TextBoxVerzoegerung.Text = verzoegerung; }

            // Strips double quotes at both ends only; quotes inside the path stay.
            arfile = arfile.Trim(new char[] { '"' });
            arfile_global = arfile;

            // The script is looked up under name_alt, which can differ from name. If the script
            // exists, its text is loaded and the file box is checked.
            string filepath = ardir + @"\ArShare\Files\" + name_alt + dateityp;
            if (File.Exists(filepath))
            {
                // The type is set after checking the box because CheckBoxDatei_Checked, when it
                // runs, resets the type to .cmd.
                CheckBoxDatei.IsChecked = true;
                ComboBoxDateityp.Text = dateityp;

                if (uebergebener_titel == "Eigenschaften der Aktion")
                {
                    ImageEditorInaktiv.Visibility = Visibility.Hidden;
                }
                // Reads with Encoding.Default, the encoding OK_Routine writes with, so the text
                // round-trips. ReadToEnd takes the whole file, so the Peek loop runs once for a
                // non-empty file and not at all for an empty one.
                StreamReader fileToRead = new StreamReader(filepath, System.Text.Encoding.Default);
                while (fileToRead.Peek() != -1)
                {
                    TextBoxDatei.Text = TextBoxDatei.Text + fileToRead.ReadToEnd();
                }
                fileToRead.Close();
            }

            if (CheckBoxDatei.IsChecked == true)
            {
                CheckBoxDatei.Content = "Datei %ARFILE% = " + arfile_global.Trim();
                ImageEditor.IsEnabled = true;
                ImageEditorInaktiv.Visibility = Visibility.Hidden;
            }

            // Rebuilds the file label from the action name and the cached extension. When the box
            // is checked and a name was passed, this replaces the label set just above.
            TextboxAktion_TextChanged(null, null);

            // Every tick sets IsCancel on the cancel button again. Closed stops the timer so it
            // does not keep ticking for a closed window.
            DispatcherTimer dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
            Closed += (s, e) => dispatcherTimer.Stop();

            //einmalig, zum Vergleich l-r
            initial_TextboxAktion = TextboxAktion.Text;
            // These snapshots are taken after every control is filled, so the setup itself never
            // counts as a user change.
            initial_TextboxBefehl = TextboxBefehl.Text;
            initial_TextBoxOnce = TextBoxOnce.Text;
            initial_TextBoxDatei = TextBoxDatei.Text;
            initial_TextBoxBeschreibung = TextBoxBeschreibung.Text;
            initial_TextBoxWarnung = TextBoxWarnung.Text;
            initial_TextBoxNiemals = TextBoxNiemals.Text;
            initial_TextBoxVerzoegerung = TextBoxVerzoegerung.Text;
            initial_SliderRisiko = SliderRisiko.Value.ToString();
            initial_CheckBoxNiemals = CheckBoxNiemals.IsChecked.ToString();
            initial_CheckBoxNurlokal = CheckBoxNurlokal.IsChecked.ToString();
            initial_CheckBoxNiemalsServer = CheckBoxNiemalsServer.IsChecked.ToString();
       }

        //-----------------------end constructor---------------------------

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Abbrechen_Click clears IsCancel to keep the dialog open; this puts it back so that
            // Esc triggers the cancel button again.
            BtnAbbrechen.IsCancel = true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog as saved only after every check has passed. On false the dialog
            // stays open, and the reason has already been shown.
            if (OK_Routine())
            {
                DialogResult = true;
            }
        }

        private bool OK_Routine()
        {
            // The checks run in this order: name, delay, limits, forbidden characters, name clash
            // and quoting hints; the file writes come last. Every return of false happens before
            // any file is touched, but fields normalised earlier in the same run (trimmed name,
            // "0" delay, "1" limits) keep their new values.
            TextboxAktion.Text = TextboxAktion.Text.Trim();
            if (TextboxAktion.Text.Length == 0)
            {
                System.Windows.MessageBox.Show("Bitte Aktionsnamen eingeben.");
                return false;
            }

            if (TextboxAktion.Text.Length > 100)
            {
                System.Windows.MessageBox.Show("Aktionsname darf max. 100 Zeichen lang sein.");
                return false;
            }

            // The delay must be an integer from 0 to 999999999, and a blank delay becomes "0". For
            // example, "-5" or "1,5" shows the message and moves focus to the box.
            if (IstPositiveZahl(TextBoxVerzoegerung.Text) == false)
            {
                if (TextBoxVerzoegerung.Text.Trim() != "")
                {
                    System.Windows.MessageBox.Show("Bitte gültigen Verzögerungswert eingeben.");
                    TextBoxVerzoegerung.Focus();
                    return false;
                }
                else
                {
                    TextBoxVerzoegerung.Text = "0";
                }
            }

            // Only at medium risk is the warning limit checked: a blank limit becomes "1",
            // otherwise it must be at least 1. At low or high risk the box keeps whatever it
            // holds.
            if (SliderRisiko.Value == 2)
            {
                if (IstPositiveZahlGroesserNull(TextBoxWarnung.Text) == false)
                {
                    if (TextBoxWarnung.Text.Trim() != "")
                    {
                        System.Windows.MessageBox.Show("Bitte gültigen Wert eingeben (Mittel - warnen bei Anwendung auf über...).");
                        TextBoxWarnung.Focus();
                        return false;
                    }
                    else
                    {
                        TextBoxWarnung.Text = "1";
                    }
                }
            }

            // The never-limit is checked only while its checkbox is ticked, with the same rules: a
            // blank limit becomes "1", otherwise it must be at least 1.
            if (CheckBoxNiemals.IsChecked == true)
            {
                if (IstPositiveZahlGroesserNull(TextBoxNiemals.Text) == false)
                {
                    if (TextBoxNiemals.Text.Trim() != "")
                    {
                        System.Windows.MessageBox.Show("Bitte gültigen Wert eingeben (Niemals gleichzeitig anwenden auf über...).");
                        TextBoxNiemals.Focus();
                        return false;
                    }
                    else
                    {
                        TextBoxNiemals.Text = "1";
                    }
                }
            }

            string filepath;
            string filename;

            filepath = arfile_global;
            filename = TextboxAktion.Text;
            // These characters are not allowed in Windows file names. The name is used as a file
            // name for both the .ar file and the script.
            if (filename.Contains("<") || filename.Contains(">") || filename.Contains("?") || filename.Contains("\"") || filename.Contains(":") || filename.Contains("|") || filename.Contains("\\") || filename.Contains("/") || filename.Contains("*"))
            {
                System.Windows.MessageBox.Show("Folgende Zeichen sind im Aktionsnamen nicht erlaubt: < > ? \" : | \\ / *");
                return false;
            }

            TextBoxRueckgabe1.Text = "existiert nicht";
            // The clash check runs when the name changed in more than letter case, and always when
            // copying. Renaming "Ping" to "ping" skips it.
            if ((aktionsname_alt_global.ToLower() != filename.ToLower()) || (this.Title == "Aktion kopieren"))
            {
                if (System.IO.File.Exists(useractionpath_global + "\\" + filename + ".ar") == true)
                {
                    // TextBoxRueckgabe1 is a hidden field that reports to the caller whether the
                    // name already existed. It is reset to "existiert nicht" on every OK, so it
                    // describes the current OK only.
                    TextBoxRueckgabe1.Text = "existiert schon";
                    // Editing properties or copying refuses an existing name outright; any other
                    // title offers to overwrite.
                    if (this.Title == "Eigenschaften der Aktion" || this.Title == "Aktion kopieren")
                    {
                        System.Windows.MessageBox.Show("Aktionsname ist bereits vorhanden. Bitte wählen Sie einen anderen Namen.");
                        return false;
                    }

                    MessageBoxResult result = System.Windows.MessageBox.Show("Ein Aktion mit diesem Namen existiert bereits." + '\r' + '\r' + "Soll sie überschrieben werden?",
                                                                              "Aktion existiert bereits", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.No)
                    {
                        TextBoxRueckgabe1.Text = "existiert nicht";
                        return false;
                    }
                }
            }

            // The hint appears when %ARDIR% occurs, in any case, but no occurrence is preceded by
            // a double quote. %ardir%\tool.exe warns and "%ARDIR%\tool.exe" does not, and one
            // quoted occurrence silences the hint for all. Cancel returns to the dialog; OK
            // continues.
            if (TextboxBefehl.Text.ToLower().Contains("%ardir%") == true && TextboxBefehl.Text.ToLower().Contains(@"""%ardir%") == false)
            {
                MessageBoxResult result;
                result = System.Windows.MessageBox.Show("Hinweis: Ein Pfad, der %ARDIR% enthält, sollte immer in Anführungszeichen eingeschlossen werden, da es sonst mit Leerzeichen zu Problemen kommen kann." + '\r' + '\r' +
                                                         "Klicken Sie 'Abbrechen' zum Korrigieren oder 'OK', um die Aktion zu speichern.",
                                                         "Hinweis", MessageBoxButton.OKCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            // Same hint for %ARDIR% in the once part, which is stored in the same command line.
            if (TextBoxOnce.Text.ToLower().Contains("%ardir%") == true && TextBoxOnce.Text.ToLower().Contains(@"""%ardir%") == false)
            {
                MessageBoxResult result;
                result = System.Windows.MessageBox.Show("Hinweis: Ein Pfad, der %ARDIR% enthält, sollte immer in Anführungszeichen eingeschlossen werden, da es sonst mit Leerzeichen zu Problemen kommen kann." + '\r' + '\r' +
                                                         "Klicken Sie 'Abbrechen' zum Korrigieren oder 'OK', um die Aktion zu speichern.",
                                                         "Hinweis", MessageBoxButton.OKCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            // Same hint for %LOGDIR%, first in the command, then in the once part.
            if (TextboxBefehl.Text.ToLower().Contains("%logdir%") == true && TextboxBefehl.Text.ToLower().Contains(@"""%logdir%") == false)
            {
                MessageBoxResult result;
                result = System.Windows.MessageBox.Show("Hinweis: Ein Pfad, der %LOGDIR% enthält, sollte immer in Anführungszeichen eingeschlossen werden, da es sonst mit Leerzeichen zu Problemen kommen kann." + '\r' + '\r' +
                                                         "Klicken Sie 'Abbrechen' zum Korrigieren oder 'OK', um die Aktion zu speichern.",
                                                         "Hinweis", MessageBoxButton.OKCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            if (TextBoxOnce.Text.ToLower().Contains("%logdir%") == true && TextBoxOnce.Text.ToLower().Contains(@"""%logdir%") == false)
            {
                MessageBoxResult result;
                result = System.Windows.MessageBox.Show("Hinweis: Ein Pfad, der %LOGDIR% enthält, sollte immer in Anführungszeichen eingeschlossen werden, da es sonst mit Leerzeichen zu Problemen kommen kann." + '\r' + '\r' +
                                                         "Klicken Sie 'Abbrechen' zum Korrigieren oder 'OK', um die Aktion zu speichern.",
                                                         "Hinweis", MessageBoxButton.OKCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            // The script path is always pathtofiles_global\<name><type>, whatever arfile_global
            // holds. For example, the name "Ping" with ".ps1" gives ...\ArShare\Files\Ping.ps1.
            if (filepath == "")
            {
                filepath = pathtofiles_global + "\\" + filename + ComboBoxDateityp.Text;
            }
            else
            {
                filepath = pathtofiles_global + "\\" + filename + ComboBoxDateityp.Text;
            }

            try
            {
                // Removes the script in all three types under the name the dialog opened with.
                // File.Delete does nothing for a missing file, and other failures are swallowed so
                // that saving continues.
                File.Delete(pathtofiles_global + "\\" + name_global + ".vbs");
                File.Delete(pathtofiles_global + "\\" + name_global + ".ps1");
                File.Delete(pathtofiles_global + "\\" + name_global + ".cmd");
            }
            catch { }

            // The script is written only when the file box is checked, so unchecking the box saves
            // the action with its old script already deleted. A write error is reported, but
            // OK_Routine still returns true.
            if (CheckBoxDatei.IsChecked == true)
            {
                try
                {
                    StreamWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.Default);
                    sw.Write(TextBoxDatei.Text);
                    sw.Close();
                }

                catch (Exception)
                {
                    System.Windows.MessageBox.Show("Sie besitzen keine Schreibrechte für das Verzeichnis " + pathtofiles_global +
                                                    ". Änderungen an der Datei '" + name_global + ComboBoxDateityp.Text + "' werden nicht gespeichert.");
                }
            }

            // Joins the once part back onto the command in the " &ONCE " form that the constructor
            // splits. A once part with one or no non-blank character is dropped. This step runs
            // last, so a failed check never leaves the marker in the command box.
            if (TextBoxOnce.Text.Trim().Length > 1)
            {
                TextboxBefehl.Text = TextboxBefehl.Text + " &ONCE " + TextBoxOnce.Text;
            }

            return true;
        }

        /// <summary>
        /// Compares each control with its snapshot. With no change, the dialog closes at once with
        /// DialogResult false.
        /// </summary>
        private void Abbrechen_Click(object sender, RoutedEventArgs e)
        {
            bool wurde_verändert = false;
            if (initial_TextboxAktion != TextboxAktion.Text) { wurde_verändert = true; }
            if (initial_TextboxBefehl != TextboxBefehl.Text) { wurde_verändert = true; }
            if (initial_TextBoxOnce != TextBoxOnce.Text) { wurde_verändert = true; }
            if (initial_TextBoxDatei != TextBoxDatei.Text) { wurde_verändert = true; }
            if (initial_TextBoxBeschreibung != TextBoxBeschreibung.Text) { wurde_verändert = true; }
            if (initial_TextBoxWarnung != TextBoxWarnung.Text) { wurde_verändert = true; }
            if (initial_TextBoxNiemals != TextBoxNiemals.Text) { wurde_verändert = true; }
            if (initial_TextBoxVerzoegerung != TextBoxVerzoegerung.Text) { wurde_verändert = true; }
            if (initial_SliderRisiko != SliderRisiko.Value.ToString()) { wurde_verändert = true; }
            if (initial_CheckBoxNiemals != CheckBoxNiemals.IsChecked.ToString()) { wurde_verändert = true; }
            if (initial_CheckBoxNurlokal != CheckBoxNurlokal.IsChecked.ToString()) { wurde_verändert = true; }
            if (initial_CheckBoxNiemalsServer != CheckBoxNiemalsServer.IsChecked.ToString()) { wurde_verändert = true; }

            // Yes saves, No discards and closes, and Cancel returns to editing.
            if (wurde_verändert)
            {
                MessageBoxResult result;
                result = System.Windows.MessageBox.Show("Möchten Sie die an '" + TextboxAktion.Text + "' vorgenommenen Änderungen speichern?","AdminsRobot", MessageBoxButton.YesNoCancel);
                if (result == MessageBoxResult.Yes)
                {
                    // Choosing "Yes" saves as OK does, and only where OK is enabled (not in the
                    // player version). If that fails, the dialog stays open. IsCancel is cleared
                    // so the cancel button does not close the dialog with a false DialogResult.
                    // The timer turns Esc back on within a second.
                    this.BtnAbbrechen.IsCancel = false;
                    if (BtnOK.IsEnabled && OK_Routine())
                    {
                        DialogResult = true;
                    }
                    return;
                }

                if (result == MessageBoxResult.No)
                {
                    DialogResult = false;
                    return;
                }

                if (result == MessageBoxResult.Cancel)
                {
                    // As with Yes, clearing IsCancel stops the cancel button from closing the
                    // dialog once this handler returns; the timer sets it again.
                    this.BtnAbbrechen.IsCancel = false;
                    return;
                }
            }
            else
            {
                DialogResult = false;
                return;
            }
        }

        private void CheckBoxDatei_Checked(object sender, RoutedEventArgs e)
        {
            // Only the properties dialog, where the action already exists, uncovers the editor
            // icon on checking. Every check resets the type to .cmd.
            if (Title == "Eigenschaften der Aktion")
            {
                ImageEditorInaktiv.Visibility = Visibility.Hidden;
                ImageEditor.IsEnabled = true;
            }
            TextBoxDatei.IsEnabled = true;
            ComboBoxDateityp.IsEnabled = true;
            LabelDateityp.IsEnabled = true;
            ComboBoxDateityp.Text = ".cmd";

            // Refreshes the label for the new type and the current name.
            Checkbox_Content_setzen();
            TextboxAktion_TextChanged(null,null);
        }

        private void CheckBoxDatei_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking greys out the script controls but keeps TextBoxDatei's text. OK_Routine
            // then writes no file.
            ImageEditor.IsEnabled = false;
            ImageEditorInaktiv.Visibility = Visibility.Visible;
            TextBoxDatei.IsEnabled = false;
            ComboBoxDateityp.IsEnabled = false;
            LabelDateityp.IsEnabled = false;
            CheckBoxDatei.Content = "Datei";
        }

        private void ComboBoxDateityp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Checkbox_Content_setzen();
        }

        /// <summary>
        /// Caches the selected extension and, while the file box is checked, shows the target path
        /// arshare_global\Files\&lt;name&gt;&lt;ext&gt;. With no selection it returns early, and
        /// erweiterung keeps its previous value.
        /// </summary>
        private void Checkbox_Content_setzen()
        {
            if (ComboBoxDateityp.SelectedValue == null) { return; }

            erweiterung = ComboBoxDateityp.SelectedValue.ToString();
            if (CheckBoxDatei.IsChecked == true)
            {
                CheckBoxDatei.Content = "Datei %ARFILE% = " + arshare_global + @"\Files\" + TextboxAktion.Text + erweiterung;
            }
        }

        private void ButtonRemote_Click(object sender, RoutedEventArgs e)
        {
            // Puts the remote-execution snippet in front of the current command. Unlike the
            // Vorlagen combo, it does not select the <Befehl> placeholder.
            TextboxBefehl.Text = '"' + @"%ARDIR%\psexec.exe" + '"' + " -s " + @"\\%HOSTNAME% <Befehl>" + " " + TextboxBefehl.Text;
        }

        private void LabelHoch_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking a risk label moves the slider and updates the warning limit box to match.
            SliderRisiko.Value = 3;
            TextBoxMittelEinstellen();
        }

        private void LabelMittel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SliderRisiko.Value = 2;
            TextBoxMittelEinstellen();
        }

        private void LabelNiedrig_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SliderRisiko.Value = 1;
            TextBoxWarnung.IsEnabled = false;
            TextBoxMittelEinstellen();
        }

        private void TextboxAktion_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged can fire while InitializeComponent is still creating controls, before
            // CheckBoxDatei exists; the null check covers that.
            if (CheckBoxDatei != null)
            {
                if (CheckBoxDatei.IsChecked == false)
                {
                    CheckBoxDatei.Content = "Datei";
                    return;
                }
                // For example, arshare "X:\Share", name "Ping" and extension ".cmd" give "Datei
                // %ARFILE% = X:\Share\Files\Ping.cmd".
                if (name_global != null) { CheckBoxDatei.Content = "Datei %ARFILE% = " + arshare_global + @"\Files\" + TextboxAktion.Text + erweiterung; }
            }
        }


        private void TextboxBefehl_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void SliderRisiko_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider can report a value while the XAML is still loading, before LabelWarnung
            // exists; nothing is updated until then.
            if (LabelWarnung != null)
            {
                TextBoxMittelEinstellen();
            }
        }

        private void TextBoxMittelEinstellen()
        {
            // A slider value of 2.0 formats as "2", so only an exact medium setting enables the
            // box. Every call also rewrites risiko_global.
            risiko_global = SliderRisiko.Value.ToString();
            if (risiko_global != "2")
            {
                TextBoxWarnung.IsEnabled = false;
                return;
            }
            else
            {
                TextBoxWarnung.IsEnabled = true;
            }
        }

        private void SliderRisiko_KeyUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void ButtonExportieren_Click(object sender, RoutedEventArgs e)
        {
            // Replaces CRLF with &CRLF& so that the script fits on the one export line. A lone LF
            // or CR is not replaced.
            string dateitext = TextBoxDatei.Text;
			Char zeilenvorschub = (char)10;
			Char  wagenruecklauf  = (char)13;
			string returnNewline = wagenruecklauf.ToString() + zeilenvorschub.ToString();
            
            //alle Returns durch ersetzen
            dateitext = dateitext.Replace(returnNewline, "&CRLF&");
            
            if (dateitext.Contains(wagenruecklauf))
            {
                System.Windows.MessageBox.Show(dateitext.IndexOf((char)10).ToString());
            }

            // Overwrites export.txt each time, using Encoding.Default. The file holds a heading
            // line, a blank line and all tags on one line, and is opened in Notepad for the user
            // to copy.
            StreamWriter fileToWrite = new StreamWriter(usertemppath_global + @"\export.txt", false, System.Text.Encoding.Default);
            fileToWrite.Write("Zum Importieren der Aktion den folgenden Text in die Zwischenablage kopieren --> Neue Aktion --> Import:");
            fileToWrite.WriteLine("");
            fileToWrite.WriteLine("");
            fileToWrite.Write("[arname]" + TextboxAktion.Text + "[/arname]");

            // The once part is joined as in OK_Routine, and only when more than one character
            // remains after TrimStart.
            if(TextBoxOnce.Text.TrimStart().Length > 1)
            {
                fileToWrite.Write("[arcommand]" + TextboxBefehl.Text + " &ONCE " + TextBoxOnce.Text + "[/arcommand]");
            }
            else
            {
                fileToWrite.Write("[arcommand]" + TextboxBefehl.Text + "[/arcommand]");
            }

            // Checkbox states are written as "True" or "False", which import reads back with
            // Boolean.TryParse.
            fileToWrite.Write("[arfilechecked]" + CheckBoxDatei.IsChecked + "[/arfilechecked]");
            fileToWrite.Write("[arfile]" + dateitext + "[/arfile]");
            fileToWrite.Write("[arfiletype]" + ComboBoxDateityp.Text + "[/arfiletype]");
            fileToWrite.Write("[ardescription]" + TextBoxBeschreibung.Text + "[/ardescription]");
            fileToWrite.Write("[arrisk]" + SliderRisiko.Value.ToString() + "[/arrisk]");
            fileToWrite.Write("[armediumlimit]" + TextBoxWarnung.Text + "[/armediumlimit]");
            fileToWrite.Write("[arneverchecked]" + CheckBoxNiemals.IsChecked + "[/arneverchecked]");
            fileToWrite.Write("[arneverlimit]" + TextBoxNiemals.Text + "[/arneverlimit]");
            fileToWrite.Write("[aronlylocal]" + CheckBoxNurlokal.IsChecked + "[/aronlylocal]");
            fileToWrite.Write("[arnevertoserver]" + CheckBoxNiemalsServer.IsChecked + "[/arnevertoserver]");
            fileToWrite.Write("[arinput]" + TextBoxInput.Text + "[/arinput]");
            fileToWrite.Write("[ardelay]" + TextBoxVerzoegerung.Text + "[/ardelay]");
            fileToWrite.WriteLine("");

            fileToWrite.Close();

            System.Diagnostics.Process.Start("notepad.exe", usertemppath_global + @"\export.txt");
        }

        /// <summary>
        /// Returns the text between the first [trenner] and the next [/trenner], or "" when either
        /// is missing. For "[arname]X[/arname]", the search starts at 0 + 6 + 2 = 8, giving "X".
        /// Because the closing bracket must follow directly, "[arfile]" matches neither
        /// "[arfilechecked]" nor "[arfiletype]".
        /// </summary>
        private string string_liefern(string text, string trenner)
        {
            string zwischenstring;
            string ergebnisstring = "";
            int startindex;
            int endindex;
            string trenner_start = "[" + trenner + "]";
            string trenner_end = "[/" + trenner + "]";

            startindex = text.IndexOf(trenner_start);
            if (startindex == -1) { return ""; }
            zwischenstring = text.Substring(startindex + trenner.Length + 2);

            endindex = zwischenstring.IndexOf(trenner_end);
            if (endindex == -1) { return ""; }
            ergebnisstring = zwischenstring.Substring(0, endindex);

            return ergebnisstring; ;
        }

        private void ButtonImportieren_Click(object sender, RoutedEventArgs e)
        {
            string zwischenablage = "";
            // Uses the clipboard text, or "" when there is none; the arname check below then
            // rejects it.
            if (System.Windows.Clipboard.GetData(DataFormats.Text) as string != null)
            {
                zwischenablage = (System.Windows.Clipboard.GetData(DataFormats.Text) as string);
            }

            string arfile = "";
            string arname = "";
            string arcommand = "";
            string arfilechecked = "";
            string ardescription = "";
            string arrisk = "";
            string armediumlimit = "";
            string arneverchecked = "";
            string arneverlimit = "";
            string aronlylocal = "";
            string arnevertoserver = "";
            string arinput = "";
            string ardelay = "";
            string aronce = "";

            int risk = 1;
            bool janein;
            string filetype = "";
            Char zeilenvorschub = (char)10;
			Char  wagenruecklauf = (char)13;
            string newline_returnnewline = wagenruecklauf.ToString() + zeilenvorschub.ToString();

            if (!System.Windows.Clipboard.ContainsData(DataFormats.Text))
            {
                System.Windows.MessageBox.Show("In der Zwischenablage befinden sich keine geeigneten Daten.");
                return;
            }

            arname = string_liefern(zwischenablage, "arname");
            if (arname.Trim() == "")
            {
                System.Windows.MessageBox.Show("In der Zwischenablage befinden sich keine geeigneten Daten.");
                return;
            }
            TextboxAktion.Text = arname;

            arcommand = string_liefern(zwischenablage, "arcommand");
            int pos;
            // Splits the once part exactly as the constructor does, for example " &ONCE b.cmd"
            // gives "b.cmd".
            if (arcommand.ToLower().Contains(" &once "))
            {
                pos = arcommand.ToLower().IndexOf(" &once ");
                if (pos > -1)
                {
                    aronce = arcommand.Substring(pos + 6).TrimStart();
                    arcommand = arcommand.Substring(0, pos);
                }
            }

            TextboxBefehl.Text = arcommand;
            TextBoxOnce.Text = aronce;

            arfilechecked = string_liefern(zwischenablage, "arfilechecked");
            // An empty or missing tag keeps the current state, as does any value other than
            // "True" or "False" in any casing.
            if (Boolean.TryParse(arfilechecked, out janein))
            {
                CheckBoxDatei.IsChecked = janein;
                ComboBoxDateityp.IsEnabled = true;
            }

            // Whatever the tag held, type selection is enabled only while the file box is checked.
            if (CheckBoxDatei.IsChecked == true)
            {
                ComboBoxDateityp.IsEnabled = true;
            }
            else
            {
                ComboBoxDateityp.IsEnabled = false;
            }

            arfile = string_liefern(zwischenablage, "arfile");
            // Turns the &CRLF& markers written by export back into CRLF line breaks.
            arfile = arfile.Replace("&CRLF&", newline_returnnewline);
            TextBoxDatei.Text = arfile;


            filetype = string_liefern(zwischenablage, "arfiletype");
            // A blank type keeps the current selection.
            if (filetype != "")
            {
                ComboBoxDateityp.Text = filetype;
            }

            ardescription = string_liefern(zwischenablage, "ardescription");
            // Description, medium limit, never-limit and input are overwritten even when their tag
            // is missing, which leaves them empty.
            TextBoxBeschreibung.Text = ardescription;

            arrisk = string_liefern(zwischenablage, "arrisk");
            if (int.TryParse(arrisk, out int risk_gelesen))
            {
                risk = risk_gelesen;
            }

            // A missing or unreadable risk tag imports as low (1), not as the constructor's
            // default of high.
            SliderRisiko.Value = risk;

            armediumlimit = string_liefern(zwischenablage, "armediumlimit");
            TextBoxWarnung.Text = armediumlimit;

            arneverchecked = string_liefern(zwischenablage, "arneverchecked");
            if (Boolean.TryParse(arneverchecked, out janein))
            {
                CheckBoxNiemals.IsChecked = janein;
            }

            arneverlimit = string_liefern(zwischenablage, "arneverlimit");
            TextBoxNiemals.Text = arneverlimit;

            aronlylocal = string_liefern(zwischenablage, "aronlylocal");
            if (Boolean.TryParse(aronlylocal, out janein))
            {
                CheckBoxNurlokal.IsChecked = janein;
            }

            arnevertoserver = string_liefern(zwischenablage, "arnevertoserver");
            if (Boolean.TryParse(arnevertoserver, out janein))
            {
                CheckBoxNiemalsServer.IsChecked = janein;
            }

            arinput = string_liefern(zwischenablage, "arinput");
            TextBoxInput.Text = arinput;

            ardelay = string_liefern(zwischenablage, "ardelay");
            // A blank or missing delay keeps the current value.
            if (ardelay.Trim() != "")
            {
                TextBoxVerzoegerung.Text = ardelay;
            }

            return;

        }

        private void ComboBoxVariablen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Goes on only when keyboard focus is on a ComboBoxItem, meaning a pick from the open
            // list, or nothing has focus. Resetting SelectedItem to the placeholder runs this
            // handler again, and the placeholder check below then makes that second run do
            // nothing.
            System.Windows.IInputElement fokussiert = Keyboard.FocusedElement;
            if (fokussiert != null)
                {
                if (fokussiert.GetType().ToString() != "System.Windows.Controls.ComboBoxItem")
                {
                    return;
                }
            }

            string wahl = "";
            string leftpart = "";
            string rightpart = "";
            // A string entry yields its text. A ComboBoxItem yields
            // "System.Windows.Controls.ComboBoxItem: " plus its content, which is why the
            // placeholder is recognised by that text.
            wahl = ComboBoxVariablen.SelectedValue.ToString();
            ComboBoxVariablen.SelectedItem = ComboBoxVariablenItem1;

            if (wahl != "System.Windows.Controls.ComboBoxItem: Variablen" && wahl != "Abbrechen")
            {
                // Inserts at the caret and selects the inserted text. With "ping " and the caret
                // at 5, "%HOSTNAME%" gives "ping %HOSTNAME%" with 5..15 selected.
                if (AktionFocusKommtVon == "Befehl")
                {
                    string t = TextboxBefehl.Text;
                    leftpart = t.Substring(0, TextboxBefehl.CaretIndex);
                    rightpart = t.Substring(TextboxBefehl.CaretIndex);
                    TextboxBefehl.Text = leftpart + wahl + rightpart;

                    TextboxBefehl.Focus();
                    TextboxBefehl.SelectionStart = leftpart.Length;
                    TextboxBefehl.SelectionLength = wahl.Length;
                }

                if (AktionFocusKommtVon == "Once")
                {
                    string t = TextBoxOnce.Text;
                    leftpart = t.Substring(0, TextBoxOnce.CaretIndex);
                    rightpart = t.Substring(TextBoxOnce.CaretIndex);
                    TextBoxOnce.Text = leftpart + wahl + rightpart;

                    TextBoxOnce.Focus();
                    TextBoxOnce.SelectionStart = leftpart.Length;
                    TextBoxOnce.SelectionLength = wahl.Length;
                }

            }

        }

        private void ComboBoxRemote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.IInputElement fokussiert=Keyboard.FocusedElement;
            if (fokussiert != null)
            {
                if (fokussiert.GetType().ToString() != "System.Windows.Controls.ComboBoxItem")
                {
                    return;
                }
            }

            string wahl = "";
            // Same focus guard and placeholder reset as the Variablen combo.
            wahl = ComboBoxRemote.SelectedValue.ToString();
            ComboBoxRemote.SelectedItem = ComboBoxRemoteItem1;

            // Entries containing "vorlage" in any case replace the command and the script with a
            // template. The user is asked first when either field has text, and No leaves
            // everything unchanged.
            if ((wahl != "System.Windows.Controls.ComboBoxItem: Vorlagen") && (wahl.ToLower().Contains("vorlage")))
            {
                if ((TextboxBefehl.Text.Trim().Length > 0) || (TextBoxDatei.Text.Trim().Length > 0))
                {
                    System.Windows.MessageBoxResult result;
                    result = System.Windows.MessageBox.Show("Diese Vorlage überschreibt die Befehlszeile und das Dateifeld. Trotzdem fortfahren?", "Überschreiben", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.No)
                    {
                        return;
                    }
                }
                // Each template passes the script as %ARFILE% and the host as its first argument.
                // The type is set after checking the box, since CheckBoxDatei_Checked resets it to
                // .cmd.
                if ((wahl != "System.Windows.Controls.ComboBoxItem: Vorlagen") && (wahl == "Batch-Vorlage einfügen"))
                {
                    TextboxBefehl.Text = "cmd.exe /c %ARFILE% %HOSTNAME%";
                    CheckBoxDatei.IsChecked = true;
                    ComboBoxDateityp.Text = ".cmd";
                    TextBoxDatei.Text =
                            "rem Der Hostname des Remote-Rechners befindet sich in %1." + '\n' +
                            "rem Für weitere Argumente die Befehlszeile oben erweitern." + '\n' +
                            "rem Die Werte befinden sich dann in %2, %3 usw." + '\n' + '\n' +
                            "ping -t %1";
                }

                if ((wahl != "System.Windows.Controls.ComboBoxItem: Vorlagen") && (wahl == "VBS-Vorlage einfügen"))
                {
                    TextboxBefehl.Text = "wscript.exe %ARFILE% %HOSTNAME%";
                    CheckBoxDatei.IsChecked = true;
                    ComboBoxDateityp.Text = ".vbs";
                    TextBoxDatei.Text =
                            "' Der Hostname des Remote-Rechners befindet sich in WScript.Arguments(0)" + '\n' +
                            "' Für weitere Argumente die Befehlszeile oben erweitern." + '\n' +
                            "' Die Werte befinden sich dann in WScript.Arguments(1), WScript.Arguments(2) usw." + '\n' + '\n' +
                            "hostname = WScript.Arguments(0)";
                }

                if ((wahl != "System.Windows.Controls.ComboBoxItem: Remote") && (wahl == "PowerShell-Vorlage einfügen"))
                {
                    TextboxBefehl.Text = "powershell.exe &'%ARFILE%' %HOSTNAME%";
                    CheckBoxDatei.IsChecked = true;
                    ComboBoxDateityp.Text = ".ps1";
                    TextBoxDatei.Text =
                            "# Der Hostname des Remote-Rechners befindet sich in $args[0]." + '\n' +
                            "# Für weitere Argumente die Befehlszeile oben erweitern." + '\n' +
                            "# Die Werte befinden sich dann in $args[1], $args[2] usw." + '\n' + '\n' +
                            "$hostname = $args[0]";
                }


                TextBoxDatei.Focus();

                return;
            }

            // The remote-tool entries put a snippet in front of the command instead of replacing
            // it, and keep the existing command behind it.
            if ((wahl != "System.Windows.Controls.ComboBoxItem: Vorlagen") && (wahl.ToLower().Contains("psexec")))
            {
                string schnipsel = '"' + @"%ARDIR%\psexec.exe" + '"' + " -s " + @"\\%HOSTNAME% <Befehl>";
                TextboxBefehl.Text = schnipsel + " " + TextboxBefehl.Text;
                TextboxBefehl.Focus();
                // "<Befehl>" is exactly 8 characters at the end of the snippet, so length - 8 and
                // length 8 select it, and typing replaces it.
                TextboxBefehl.SelectionStart = schnipsel.Length - 8;
                TextboxBefehl.SelectionLength = 8;

            }

            if ((wahl != "System.Windows.Controls.ComboBoxItem: Vorlagen") && (wahl.ToLower().Contains("winrm")))
            {
                string schnipsel = "winrs -noprofile -r:%HOSTNAME% <Befehl>";
                TextboxBefehl.Text = schnipsel + " " + TextboxBefehl.Text;
                TextboxBefehl.Focus();
                TextboxBefehl.SelectionStart = schnipsel.Length - 8;
                TextboxBefehl.SelectionLength = 8;

            }
        }

        private void CheckBoxNiemals_Checked(object sender, RoutedEventArgs e)
        {
            // The limit box is enabled only while the checkbox is ticked, and OK_Routine checks
            // the limit only then.
            TextBoxNiemals.IsEnabled = true;
        }

        private void CheckBoxNiemals_Unchecked(object sender, RoutedEventArgs e)
        {
            TextBoxNiemals.IsEnabled = false;
        }

        private void ButtonHilfe_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// True when val parses as a double with the given styles in the current culture. With
        /// NumberStyles.Integer, white space at either end and a leading sign are allowed, but
        /// decimal and group separators are not.
        /// </summary>
        public bool isNumeric(string val, NumberStyles NumberStyle)
        {

            double result;
            return double.TryParse(val, NumberStyle, System.Globalization.CultureInfo.CurrentCulture, out result);
        }

        private void ButtonInput_Click(object sender, RoutedEventArgs e)
        {
            // Splits the stored input specification into three rows of name, message and default
            // before showing the dialog.
            InputConfigDlgBox inputconfiguration = new InputConfigDlgBox();
            inputconfiguration.TextBoxInput1.Text = InputTextExtrahieren(TextBoxInput.Text, "Input1");
            inputconfiguration.TextBoxInput2.Text = InputTextExtrahieren(TextBoxInput.Text, "Input2");
            inputconfiguration.TextBoxInput3.Text = InputTextExtrahieren(TextBoxInput.Text, "Input3");

            inputconfiguration.TextBoxMessage1.Text = MessageTextExtrahieren(TextBoxInput.Text, "Input1");
            inputconfiguration.TextBoxMessage2.Text = MessageTextExtrahieren(TextBoxInput.Text, "Input2");
            inputconfiguration.TextBoxMessage3.Text = MessageTextExtrahieren(TextBoxInput.Text, "Input3");

            inputconfiguration.TextBoxDefault1.Text = DefaultTextExtrahieren(TextBoxInput.Text, "Input1");
            inputconfiguration.TextBoxDefault2.Text = DefaultTextExtrahieren(TextBoxInput.Text, "Input2");
            inputconfiguration.TextBoxDefault3.Text = DefaultTextExtrahieren(TextBoxInput.Text, "Input3");
            inputconfiguration.ShowDialog();
            // A null or false DialogResult leaves the specification unchanged.
            if (inputconfiguration.DialogResult != null)
            {
                if ((bool)inputconfiguration.DialogResult)
                {
                    // Rebuilds all three blocks with fixed flags: not numerical, no range, type
                    // input, empty allowed. Values sit between $ delimiters, so a $ typed into a
                    // field cuts that value when it is next extracted.
                    TextBoxInput.Text = "&INPUT1:$" + inputconfiguration.TextBoxInput1.Text + "$default1:$" + inputconfiguration.TextBoxDefault1.Text + "$message1:$" + inputconfiguration.TextBoxMessage1.Text + "$numerical1:$n$range1:$$type1:$input$emptyallowed:$y$"
                                    + "&INPUT2:$" + inputconfiguration.TextBoxInput2.Text + "$default2:$" + inputconfiguration.TextBoxDefault2.Text + "$message2:$" + inputconfiguration.TextBoxMessage2.Text + "$numerical2:$n$range2:$$type2:$input$emptyallowed:$y$"
                                    + "&INPUT3:$" + inputconfiguration.TextBoxInput3.Text + "$default3:$" + inputconfiguration.TextBoxDefault3.Text + "$message3:$" + inputconfiguration.TextBoxMessage3.Text + "$numerical3:$n$range3:$$type3:$input$emptyallowed:$y$";
                }
            }
        }


        /// <summary>
        /// Returns the text after "&amp;INPUTn:$" up to the next "$"; 9 is the length of that
        /// marker. "&amp;INPUT1:$Name$default1:$..." gives "Name". A null input or a missing marker
        /// gives "".
        /// </summary>
        private string InputTextExtrahieren(string inputstring, string nr)
        {
            int start;
            string zwischenstring = "";
            string ergebnisstring = "";
            string trennstring = "<unbekannt>";
            if (nr == "Input1") { trennstring = "&INPUT1:$"; }
            if (nr == "Input2") { trennstring = "&INPUT2:$"; }
            if (nr == "Input3") { trennstring = "&INPUT3:$"; }
            if (inputstring == null) { inputstring = ""; }

            start = inputstring.IndexOf(trennstring);
            if (start > -1)
            {
                zwischenstring = inputstring.Substring(start + 9);
                start = zwischenstring.IndexOf("$");
                if (start > -1)
                {
                    ergebnisstring = zwischenstring.Substring(0, start);
                    return ergebnisstring;
                }
            }
            return "";
        }

        /// <summary>
        /// Same scheme with the "$messageN:$" marker, whose length is 11.
        /// </summary>
        private string MessageTextExtrahieren(string inputstring, string nr)
        {
            int start;
            string zwischenstring = "";
            string ergebnisstring = "";
            string trennstring = "<unbekannt>";
            if (nr == "Input1") { trennstring = "$message1:$"; }
            if (nr == "Input2") { trennstring = "$message2:$"; }
            if (nr == "Input3") { trennstring = "$message3:$"; }
            if (inputstring == null) { inputstring = ""; }

            start = inputstring.IndexOf(trennstring);
            if (start > -1)
            {
                zwischenstring = inputstring.Substring(start + 11);
                start = zwischenstring.IndexOf("$");
                if (start > -1)
                {
                    ergebnisstring = zwischenstring.Substring(0, start);
                    return ergebnisstring;
                }
            }
            return "";
        }

        /// <summary>
        /// Same scheme with the "$defaultN:$" marker, also 11 characters long.
        /// </summary>
        private string DefaultTextExtrahieren(string inputstring, string nr)
        {
            int start;
            string zwischenstring = "";
            string ergebnisstring = "";
            string trennstring = "<unbekannt>";
            if (nr == "Input1") { trennstring = "$default1:$"; }
            if (nr == "Input2") { trennstring = "$default2:$"; }
            if (nr == "Input3") { trennstring = "$default3:$"; }
            if (inputstring == null) { inputstring = ""; }

            start = inputstring.IndexOf(trennstring);
            if (start > -1)
            {
                zwischenstring = inputstring.Substring(start + 11);
                start = zwischenstring.IndexOf("$");
                if (start > -1)
                {
                    ergebnisstring = zwischenstring.Substring(0, start);
                    return ergebnisstring;
                }
            }
            return "";
        }


        private void ComboBoxVariablen_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.IInputElement ss =  System.Windows.Input.FocusManager.GetFocusedElement(System.Windows.Application.Current.Windows[0]);
            System.Windows.MessageBox.Show(ss.ToString());
        }

        private void TextboxBefehl_LostFocus(object sender, RoutedEventArgs e)
        {
            // Opening a combo box takes focus from the text box, so the box last left records
            // where a variable goes. Its CaretIndex is kept after focus is lost.
            AktionFocusKommtVon = "Befehl";
        }

        private void TextBoxOnce_LostFocus(object sender, RoutedEventArgs e)
        {
            AktionFocusKommtVon = "Once";
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 999999999. The 9-character limit keeps int.Parse inside
        /// the int range, and blank or non-integer text gives false. wert must not be null.
        /// </summary>
        private bool IstPositiveZahl(string wert)
        {
            bool p = true;

            if (wert.Length > 9)
            {
                return false;
            }

            if (isNumeric(wert, NumberStyles.Integer))
            {
                int result = int.Parse(wert);
                if (result < 0) { p = false; }
            }
            else
            { p = false; }
            return p;
        }

        /// <summary>
        /// Same rules with 1 as the minimum: "0" gives false and "007" gives true.
        /// </summary>
        private bool IstPositiveZahlGroesserNull(string wert)
        {
            bool p = true;

            if (wert.Length > 9)
            {
                return false;
            }

            if (isNumeric(wert, NumberStyles.Integer))
            {
                int result = int.Parse(wert);
                if (result < 1) { p = false; }
            }
            else
            { p = false; }
            return p;
        }

        /// <summary>
        /// The editor program comes from the first line of Editor.txt in the temp folder, otherwise
        /// Notepad, and read errors fall back silently. Any exception from saving or launching is
        /// shown as a message.
        /// </summary>
        private void PictureEditor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result;
                result = System.Windows.MessageBox.Show("Möchten Sie die Datei im Editor öffnen?" + '\r' + '\r' + "Diese Aktion wird dazu geschlossen, Änderungen werden gespeichert.", "Editor", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    string programm = "notepad.exe";
                    string editor_programm = "notepad.exe";
                    if (System.IO.File.Exists(usertemppath_global + "\\Editor.txt"))
                    {
                        try
                        {
                            StreamReader fileToRead = new StreamReader(usertemppath_global + "\\Editor.txt", System.Text.Encoding.Default);
                            editor_programm = fileToRead.ReadLine();
                            fileToRead.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    programm = editor_programm;
                    // The file is opened under the current action name after OK_Routine has
                    // deleted and rewritten the files under that name. If OK_Routine fails
                    // validation, the dialog stays open and nothing is opened.
                    if (OK_Routine() == false) { return; }
                    System.Diagnostics.Process.Start(programm, pathtofiles_global + @"\" + TextboxAktion.Text + ComboBoxDateityp.Text);

                    // After the editor has started, the dialog closes as saved.
                    DialogResult = true;

                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

            return;
        }

        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
			// Opens a page of the compiled help file through hh.exe. The environment value is used
			// as a directory prefix with no separator added, so it must end in a backslash for the
			// path to resolve.
			string envvalue = Environment.GetEnvironmentVariable("AdminsRobotDir");
            System.Diagnostics.Process.Start("hh.exe", "mk:@MSITStore:" + envvalue + @"AdminsRobot.chm::/NeueAktionErstellen.htm");
        }

        private void ImageEditor_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Shows a hand cursor over the editor icon; leaving restores the arrow.
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageEditor_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
    }
}
