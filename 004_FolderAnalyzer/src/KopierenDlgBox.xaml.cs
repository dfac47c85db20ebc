/*
 * Confirmation dialog whose two buttons report the user's choice through DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace FolderAnalyzer
{
    public partial class KopierenDlgBox : Window
    {

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, and ShowDialog returns this value.
            this.DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }


        public KopierenDlgBox()
        {
            this.InitializeComponent();
        }
    }
}
