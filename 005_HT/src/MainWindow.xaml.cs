/*
 * Checks the health of one host and shows the results as traffic-light images and labels in the
 * main window. The constructor does all the work on the UI thread while a small dialog is shown.
 * It takes the host name from App.mArgs, so Application_Startup must have filled that array first.
 * It pings the host, and only when the host answers does it read the OS name from the remote
 * registry and the disk, RAM and uptime performance counters. Each result is also added to a text
 * report, and the buttons copy that report or start external tools against the same host.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Runtime;
using System.Net.NetworkInformation;
using Microsoft.Win32;


namespace HT
{
   public partial class MainWindow : Window
   {
      /// <summary>
      /// Set once in the constructor and read again by the ping and process buttons.
      /// </summary>
      private string hostname;
      /// <summary>
      /// Holds the report as CRLF-separated lines, built up in the constructor and copied by
      /// ButtonZwischenablage_Click.
      /// </summary>
      private string ClipboardText = "";

      public MainWindow()
      {
         InitializeComponent();
         
         var args = App.mArgs;

         float uptime = 0f;
         float freeSpaceC = 0f;
         float freeRam = 0f;

         // Only the first argument is used, and any further arguments are ignored.
         hostname = args[0];
         
         string stPing = "";
         string stDisk = "";
         string stRam = "";
         string stLastBoot = "";
         
         // The dialog is shown before the checks and closed after them, so it stays visible while
         // the ping and counter reads block the thread.
         StartDlgBox StartDlg = new StartDlgBox();

         StartDlg.LabelUeberprueft.Content = hostname + " wird überprüft...";
         
         StartDlg.Show();

         LabelHostname.Content = hostname;
         
         // Returns either the round-trip time in milliseconds as digits, or the exact text "nicht
         // erreichbar", which the comparison below relies on.
         string ping = ComplexPing(hostname); 
         
         ClipboardText = ClipboardText + hostname + '\r' + '\n';
         
         if ( ping != "nicht erreichbar" )
         {
             // Ping-Werte auf dem Hauptformular setzen
             if (ping == "0") ping = "1";
             
             // A 0 ms reply has already been raised to 1, so the label never shows 0 ms.
             LabelPing.Content = ping + " ms";
             // The value is parsed safely here because ComplexPing returns only digits on success.
             // Below 20 ms is OK, 20 to 49 is Warnung and 50 or more is Kritisch, so for example
             // 35 ms gives Warnung.
             int p = int.Parse(ping);
             if ( p < 20 )
             {
                ImagePingOK.Visibility = Visibility.Visible;
                ImagePingWarnung.Visibility = Visibility.Hidden;
                ImagePingFehler.Visibility = Visibility.Hidden;
                stPing = "OK";
             }
             if ( p >= 20 && p < 50 )
             {
                ImagePingOK.Visibility = Visibility.Hidden;
                ImagePingWarnung.Visibility = Visibility.Visible;
                ImagePingFehler.Visibility = Visibility.Hidden;
                stPing = "Warnung";
             }
             if ( p >= 50 ) 
             {
                ImagePingOK.Visibility = Visibility.Hidden;
                ImagePingWarnung.Visibility = Visibility.Hidden;
                ImagePingFehler.Visibility = Visibility.Visible;
                stPing = "Kritisch";
             }
             
             // Any exception from the registry or the counters jumps to the empty catch. Labels
             // already set keep their values, the remaining status strings stay empty, and the
             // report shows "()" for them.
             try
             {
                //Maschine ist erreichbar also starte die anderen Checks
                
                // Holen des Betriebssystems aus der Remote Registry:
                string Betriebssystem = GetOsVersion(hostname);
                // GetOsVersion returns "Name:X, Version:Y". Removing "Name:" and cutting at the
                // first comma leaves only X, so "Name:Windows 10 Pro, Version:6.3" becomes
                // "Windows 10 Pro", and the failure text "Unbekannt, Unbekannt" becomes
                // "Unbekannt".
                Betriebssystem = Betriebssystem.Replace("Name:","");
                Betriebssystem = Betriebssystem.Substring(0, Betriebssystem.IndexOf(','));
                LabelBetriebssystem.Content = Betriebssystem;
                ClipboardText = ClipboardText + "Betriebssystem: " + Betriebssystem + '\r' + '\n';
               //Get the perfomance counter value for Uptime:
               PerformanceCounter c_up = new PerformanceCounter();
               PerformanceCounter c_diskfree = new PerformanceCounter();
               c_diskfree.MachineName = hostname;
               c_diskfree.CategoryName = "LogicalDisk";
               c_diskfree.CounterName = "Free Megabytes";
               c_diskfree.InstanceName = "C:";
               // The counter reports megabytes, so dividing by 1024 gives gigabytes. For example,
               // 2560 MB becomes 2.5, which is then rounded to one decimal.
               freeSpaceC = c_diskfree.NextValue() / 1024;
               c_diskfree.Dispose();
               
               freeSpaceC = (float)(Math.Round(freeSpaceC, 1));
               
               PerformanceCounter c_ramfree = new PerformanceCounter();
               c_ramfree.MachineName = hostname;
               c_ramfree.CategoryName = "Memory";
               c_ramfree.CounterName = "Available MBytes";
               // Available MBytes is used as megabytes and compared with the 100 and 50 limits
               // below without conversion.
               freeRam = c_ramfree.NextValue();
               c_ramfree.Dispose();
               
               //Get the perfomance counter value for uptime:
               c_up.MachineName = hostname;
               c_up.CategoryName = "System";
               c_up.CounterName = "System Up Time";
               uptime = c_up.NextValue();
               // The first reading of a counter can be 0 because it needs an earlier sample, so
               // only the second value is kept.
               uptime = c_up.NextValue();
               c_up.Dispose();
               
               // Converts seconds to days, so 259200 s becomes 3.0, which falls into the Warnung
               // range below.
               uptime = uptime/60/60/24;
               uptime = (float)(Math.Round(uptime, 1));
               
               LabelDiskFreeC.Content = freeSpaceC.ToString() + " GB";
               LabelReboot.Content = uptime.ToString() + " Tagen";
               LabelFreeRam.Content = freeRam.ToString() + " MB";
               
               // The RAM comparison below sets all three RAM images again.
               ImageRamFehler.Visibility = Visibility.Hidden;
               ImageRamOK.Visibility = Visibility.Visible;

               //Festplattenvergleich:
               //Zielwert:  >= 1G           = OK
               //           < 1G && > 500M = Warnung
               //           <= 500M         = Kritisch
               if ( freeSpaceC >= 1 )
               {
                  ImageFestplatteOK.Visibility = Visibility.Visible;
                  ImageFestplatteWarnung.Visibility = Visibility.Hidden;
                  ImageFestplatteFehler.Visibility = Visibility.Hidden;
                  stDisk = "OK";
               }

               // The limits are in gigabytes. Exactly 0.5 counts as Kritisch, and 0.7 counts as
               // Warnung.
               if (freeSpaceC < 1 && freeSpaceC > 0.5)
               {
                  ImageFestplatteOK.Visibility = Visibility.Hidden;
                  ImageFestplatteWarnung.Visibility = Visibility.Visible;
                  ImageFestplatteFehler.Visibility = Visibility.Hidden;
                  stDisk = "Warnung";
               }

               if (freeSpaceC <= 0.5)
               {
                  ImageFestplatteOK.Visibility = Visibility.Hidden;
                  ImageFestplatteWarnung.Visibility = Visibility.Hidden;
                  ImageFestplatteFehler.Visibility = Visibility.Visible;
                  stDisk = "Kritisch";
               }

               //Arbeitsspeichervergleich:
               //Zielwert:  >= 100M         = OK
               //           < 100M && > 50M = Warnung
               //           <= 50M          = Kritisch
               if (freeRam >= 100)
                {
                   ImageRamOK.Visibility = Visibility.Visible;
                   ImageRamWarnung.Visibility = Visibility.Hidden;
                   ImageRamFehler.Visibility = Visibility.Hidden;
                   stRam = "OK";
                }

                if (freeRam < 100 && freeRam > 50)
                {
                   ImageRamOK.Visibility = Visibility.Hidden;
                   ImageRamWarnung.Visibility = Visibility.Visible;
                   ImageRamFehler.Visibility = Visibility.Hidden;
                   stRam = "Warnung";
                }

                if (freeRam <= 50)
                {
                   ImageRamOK.Visibility = Visibility.Hidden;
                   ImageRamWarnung.Visibility = Visibility.Hidden;
                   ImageRamFehler.Visibility = Visibility.Visible;
                   stRam = "Kritisch";
                }

               //Last Boot:

               if (uptime < 3)
               {
                  // Here a low uptime is good. A reboot less than 3 days ago is OK, 3 to under 7
                  // days is Warnung and 7 days or more is Kritisch.
                  ImageRebootOK.Visibility = Visibility.Visible;
                  ImageRebootWarnung.Visibility = Visibility.Hidden;
                  ImageRebootFehler.Visibility = Visibility.Hidden;
                  stLastBoot = "OK";
               }

               if (uptime >= 3 && uptime < 7)
               {
                  ImageRebootOK.Visibility = Visibility.Hidden;
                  ImageRebootWarnung.Visibility = Visibility.Visible;
                  ImageRebootFehler.Visibility = Visibility.Hidden;
                  stLastBoot = "Warnung";
               }

               if (uptime >= 7)
               {
                  ImageRebootOK.Visibility = Visibility.Hidden;
                  ImageRebootWarnung.Visibility = Visibility.Hidden;
                  ImageRebootFehler.Visibility = Visibility.Visible;
                  stLastBoot = "Kritisch";
               }

             }
             catch (Exception)
             {
             
             }
         }
         else
         {
            // Es konnte nicht gepingt werden. Verstecken der Grafiken, und der Textausgabe

            LabelPing.Content = ping;
            
            ImagePingOK.Visibility = Visibility.Hidden;
            ImagePingWarnung.Visibility = Visibility.Hidden;
            ImagePingFehler.Visibility = Visibility.Hidden;
            // Without a ping reply no other check runs, so the disk, RAM and reboot labels keep
            // whatever they held, and their statuses are reported as Unbekannt.
            stPing = "Kritisch";

            stDisk = "Unbekannt";
            stRam = "Unbekannt";
            stLastBoot = "Unbekannt";
         }
         
         StartDlg.Close();
         
         // The report reads back the label contents rather than the numeric variables, so it
         // matches what the window shows.
         ClipboardText = ClipboardText + "Ping: " + LabelPing.Content + " (" + stPing + ")" + '\r' + '\n';
         ClipboardText = ClipboardText + "Freier Festplattenspeicher: " + LabelDiskFreeC.Content + " (" + stDisk + ")" + '\r' + '\n';
         ClipboardText = ClipboardText + "Freier Hauptspeicher: " + LabelFreeRam.Content + " (" + stRam + ")" + '\r' + '\n';
         ClipboardText = ClipboardText + "letzter Reboot vor: " + LabelReboot.Content + " (" + stLastBoot + ")" + '\r' + '\n';
      }

      /// <summary>
      /// Opens HKLM on the remote machine and reads the product name and version. Any failure, such
      /// as an unreachable host, denied access or a missing key, returns "Unbekannt, Unbekannt".
      /// That text keeps the comma the caller's Substring needs.
      /// </summary>
      public string GetOsVersion(string hostname)
      {
         try
         {
             using (RegistryKey registryKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, hostname))
             {
                 using (RegistryKey winNTCurrentVersion = registryKey.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\"))
                 {
                     return string.Format("Name:{0}, Version:{1}",
                         winNTCurrentVersion.GetValue("ProductName"),
                         winNTCurrentVersion.GetValue("CurrentVersion"));
                 }
             }
         }
         catch (Exception)
         {
            return "Unbekannt, Unbekannt";
         }
      }

      /// <summary>
      /// Sends one echo request with a 32-byte payload, a 10 second timeout, a TTL of 64 and
      /// fragmentation disabled. It returns the round-trip time as text, or "nicht erreichbar" for
      /// any non-success status or exception, such as a name that cannot be resolved.
      /// </summary>
      public static string ComplexPing(string hostname)
      {
         Ping pingSender = new Ping();
         string stRetString = "";
         
         // Create a buffer of 32 bytes of data to be transmitted. 
         string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
         byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);

         // Wait 10 seconds for a reply. 
         int timeout = 10000;

         // Set options for transmission: 
         // The data can go through 64 gateways or routers 
         // before it is destroyed, and the data packet 
         // cannot be fragmented. 
         PingOptions options = new PingOptions(64, true);
         try
         {
            PingReply reply = pingSender.Send (hostname, timeout, buffer, options);
            if (reply.Status == IPStatus.Success)
            {
               Console.WriteLine("Address: {0}", reply.Address.ToString());
               Console.WriteLine("RoundTrip time: {0}", reply.RoundtripTime);
               // IPv6 replies carry no options.
               Console.WriteLine("Time to live: {0}", reply.Options?.Ttl);
               Console.WriteLine("Don't fragment: {0}", reply.Options?.DontFragment);
               Console.WriteLine("Buffer size: {0}", reply.Buffer.Length);
               Console.WriteLine(reply.Status);
           
               stRetString = reply.RoundtripTime.ToString();
            }
            else 
            {
               stRetString = "nicht erreichbar";
            }
         }
         catch (Exception)
         {
            stRetString = "nicht erreichbar";
         }
         finally
         {
            // Runs on every path, so the Ping object is released whether Send succeeds, fails or
            // throws.
            pingSender.Dispose();
         }
         return stRetString;
      }
      
      private void ButtonZwischenablage_Click(object sender, RoutedEventArgs e)
      {
         try
         {
            // Errors while setting the clipboard, for example when another process holds it, are
            // ignored and nothing is copied.
            Clipboard.SetText(ClipboardText);
         }
         catch (Exception)
         {}
      }
      
      public void msg(string text)
      {
         MessageBox.Show(text);
      }
       
      /// <summary>
      /// Starts a separate ping.exe console window that pings the host continuously because of -t.
      /// Close only releases this handle, and the ping keeps running until the user stops it.
      /// </summary>
      private void ButtonPing_Click(object sender, RoutedEventArgs e)
      {
          Process ExternalProcess = new Process(); 
          ProcessStartInfo pProcStart = new ProcessStartInfo();
          
          ExternalProcess.StartInfo = pProcStart;

          pProcStart.CreateNoWindow = false;
          pProcStart.UseShellExecute = false;
          pProcStart.FileName = "ping.exe";
          pProcStart.WindowStyle = ProcessWindowStyle.Normal;
          
          pProcStart.Arguments = "-t " + hostname;
          
          ExternalProcess.Start();
          ExternalProcess.Close();
      }
      private void ButtonProzesse_Click(object sender, RoutedEventArgs e)
      {
          // The executable name is appended directly to the expanded variable, so the variable
          // must end with a path separator. If it is undefined, the text stays unexpanded as
          // "%AdminsRobotDir%".
          string st = System.Environment.ExpandEnvironmentVariables("%AdminsRobotDir%") + "ProcessTool.exe";
          Process ExternalProcess = new Process(); 
          ProcessStartInfo pProcStart = new ProcessStartInfo();
          
          ExternalProcess.StartInfo = pProcStart;

          pProcStart.CreateNoWindow = false;
          pProcStart.UseShellExecute = false;
          pProcStart.FileName = st;
          pProcStart.WindowStyle = ProcessWindowStyle.Normal;
          
          // The tool receives the host name as its only argument.
          pProcStart.Arguments = hostname;
          
          ExternalProcess.Start();
          ExternalProcess.Close();
      }
   }
}
