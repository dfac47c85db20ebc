/*
 * Wait window owned by the main window, so it stays in front of it.
 */
using System.Windows;
using System.Windows.Controls;

namespace FolderAnalyzer
{
    public partial class WartenDlgBox : Window
    {

        public WartenDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            this.InitializeComponent();
        }

    }
}
