/*
 * Lets the user pick a filter word: OK, or a double-click on a non-empty entry, closes the dialog
 * with DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für FilterDlgBox.xaml
    /// </summary>
    public partial class FilterDlgBox : Window
    {
        public FilterDlgBox()
        {
            InitializeComponent();
        }

        private void ListBoxFilterWords_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FilterwortUebernehmen();
        }

        private void FilterwortUebernehmen()
        {
            // A double-click with no selection or on an empty string leaves the dialog open.
            if (this.ListBoxFilterWords.SelectedItems.Count > 0)
            {
                string temp = ListBoxFilterWords.SelectedItems[0].ToString();
                if (temp != "")
                {
                    DialogResult = true;
                }
            }
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

    }
}
