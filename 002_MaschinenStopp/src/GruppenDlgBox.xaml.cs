/*
 * Names a group and shows the favourite assigned to it. The constructor prefills ComboBoxDateiname
 * with a name made from the current date and time. Speichern accepts only a non-empty name free of
 * characters Windows forbids in file names. Group-to-favourite assignments come in as text in
 * TextBoxUebergabeFavoriten, and choosing a group in the combo box looks up its favourite there.
 * Groups in ListBoxGruppen can also be removed, and the delete button asks for confirmation first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für GruppenDlgBox.xaml
    /// </summary>
    public partial class GruppenDlgBox : Window
    {
        public GruppenDlgBox(string uebergebene_gruppe)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();

            this.ComboBoxDateiname.Focus();
            // The default name consists of date and time. The date has the fixed form dd.MM.yyyy
            // and colons in the time become "-", because "/" and ":" are rejected in group names.
            DateTime dat = DateTime.Now;
            string sdat = dat.ToString("dd.MM.yyyy");
            // If the combo box already has text at this point, a space is put before the date,
            // which leaves two spaces after "Gruppe".
            if (this.ComboBoxDateiname.Text.Length > 0)
            {
                sdat = " " + sdat;
            }
            // ToLongTimeString follows the current culture, and only its colons are replaced.
            string stime = dat.ToLongTimeString();
            stime = stime.Replace(':', '-');
            // The prefilled name replaces whatever text the combo box had.
            this.ComboBoxDateiname.Text = "Gruppe " + sdat + " " + stime;
        }


        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (this.ComboBoxDateiname.Text.Length == 0)
            {
                MessageBox.Show("Bitte Gruppennamen eingeben.");
                return;
            }

            string tempname = ComboBoxDateiname.Text;
            // These are the same forbidden characters as in FavoritenHinzufuegenDlgBox, and on a
            // match the dialog stays open.
            if (
                tempname.Contains(':') ||
                tempname.Contains('\\') ||
                tempname.Contains('/') ||
                tempname.Contains('*') ||
                tempname.Contains('?') ||
                tempname.Contains('"') ||
                tempname.Contains('<') ||
                tempname.Contains('>') ||
                tempname.Contains('|')
            )
            {

                MessageBox.Show("Gruppenname darf folgende Zeichen nicht enthalten: " + '\\' + " / : * ? \" < > |");
                return;
            }
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Closes with true without checking the name.
            DialogResult = true;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Removes every selected group without asking. It takes SelectedItems[0] on each pass
            // because a removed item also leaves the selection, and it removes the first
            // case-insensitive match.
            int selectedanz = ListBoxGruppen.SelectedItems.Count;
            for (int selectedingang = 0; selectedingang < selectedanz; selectedingang++)
            {
                string temp = ListBoxGruppen.SelectedItems[0].ToString();
                int count = ListBoxGruppen.Items.Count;
                for (int index = 0; index < count; index++)
                {
                    if (String.Compare(temp, ListBoxGruppen.Items[index].ToString(), true) == 0)
                    {
                        ListBoxGruppen.Items.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        private void ComboBoxDateiname_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Zugewiesenen_Favoriten_Anzeigen();
        }

        /// <summary>
        /// Expects entries of the form "gruppe:favorit" joined by "|", for example "G1:Web|G2:".
        /// Selecting G1 shows "Web"; G2 has an empty favourite and shows "&lt;kein Favorit
        /// zugewiesen&gt;".
        /// </summary>
        private void Zugewiesenen_Favoriten_Anzeigen()
        {
            string gruppe = "";
            string favorit = "";

            // Any exception ends the scan and is ignored, which keeps whatever was set so far.
            try
            {
                string[] split = TextBoxUebergabeFavoriten.Text.Split('|');
                // Every entry is checked, so if a group appears twice the last entry wins. Entries
                // without ":" are skipped, and with no match the text stays as it was.
                foreach (string s in split)
                {
                    gruppe = "";
                    favorit = "";

                    // Anteil komplett bis zum :        
                    int index = s.IndexOf(":");
                    if (index > -1)
                    {
                        gruppe = s.Substring(0, index);
                        favorit = s.Substring(index + 1);
                        // SelectedValue is null while no group is chosen, and then nothing is set.
                        if (this.ComboBoxDateiname.SelectedValue != null)
                        {
                            if (this.ComboBoxDateiname.SelectedValue.ToString() == gruppe)
                            {
                                ComboBoxFavoritZuweisen.Text = favorit;
                                if (favorit == "") ComboBoxFavoritZuweisen.Text = "<kein Favorit zugewiesen>";
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void ButtonGruppenLoeschen_Click(object sender, RoutedEventArgs e)
        {
            int selectedanz = ListBoxGruppen.SelectedItems.Count;
            // Asks only when something is selected; answering No leaves the list unchanged.
            if (selectedanz > 0)
            {
                MessageBoxResult result = MessageBox.Show("Markierte Gruppen löschen?", "Löschen bestätigen", System.Windows.MessageBoxButton.YesNo);
                if (result == MessageBoxResult.No) return;
            }

            for (int selectedingang = 0; selectedingang < selectedanz; selectedingang++)
            {

                // Uses the same removal pass as Button_Click_2, taking SelectedItems[0] each time.
                string temp = ListBoxGruppen.SelectedItems[0].ToString();
                int count = ListBoxGruppen.Items.Count;
                for (int index = 0; index < count; index++)
                {
                    if (String.Compare(temp, ListBoxGruppen.Items[index].ToString(), true) == 0)
                    {
                        ListBoxGruppen.Items.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        private void TabControlGruppen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        /// <summary>
        /// Makes the same help call as in FavoritenDlgBox, opening the groups topic instead.
        /// </summary>
        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            String aktuellesverzeichnis;
            aktuellesverzeichnis = Environment.GetEnvironmentVariable("AdminsRobotDir");
            Process.Start("hh.exe", "mk:@MSITStore:" + aktuellesverzeichnis + "AdminsRobot.chm::/GruppenVerwenden.htm");
        }

    }
}
