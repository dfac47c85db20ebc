/*
 * Dialog owned by the main window that asks for an object name; OK closes it with a true result
 * only for a non-blank name, Cancel with false.
 */
using System;
using System.Windows;

namespace Netzwerkstatus_V9
{
    public partial class HinzufuegenDlgBox : Window
    {
        public HinzufuegenDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            TextBoxObjektname.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only input counts as empty, so the dialog stays open and focus returns to
            // the box.
            if (TextBoxObjektname.Text.Trim() == "")
            {
                TextBoxObjektname.Focus();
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
