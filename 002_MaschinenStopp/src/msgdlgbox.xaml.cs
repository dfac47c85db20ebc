/*
 * Message dialog with a caller-supplied text and title whose buttons and icon depend on two string
 * switches; Yes or OK returns true, No returns false.
 */
using System.Windows;
using System.Windows.Controls;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für MsgDlgBox.xaml
    /// </summary>
    public partial class MsgDlgBox : Window
    {
        

        public MsgDlgBox(string frage, string titel, string buttons, string typ)
        {
            Owner = Application.Current.MainWindow; 
            InitializeComponent();
            Title = titel;
            TextBoxQuestion.Text = frage;
            // With "OK" the No button is hidden and the Yes button takes its position and is
            // relabeled; any other value keeps both buttons.
            if (buttons == "OK")
            {
                ButtonNo.Visibility = Visibility.Hidden;
                ButtonYes.Margin = ButtonNo.Margin;
                ButtonYes.Content = "OK";
            }
            // Other typ values leave the warning icon as set in the layout.
            if (typ == "Information")
            {
                ImageWarning.Visibility = Visibility.Hidden;
                ImageInformation.Visibility = Visibility.Visible;
            }
            if (typ == "Local")
            {
                ImageWarning.Visibility = Visibility.Hidden;
                ImageLocal.Visibility = Visibility.Visible;
            }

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
