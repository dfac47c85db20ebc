/*
 * Shows the import results filled in by ImportDlgBox and lets the user accept or cancel them; the
 * caller reads DialogResult and CheckBoxLeeren after ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls;


namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für ImportListeDlgBox.xaml
    /// </summary>
    public partial class ImportListeDlgBox : Window
    {

        public ImportListeDlgBox()
        {
            Owner = Application.Current.MainWindow;  
            InitializeComponent();
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ButtonErkannteImportieren_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

    }
}
