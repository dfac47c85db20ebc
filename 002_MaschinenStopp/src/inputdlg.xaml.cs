/*
 * Generic question dialog that shows either a free text box or a choice list, depending on typ,
 * with a title, question and default value supplied by the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für InputDlg.xaml
    /// </summary>
    public partial class InputDlg : Window
    {
        public InputDlg(string fenstertext, string frage, string defaultwert,string erklaerung,string typ)
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            Title = fenstertext;
            TextBoxFrage.Text = frage;
            // Only the exact value "Text" gives the text box; any other typ builds a combo box.
            if (typ == "Text")
            {
                TextBoxInput.Text = defaultwert;
                ComboBoxInput.Visibility = Visibility.Hidden;
            }
            else
            {
                // Choices come pipe-separated and the first is preset, e.g. "Ja|Nein" shows "Ja"
                // with both entries in the list.
                string[] defaultWerte = defaultwert.Split('|');
                int Pos = 0;
                foreach (string auswahlItem in defaultWerte)
                {
                    if (Pos == 0)
                    {
                        ComboBoxInput.Text = auswahlItem;
                    }
                    ComboBoxInput.Items.Add(auswahlItem);
                    Pos++;
                }
                TextBoxInput.Visibility = Visibility.Hidden;
            }

        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The caller reads TextBoxInput or ComboBoxInput itself after a true result.
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
