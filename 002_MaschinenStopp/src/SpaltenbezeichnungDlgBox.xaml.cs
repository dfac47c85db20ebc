/*
 * Dialog for entering a display name for a column. OK accepts the name only if it is not blank and
 * contains neither a comma nor a colon; otherwise a message appears and the dialog stays open.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für SpaltenbezeichnungDlgBox.xaml
    /// </summary>
    public partial class SpaltenbezeichnungDlgBox : Window
    {
        public SpaltenbezeichnungDlgBox()
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Trimming only for this test rejects names made solely of spaces, such as "   ",
            // while the box's text itself is left untrimmed.
            if (TextBoxSpalteAlias.Text.Trim() == "")
            {
                MessageBox.Show("Bitte Anzeigenamen eingeben.");
                return;
            }

            if (TextBoxSpalteAlias.Text.Contains(",") || TextBoxSpalteAlias.Text.Contains(":"))
            {
                MessageBox.Show("Anzeigename darf folgende Zeichen nicht enthalten: , :");
                return;
            }


            DialogResult = true;
        }


        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }

}
