/*
 * Dialog for entering a planned date and time in five text fields for day, month, year, hour and
 * minute. OK runs two passes. First, each field must parse as an integer in the current culture
 * and stay within its digit count. Then each value must fall within its calendar or clock range.
 * Any failure shows one shared message and keeps the dialog open, and only a fully valid entry
 * sets DialogResult to true. The focus and mouse handlers select a field's whole content when it
 * is entered, so typing replaces the old value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für PlanenDlgBox.xaml
    /// </summary>
    public partial class PlanenDlgBox : Window
    {


        public PlanenDlgBox()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;


        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            bool alle_eingaben_zahlen = true;
            bool zahlenwerte_i_o = true;
            if (!isNumeric(TextBoxTag.Text, System.Globalization.NumberStyles.Integer))
            {
                alle_eingaben_zahlen = false;
            }
            if (!isNumeric(TextBoxMonat.Text, System.Globalization.NumberStyles.Integer))
            {
                alle_eingaben_zahlen = false;
            }
            if (!isNumeric(TextBoxJahr.Text, System.Globalization.NumberStyles.Integer))
            {
                alle_eingaben_zahlen = false;
            }
            if (!isNumeric(TextBoxStunde.Text, System.Globalization.NumberStyles.Integer))
            {
                alle_eingaben_zahlen = false;
            }
            if (!isNumeric(TextBoxMinute.Text, System.Globalization.NumberStyles.Integer))
            {
                alle_eingaben_zahlen = false;
            }

            // Lengths are checked separately because the numeric test accepts any length; a
            // five-digit year such as 20240 passes isNumeric but fails here.
            if (TextBoxTag.Text.Length > 2 || TextBoxMonat.Text.Length > 2 || TextBoxJahr.Text.Length > 4 || TextBoxStunde.Text.Length > 2 || TextBoxMinute.Text.Length > 2)
            {
                alle_eingaben_zahlen = false;
            }
                
            // The range checks call int.Parse, so they run only when every field passed the format
            // and length checks above; otherwise parsing could throw.
            if (alle_eingaben_zahlen)
            {
                if (int.Parse(TextBoxTag.Text) < 1 || int.Parse(TextBoxTag.Text) > 31)
                {
                    zahlenwerte_i_o = false;
                }
                if (int.Parse(TextBoxMonat.Text) < 1 || int.Parse(TextBoxMonat.Text) > 12)
                {
                    zahlenwerte_i_o = false;
                }
                if (int.Parse(TextBoxJahr.Text) < 2015 || int.Parse(TextBoxJahr.Text) > 2030)
                {
                    zahlenwerte_i_o = false;
                }
                // The day must exist in that month and year, e.g. no 31 April or 30 February.
                if (zahlenwerte_i_o && int.Parse(TextBoxTag.Text) > DateTime.DaysInMonth(int.Parse(TextBoxJahr.Text), int.Parse(TextBoxMonat.Text)))
                {
                    // This check is reached only when day, month and year each passed their own
                    // ranges. The flag guard keeps DaysInMonth from receiving a month outside 1 to
                    // 12, which would throw.
                    zahlenwerte_i_o = false;
                }
                // The time checks still run after a date failure, and all results collect in one
                // flag, so the user sees a single message however many fields are wrong.
                if (int.Parse(TextBoxStunde.Text) < 0 || int.Parse(TextBoxStunde.Text) > 23)
                {
                    zahlenwerte_i_o = false;
                }
                if (int.Parse(TextBoxMinute.Text) < 0 || int.Parse(TextBoxMinute.Text) > 59)
                {
                    zahlenwerte_i_o = false;
                }
            }

            if (!alle_eingaben_zahlen || !zahlenwerte_i_o)
            {
                MessageBox.Show("Bitte gültige Werte eingeben.");
                return;
            }

            DialogResult = true;
        }


        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }




        /// <summary>
        /// Checks if a string is a valid number.
        /// Accepted input strings: https://msdn.microsoft.com/en-us/library/6a0a313w(v=vs.110).aspx
        /// </summary>
        public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            Double result;
            // The value is parsed into a double only to test its format. With NumberStyles.Integer
            // a decimal point is rejected, but surrounding white space and a leading sign are
            // allowed, so "-1" passes here and is caught later by the range checks.
            return Double.TryParse(val, NumberStyle, System.Globalization.CultureInfo.CurrentCulture, out result);
        }


        private void TextBoxTag_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxTag.SelectAll();
        }


        private void TextBoxMonat_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxMonat.SelectAll();
        }


        private void TextBoxJahr_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxJahr.SelectAll();
        }


        private void TextBoxStunde_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxStunde.SelectAll();
        }


        private void TextBoxMinute_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBoxMinute.SelectAll();
        }


        private void TextBoxAllgemein_SelectAll(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;
            if (textBox.IsKeyboardFocusWithin == false)
            {
                textBox.SelectAll();
                // Marking the mouse press as handled stops it from placing the caret and clearing
                // the selection, and Focus then fires the GotFocus handler, which selects
                // everything again. A box that already has focus is left alone, so clicking inside
                // it places the caret normally.
                e.Handled = true;
                textBox.Focus();
            }
        }
    }
}
