/*
 * Lets the user edit named lists of actions, called favourites, which are kept in
 * ActionFavorites.cfg in the AdminsRobot folder under %APPDATA%. The constructor reads the file
 * into myaktionsfavoriten and fills the combo box with the favourite names. In that array, slot 0
 * is a fixed "Alle" entry and slots 1 to favcounter hold the favourites. After each add, remove or
 * move, favorit_aktualisieren copies the favourite list box back into the selected favourite, so
 * the array stays the model and the list box is only a view. OK and Übernehmen write the whole
 * array back to the file, and Abbrechen closes without writing it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using MaschinenStopp;
using System.Diagnostics;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für FavoritenDlgBox.xaml
    /// </summary>
    public partial class FavoritenDlgBox : Window
    {
        public string appdatapath = Environment.ExpandEnvironmentVariables("%APPDATA%");
        /// <summary>
        /// While the file is read, this is the index for the next action of the favourite being
        /// filled.
        /// </summary>
        int actioncounter;
        /// <summary>
        /// Index of the last used slot; 0 means no favourite exists beyond "Alle".
        /// </summary>
        int favcounter;
        public string userpath;
        public string useractionpath;
        /// <summary>
        /// Scans of a favourite's Aktionen stop at this count or at the first null entry, whichever
        /// comes first.
        /// </summary>
        public int MAX_AKTIONENPROFAVORIT = 1000;
        /// <summary>
        /// 50 slots: slot 0 is "Alle", which leaves slots 1 to 49 for favourites. Slots above
        /// favcounter may be null.
        /// </summary>
        public aktionsfavoriten[] myaktionsfavoriten = new aktionsfavoriten[50];

        public FavoritenDlgBox(string favorit)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            userpath = appdatapath + @"\AdminsRobot";
            useractionpath = userpath + @"\Actions";
            // The file must be read before a name is selected, because the combo box gets its
            // items here.
            ActionFavoritesEinlesen();
            // "Alle" is never added to the combo box, since only slots from 1 upward are, so it
            // falls back to "Standard".
            if (favorit == "Alle") favorit = "Standard";
            ComboBoxFavorit.SelectedItem = favorit;
            // ActionFavoritesAnzeigen clears the list box first, so filling it here and again from
            // a selection change still leaves a single copy.
            ActionFavoritesAnzeigen(favorit);
            ComboBoxFavorit.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        { 
            // Copies the list box into the model before saving, so the file gets what is shown.
            favorit_aktualisieren();
            ActionFavoritesSpeichern();
            // Setting DialogResult closes the window opened with ShowDialog and hands true back to
            // the caller.
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ActionFavoritesEinlesen()
        {
            favcounter = 0;
            actioncounter = 0;
            // Slot 0 collects any actions that come before the first ":" line. It is never shown,
            // offered in the combo box or saved.
            myaktionsfavoriten[0] = new aktionsfavoriten();
            myaktionsfavoriten[0].Name = "Alle";
            // Reading uses the same system ANSI code page as the writer in
            // ActionFavoritesSpeichern.
            StreamReader lstreader = new StreamReader(userpath + @"\" + "ActionFavorites.cfg", System.Text.Encoding.Default);
            string tempstring;
            while (lstreader.Peek() != -1)
            {
                tempstring = lstreader.ReadLine().Trim();
                // A line starting with ":" opens a new favourite named by the rest of the line.
                // For example, ":Standard", "A", "B", ":Web", "C" gives favcounter 2, Standard =
                // [A, B] and Web = [C]. Blank lines are skipped.
                if (tempstring.Length > 0 && tempstring.Substring(0, 1) == ":")
                {
                    favcounter++;
                    actioncounter = 0;
                    myaktionsfavoriten[favcounter] = new aktionsfavoriten();
                    myaktionsfavoriten[favcounter].Name = tempstring.Substring(1);
                    ComboBoxFavorit.Items.Add(myaktionsfavoriten[favcounter].Name);
                }
                else if (tempstring.Length > 0)
                {
                    // Any other line is appended to the current favourite at actioncounter, which
                    // restarts at 0 with each header.
                    myaktionsfavoriten[favcounter].Aktionen[actioncounter] = tempstring;
                    actioncounter++;
                }
            }  
            lstreader.Close();
        }

        private void ActionFavoritesAnzeigen(string favorit)
        {
            ListBoxFavorit.Items.Clear();
            // Every slot whose name matches adds its actions. Each scan stops at the first null
            // entry, which marks the end of a list.
            for (int favzaehler = 1; favzaehler <= favcounter; favzaehler++)
            {
                if (myaktionsfavoriten[favzaehler].Name == favorit)
                {
                    for (int aktionszaehler = 0; aktionszaehler < MAX_AKTIONENPROFAVORIT; aktionszaehler++)
                    {
                        if (myaktionsfavoriten[favzaehler].Aktionen[aktionszaehler] == null) break;
                        ListBoxFavorit.Items.Add(myaktionsfavoriten[favzaehler].Aktionen[aktionszaehler]);
                    }
                }
            }
        }

        private void ButtonHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            // Zeilen aus Alle-Elemente-Listbox in Favoriten-Listbox schieben, aber nur wenn nicht schon vorhanden!
            int selectedanz = ListBoxAlleElemente.SelectedItems.Count;
            // The check compares the ToString text exactly and case-sensitively, and an item
            // already in the favourite list is not added again.
            for (int index = 0; index < selectedanz; index++)
            {
                int schonda = 0;
                for (int index2 = 0; index2 < ListBoxFavorit.Items.Count; index2++)
                {
                    if (ListBoxAlleElemente.SelectedItems[index].ToString() == ListBoxFavorit.Items[index2].ToString()) schonda = 1;
                }

                if (schonda == 0) ListBoxFavorit.Items.Add(ListBoxAlleElemente.SelectedItems[index]);
            }
            // Writes the new list box contents into the selected favourite.
            favorit_aktualisieren();
        }

        private void ButtonEntfernen_Click(object sender, RoutedEventArgs e)
        {
            int selectedanz = ListBoxFavorit.SelectedItems.Count;
            // Removing an item also drops it from SelectedItems, so index 0 names the next
            // selected item, and the loop runs once per item selected at the start. With B and D
            // selected, the first pass removes B and the second removes D.
            for (int selectedingang = 0; selectedingang < selectedanz; selectedingang++)
            {
                string temp = ListBoxFavorit.SelectedItems[0].ToString();
                int count = ListBoxFavorit.Items.Count;
                for (int index = 0; index < count; index++)
                {
                    // The match ignores case, and only the first matching item is removed.
                    if (String.Compare(temp, ListBoxFavorit.Items[index].ToString(), true) == 0)
                    {
                        ListBoxFavorit.Items.RemoveAt(index);
                        break;
                    }
                }
            }
            favorit_aktualisieren();
        }


        /// <summary>
        /// Writes the list box items into Aktionen of the favourite whose name equals the combo box
        /// selection, putting a null after each item so the last one is followed by the terminator.
        /// For example, a favourite cut from 5 actions to 3 gets Aktionen[3] = null; entry 4 stays
        /// in the array but is never read past the null. An empty list sets Aktionen[0] = null.
        /// </summary>
        private void favorit_aktualisieren()
        {
            int count = ListBoxFavorit.Items.Count;
            for (int favoritschleife = 1; favoritschleife <= favcounter; favoritschleife++)
            {
                string favorit = ComboBoxFavorit.SelectedItem.ToString();
                if (favorit == myaktionsfavoriten[favoritschleife].Name)
                {
                    if (count == 0) myaktionsfavoriten[favoritschleife].Aktionen[0] = null;
                    for (int i = 0; i < count; i++)
                    {
                        if (ListBoxFavorit.Items[i] != null)
                        {
                            myaktionsfavoriten[favoritschleife].Aktionen[i] = ListBoxFavorit.Items[i].ToString();
                        }
                        // Keeps the terminator index below MAX_AKTIONENPROFAVORIT, so a list of
                        // full length has no null after it.
                        if (i < MAX_AKTIONENPROFAVORIT - 1)
                        {
                            myaktionsfavoriten[favoritschleife].Aktionen[i + 1] = null;
                        }
                    }
                }
            }
        }
        private void ActionFavoritesSpeichern()
        {
            // Overwrites the file (append is false) in the format ActionFavoritesEinlesen reads: a
            // name line starting with ":", then one line per action up to the first null. Slot 0
            // is not written.
            StreamWriter lswriter = new StreamWriter(userpath + @"\" + "ActionFavorites.cfg", false, System.Text.Encoding.Default);   // Default damit Umlaute erhalten bleiben
            for (int favschleife = 1; favschleife <= favcounter; favschleife++)
            {
                lswriter.WriteLine(":" + myaktionsfavoriten[favschleife].Name);
                for (int actionschleife = 0; actionschleife < MAX_AKTIONENPROFAVORIT; actionschleife++)
                {
                    string tempstring = myaktionsfavoriten[favschleife].Aktionen[actionschleife];
                    if (tempstring == null) break;
                    lswriter.WriteLine(tempstring);
                }
            }
            lswriter.Close();
        }

        private void ComboBoxFavorit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and SelectedItem would then be null.
            if (ComboBoxFavorit.SelectedIndex > -1)
            {
                ActionFavoritesAnzeigen(ComboBoxFavorit.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Saves the stored state only; list box changes go in through the add, remove and move
        /// buttons, which update the favourite first.
        /// </summary>
        private void Button_Uebernehmen_Click(object sender, RoutedEventArgs e)
        {
            ActionFavoritesSpeichern(); 
        }

        /// <summary>
        /// Asks for a name and an optional template in FavoritenHinzufuegenDlgBox, then adds a
        /// favourite at slot favcounter + 1 and selects it. If a template was chosen, its actions
        /// are copied into both the new slot and the list box.
        /// </summary>
        private void FavoritHinzufuegen()
        {
            // Slot 0 is "Alle", so no more than 49 favourites fit.
            if (favcounter >= myaktionsfavoriten.Length - 1)
            {
                MessageBox.Show("Es können maximal 49 Favoriten angelegt werden.", "Favorit hinzufügen", System.Windows.MessageBoxButton.OK);
                return;
            }
            FavoritenHinzufuegenDlgBox FavoritenHinzufuegenDlgBox1 = new FavoritenHinzufuegenDlgBox();

            // "<leer>" means no template and is preselected. The other entries are the names in
            // slots 1 to favcounter.
            FavoritenHinzufuegenDlgBox1.ComboBoxVorlage.Items.Add("<leer>");
            for (int favzaehler = 1; favzaehler <= favcounter; favzaehler++)
            {
                FavoritenHinzufuegenDlgBox1.ComboBoxVorlage.Items.Add(myaktionsfavoriten[favzaehler].Name);
            }
            FavoritenHinzufuegenDlgBox1.ComboBoxVorlage.SelectedItem = "<leer>";

            FavoritenHinzufuegenDlgBox1.ShowDialog();
            if (FavoritenHinzufuegenDlgBox1.DialogResult == true)
            {
                favcounter++;
                myaktionsfavoriten[favcounter] = new aktionsfavoriten();
                myaktionsfavoriten[favcounter].Name = FavoritenHinzufuegenDlgBox1.TextBoxName.Text;
                ComboBoxFavorit.Items.Add(myaktionsfavoriten[favcounter].Name);
                ComboBoxFavorit.SelectedItem = myaktionsfavoriten[favcounter].Name;

                // The template is taken from the combo box Text.
                string vorlage = FavoritenHinzufuegenDlgBox1.ComboBoxVorlage.Text;
                if (vorlage != "<leer>")
                {
                    // The search also reaches the new slot, but the first matching name wins and
                    // the break ends the search.
                    for (int j = 1; j <= favcounter; j++)
                    {
                        if (myaktionsfavoriten[j].Name == vorlage)
                        {
                            for (int k = 0; k < MAX_AKTIONENPROFAVORIT; k++)
                            {
                                // The copy ends at the template's first null entry, its terminator.
                                if (myaktionsfavoriten[j].Aktionen[k] == null) break;
                                if (myaktionsfavoriten[j].Aktionen[k] != null)
                                {
                                    myaktionsfavoriten[favcounter].Aktionen[k] = myaktionsfavoriten[j].Aktionen[k];
                                    ListBoxFavorit.Items.Add(myaktionsfavoriten[j].Aktionen[k]);
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void ButtonFavoritHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            FavoritHinzufuegen();
        }

        /// <summary>
        /// Deletes the favourite named in the combo box, except "Standard", after the user
        /// confirms. Each later slot moves down one place and the last used slot is cleared.
        /// </summary>
        private void ButtonFavoritEntfernen_Click(object sender, RoutedEventArgs e)
        {

            string favorit = ComboBoxFavorit.Text;
            int entfernen = 0;

            if (favorit == "Standard")
            {
                MessageBox.Show("Favorit 'Standard' kann nicht gelöscht werden.", "Löschen nicht möglich", System.Windows.MessageBoxButton.OK);
                return;
            }
            else
            {
                MessageBoxResult result;
                result = MessageBox.Show("Favorit '" + favorit + "' löschen?", "Löschen bestätigen", System.Windows.MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel) return;
            }

            for (int j = 1; j <= favcounter; j++)
            {
                if (myaktionsfavoriten[j].Name == favorit)
                {
                    entfernen = j;
                    // For example, with slots 1 A, 2 B and 3 C, deleting B copies C's name and all
                    // MAX_AKTIONENPROFAVORIT actions into slot 2, clears slot 3 and lowers
                    // favcounter to 2.
                    for (; entfernen < favcounter; entfernen++)
                    {
                        if (myaktionsfavoriten[j + 1].Name != null)
                        {
                            myaktionsfavoriten[entfernen].Name = myaktionsfavoriten[entfernen + 1].Name;
                            for (int i = 0; i < MAX_AKTIONENPROFAVORIT; i++)
                            {
                                myaktionsfavoriten[entfernen].Aktionen[i] = myaktionsfavoriten[entfernen + 1].Aktionen[i];
                            }
                        }
                    }
                    myaktionsfavoriten[favcounter].Name = null;
                    for (int i = 0; i < MAX_AKTIONENPROFAVORIT; i++)
                    {
                        myaktionsfavoriten[favcounter].Aktionen[i] = null;
                    }
                    favcounter--;
                    break;
                }
            }
            // Removes the name from the combo box, then falls back to "Standard" and shows its
            // list.
            for (int j = 0; j < ComboBoxFavorit.Items.Count; j++)
            {
                if (favorit == ComboBoxFavorit.Items[j].ToString()) ComboBoxFavorit.Items.RemoveAt(j);
            }
            ComboBoxFavorit.SelectedItem = "Standard";
            ActionFavoritesAnzeigen("Standard");
        }

        /// <summary>
        /// Moves the selected action one place up; nothing happens with no selection or for the
        /// first item.
        /// </summary>
        private void ButtonNachOben_Click(object sender, RoutedEventArgs e)
        {
            int index = ListBoxFavorit.SelectedIndex;
            int count = ListBoxFavorit.Items.Count;
            if (index == -1) return;
            if (index == 0) return;

            // Items are moved by joining them with "|" and splitting again; this relies on actions
            // containing no "|", which action (file) names cannot contain.
            string input;
            int i;
            input = "";
            // For example, items A, B, C with C selected (index 2) give input "A|B|C". Swapping
            // positions 1 and 2 of the split gives A, C, B, and C is reselected at index 1.
            for (i = 0; i < ListBoxFavorit.Items.Count; i++)
            {
                input = input + "|" + ListBoxFavorit.Items[i].ToString();
            }
            // Each item adds a leading "|", so the first one is cut off before splitting.
            if (input.Substring(0, 1) == "|") input = input.Substring(1);
            ListBoxFavorit.Items.Clear();
            string[] split = input.Split('|');
            string tauschstring = split[index - 1];
            split[index - 1] = split[index];
            split[index] = tauschstring;

            for (i = 0; i < count; i++)
            {
                ListBoxFavorit.Items.Add(split[i]);
            }
            // Reselects the moved item at its new place and scrolls it into view, and
            // favorit_aktualisieren then stores the new order.
            ListBoxFavorit.SelectedIndex = index - 1;
            ListBoxFavorit.ScrollIntoView(ListBoxFavorit.SelectedItem);
            ListBoxFavorit.Focus();
            favorit_aktualisieren();
        }

        /// <summary>
        /// Works like ButtonNachOben_Click but swaps the selected item with the one below it;
        /// nothing happens for the last item or with no selection.
        /// </summary>
        private void ButtonNachUnten_Click(object sender, RoutedEventArgs e)
        {
            int index = ListBoxFavorit.SelectedIndex;
            int count = ListBoxFavorit.Items.Count;
            if (index == -1) return;
            if (index == count - 1) return;

            string input;
            int i;
            input = "";
            for (i = 0; i < ListBoxFavorit.Items.Count; i++)
            {
                input = input + "|" + ListBoxFavorit.Items[i].ToString();
            }
            if (input.Substring(0, 1) == "|") input = input.Substring(1);
            ListBoxFavorit.Items.Clear();

            string[] split = input.Split('|');
            string tauschstring = split[index + 1];
            split[index + 1] = split[index];
            split[index] = tauschstring;

            for (i = 0; i < count; i++)
            {
                ListBoxFavorit.Items.Add(split[i]);
            }
            ListBoxFavorit.SelectedIndex = index + 1;
            ListBoxFavorit.ScrollIntoView(ListBoxFavorit.SelectedItem);
            ListBoxFavorit.Focus();
            favorit_aktualisieren();
        }

        private void ButtonHilfe_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Opens the help topic in the compiled help file through hh.exe. The AdminsRobotDir value
        /// is joined straight to the file name with no separator, so it must end with one.
        /// </summary>
        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            String aktuellesverzeichnis;
            aktuellesverzeichnis = Environment.GetEnvironmentVariable("AdminsRobotDir");
            Process.Start("hh.exe", "mk:@MSITStore:" + aktuellesverzeichnis + "AdminsRobot.chm::/FavoritenVerwenden.htm");
        }
    }
}
