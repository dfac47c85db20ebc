/*
 * Window with no logic of its own beyond loading its layout and attaching to the main window as
 * owner.
 */
using System.Windows;
using System.Windows.Controls;


namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für ShowLineDlgBox.xaml
    /// </summary>
    public partial class ShowLineDlgBox : Window
    {
        public ShowLineDlgBox()
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            
        }
    }
}
