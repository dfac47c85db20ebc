/*
 * Sets up the main window's shared state and runs its whole startup sequence: it finds the program
 * folder, builds a per-user folder tree under %APPDATA%\AdminsRobot, binds function-key and Ctrl
 * shortcuts, and runs the setup scripts runonce.cmd and run.cmd. It then loads options, object
 * files, actions, favorites and groups in a fixed order, builds columns and context menus, and
 * starts three UI timers. The order matters because later steps read fields that earlier steps
 * fill, for example the global objects path after the options and the localhost fallback after
 * both object files. The fixed-size arrays and path fields declared here are the state that the
 * other MainWindow methods share. GetDNS adds a name lookup that gives up after a timeout.
 */
namespace MaschinenStopp
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Threading;

    public partial class MainWindow : Window, IComponentConnector, IStyleConnector
    {
        public string version = "4.0.0.22";

        /// <summary>
        /// When true, the constructor calls Player_Version_Anpassungen right after the program
        /// folder and the AdminsRobotDir variable are set.
        /// </summary>
        public bool Player_Version;
        public int MAX_AKTIONENPROFAVORIT = 1000;

        /// <summary>
        /// When true, the constructor calls run_lgconvert once the user folder tree exists and
        /// before first-run detection.
        /// </summary>
        public bool lizenzcheck_durchfuehren = true;

        public bool lizenz_ok = true;

        public string lizenz_logtext = "";

        public int anzahl_lizenzen = 50;

        /// <summary>
        /// Expanded once when the field is initialised; userpath and every per-user folder are
        /// built beneath it.
        /// </summary>
        public string appdatapath = Environment.ExpandEnvironmentVariables("%APPDATA%");

        /// <summary>
        /// Kept only when the executable path from the command line contains no backslash;
        /// otherwise the constructor replaces it with the folder of the executable, without a
        /// trailing backslash.
        /// </summary>
        public string ardir = @"c:\temp";

        public string global_objektepath = "";

        public string local_objektepath = "";

        public string userpath;

        public string useractionpath;

        public string usergrouppath;

        public string usertemppath;

        public string usertaskpath;

        public string useroptionspath;

        public string userverlaufpath;

        public string userlogpath;

        /// <summary>
        /// Checked after both object files are read; a value of 0 makes the constructor add the
        /// local host through localhost_hinzufuegen.
        /// </summary>
        public int mypc_counter;

        public string usbfile = "usb.cfg";

        public int user_max = 2000;

        public string own_hostname;

        /// <summary>
        /// Both counters are set to the ListViewAktionen item count right after
        /// aktionenfenster_einlesen, so at startup they are equal.
        /// </summary>
        public int anzahl_aktionen_im_aktionenfenster;

        public int anzahl_aktionen_im_aktionenfenster_old;

        /// <summary>
        /// Recorded after GruppenEinlesen has filled ComboBoxGruppen during startup.
        /// </summary>
        private int AnzahlItemsInComboBoxGruppen;

        /// <summary>
        /// These object and machine tables have a fixed capacity of 10000 entries each, set when
        /// the fields are initialised.
        /// </summary>
        public MainWindow.aktionsobjekt[] myobjekt_aktiv = new MainWindow.aktionsobjekt[10000];

        public MainWindow.aktionsobjekt[] myobjekt_passiv = new MainWindow.aktionsobjekt[10000];

        public maschine[] mypc = new maschine[10000];

        public maschine[] mypc_aktiv = new maschine[10000];

        public MainWindow.gruppe[] mygroup = new MainWindow.gruppe[500];

        public MainWindow.spalte[] myspalte_objekte = new MainWindow.spalte[20];

        public MainWindow.spalte[] myspalte_auswahl = new MainWindow.spalte[20];

        public MainWindow.spalte[] myspalte3 = new MainWindow.spalte[20];

        /// <summary>
        /// Room for 1000 entries, and the same size applies to myaktion and contextmenue_array.
        /// </summary>
        public MainWindow.umgebung[] myumgebung = new MainWindow.umgebung[1000];

        /// <summary>
        /// Its Name is set from the COMPUTERNAME environment variable during startup, before
        /// VariablenSetzen runs.
        /// </summary>
        public maschine own_host = new maschine();

        private aktion[] myaktion = new aktion[1000];

        public string[] contextmenue_array = new string[1000];

        public aktionsfavoriten[] myaktionsfavoriten = new aktionsfavoriten[100];

        private bool LoggedOnUserIsAdmin;

        private ObservableCollection<PcData> _PcCollection = new ObservableCollection<PcData>();

        private ObservableCollection<PcData> _SelectedPcCollection = new ObservableCollection<PcData>();

        private string global_objects_file = "";

        private string local_objects_file = "";

        private string f1action = "";

        private string f2action = "";

        private string f3action = "";

        private string f4action = "";

        private string f5action = "";

        private string f6action = "";

        private string f7action = "";

        private string f8action = "";

        private string f9action = "";

        private string f10action = "";

        private string f11action = "";

        private string f12action = "";

        private string shiftf1action = "";

        private string shiftf2action = "";

        private string shiftf3action = "";

        private string shiftf4action = "";

        private string shiftf5action = "";

        private string shiftf6action = "";

        private string shiftf7action = "";

        private string shiftf8action = "";

        private string shiftf9action = "";

        private string shiftf10action = "";

        private string shiftf11action = "";

        private string shiftf12action = "";

        private string aktionsquelle = "";

        /// <summary>
        /// verlauf holds up to 10000 entries, the same figure that max_verlauf carries.
        /// </summary>
        public string[] verlauf = new string[10000];

        private int max_verlauf = 10000;

        public string[] variable_original = new string[100];

        public string[] variable_alias = new string[100];

        private string subnetmask = "";

        /// <summary>
        /// Tested after optionen_einlesen has run; only when it is false is the existing log read
        /// back at startup through logfile_einlesen("").
        /// </summary>
        private bool clearlogfileonstartup = true;

        /// <summary>
        /// Starts at 1 and is raised to 2 when logging.txt exists in the program folder; any value
        /// above 1 turns on the startup progress messages written with logg_error.
        /// </summary>
        private int loglevel = 1;

        private bool AR_Kopiervorgang_OK = true;

        private int freigabe_muss_geschlossen_werden_counter = -1;

        /// <summary>
        /// Sixteen slots, all starting empty.
        /// </summary>
        public string[] filterworte_array = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        private string filterwort = "";

        private string gemerkter_favorit_beim_filtern = "Alle";

        private string gemerktes_filterwort = "";

        private string filterwort_alt = "";

        public string[] openscript = new string[500];

        public string[] closescript = new string[500];

        public string ComboBoxFilterHighlighted = "";

        private string sich_discover_start_ip_address = "";

        private string sich_discover_anzahl = "";

        private string FilterWortTimeCounter_save = "";

        /// <summary>
        /// The constructor turns both items into disabled entries labelled "Fx" and "Ping".
        /// </summary>
        private ComboBoxItem ComboBoxF_TastenPlatzhalter = new ComboBoxItem();

        private ComboBoxItem ComboBoxPingPlatzhalter = new ComboBoxItem();

        private MenuItem AlleAktionenContextMenuAnwenden = new MenuItem();

        /// <summary>
        /// Each RoutedCommand below gets exactly one KeyGesture in the constructor and is bound to
        /// a matching Shortcut_Click handler on the window.
        /// </summary>
        private RoutedCommand cmndSettingsF1 = new RoutedCommand();

        private RoutedCommand cmndSettingsF10 = new RoutedCommand();

        private RoutedCommand cmndSettingsCTRLF = new RoutedCommand();

        private RoutedCommand cmndSettingsCTRLP = new RoutedCommand();

        private RoutedCommand cmndSettingsCTRLQ = new RoutedCommand();

        private RoutedCommand cmndSettingsCTRLS = new RoutedCommand();

        private RoutedCommand cmndSettingsESC = new RoutedCommand();

        private RoutedCommand cmndSettingsF11 = new RoutedCommand();

        private RoutedCommand cmndSettingsF12 = new RoutedCommand();

        private RoutedCommand cmndSettingsF2 = new RoutedCommand();

        private RoutedCommand cmndSettingsF3 = new RoutedCommand();

        private RoutedCommand cmndSettingsF4 = new RoutedCommand();

        private RoutedCommand cmndSettingsF5 = new RoutedCommand();

        private RoutedCommand cmndSettingsF6 = new RoutedCommand();

        private RoutedCommand cmndSettingsF7 = new RoutedCommand();

        private RoutedCommand cmndSettingsF8 = new RoutedCommand();

        private RoutedCommand cmndSettingsF9 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF1 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF10 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF11 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF12 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF2 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF3 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF4 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF5 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF6 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF7 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF8 = new RoutedCommand();

        private RoutedCommand cmndSettingsShiftF9 = new RoutedCommand();

        /// <summary>
        /// Startup runs entirely on the UI thread, and the setup scripts block it while they run.
        /// InitializeComponent must come first because the following steps use named controls such
        /// as TextBoxLogFilter and ComboBoxFilter.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            AlleUmgebungsvariablenHolen();

            this.TextBoxLogFilter.Visibility = Visibility.Hidden;
            this.ComboBoxFilter.Visibility = Visibility.Hidden;

            // Element 0 of the command-line arguments is the program's own file name. For example,
            // C:\Tools\AR\ar.exe gives LastBackSlash 8, and ardir becomes C:\Tools\AR.
            String CmdLine = Environment.GetCommandLineArgs()[0];
            int LastBackSlash = CmdLine.LastIndexOf("\\");
            if (LastBackSlash > -1)
            {
                ardir = CmdLine.Substring(0, LastBackSlash);
            }
            // When the executable runs from this one fixed build folder, ardir is redirected to
            // the fixed installation folder, so every path below and the ArShare folder resolve
            // there instead.
            if (ardir.Equals(@"C:\Users\lanrevik.lok\Documents\Visual Studio 2013\Projects\AdminsRobot\MaschinenStopp\bin\Release"))
            {
                ardir = @"C:\Program Files (x86)\AdminsRobot";
            }
            this.arshare = this.ardir + @"\ArShare";
            // Dialoge und gestartete Programme (HT, PingTool) lesen den Programmordner mit abschließendem \ aus AdminsRobotDir
            if (Environment.GetEnvironmentVariable("AdminsRobotDir") == null)
            {
                // A value that already exists, such as one inherited from the parent process, is
                // left unchanged. The variable is set only in this process's environment, so
                // processes it starts inherit it.
                Environment.SetEnvironmentVariable("AdminsRobotDir", this.ardir + "\\");
            }

            if (Player_Version)
            {
                this.Player_Version_Anpassungen();
            }

            // The file only has to exist; its contents are not read here.
            if (File.Exists(this.ardir + @"\logging.txt"))
            {
                this.loglevel = 2;
            }

            this.ComboBoxF_TastenPlatzhalter.Content = "Fx";
            this.ComboBoxF_TastenPlatzhalter.IsEnabled = false;
            this.ComboBoxPingPlatzhalter.Content = "Ping";
            this.ComboBoxPingPlatzhalter.IsEnabled = false;

            this.ButtonAusfuehrungAbbrechen.Visibility = Visibility.Hidden;
            this.TextBoxFilter.Visibility = Visibility.Hidden;
            this.ImageX.Visibility = Visibility.Hidden;
            this.ImageDown.Visibility = Visibility.Hidden;

            //  Tastaturkürzel
            this.cmndSettingsF1.InputGestures.Add(new KeyGesture(Key.F1, ModifierKeys.None));
            // With no modifier these bindings catch the plain keys F1 to F12 anywhere in the
            // window, because the bindings sit on the window itself.
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF1, this.Shortcut_ClickF1));

            this.cmndSettingsF2.InputGestures.Add(new KeyGesture(Key.F2, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF2, this.Shortcut_ClickF2));

            this.cmndSettingsF3.InputGestures.Add(new KeyGesture(Key.F3, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF3, this.Shortcut_ClickF3));

            this.cmndSettingsF4.InputGestures.Add(new KeyGesture(Key.F4, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF4, this.Shortcut_ClickF4));

            this.cmndSettingsF5.InputGestures.Add(new KeyGesture(Key.F5, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF5, this.Shortcut_ClickF5));

            this.cmndSettingsF6.InputGestures.Add(new KeyGesture(Key.F6, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF6, this.Shortcut_ClickF6));

            this.cmndSettingsF7.InputGestures.Add(new KeyGesture(Key.F7, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF7, this.Shortcut_ClickF7));

            this.cmndSettingsF8.InputGestures.Add(new KeyGesture(Key.F8, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF8, this.Shortcut_ClickF8));

            this.cmndSettingsF9.InputGestures.Add(new KeyGesture(Key.F9, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF9, this.Shortcut_ClickF9));

            this.cmndSettingsF10.InputGestures.Add(new KeyGesture(Key.F10, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF10, this.Shortcut_ClickF10));

            this.cmndSettingsF11.InputGestures.Add(new KeyGesture(Key.F11, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF11, this.Shortcut_ClickF11));

            this.cmndSettingsF12.InputGestures.Add(new KeyGesture(Key.F12, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsF12, this.Shortcut_ClickF12));

            // The Shift variants reuse the same keys with ModifierKeys.Shift, so Shift+F1 and F1
            // reach different handlers.
            this.cmndSettingsShiftF1.InputGestures.Add(new KeyGesture(Key.F1, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF1, this.Shortcut_ClickShiftF1));

            this.cmndSettingsShiftF2.InputGestures.Add(new KeyGesture(Key.F2, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF2, this.Shortcut_ClickShiftF2));

            this.cmndSettingsShiftF3.InputGestures.Add(new KeyGesture(Key.F3, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF3, this.Shortcut_ClickShiftF3));

            this.cmndSettingsShiftF4.InputGestures.Add(new KeyGesture(Key.F4, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF4, this.Shortcut_ClickShiftF4));

            this.cmndSettingsShiftF5.InputGestures.Add(new KeyGesture(Key.F5, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF5, this.Shortcut_ClickShiftF5));

            this.cmndSettingsShiftF6.InputGestures.Add(new KeyGesture(Key.F6, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF6, this.Shortcut_ClickShiftF6));

            this.cmndSettingsShiftF7.InputGestures.Add(new KeyGesture(Key.F7, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF7, this.Shortcut_ClickShiftF7));

            this.cmndSettingsShiftF8.InputGestures.Add(new KeyGesture(Key.F8, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF8, this.Shortcut_ClickShiftF8));

            this.cmndSettingsShiftF9.InputGestures.Add(new KeyGesture(Key.F9, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF9, this.Shortcut_ClickShiftF9));

            this.cmndSettingsShiftF10.InputGestures.Add(new KeyGesture(Key.F10, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF10, this.Shortcut_ClickShiftF10));

            this.cmndSettingsShiftF11.InputGestures.Add(new KeyGesture(Key.F11, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF11, this.Shortcut_ClickShiftF11));

            this.cmndSettingsShiftF12.InputGestures.Add(new KeyGesture(Key.F12, ModifierKeys.Shift));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsShiftF12, this.Shortcut_ClickShiftF12));

            this.cmndSettingsCTRLF.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsCTRLF, this.Shortcut_ClickCTRLF));

            this.cmndSettingsCTRLP.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsCTRLP, this.Shortcut_ClickCTRLP));

            this.cmndSettingsCTRLQ.InputGestures.Add(new KeyGesture(Key.Q, ModifierKeys.Control));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsCTRLQ, this.Shortcut_ClickCTRLQ));

            this.cmndSettingsCTRLS.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsCTRLS, this.Shortcut_ClickCTRLS));

            // Escape is bound with no modifier, like the plain function keys.
            this.cmndSettingsESC.InputGestures.Add(new KeyGesture(Key.Escape, ModifierKeys.None));
            base.CommandBindings.Add(new CommandBinding(this.cmndSettingsESC, this.Shortcut_ClickESC));

            // Directories und Files festlegen
            this.userpath = this.appdatapath + @"\AdminsRobot";
            // Personal objects live directly in the user folder, so local_objects_file is
            // %APPDATA%\AdminsRobot\PersonalObjects.txt.
            this.local_objektepath = this.userpath;
            this.local_objects_file = this.local_objektepath + @"\PersonalObjects.txt";
            // Directory.CreateDirectory also creates missing parent folders and does nothing when
            // the folder exists, so these calls are safe on every start.
            Directory.CreateDirectory(this.userpath);

            // The Actions folder is not created here on purpose: whether it exists is what the
            // first-run check below tests, and it is created only in that check's first-run
            // branch.
            this.useractionpath = this.userpath + @"\Actions";

            this.usergrouppath = this.userpath + @"\Groups";
            Directory.CreateDirectory(this.usergrouppath);

            this.usertemppath = this.userpath + @"\temp";
            Directory.CreateDirectory(this.usertemppath);
            Directory.CreateDirectory(this.usertemppath + @"\Ping");
            Directory.CreateDirectory(this.usertemppath + @"\Wake-On-Lan");

            this.userverlaufpath = this.usertemppath + @"\Recent";
            Directory.CreateDirectory(this.userverlaufpath);

            this.usertaskpath = this.userpath + @"\Tasks";
            Directory.CreateDirectory(this.usertaskpath);
            Directory.CreateDirectory(this.usertaskpath + @"\cmd");
            Directory.CreateDirectory(this.usertaskpath + @"\processed");

            this.userlogpath = this.userpath + @"\Log";
            Directory.CreateDirectory(this.userlogpath);

            // Options are kept in the user folder itself and not in a subfolder.
            this.useroptionspath = this.userpath;

            Directory.CreateDirectory(this.usertemppath + @"\Discover");

            string temppfad = Environment.ExpandEnvironmentVariables("%TEMP%");
            // This PingTool folder sits under the system %TEMP% folder and not under the user
            // folder tree.
            if (!Directory.Exists(temppfad + @"\PingTool"))
            {
                Directory.CreateDirectory(temppfad + @"\PingTool");
            }

            if (this.lizenzcheck_durchfuehren)
            {
                this.run_lgconvert();
            }

            // The Actions folder marks whether first-run setup is needed. If it exists,
            // runonce.cmd runs only when ArShare\PortCheck.exe is missing. If it does not exist,
            // the folder is created first and runonce.cmd runs. A failed runonce.cmd is therefore
            // retried on later starts only through the PortCheck.exe test, and only while that
            // file is still absent.
            Boolean muss_ersteinrichtung_durchgefuehren = false;
            // Auf Ersteinrichtung prüfen
            {
                if (Directory.Exists(useractionpath))
                {
                    muss_ersteinrichtung_durchgefuehren = false;
                    //Wenn Erweiterungen noch nicht angelegt wurden
                    if (!File.Exists(this.ardir + @"\ArShare\PortCheck.exe"))
                    {
                        try
                        {
                            // UseShellExecute false together with CreateNoWindow true starts the
                            // script without a console window. WaitForExit blocks the constructor
                            // until the script finishes.
                            Process process = new Process();
                            ProcessStartInfo psi = new ProcessStartInfo();
                            process.StartInfo = psi;
                            psi.CreateNoWindow = true;
                            psi.UseShellExecute = false;
                            psi.FileName = this.ardir + @"\runonce.cmd";
                            psi.WindowStyle = ProcessWindowStyle.Normal;
                            psi.Arguments = "";
                            process.Start();
                            process.WaitForExit();
                            process.Close();
                        }
                        catch (Exception ex)
                        {
                            // The message includes the script path, so a missing runonce.cmd can
                            // be told apart from other failures.
                            MessageBox.Show(ex.Message + " (" + this.ardir + @"\runonce.cmd)");
                        }
                    }
                }
                else
                {
                    muss_ersteinrichtung_durchgefuehren = true;
                    // The folder is created before the script runs, so later starts take the other
                    // branch even if the script fails.
                    Directory.CreateDirectory(useractionpath);
                    try
                    {
                        Process process = new Process();
                        ProcessStartInfo psi = new ProcessStartInfo();
                        process.StartInfo = psi;
                        psi.CreateNoWindow = true;
                        psi.UseShellExecute = false;
                        psi.FileName = this.ardir + @"\runonce.cmd";
                        psi.WindowStyle = ProcessWindowStyle.Normal;
                        psi.Arguments = "";
                        process.Start();
                        process.WaitForExit();
                        process.Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + " (" + this.ardir + @"\runonce.cmd)");
                    }
                }
            }


            // RUN
            // Es muss auf jeden Fall ausgeführt werden
            //
            try
            {
                // run.cmd runs on every start, after the first-run script, and the constructor
                // waits for it to finish.
                Process process = new Process();
                ProcessStartInfo psi = new ProcessStartInfo();
                process.StartInfo = psi;
                psi.CreateNoWindow = true;
                psi.UseShellExecute = false;
                psi.FileName = this.ardir + @"\run.cmd";
                psi.WindowStyle = ProcessWindowStyle.Normal;
                psi.Arguments = "";
                process.Start();
                process.WaitForExit();
                process.Close();
            }
            catch (Exception ex)
            {
                // Any failure, including a missing run.cmd, is ignored and startup goes on.
                string message = ex.Message;
            }

            if (muss_ersteinrichtung_durchgefuehren)
            {
                this.ersteinrichtung_todo_einblenden("FirstStart");
            }
            else
            {
                this.ersteinrichtung_todo_einblenden("ToDo");
            }

            // own_hostname holen
            this.own_hostname = Environment.GetEnvironmentVariable("COMPUTERNAME");
            this.own_host.Name = this.own_hostname;

            // VariablenSetzen runs after own_hostname and own_host.Name are known.
            this.VariablenSetzen();

            // Einlesen Optionen
            //
            if (this.loglevel > 1)
            {
                this.logg_error("======== Start ========");
            }
            if (this.loglevel > 1)
            {
                this.logg_error("Optionen werden eingelesen...");
            }
            // The options must be read before global_objects_file is built below, because
            // global_objektepath starts empty.
            this.optionen_einlesen();

            //aktuelle Globalen Objekte einstellen
            this.global_objects_file = this.global_objektepath + @"\GlobalObjects.txt";

            // Einlesen current.txt
            //
            if (this.loglevel > 1)
            {
                this.logg_error("current.txt wird eingelesen...");
            }

            //alle alten zeitbasierten FIllelist Backupfiles löschen
            bool nicht_löschen = true;
            // Deletes every file at the top level of the Recent folder except those whose
            // lower-cased full path contains current.txt or currentfavorite.txt. Both names are
            // needed, since "currentfavorite.txt" does not contain "current.txt". Subfolders are
            // not touched.
            foreach (string myFile in Directory.GetFiles(this.userverlaufpath))
            {
                nicht_löschen = true;
                if (myFile.ToLower().Contains("current.txt")) { nicht_löschen = false; }
                if (myFile.ToLower().Contains("currentfavorite.txt")) { nicht_löschen = false; }
                if (nicht_löschen) { File.Delete(myFile); }
            }
            //ContextMenüs von Fillelist aufbauen
            this.ContextMenuLogfileFensterAufbauen();

            //Fx-Combobox füllen
            this.F_Tasten_ComboBox_fuellen();

            //Ping-Combobox füllen
            this.Ping_ComboBox_fuellen();

            //Logfile einlesen, wenn nicht auf true gestellt
            if (this.loglevel > 1)
            {
                this.logg_error("Logfile wird eingelesen...");
            }
            if (!this.clearlogfileonstartup)
            {
                this.logfile_einlesen("");
            }

            // Globalen Objectfile einlesen
            this.objekte_einlesen(this.global_objects_file);

            // PersonalObjects einlesen
            this.objekte_einlesen(this.local_objects_file);

            //Localhost hinzufügen, falls keine Objekte vorhanden sind
            if (this.mypc_counter == 0)
            {
                this.localhost_hinzufuegen();
            }

            // Einlesen Aktionsmenü
            if (this.loglevel > 1)
            {
                this.logg_error("Aktionen werden eingelesen...");
            }
            // The action window is loaded before the counters are sampled, so both counters hold
            // the loaded item count.
            this.aktionenfenster_einlesen();
            this.anzahl_aktionen_im_aktionenfenster = this.ListViewAktionen.Items.Count;
            this.anzahl_aktionen_im_aktionenfenster_old = this.anzahl_aktionen_im_aktionenfenster;

            // Einlesen Alle-Aktions-Fenster
            this.alleaktionenfenster_einlesen();

            // Einlesen Favoriten
            if (this.loglevel > 1)
            {
                this.logg_error("ActionFavorites werden eingelesen...");
            }
            // Favorites are read before currentfavorite.txt is applied below, because
            // AktionenAnzeigen selects by favorite name.
            this.ActionFavoritesEinlesen();

            // Einlesen Aktionsmenü
            {
                String currentfavorite;

                currentfavorite = "";
                try
                {
                    // Only the first line is read. If the file is missing or cannot be read,
                    // currentfavorite stays an empty string, and an empty file makes ReadLine
                    // return null, which is then passed on as is.
                    StreamReader sr = new StreamReader(this.usertemppath + @"\recent\currentfavorite.txt", Encoding.Default);
                    currentfavorite = sr.ReadLine();
                    sr.Close();
                }
                catch (Exception)
                {
                }
                // The Recent folder was created with a capital R; Windows paths ignore case, so
                // the lower-case "recent" in the path above points to the same folder.
                this.AktionenAnzeigen(currentfavorite);

                // Gruppen einlesen
                {
                    if (this.loglevel > 1)
                    {
                        this.logg_error("Gruppen werden eingelesen...");
                    }
                    this.GruppenEinlesen();
                    // The first group entry is selected right after the groups are read.
                    this.ComboBoxGruppen.SelectedIndex = 0;

                    //ContextMenüs von Fillelist aufbauen
                    this.ContextMenuAlleAktionenFensterAufbauen();
                    this.ContextMenuAlleObjekteFensterAufbauen();

                    //Anzahlen
                    this.LabelAnzahlAlleAktionenAktualisieren();
                    this.LabelAnzahlObjekteAktualisieren();
                    this.LabelAnzahlAlleObjekteAktualisieren();

                    // This sets the first column of ListViewAlleAktionen to 400, but the later
                    // assignment of 261 further down replaces it before the constructor returns.
                    GridView gridView = this.ListViewAlleAktionen.View as GridView;
                    gridView.Columns[0].Width = 400;
                    this.TextBoxSuchen.Focus();
                    this.TextBoxSuchen.SelectAll();
                    // Sampled after GruppenEinlesen and the selection above, so it reflects the
                    // groups as loaded at startup.
                    this.AnzahlItemsInComboBoxGruppen = this.ComboBoxGruppen.Items.Count;

                    // Spalten erstellen
                    if (this.loglevel > 1)
                    {
                        this.logg_error("Spalten werden erstellt...");
                    }

                    // The columns must exist before spaltenbreiten_einstellen applies their
                    // widths.
                    this.SpaltenErstellen_AlleObjekte();
                    this.SpaltenErstellen_SelectedObjekte();
                    this.spaltenbreiten_einstellen();

                    // Unterschiedliche Timer erstellen
                    DispatcherTimer timer = new DispatcherTimer();
                    timer.Tick += new EventHandler(this.dispatcherTimer_Tick);
                    timer.Interval = new TimeSpan(0, 0, 3);
                    timer.Start();

                    DispatcherTimer timerNeu = new DispatcherTimer();
                    timerNeu.Tick += new EventHandler(this.dispatcherTimerNeu_Tick);
                    timerNeu.Interval = new TimeSpan(0, 0, 0, 0, 200);
                    timerNeu.Start();

                    DispatcherTimer timerSekunde = new DispatcherTimer();
                    timerSekunde.Tick += new EventHandler(this.dispatcherTimerSekunde_Tick);
                    timerSekunde.Interval = new TimeSpan(0, 0, 1);
                    timerSekunde.Start();
                    if (this.loglevel > 1)
                    {
                        this.logg_error("Timer wurde erstellt...");
                    }

                    // Autorisierung prüfen
                    this.LoggedOnUserIsAdmin = this.isAdmin();

                    // Filter benutzen
                    this.filter_txt_einlesen();

                    //Filterworte einlesen
                    this.FilterworteEinlesen();

                    //Backup-Verzeichnisse anlegen
                    {
                        try
                        {
                            // Failures while creating the backup folders are ignored, so startup
                            // goes on without them.
                            Directory.CreateDirectory(this.usertemppath + @"\BackupActions");
                            Directory.CreateDirectory(this.usertemppath + @"\BackupFilesFolder");
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // psexec and pslist are each started once with /accepteula, only when present,
                    // and without waiting, so startup does not block on them.
                    if (psexec_vorhanden())
                    {
                        this.ProzessStarten_NoWaitForExit(this.ardir + @"\psexec.exe", "/accepteula");
                    }

                    if (pslist_vorhanden())
                    {
                        this.ProzessStarten_NoWaitForExit(this.ardir + @"\pslist.exe", "/accepteula");
                    }

                    // Tooltip für lokales Anwenden
                    this.ImageLokalAnwenden.ToolTip = "Aktion lokal anwenden auf " + this.own_hostname;

                    // Spaltenbreite im ListView
                    //
                    ((GridView)this.ListViewAlleAktionen.View).Columns[0].Width = 261.0;

                    //Logged On User
                    this.LabelUser.Content = System.Environment.UserDomainName + @"\" + System.Environment.UserName;

                    //DOmainUserList erzeugen
                    CreateDomainUserList();
                }
            }
        }

        public string GetDNS(string ip, int timeout)
        {
            try
            {
                GetHostEntryHandler getHostEntryHandler = new GetHostEntryHandler(Dns.GetHostEntry);
                IAsyncResult ar = getHostEntryHandler.BeginInvoke(ip, null, null);
                return !ar.AsyncWaitHandle.WaitOne(timeout, false) ? "0.0.0.0" : getHostEntryHandler.EndInvoke(ar).AddressList[0].ToString();
            }
            catch (Exception)
            {
                return "0.0.0.0";
            }
        }
    }
}
