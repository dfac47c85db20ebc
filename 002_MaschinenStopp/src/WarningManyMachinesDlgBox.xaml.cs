/*
 * A yes/no dialog owned by the main window. Yes sets DialogResult true and No sets it false, which
 * closes the window when it was shown with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace MaschinenStopp
{
    public partial class WarningManyMachinesDlgBox : Window
    {
        
        public WarningManyMachinesDlgBox()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

    }
}
