using System;
using System.Windows;
using System.Windows.Controls;
using FolderAnalyzer;

namespace MaschinenStopp
{
    public partial class WartenDlgBox : Window
    {
        /// <summary>
        /// anz is not used.
        /// </summary>
        public WartenDlgBox(int anz)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Refresh is not a WPF Window member; it is the extension method from
            // ExtensionMethods.cs (namespace FolderAnalyzer).
            this.Refresh();
            LabelText.Refresh();
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            dispatcherTimer.Start();
            Closed += (s, e) => dispatcherTimer.Stop();
        }



        /// <summary>
        /// Every 500 ms the label is hidden or shown in turn, so it blinks.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (LabelText.Visibility == Visibility.Visible) { LabelText.Visibility = Visibility.Hidden; }
            else { LabelText.Visibility = Visibility.Visible; }
        }
    }
}
