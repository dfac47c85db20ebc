/*
 * A first-start dialog: the OK button closes it with a positive result, and each of the three
 * other buttons opens the same page of a compiled HTML help file in hh.exe. The help file's folder
 * comes from the AdminsRobotDir environment variable. That value is joined directly to the file
 * name, so it has to end with a path separator.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaction logic for ErsterStartDlgBox.xaml
    /// </summary>
    public partial class ErsterStartDlgBox : Window
    {
        public ErsterStartDlgBox()
        {
            InitializeComponent();
        }




        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it, and ShowDialog
            // returns true.
            DialogResult = true;
        }

        private void ButtonPsexec_Click(object sender, RoutedEventArgs e)
        {

            string AppDir = Environment.GetEnvironmentVariable("AdminsRobotDir");

            // If AdminsRobotDir is not set, GetEnvironmentVariable returns null and the
            // concatenation treats it as empty, so hh.exe gets only the bare file name.
            Process.Start("hh.exe", "mk:@MSITStore:" + AppDir + "AdminsRobot.chm::/AdminsRobotStartklarMachen.htm");
        }

        private void ButtonPslist_Click(object sender, RoutedEventArgs e)
        {

            string AppDir = Environment.GetEnvironmentVariable("AdminsRobotDir");

            Process.Start("hh.exe", "mk:@MSITStore:" + AppDir + "AdminsRobot.chm::/AdminsRobotStartklarMachen.htm");
        }

        private void ButtonBenutzer_Click(object sender, RoutedEventArgs e)
        {

            string AppDir = Environment.GetEnvironmentVariable("AdminsRobotDir");

            Process.Start("hh.exe", "mk:@MSITStore:" + AppDir + "AdminsRobot.chm::/AdminsRobotStartklarMachen.htm");
        }
    }
}
