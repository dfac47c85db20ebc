/*
 * Modal dialog that asks for a PC entry: it attaches to the main window as owner, puts the cursor
 * in the text box, and reports OK or cancel through DialogResult without checking the input.
 */
using System.Windows;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Win32;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für PCErfragenDlgBox.xaml
    /// </summary>
    public partial class PCErfragenDlgBox : Window
    {
        public PCErfragenDlgBox()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;

            TextBoxPC.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }


        private void ButtonAbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
