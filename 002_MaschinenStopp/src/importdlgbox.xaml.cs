/*
 * Lets the user paste free text, picks out words that name entries of a comma-separated list
 * handed in by the caller, and shows which were recognized. The import button splits the text into
 * lines and words and matches each word either exactly or, when the partial-match box is checked,
 * as a substring. It then fills a second dialog with the hits and misses. The hits are joined into
 * TextBoxTransfer, and that dialog's clear option is copied to a hidden checkbox, so the caller
 * reads both after this dialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für ImportDlgBox.xaml
    /// </summary>
    public partial class ImportDlgBox : Window
    {
        /// <summary>
        /// Lowercased copy of the caller's list; exact matching looks for ",name," in it, so the
        /// first and last names only match if the string also starts and ends with a comma.
        /// </summary>
        string alle_pcs = "";
        public ImportDlgBox(string alle)
        {
            Owner = Application.Current.MainWindow;
            alle_pcs = alle.ToLower();
            InitializeComponent();
            TextBoxImport.Focus();
            // It is never shown; it only carries the list dialog's clear choice back to the
            // caller.
            CheckBoxLeerenTransfer.Visibility = Visibility.Hidden;
        }

        private void ButtonImport_Click(object sender, RoutedEventArgs e)
        {
            string text;
            int index;
            int counter_ok = 0;
            int counter_notok = 0;
            Boolean found = false;
            string cleanAnfang = " ,;.";
            string outString = "";
            string outStringInList = "";
            Char[] cleanAnfangChars;
            cleanAnfangChars = cleanAnfang.ToCharArray(); 
            ImportListeDlgBox listeDlg = new ImportListeDlgBox();
            

            string[] importStrings = TextBoxImport.Text.Split('\r');
            string[] pcsInAlle = alle_pcs.Split(',');
            foreach (string item in importStrings)
            {
                text = item.Trim('\r');
                text = text.Trim('\n');
                text = text.Trim('\t');
                text = text.Trim();
                if (text.Length != 0)
                {
                    if (CheckBoxNichtZeilenanfang.IsChecked != true)
                    {
                        // Unless the not-line-start box is checked, only the text before the first
                        // space, comma, semicolon or period is kept, e.g. "PC01, Drucker" becomes
                        // "PC01"; a separator at position 0 is left alone.
                        index = text.IndexOfAny(cleanAnfangChars);
                        if (index > 0)
                        {
                            text = text.Substring(0, index);
                        }
                    }
                    string[] sep = { ",", " ", ".", "/" };
                    string[] woerter = text.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string wort in woerter)
                    {
                        string s = wort;
                        // Single-character words are skipped entirely and count as neither hit nor
                        // miss.
                        if (s.Length > 1)
                        {
                            // One enclosing bracket or quote is removed from each end, e.g.
                            // "(pc7)" becomes "pc7".
                            if (s.Substring(0, 1) == "(" || s.Substring(0, 1) == "\"" || s.Substring(0, 1) == ",")
                            {
                                s = s.Substring(1);
                            }
                            if (s.Substring(s.Length - 1) == ")" || s.Substring(s.Length - 1) == "\"" || s.Substring(s.Length - 1) == ",")
                            {
                                s = s.Substring(0, s.Length - 1);
                            }
                            outStringInList = s;
                            if (alle_pcs.Contains("," + s.ToLower() + ","))
                            {
                                found = true;
                                outStringInList = s;
                            }
                            // In partial mode every list entry containing the word counts as a
                            // hit, and the last such entry replaces the word in the output, in
                            // lowercase.
                            if (CheckBoxTeilzeichenketten.IsChecked == true)
                            {
                                foreach (string checkpc in pcsInAlle)
                                {
                                    if (checkpc.ToLower().Contains(s.ToLower()))
                                    {
                                        if (s.Length > 1)
                                        {
                                            found = true;
                                            outStringInList = checkpc;
                                        }
                                    }
                                }
                            }
                            if (found)
                            {
                                listeDlg.ListBoxImportliste.Items.Add(outStringInList + "   (OK)");
                                // Each hit is prefixed with a comma, so the transfer string starts
                                // with one, e.g. ",pc01,pc02".
                                outString = outString + "," + outStringInList;
                                counter_ok++;
                            }

                            else
                            {
                                // Misses are listed only when the box is explicitly unchecked, but
                                // they are always counted.
                                if (CheckBoxNichtZeilenanfang.IsChecked == false)
                                {
                                    listeDlg.ListBoxImportliste.Items.Add(outStringInList + "   (--> nicht erkannt!)");
                                }
                                counter_notok++;
                            }
                            found = false;

                        }

                    }
                }
            }
            // Set before the list dialog opens, so it holds the hits even if the user cancels
            // there.
            TextBoxTransfer.Text = outString;
            listeDlg.LabelErkannt.Content = counter_ok.ToString() + " Objekt(e) erkannt, " + counter_notok.ToString() + " Objekt(e) nicht erkannt";
            listeDlg.ShowDialog();
            // If the list dialog is cancelled, this dialog stays open so the input can be changed
            // and imported again.
            if (listeDlg.DialogResult == true)
            {
                if (listeDlg.CheckBoxLeeren.IsChecked == true)
                {
                    CheckBoxLeerenTransfer.IsChecked = true;
                }
                else
                {
                    CheckBoxLeerenTransfer.IsChecked = false;
                }
                DialogResult = true;
            }

        }

        private void TextBoxImport_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            String AdminsRobotdir = Environment.GetEnvironmentVariable("AdminsRobotDir");
            // Opens the help topic with hh.exe; the directory from AdminsRobotDir is joined
            // directly to the file name, so it has to end with a path separator.
            Process.Start("hh.exe", "mk:@MSITStore:" + AdminsRobotdir + "AdminsRobot.chm::/" + "AuswahlAusZwischenablage.htm");
        }
    }
}
