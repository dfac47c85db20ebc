/*
 * Keeps the startup command-line arguments in static fields for other code to read.
 */
using System.Windows;

namespace FolderAnalyzer
{
		public partial class App : Application
		{
				public static string[] mArgs;
				public static int anzahl_argumente;
				private void Application_Startup(object sender, StartupEventArgs e)
				{
						// Anzahl Argumente auslesen
						anzahl_argumente = e.Args.Length;
						// Without arguments mArgs stays null, so check anzahl_argumente first.
						if (e.Args.Length > 0)
						{
								mArgs = e.Args;
						}
				}

				public App()
				{
				}
		}
}
