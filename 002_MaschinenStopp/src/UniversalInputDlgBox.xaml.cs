/*
 * A generic two-button dialog: the constructor sets the title, the prefilled text box, both button
 * captions and a help page name. Button1 sets DialogResult true and Button2 sets it false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace MaschinenStopp
{
    public partial class UniversalInputDlgBox : Window
    {
        public string gl_hilfelink = "";

        public UniversalInputDlgBox(string titel, string text, string button1text, string button2text,string hilfelink)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            gl_hilfelink = hilfelink;
            this.Title = titel;
            TextBoxInput.Text = text;
            Button1.Content = button1text;
            Button2.Content = button2text;
        }

        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        private void ButtonHilfe_Click(object sender, RoutedEventArgs e)
        {
            string hilfepfad = Environment.GetEnvironmentVariable("AdminsRobotDir");
            // ".htm" is appended to the page name, so "X" opens page X.htm inside the help file.
            // The directory variable must end with a backslash.
            string hilfedatei = "mk:@MSITStore:" + hilfepfad + "AdminsRobot.chm::/" + gl_hilfelink + ".htm";
            var helpProcess = System.Diagnostics.Process.Start("hh.exe", hilfedatei);
            if (helpProcess != null) { helpProcess.Dispose(); }
        }

    }
}
