/*
 * Shows an about window owned by the application's main window and closes it when OK is pressed.
 */
using System.Windows;

namespace MaschinenStopp
{
	/// <summary>
	/// Logik für AboutDlgBox.xaml
	/// </summary>
	public partial class AboutDlgBox : Window
	{
		public AboutDlgBox()
		{
		    Owner = Application.Current.MainWindow;
			InitializeComponent();
			
		}

		private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Setting DialogResult closes a window opened with ShowDialog, and ShowDialog then
			// returns true.
			this.DialogResult = true;
		}
	}
}
