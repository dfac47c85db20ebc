/*
 * Single text field dialog that returns true on OK and false on cancel; the caller reads
 * TextBoxInput afterwards.
 */
using System.Windows;
using System.Windows.Controls;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für InputDlgBox.xaml
    /// </summary>
    public partial class InputDlgBox : Window
    {
 
        public InputDlgBox()
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Focus is set so the user can type right away.
            TextBoxInput.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

    }
}
