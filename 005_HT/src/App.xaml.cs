/*
 * Captures the command-line arguments at startup into the static array, or uses the local machine
 * name when no argument is given.
 */
using System;
using System.Windows;

namespace HT
{
   /// <summary>
   /// Interaction logic for App.xaml
   /// </summary>
   public partial class App : Application
   {
      public static string[] mArgs;
      
      private void Application_Startup(object sender, StartupEventArgs e)
      {
         if ( e.Args.Length == 0 )
         {
            Array.Resize ( ref mArgs, 1 );
            mArgs[0] = Environment.MachineName;
         }
         else
         {
            mArgs = e.Args;
         }
      }
   }
}
