/*
 * Dialog for a new object: the user types a hostname and picks one of five type names. OK closes
 * it with DialogResult true only when the name is not empty and not already in the list held by
 * TextBoxAlleHostnamen.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für PCDlgBox.xaml
    /// </summary>
    public partial class PCDlgBox : Window
    {

        public string ardir;

        public PCDlgBox(string ardir_lokal)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            this.ComboBoxType.Items.Add("Workstation");
            this.ComboBoxType.Items.Add("Server");
            this.ComboBoxType.Items.Add("Drucker");
            this.ComboBoxType.Items.Add("Netzwerk");
            this.ComboBoxType.Items.Add("Sonstiges");
            ardir = ardir_lokal;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            //Prüfen, ob Name eingegeben wird.
            if (this.TextBoxHostname.Text.Trim() == "")
            {
                MessageBox.Show("Bitte Namen eingeben.");
                return;
            }
            //Wenn der Hostname schon vorhanden ist, entsprechende Meldung ausgeben
            if (this.TextBoxAlleHostnamen.Text.ToLower().Contains("," + this.TextBoxHostname.Text.ToLower() + ","))
            {
                MessageBox.Show("Der Name '" + this.TextBoxHostname.Text + "' ist bereits vorhanden.");
                return;
            }
            //alles OK, DialogResult auf TRUE setzen.
            DialogResult = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ButtonHilfe_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // This local ardir hides the field; the help file path is the environment variable
            // AdminsRobotDir with the file name appended directly, so that value must end with a
            // path separator.
            string ardir = Environment.GetEnvironmentVariable("AdminsRobotDir");

            Process.Start("hh.exe", "mk:@MSITStore:" + ardir + "AdminsRobot.chm::/NeuesObjektErstellen.htm");   
        }
   
    }
}
