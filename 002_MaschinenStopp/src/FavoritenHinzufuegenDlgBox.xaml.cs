/*
 * Asks for the name of a new favourite. FavoritenDlgBox fills ComboBoxVorlage with the template
 * choices before showing this dialog, and after a true DialogResult it reads TextBoxName and
 * ComboBoxVorlage. OK stays disabled while the name is empty and refuses names that contain any
 * character Windows forbids in file names.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für FavoritenHinzufuegenDlgBox.xaml (Fenster zum Hinzufuegen von Favoriten)
    /// </summary>
    public partial class FavoritenHinzufuegenDlgBox : System.Windows.Window
    {

        public FavoritenHinzufuegenDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();

            this.TextBoxName.Focus();
            this.ButtonOK.IsEnabled = false;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            string tempname = TextBoxName.Text;
            // On a refused name the dialog stays open so the user can correct it.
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

                MessageBox.Show("Favoritenname darf folgende Zeichen nicht enthalten: " + '\\' + " / : * ? \" < > |");
                return;
            }
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void TextBoxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // OK is enabled exactly when the text is not empty, so an empty name can't be
            // confirmed.
            if (TextBoxName.Text.Length > 0)
            {
                ButtonOK.IsEnabled = true;
            }
            if (TextBoxName.Text.Length == 0)
            {
                ButtonOK.IsEnabled = false;
            }
        }
    }
}
