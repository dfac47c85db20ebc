using System.Windows;
using System.IO;

namespace Netzwerkstatus_V9
{
    /// <summary>
    /// Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application
    {
        public static string pfad;
        public static string[] mArgs;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            
            // Only the first argument counts; two characters or fewer fall back to
            // %TEMP%\PingTool.
            if (e.Args.Length > 0)
            {
                mArgs = e.Args;
                if (mArgs[0].Length > 2)
                {
                    // A given folder is used as is, not created.
                    pfad = mArgs[0];
                }
                else // quatsch pfad angehängt
                {
                    var tempOrdner = System.Environment.ExpandEnvironmentVariables("%TEMP%");
                    Directory.CreateDirectory(tempOrdner + @"\" + "PingTool");
                    pfad = tempOrdner + @"\" + "PingTool";
                }
            }
            else
            {
                // CreateDirectory is a no-op if the folder exists, so every start reuses it.
                var tempOrdner = System.Environment.ExpandEnvironmentVariables("%TEMP%");
                Directory.CreateDirectory(tempOrdner + @"\" + "PingTool");
                pfad = tempOrdner + @"\" + "PingTool";
            }
            

        }

        protected override void OnStartup(StartupEventArgs e)
        {
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            // Check to see if the number of processes with the same 
            // name as the current process is greater that one.
            // Because this process counts as one they will already
            // be an open process.
            //
            // And so if the number of processes open is more than one
            // then close te process that started last
            if (System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
            {
                // Runs before base.OnStartup raises Startup, so a second copy exits before a
                // folder is picked. Any same-named process counts.
                System.Environment.Exit(0);
            }
            base.OnStartup(e);
        }
    }
}
