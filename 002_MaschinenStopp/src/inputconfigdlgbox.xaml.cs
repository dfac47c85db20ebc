/*
 * Dialog with three input fields that closes with true only when none of them contains a dollar
 * sign; otherwise it shows a notice and stays open. Cancel closes it with false, and the help icon
 * opens the help topic for this dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für InputConfigDlgBox.xaml
    /// </summary>
    public partial class InputConfigDlgBox : Window
    {
         public InputConfigDlgBox()
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
        }
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Boolean illegalSign = false;
            if (TextBoxInput1.Text.Contains("$"))
            {
                illegalSign = true;
            }
            if (TextBoxInput2.Text.Contains("$"))
            {
                illegalSign = true;
            }
            if (TextBoxInput3.Text.Contains("$"))
            {
                illegalSign = true;
            }
            // A $ in any one of the three fields is enough to block closing.
            if (!illegalSign)
            {
                DialogResult = true;
            }
            else
            {
                MessageBox.Show("Die Verwendung des Zeichens $ ist an dieser Stelle nicht möglich.", "Hinweis", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            String AdminsRobotdir = Environment.GetEnvironmentVariable("AdminsRobotDir");
            // Same help-file launch as in the import dialog, pointing to the topic for this
            // dialog.
            Process.Start("hh.exe", "mk:@MSITStore:" + AdminsRobotdir + "AdminsRobot.chm::/" + "Input.htm");

        }
    }
}
