/*
 * Watches network hosts by pinging them over and over. Each file directly in App.pfad names one
 * host, and the file's first line is its description. A 2-second DispatcherTimer first rebuilds
 * the ListView rows from the ping output that the previous round left in temp\<name>.txt. It
 * compares each new result with the row's former status text to detect changes, beep, log and
 * launch PingNotifier.exe for monitored hosts. It then starts a fresh ping.exe per host, and a
 * thread-pool work item writes that output back into temp. A 200 ms timer handles automatic
 * snapshots, the snapshot counter and Ctrl+V inserts; shared fields carry response time, colour,
 * monitor lists and saved selection between these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

//Dieses Programm dient zur Überwachung von Netzwerk-Objekten (PCs etc.) via mehrerer Ping-Durchläufe,
//Rohdaten werden in Windows-Vorgängen-temp abgelegt. Eine Sicht der Daten gibt es im WPF
namespace Netzwerkstatus_V9
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private static string asyncPingKontrolle = "";
        private AutoResetEvent resetEvent = new AutoResetEvent(false);
        /// <summary>
        /// When true, a status change of a row beeps in listeTeilnehmer; ImageSound_Click toggles
        /// it, and it starts enabled to match the hidden ImageNoSound.
        /// </summary>
        public bool sound = true;
        /// <summary>
        /// While true, PingDurchfuehren starts no ping processes and SnapshotErstellen returns at
        /// once. The timers keep ticking, so rows are still rebuilt from the last temp files and
        /// their statuses stop changing.
        /// </summary>
        public bool pause;

        //Variablen
        //Taktgeber
        DispatcherTimer taktgeber = new DispatcherTimer();

        //Asynchroner Lesetaktgeber
        DispatcherTimer taktgeberlesen = new DispatcherTimer();

        //Einstellungen des Ordner, welcher überwacht werden soll
        DirectoryInfo folder = new DirectoryInfo(App.pfad);

        //Snapshot (Variablen)
        DateTime snapshot_time;
        /// <summary>
        /// Seconds between automatic snapshots, compared in taktgeberlesen_tick against
        /// snapshot_time; Neue_Snapshot_Werte replaces it with the value from
        /// TextBoxSnapshotIntervall once that passes validation.
        /// </summary>
        Int32 snapshot_alle_x_sekunden = 10;

        //Monitore (Variablen)
        public Int32 anzahl_PingMonitore_IfExists;
        /// <summary>
        /// Names, not indexes, of the rows selected before a rebuild, so they can be found again in
        /// the new list; holds up to 1000 names and anzahl_markierte tells how many slots are in
        /// use.
        /// </summary>
        public String[] markierte_objekte = new String[1000];
        public Int32 anzahl_markierte;
        /// <summary>
        /// Mirror of the file names in MonitorIfExists, refilled by PingMonitoreEinlesen on every
        /// rebuild; PingNotifier overwrites a matched slot with "&lt;geloescht&gt;" until the next
        /// refill.
        /// </summary>
        public String[] PingMonitore_IfExists = new String[1000];
        public Int32 anzahl_PingMonitore_IfNotExists;
        /// <summary>
        /// Same scheme for MonitorIfNotExists; only the first anzahl_PingMonitore_IfNotExists slots
        /// are valid, later slots may hold stale names from an earlier, longer folder listing.
        /// </summary>
        public String[] PingMonitore_IfNotExists = new String[1000];
        public Int32 anzahl_PingMonitore_IfStatusChange;
        public String[] PingMonitore_IfStatusChange = new String[1000];
        public String[] PingMonitore_IfStatusChange_LastStatus = new String[1000];

        //Für die NameAufloesung => DNS Resolution
        private Int32 anzahl_NichtPerDnsAufloesbar;
        public String[] NichtPerDnsAufloesbar = new String[1000];
        /// <summary>
        /// Milliseconds handed to ping -w and quoted in the "Zeitüberschreitung (&gt;2000ms)" text
        /// shown for timeouts and unresolved names.
        /// </summary>
        private Int32 timeout = 2000;

        //Allgemein
        int anzahl_objekte_alt;
        /// <summary>
        /// Counts consecutive 2-second ticks on which the same single row stayed selected.
        /// Elemente_wieder_markieren stops restoring the selection once this reaches 6.
        /// </summary>
        int gl_same_single_element_since = 0;
        /// <summary>
        /// Index of the one selected row on the current tick, or -1 when none or several rows are
        /// selected; the previous tick's value is kept in the next field for comparison.
        /// </summary>
        int gl_aktuell_markiertes_element = -1;
        int gl_aktuell_markiertes_element_alt = -1;
        /// <summary>
        /// Addresses found by AddIpAddressesToList in the current clipboard text;
        /// InsertFromClipboard reads the first FoundIpAddresses_counter entries.
        /// </summary>
        public String[] FoundIpAddresses = new String[1000];
        private Int32 FoundIpAddresses_counter;
        /// <summary>
        /// Set by the Ctrl+V handler and cleared by the 200 ms timer. The clipboard work therefore
        /// runs on a later tick, after the handler has returned and LabelAdd has been made visible.
        /// </summary>
        private bool gl_start_inserting_from_clipboard = false;
        /// <summary>
        /// Command that the constructor binds to Ctrl+V through an input gesture and a
        /// CommandBinding on the window.
        /// </summary>
        RoutedCommand cmndSettingsCTRLV = new RoutedCommand();
        //---------------

        #region Diverse Felder

        //Variablen
        int kontrolle = 0;
        public String pfad = App.pfad;
        /// <summary>
        /// Response-time text shared between PingAntwortDateienLesen, which sets it while parsing,
        /// and listeTeilnehmer, which copies it into the row and the log lines. A row therefore
        /// gets whatever the last write left here.
        /// </summary>
        String antwortzeit = "";
        String zugriffszeit = "";
        /// <summary>
        /// Colour name for the row being built, written by PingAntwortDateienLesen and by the
        /// colour checks in listeTeilnehmer; if no check matches, the value from the previous file
        /// carries over.
        /// </summary>
        String farbe = "";

        //Daten
        ArrayList pruefArray = new ArrayList();

        //Werte aus dem Windows-Ping-Vorgang
        ArrayList zeitListe = new ArrayList();

        /// <summary>
        /// Number of object files counted at the end of taktgeber_tick, compared against
        /// anzahl_objekte.
        /// </summary>
        int anzahlDaten = 0;
        /// <summary>
        /// Number of rows in the list last handed to the ListView by listeTeilnehmer.
        /// </summary>
        int anzahl_objekte = 0;
        int erreichbar = 0;
        int nichterreichbar = 0;
        /// <summary>
        /// Counts 200 ms ticks; at 50, about 10 seconds, the snapshot button's file count is
        /// refreshed.
        /// </summary>
        int button_aktualisieren_counter;

        #endregion Diverse Felder
        string owndir = "";     //Speicherung des eigenen Arbeitsverzeichnis für ggf. Eventhandling, bei dem Objekte online gehen und ein E-Mail-Alarm verschickt wird

        #region GUI-Initialisierung
        /// <summary>
        /// Order matters here. Every subfolder is created before listeTeilnehmer reads the monitor
        /// folders with Directory.GetFiles and before logg appends to Log\logfile.txt, because both
        /// would throw on a missing folder. An existing temp folder is emptied, so old ping output
        /// from an earlier run is not read as current and new rows start as "wird ermittelt...".
        /// </summary>
        public MainWindow()
        {


            InitializeComponent();

            // LabelAngehalten appears only while paused and LabelAdd only while a clipboard insert
            // is pending.
            LabelAngehalten.Visibility = System.Windows.Visibility.Hidden;
            LabelAdd.Visibility = System.Windows.Visibility.Hidden;

            ImageNoSound.Visibility = System.Windows.Visibility.Hidden;




            //Eigenen Pfad aus der Kommandozeile ermitteln
            var programmPfad = Environment.GetCommandLineArgs()[0];
            // The folder part of the first command-line argument: for a path ending in
            // "\Tools\PingTool.exe" owndir becomes the part up to "\Tools". Without any backslash
            // owndir stays empty, and PingNotifier.exe is then looked for as "\PingNotifier.exe".
            int pos = programmPfad.LastIndexOf("\\");
            if (pos > -1)
            {
                owndir = programmPfad.Substring(0, pos);
            }

            //Ordner anlegen
            if (!Directory.Exists(pfad + @"\temp"))
                Directory.CreateDirectory(pfad + @"\temp");
            else
                //Ordnerinhalt bereinigen
                delete_folder_content(pfad + @"\temp");

            // The remaining folders are only created, not cleared, so snapshots, monitor entries
            // and the log survive restarts.
            if (!Directory.Exists(pfad + @"\Snapshots"))
                Directory.CreateDirectory(pfad + @"\Snapshots");

            if (!Directory.Exists(pfad + @"\MonitorIfExists"))
                Directory.CreateDirectory(pfad + @"\MonitorIfExists");

            if (!Directory.Exists(pfad + @"\MonitorIfNotExists"))
                Directory.CreateDirectory(pfad + @"\MonitorIfNotExists");

            if (!Directory.Exists(pfad + @"\MonitorIfStatusChange"))
                Directory.CreateDirectory(pfad + @"\MonitorIfStatusChange");

            // Must exist before the logg calls at the end of this constructor, since logg does not
            // catch a missing folder.
            if (!Directory.Exists(pfad + @"\Log"))
                Directory.CreateDirectory(pfad + @"\Log");

            //Listenelement mit Eintragungen fuellen
            listeTeilnehmer();

            //Steuerung des Taktgebers
            TaktgeberStart();
            // Both timers are DispatcherTimers, so their ticks run on the UI thread and never
            // overlap each other or the event handlers.
            TaktgeberLesenStart();

            // Shows the current number of snapshot files right away instead of waiting the ten
            // seconds until the first counter refresh.
            SnapshotButtonAktualisieren();

            // Ctrl+V is bound at window level, so it works wherever focus is inside the window.
            cmndSettingsCTRLV.InputGestures.Add(new KeyGesture(System.Windows.Input.Key.V, ModifierKeys.Control));
            this.CommandBindings.Add(new CommandBinding(cmndSettingsCTRLV, Shortcut_ClickCTRLV));

            // The empty text writes a line holding only a timestamp, which separates program runs
            // in the log.
            logg("");
            logg("--------- PingTool wird gestartet ---------");
        }
        #endregion GUI-Initialisierung

        /// <summary>
        /// Only shows LabelAdd and raises the flag. InsertFromClipboard then runs on the next 200
        /// ms tick.
        /// </summary>
        void Shortcut_ClickCTRLV(object sender, RoutedEventArgs e)
        {
            LabelAdd.Visibility = System.Windows.Visibility.Visible;
            gl_start_inserting_from_clipboard = true;
        }

        /// <summary>
        /// Reads the clipboard as text, treating null as empty. AddIpAddressesToList creates an
        /// empty object file for each IPv4 address in it, then each address is looked up with
        /// nslookup. When a name comes back, it becomes the description line of that address's
        /// file. A failure for one address is swallowed so the others are still processed;
        /// everything runs synchronously on the UI thread.
        /// </summary>
        void InsertFromClipboard()
        {
            string ClipText = Clipboard.GetData(DataFormats.Text) as string;
            string DnsName = "";

            if (ClipText == null) ClipText = "";
            ClipText = ClipText.Trim();
            AddIpAddressesToList(ClipText);

            for (int i = 0; i < FoundIpAddresses_counter; ++i)
            {
                try
                {
                    DnsName = GetDnsNameFromIp(FoundIpAddresses[i]);
                    if (DnsName.Length > 0)
                    {
                        // append is false, so the empty file just created by AddIpAddressesToList
                        // is replaced by one holding only the resolved name, which listeTeilnehmer
                        // later reads as the description.
                        StreamWriter neueDatei = new StreamWriter(pfad + "\\" + FoundIpAddresses[i], false, System.Text.Encoding.Default);
                        neueDatei.WriteLine(DnsName);
                        neueDatei.Close();
                    }
                }
                catch (Exception)
                { }
            }


            // Hidden only after all lookups finished, so the label stays up for as long as the
            // nslookup calls block.
            LabelAdd.Visibility = System.Windows.Visibility.Hidden;
        }

        #region Taktgeber
        /// <summary>
        /// Every 2 seconds taktgeber_tick rebuilds the list and starts a new ping round. Attaching
        /// the handler right after Start is enough, because ticks are dispatched on this same
        /// thread and cannot fire before this method returns.
        /// </summary>
        void TaktgeberStart()
        {
            taktgeber.Interval = new TimeSpan(0, 0, 2);
            taktgeber.Start();
            taktgeber.Tick += new EventHandler(taktgeber_tick);
        }

        void TaktgeberLesenStart()
        {
            // Every 200 ms for the lighter work in taktgeberlesen_tick.
            taktgeberlesen.Interval = new TimeSpan(0, 0, 0, 0, 200);
            taktgeberlesen.Start();
            taktgeberlesen.Tick += new EventHandler(taktgeberlesen_tick);
        }
        #endregion

        #region Taktgeber_tick
        /// <summary>
        /// Tracks the selection, rebuilds the rows from the previous round's ping output and starts
        /// the next round of pings. It then checks whether the number of object files changed
        /// during the tick. listeTeilnehmer can run two or three times in one tick.
        /// </summary>
        private void taktgeber_tick(object sender, EventArgs e)
        {
            //Markierung
            gl_aktuell_markiertes_element_alt = gl_aktuell_markiertes_element;
            // Example: row 3 stays the only selection. Tick one sets the counter to 0 because the
            // previous index was -1; each later tick adds one, so on the seventh tick, about 12
            // seconds in, it reaches 6.
            if (ListViewListe.SelectedItems.Count == 1)
            {
                gl_aktuell_markiertes_element = ListViewListe.SelectedIndex;

                if (gl_aktuell_markiertes_element == gl_aktuell_markiertes_element_alt) gl_same_single_element_since++;
                else gl_same_single_element_since = 0;
            }
            else
            {
                gl_aktuell_markiertes_element = -1;
                gl_same_single_element_since = 0;
            }
            //von hier darf alles ausgefuehrt werden bei einem Taktgeber

            listeTeilnehmer();

            //Ping-Befehle ausfuehren
            if (kontrolle == 0) PingDurchfuehren();

            //Danach Anzeige aktuallisieren.
            if (kontrolle == 1)
            {
                // Reached only when kontrolle is 1, which also made the check above skip the ping
                // round. The list is rebuilt once more, kontrolle returns to 0 so the next tick
                // pings again, and the file count check is skipped.
                ListeAktualisieren();
                kontrolle = 0;
                return;
            }
            List<Teilnehmer> list2 = new List<Teilnehmer>();
            ArrayList listeteilnehm2 = new ArrayList();

            // Counting the files in the object folder detects objects added or removed since the
            // last fill (anzahl_objekte). A mismatch forces an extra refresh.
            foreach (FileInfo file in folder.GetFiles())
            {
                // Each added element is the same empty list; only the number of entries is used.
                listeteilnehm2.Add(list2);
            }
            anzahlDaten = listeteilnehm2.Count;

            if (anzahlDaten != anzahl_objekte)
            {
                // anzahl_objekte was set by listeTeilnehmer earlier in this tick. A difference
                // means files were added or removed in between, so the rows are rebuilt at once
                // rather than on the next tick.
                ListeAktualisieren();
                kontrolle = 0;
            }
        }

        /// <summary>
        /// Runs every 200 ms for the automatic snapshot check, the periodic refresh of the snapshot
        /// button and a pending clipboard insert.
        /// </summary>
        private void taktgeberlesen_tick(object sender, EventArgs e)
        {
            //Automatischer Snapshot
            DateTime now = DateTime.Now;
            if (CheckBoxSnapshot.IsChecked == true)
            {
                // snapshot_time starts at DateTime's default value, so the first tick with the box
                // checked writes a snapshot at once. Later ones follow when, for an interval of
                // 10, at least 10000 ms have passed since the last snapshot.
                if (now.Subtract(snapshot_time).TotalMilliseconds >= snapshot_alle_x_sekunden * 1000) SnapshotErstellen();
            }


            button_aktualisieren_counter++;
            // 50 ticks of 200 ms make one refresh of the snapshot count about every 10 seconds.
            if (button_aktualisieren_counter >= 50)
            {
                button_aktualisieren_counter = 0;
                SnapshotButtonAktualisieren();
            }

            // The flag is cleared before InsertFromClipboard runs, so an exception thrown there
            // does not repeat the insert on every following tick.
            if (gl_start_inserting_from_clipboard)
            {
                gl_start_inserting_from_clipboard = false;
                InsertFromClipboard();
            }
        }
        #endregion Taktgeber_tick
        #region ListeAktualisieren
        //Aktualisieren des Objekt-Ordners
        private void ListeAktualisieren()
        {
            //Von hier darf alles im Taktgeber ausgefuehrt werden.
            if (!folder.Exists)
            {
                // Returns before listeTeilnehmer, so a missing folder shows this message and
                // leaves the rows as they were.
                System.Windows.MessageBox.Show("Der angegebene Dateipfad existiert nicht!");
                return;
            }
            listeTeilnehmer();
        }
        #endregion ListeAktualisieren

        #region ListeFuellen
        /// <summary>
        /// For each object file it gets the raw ping result, the description and the address, then
        /// finds the existing row with the same name. It derives the new status text from old and
        /// new state: an unchanged state keeps the old text and its "seit" time, and a change
        /// writes a new time, beeps, logs and may launch PingNotifier. The new rows replace
        /// ItemsSource, the labels show the totals, and the saved selection is restored.
        /// </summary>
        private void listeTeilnehmer()      //Hier werden die Anzeigezeilen aufgearbeitet und zum Anzeigen übergeben (inklusive E-Mail-Warnung)
        {
            // pruefArray is refilled with every file name below; zeitListe is only cleared here.
            pruefArray.Clear();
            zeitListe.Clear();
            // Must run before ItemsSource is replaced, because the new list comes without any
            // selection.
            markierte_Elemente_sichern();

            // Rereads the monitor folders on every rebuild. Entries that PingNotifier only marked
            // "<geloescht>" come back if their file still exists, and those whose file it deleted
            // are gone.
            PingMonitoreEinlesen();

            List<Teilnehmer> list = new List<Teilnehmer>();
            
            // GetFiles lists only files directly in the folder, so the temp, Snapshots, Monitor
            // and Log subfolders never appear as rows.
            foreach (FileInfo file in folder.GetFiles())
            {
                // Yields "wird ermittelt...", "antwortet", "keine Antwort seit ... (nie)" or
                // "nicht lesbar", and as a side effect may set antwortzeit and farbe for this row.
                string erreichbarText = PingAntwortDateienLesen(file.Name);
                string zusatzBeschreibung = "";
                

                #region Beschreibung lesen
                try
                {
                    // Only the first line is the description; an empty file gives null from
                    // ReadLine, which becomes an empty string.
                    StreamReader objReader = new StreamReader(pfad + "\\" + file.Name, System.Text.Encoding.Default);
                    zusatzBeschreibung = objReader.ReadLine();
                    if (zusatzBeschreibung == null) zusatzBeschreibung = "";
                    objReader.Close();
                }
                catch (Exception)
                {
                    //Es kann nicht gelesen werden. Nicht weiter behandeln
                }
                #endregion Beschreibung lesen

                // A name that already parses as an address is used as is. Otherwise a DNS lookup
                // may block the UI thread for up to 1000 ms per host. While the old row shows
                // "unbekannt", each rebuild only adds a dot, from "unbekannt." up to
                // "unbekannt....."; the rebuild after that does a real lookup, so a failed name is
                // retried every sixth rebuild.
                string ip = GetDNS(file.Name, 1000);
                DateTime now = DateTime.Now;

                // Walks all rows of the previous list. Only the row whose name equals this file
                // changes erreichbarText, so a host without an old row keeps the raw result from
                // PingAntwortDateienLesen.
                foreach (Teilnehmer person in ListViewListe.Items)
                {
                    #region Monitore abfragen - Grund: Farbliche Markierung und ggf. Eintragung in den E-Mail-Alarm
                    //erster gefundener Monitor bekommt Markierung (Monitor+), wenn mehrere existieren - andere unwichtig
                    String monitor_Markierung = "";
                    // Names are compared case-insensitively, and only the first matching kind
                    // counts: an entry in MonitorIfExists wins over MonitorIfNotExists, which wins
                    // over MonitorIfStatusChange. A slot already set to "<geloescht>" matches no
                    // name.
                    for (int pr_index = 0; pr_index < anzahl_PingMonitore_IfExists; pr_index++)
                        if (person.Name.ToLower() == PingMonitore_IfExists[pr_index].ToLower())
                            monitor_Markierung = "(Monitor+) ";
                    if (monitor_Markierung == "")
                        for (int pr_index = 0; pr_index < anzahl_PingMonitore_IfNotExists; pr_index++)
                            if (person.Name.ToLower() == PingMonitore_IfNotExists[pr_index].ToLower())
                                monitor_Markierung = "(Monitor-) ";
                    if (monitor_Markierung == "")
                        for (int pr_index = 0; pr_index < anzahl_PingMonitore_IfStatusChange; pr_index++)
                            if (person.Name.ToLower() == PingMonitore_IfStatusChange[pr_index].ToLower() && person.Name.ToLower() == PingMonitore_IfStatusChange[pr_index].ToLower())
                                monitor_Markierung = "(Monitor+-) ";
                    #endregion Monitore abfragen

                    #region Änderungen abfragen
                    // Exact, case-sensitive comparison of the old row name with the file name.
                    if (person.Name == file.Name)
                    {
                        string temp_Name = person.Name;
                        string temp_IP = person.IP;

                        // Description in parentheses for the log lines, or nothing when the object
                        // has no description.
                        string temp = " (" + person.Beschreibung + ")";
                        if (person.Beschreibung == "") temp = "";

                        // An old address text containing "unbekannt" turns any ping result into
                        // "keine Antwort". The checks below then treat the host as unreachable,
                        // which keeps a "seit" time running even if the name pings.
                        if (person.IP.ToLower().Contains("unbekannt")) erreichbarText = "keine Antwort";    //ehemals nicht per DNS aufloesbar

                        #region Ziel ist ansprechbar...
                        // Still answering: the old status text is reused so its "antwortet seit"
                        // time stays, and only the monitor prefix is swapped for the current one.
                        // PingNotifier deletes the MonitorIfExists file, so after the next reread
                        // the "(Monitor+)" mark is gone and this call happens once.
                        if (erreichbarText.ToLower().Contains("antwortet") && person.Status.ToLower().Contains("antwortet"))
                        {
                            erreichbarText = person.Status;
                            erreichbarText = erreichbarText.Replace("(Monitor+) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor-) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor+-) ", "");
                            erreichbarText = monitor_Markierung + erreichbarText;           //erst an dieser Stelle darf die Monitor-Markierung hinzugefuegt werden
                            if (erreichbarText.Contains("(Monitor+)")) PingNotifier("antwort", person.Name, person.Beschreibung);
                        }

                        // First answer after the initial "wird ermittelt...". "(immer)" means it
                        // has answered since it was first seen; the monitor prefix is added by the
                        // branch above on the next rebuild.
                        if (erreichbarText.ToLower().Contains("antwortet") && person.Status.ToLower().Contains("wird ermittelt..."))
                        {
                            erreichbarText = "antwortet seit " + now.ToString() + " (immer)";
                            logg(temp_Name + temp + " [" + temp_IP + "] antwortet (" + antwortzeit.Trim() + ")");
                        }

                        // Change from no answer to answering, signalled with a low 500 Hz beep of
                        // 200 ms. The new "seit" time starts now, and both "(Monitor+)" and
                        // "(Monitor+-)" entries trigger PingNotifier with the matching type.
                        if (erreichbarText.ToLower().Contains("antwortet") && person.Status.ToLower().Contains("keine antwort"))
                        {
                            //Hier wird soundmaessig signalisiert, dass der Rechner wieder online ist.
                            if (sound) Console.Beep(500, 200);

                            erreichbarText = "antwortet seit " + now.ToString();
                            erreichbarText = erreichbarText.Replace("(Monitor+) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor-) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor+-) ", "");
                            erreichbarText = monitor_Markierung + erreichbarText;           //erst an dieser Stelle darf die Monitor-Markierung hinzugefuegt werden

                            if (erreichbarText.Contains("(Monitor+)")) PingNotifier("antwort", person.Name, person.Beschreibung);
                            if (erreichbarText.Contains("(Monitor+-)")) PingNotifier("antwort_statuswechsel", person.Name, person.Beschreibung);

                            logg(temp_Name + temp + " [" + temp_IP + "] antwortet jetzt (" + antwortzeit.Trim() + ")");
                        }
                        #endregion Ziel ist ansprechbar...

                        #region Ziel ist nicht ansprechbar!
                        // Still unreachable: the old text and its "keine Antwort seit" time are
                        // kept with the current monitor prefix; "(Monitor-)" entries go to
                        // PingNotifier.
                        if (erreichbarText.ToLower().Contains("keine antwort") && person.Status.ToLower().Contains("keine antwort"))
                        {
                            erreichbarText = person.Status;
                            erreichbarText = erreichbarText.Replace("(Monitor+) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor-) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor+-) ", "");
                            erreichbarText = monitor_Markierung + erreichbarText;           //erst an dieser Stelle darf die Monitor-Markierung hinzugefuegt werden
                            if (erreichbarText.Contains("(Monitor-)")) PingNotifier("keineantwort", person.Name, person.Beschreibung);
                        }

                        // First result after "wird ermittelt..." is no answer, marked "(nie)". The
                        // freshly built text never holds "(Monitor+)", so the current prefix is
                        // always prepended here.
                        if (erreichbarText.ToLower().Contains("keine antwort") && person.Status.ToLower().Contains("wird ermittelt..."))
                        {
                            erreichbarText = "keine Antwort seit " + now.ToString() + " (nie)";
                            if (!erreichbarText.Contains("(Monitor+)")) erreichbarText = monitor_Markierung + erreichbarText;   //erst an dieser Stelle darf die Monitor-Markierung hinzugefuegt werden
                            logg(temp_Name + temp + " [" + temp_IP + "] keine Antwort");
                        }

                        // Change from answering to no answer, signalled with a higher 2000 Hz beep
                        // of 300 ms. "(Monitor-)" and "(Monitor+-)" entries trigger PingNotifier
                        // with the matching type.
                        if (erreichbarText.ToLower().Contains("keine antwort") && person.Status.ToLower().Contains("antwortet"))
                        {
                            //Hier wird signalisiert, dass das Geraet nicht mehr erreichbar ist.
                            if (sound) Console.Beep(2000, 300);

                            erreichbarText = "keine Antwort seit " + now.ToString();
                            erreichbarText = erreichbarText.Replace("(Monitor+) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor-) ", "");
                            erreichbarText = erreichbarText.Replace("(Monitor+-) ", "");
                            erreichbarText = monitor_Markierung + erreichbarText;           //erst an dieser Stelle darf die Monitor-Markierung hinzugefuegt werden

                            if (erreichbarText.Contains("(Monitor-)")) PingNotifier("keineantwort", person.Name, person.Beschreibung);
                            if (erreichbarText.Contains("(Monitor+-)")) PingNotifier("keineantwort_statuswechsel", person.Name, person.Beschreibung);

                            logg(temp_Name + temp + " [" + temp_IP + "] keine Antwort mehr");
                        }
                        #endregion Ziel ist nicht ansprechbar!

                        // "nicht lesbar" comes from an exception while reading or parsing the temp
                        // file. The row keeps its former status, response time and colour instead
                        // of showing a change.
                        if (erreichbarText.ToLower().Contains("nicht lesbar"))
                        {
                            //wenn nicht lesbar soll nichts geaendert werden, nicht mal die Zugriffszeit
                            erreichbarText = person.Status;
                            antwortzeit = person.Zugriffszeit;
                            farbe = person.Farbe;
                        }
                    }
                    #endregion Änderungen abfragen
                }

                #region Diverse Abfragen
                // Both counters are fields that add up across the whole loop and are reset after
                // being shown. A status with neither text keeps the previous farbe, while an exact
                // "wird ermittelt..." turns gold and clears the time.
                if (erreichbarText.ToLower().Contains("keine antwort"))
                {
                    nichterreichbar++;
                    farbe = "SALMON";
                }

                if (erreichbarText.ToLower().Contains("antwortet")) { erreichbar++; farbe = "LIGHTGREEN"; }

                if (erreichbarText == "wird ermittelt...") { farbe = "GOLD"; antwortzeit = ""; }

                // Example: with the default timeout, an unresolved host shows "Zeitüberschreitung
                // (>2000ms)" as its access time.
                if (ip.Contains("unbekannt")) antwortzeit = "Zeitüberschreitung (>" + Convert.ToString(timeout) + "ms)";
                #endregion Diverse Abfragen

                #region Side_Effect: Listenelement wird gefuettert (Anzeigeliste/ListView)
                // The new row takes antwortzeit and farbe from the shared fields. Their values are
                // whatever the last write left, possibly from an earlier file in this loop.
                list.Add(new Teilnehmer()
                {
                    Name = file.Name,
                    Beschreibung = zusatzBeschreibung,
                    IP = ip,
                    Status = erreichbarText,
                    Zugriffszeit = antwortzeit,
                    Farbe = farbe,
                }
                );
                #endregion Side_Effect: Listenelement wird gefuettert (Anzeigeliste/ListView)

                pruefArray.Add(file.Name);
            }

            // A new list object is assigned on every rebuild; Teilnehmer has no change
            // notification, so rows are replaced rather than updated.
            ListViewListe.ItemsSource = list;

            anzahl_objekte = list.Count;

            // Any change in the row count, including the first fill at startup, brings the window
            // to the front.
            if (anzahl_objekte != anzahl_objekte_alt) PingTool_temporaer_in_Vordergrund();

            gesamtGeraete.Content = anzahl_objekte.ToString();

            anzahl_objekte_alt = anzahl_objekte;

            erreichbarObjekt.Content = erreichbar.ToString();
            nichterreichbarObjekt.Content = nichterreichbar.ToString();
            // Reset only after display, so the next rebuild counts from zero again.
            erreichbar = 0;
            nichterreichbar = 0;

            // Uses the names saved by markierte_Elemente_sichern at the start of this rebuild.
            Elemente_wieder_markieren();
        }
        #endregion ListeFuellen

        #region PingAntwortDateienLesen
        /// <summary>
        /// Reads temp\&lt;name&gt;.txt as written by PingAusgabeSpeichern. A missing file means no
        /// round has finished yet and gives "wird ermittelt...". Any exception while reading or
        /// parsing gives "nicht lesbar", which listeTeilnehmer treats as "keep the old row".
        /// </summary>
        private string PingAntwortDateienLesen(String fileName)
        {
            String erreichbarText = "wird ermittelt...";
            String rueckgabe = "";
            if (File.Exists(pfad + "\\temp\\" + fileName + ".txt"))
            {
                try
                {
                    StreamReader streamlesen = new StreamReader(pfad + "\\temp\\" + fileName + ".txt", System.Text.Encoding.Default);
                    while (streamlesen.Peek() != -1)
                    {
                        rueckgabe = streamlesen.ReadToEnd();
                    }

                    streamlesen.Close();

                    // A reply line of the ping output holds "ytes=", so its presence is taken as
                    // an answer. Any text without it, including an empty file, counts as no
                    // answer.
                    if (rueckgabe.Contains("ytes="))
                    {
                        erreichbarText = "antwortet";
                        farbe = "LIGHTGREEN";

                        // Example: for "Zeit=12ms", "ms" lies 7 characters after the "Z". The
                        // substring starts 4 characters after it with length 5, giving "=12ms",
                        // and the "=" becomes two spaces, so "  12ms". For "Zeit<1ms" the result
                        // is "<1ms".
                        Int32 beginIndex = rueckgabe.IndexOf("Zeit");
                        Int32 endIndex = rueckgabe.IndexOf("ms", beginIndex + 1);
                        antwortzeit = rueckgabe.Substring(beginIndex + 4, endIndex - beginIndex - 2);
                        antwortzeit = antwortzeit.Replace("=", "  ");

                    }
                    else
                    {
                        // The time and "(nie)" here appear only for a host without an old row; for
                        // existing rows listeTeilnehmer builds or keeps its own text.
                        erreichbarText = "keine Antwort seit " + DateTime.Now.ToString() + " (nie)";
                        farbe = "SALMON";
                        antwortzeit = "Zeitüberschreitung (>" + Convert.ToString(timeout) + "ms)";
                    }
                }

                catch (Exception)
                {
                    erreichbarText = "nicht lesbar";
                }
            }
            else
            {
                erreichbarText = "wird ermittelt...";
            }

            return erreichbarText;
        }
        #endregion PingAntwortDateienLesen

        #region PingDurchfuehren
        /// <summary>
        /// Starts one ping.exe per object file and returns without waiting. Each process's output
        /// is copied to temp by a thread-pool work item, and the next tick's rebuild reads it, so
        /// the shown status trails the pings by one tick. When paused, the loop still walks the
        /// files but starts nothing.
        /// </summary>
        private void PingDurchfuehren()
        {
            string filename = "";

            foreach (FileInfo file in folder.GetFiles())
            {
                filename = file.Name;
                if (!pause)
                {
                    try
                    {
                        Process pingprozess = new Process();
                        ProcessStartInfo p = new ProcessStartInfo();
                        pingprozess.StartInfo = p;
                        p.CreateNoWindow = true;
                        p.UseShellExecute = false;
                        p.FileName = "ping.exe";
                        p.WindowStyle = ProcessWindowStyle.Normal;
                        p.RedirectStandardOutput = true;



                        // For an object named "server01" this gives: -4 -n 1 -w 2000 "server01",
                        // one IPv4 echo request that waits up to 2000 ms.
                        p.Arguments = "-4 -n 1 -w " + timeout + " \"" + filename + "\"";

                        pingprozess.Start();
                        // The target file carries the object's name plus ".txt", which is the name
                        // PingAntwortDateienLesen and the delete code look for.
                        PingAusgabeSpeichern(pingprozess, pfad + @"\temp\" + filename + ".txt");
                    }
                    catch (Exception problem)
                    {
                        System.Windows.MessageBox.Show(problem.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Copying runs on a pool thread so the UI thread does not wait for ping to finish.
        /// FileMode.Create empties the previous result, and FileShare.ReadWrite lets
        /// listeTeilnehmer read the file meanwhile. Errors are swallowed and the process handle is
        /// closed in every case.
        /// </summary>
        private void PingAusgabeSpeichern(Process pingprozess, string zieldatei)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    using (FileStream ausgabe = new FileStream(zieldatei, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        pingprozess.StandardOutput.BaseStream.CopyTo(ausgabe);
                    }
                }
                catch (Exception)
                { }
                finally
                {
                    pingprozess.Close();
                }
            });
        }
        #endregion PingDurchfuehren

        #region AsyncPing
        /// <summary>
        /// A successful reply sets kontrolle to 0 so the next tick pings as usual; any other status
        /// sets 1, so the next tick only rebuilds the list.
        /// </summary>
        public void ShowPingResults(PingReply pingResponse)
        {
            if (pingResponse.Status == IPStatus.Success)
            {
                kontrolle = 0;
            }
            else
            {
                kontrolle = 1;
            }
        }
        #endregion AsyncPing

        #region Hinzufuegen - Button
        /// <summary>
        /// The object is added simply by creating a file named after the entered text, with the
        /// description as its only line; the next tick picks it up. An existing object of the same
        /// name is overwritten.
        /// </summary>
        private void hinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            InitializeComponent();

            HinzufuegenDlgBox dlg = new HinzufuegenDlgBox();
            dlg.ShowDialog();

            if (dlg.DialogResult.HasValue)
            {
                if (dlg.DialogResult.Value)
                {
                    string dateiobjekt = dlg.TextBoxObjektname.Text;

                    try
                    {
                        // A name containing characters not allowed in file names makes this throw,
                        // which is reported in the message box.
                        StreamWriter objWriter = new StreamWriter(pfad + "\\" + dateiobjekt, false, System.Text.Encoding.Default);
                        objWriter.WriteLine(dlg.TextBoxBeschreibung.Text);
                        objWriter.Close();
                    }
                    catch (Exception problem)
                    {
                        System.Windows.MessageBox.Show(problem.Message);
                    }
                }
            }
        }
        #endregion

        #region Löschen - Button
        private void loeschen_Click(object sender, RoutedEventArgs e)
        {
            MarkierteObjekteLoeschen();
        }
        #endregion

        #region Löschen - Objekt(e)
        /// <summary>
        /// Asks for confirmation with No as default, then deletes each selected object's file and
        /// its temp result and rebuilds the list at once. Monitor files of those objects are left
        /// in place.
        /// </summary>
        private void MarkierteObjekteLoeschen()
        {
            if (ListViewListe.SelectedItem != null)
            {
                int anzahl = ListViewListe.SelectedItems.Count;
                string inhalt = "Möchten Sie dieses Objekt wirklich löschen?";
                // Example: three selected rows give "Möchten Sie diese 3 Objekte wirklich
                // löschen?".
                if (anzahl > 1) inhalt = "Möchten Sie diese " + anzahl + " Objekte wirklich löschen?";

                MessageBoxResult result = System.Windows.MessageBox.Show(inhalt,
                    "Objekte löschen", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

                if (result == MessageBoxResult.No)
                {
                    return;
                }
                try
                {
                    foreach (Teilnehmer item in ListViewListe.SelectedItems)
                    {
                        string objektname = item.Name;
                        String nameMitPfad = App.pfad + "\\" + objektname;
                        String nameMitPfadTemp = App.pfad + "\\temp\\" + objektname + ".txt";
                        // File.Delete can throw here, which ends the loop for the rest of the
                        // selection; the temp file below goes through DateiLoeschen, which
                        // swallows errors.
                        System.IO.File.Delete(nameMitPfad);

                        DateiLoeschen(nameMitPfadTemp);
                        nameMitPfad = "";
                    }
                }
                catch (Exception problem)
                {
                    System.Windows.MessageBox.Show("Ein Fehler ist aufgetreten! " + problem.Message);
                }
                // Runs even after an error, so rows whose files were already deleted disappear at
                // once.
                ListeAktualisieren();
            }
            else
            {
                System.Windows.MessageBox.Show("Bitte die zu löschenden Objekte markieren!", "Auswahl");
            }
        }
        #endregion Löschen - Objekt(e)

        #region Ordnerinhalt lschen das setup Verzeichnis
        /// <summary>
        /// Deletes every file in the folder through DateiLoeschen, so a single locked file is
        /// skipped silently. Only failing to list the folder shows a message.
        /// </summary>
        private void delete_folder_content(string folder)
        {
            // Delete all files in the folder.
            try
            {
                foreach (string datei in Directory.GetFiles(folder))
                {
                    DateiLoeschen(datei);
                }

            }
            catch (Exception problem)
            {
                System.Windows.MessageBox.Show(problem.Message);
            }

        }
        #endregion Ordnerinhalt lschen das setup Verzeichnis

        #region Meldung ausgeben
        /// <summary>
        /// Shows the text in a plain message box.
        /// </summary>
        public void msg(string text)
        {
            System.Windows.MessageBox.Show(text);
        }
        #endregion msg

        #region Markierung der Zeilen in der Objektliste
        /// <summary>
        /// Copies the names of all selected rows into markierte_objekte before a rebuild replaces
        /// the items.
        /// </summary>
        private void markierte_Elemente_sichern()
        {
            int j = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                markierte_objekte[j] = item.Name;
                j = j + 1;
            }
            anzahl_markierte = j;
        }

        /// <summary>
        /// Reselects the rows by name in the new list. A multi-selection or no selection, index -1,
        /// is always restored. A single row stays restored only until it has been selected for 6
        /// ticks in a row; after that the rebuilt list comes up with nothing selected.
        /// </summary>
        private void Elemente_wieder_markieren()
        {
            if (gl_aktuell_markiertes_element == -1 || gl_same_single_element_since < 6)
            {
                foreach (Teilnehmer person in ListViewListe.Items)
                {
                    for (int ij = 0; ij < anzahl_markierte; ij++)
                    {
                        if (person.Name == markierte_objekte[ij]) ListViewListe.SelectedItems.Add(person);
                    }
                }
            }
        }
        #endregion Markierung der Zeilen in der Objektliste

        #region Snapshot - Manuell
        /// <summary>
        /// Writes a snapshot and opens it in Notepad; while paused this button is disabled by
        /// ButtonPause_Click.
        /// </summary>
        private void ButtonSnapshot_Click(object sender, RoutedEventArgs e)
        {
            String snapshotfilename = "";

            snapshotfilename = SnapshotErstellen();

            System.Diagnostics.Process.Start("notepad.exe", pfad + "\\Snapshots\\" + snapshotfilename);
        }
        #endregion Snapshot

        #region Snapshot1 - Manuell/Automatisch
        // http://stackoverflow.com/questions/721714/notepad-equivalent-inserting-a-tab-character-into-a-text-file-via-hex-editing
        private String SnapshotErstellen()
        {
            // Returning here leaves snapshot_time unchanged, so an automatic snapshot is written
            // on the first 200 ms tick after resuming.
            if (pause) return "";   //aus der Schleife springen - nicht ausfuehren

            // Columns are separated by tabs, padded by field length: name, description, address,
            // access time, status. Example: name "pc1", 3 characters, gets two tabs after it; an
            // access time "  12ms" trims to 4 characters and gets four tabs.
            char tab_char = '\u0009';
            String tab_char1_string = tab_char.ToString();
            String tab_char2_string = tab_char.ToString();
            String tab_char3_string = tab_char.ToString();

            DateTime thisDay = DateTime.Now;
            // The file name is the day in dd.MM.yyyy form plus the culture's long time with ':'
            // replaced by '-', because ':' is not allowed in Windows file names. Two snapshots
            // within one second overwrite each other.
            string strDate = thisDay.ToString("dd.MM.yyyy");
            string strTime = thisDay.ToLongTimeString();

            strTime = strTime.Replace(':', '-');

            String snapshotfile = strDate + " " + strTime + ".txt";
            StreamWriter snapshot = new StreamWriter(pfad + "\\Snapshots\\" + snapshotfile, false, System.Text.Encoding.Default);

            foreach (Teilnehmer element in ListViewListe.Items)
            {

                tab_char1_string = tab_char.ToString();
                tab_char2_string = tab_char.ToString();
                tab_char3_string = tab_char.ToString();

                if (element.Name.Length < 8) tab_char1_string = tab_char1_string + tab_char1_string;       //fuer Objekte, dessen Laenge < 8 ist
                if (element.Name.Length > 15) tab_char2_string = tab_char2_string.Substring(1);    //fuer Objekte, dessen Laenge > 15 ist
                if (element.Beschreibung.Trim().Length < 8) tab_char3_string = tab_char3_string + tab_char3_string;     //fuer Objekt-Beschreibungen, dessen Laenge < 8 ist
                if (element.Zugriffszeit.Trim().Length < 8) tab_char2_string = tab_char2_string + tab_char2_string + tab_char2_string + tab_char2_string;       //fuer Zugriffszeiten, dessen Laenge < 8 ist

                snapshot.WriteLine(
                    (element.Name + tab_char1_string + element.Beschreibung + tab_char3_string + element.IP + tab_char.ToString() + element.Zugriffszeit.Trim() + tab_char2_string + element.Status)
                );
            }

            snapshot.WriteLine(" ");
            // The footer copies the totals from the labels set by the last rebuild.
            snapshot.WriteLine("Objekte: " + gesamtGeraete.Content + "   Erreichbar: " + erreichbarObjekt.Content + "   Nicht erreichbar: " + nichterreichbarObjekt.Content);
            snapshot.Close();

            SnapshotButtonAktualisieren();

            // Stamped after writing; taktgeberlesen_tick measures the next automatic interval from
            // here.
            snapshot_time = DateTime.Now;

            return snapshotfile;
        }

        /// <summary>
        /// Counts every file directly in Snapshots, whatever its name.
        /// </summary>
        private void SnapshotButtonAktualisieren()
        {
            int anzahl_snaphots = System.IO.Directory.GetFiles(pfad + @"\Snapshots", "*.*", System.IO.SearchOption.TopDirectoryOnly).Length;
            ButtonSnapshots.Content = "Snapshots (" + anzahl_snaphots.ToString() + ")";
        }
        #endregion Snapshot1 - Manuell/Automatisch

        #region Name aufloesen
        // http://stackoverflow.com/questions/6083191/get-hostname-from-ip-address
        private delegate IPHostEntry GetHostEntryHandler(string ip);
        /// <summary>
        /// Turns an object name into the address shown in the IP column. A name that already parses
        /// as an address comes back unchanged, and a name whose old row shows an "unbekannt" text
        /// gets the next text of the dot cycle without a lookup. Any other name is resolved with a
        /// time limit.
        /// </summary>
        public String GetDNS(string ip, int timeout)
        {
            if (IsValidIPAddress(ip) == true)
            {
                return ip;
            }

            //IP-nutzlos
            String ip_str = "";

            // Example cycle for a failed name: "unbekannt", then "unbekannt.", "unbekannt.." and
            // so on up to "unbekannt.....". That value matches none of the checks, so the next
            // call does a real lookup.
            foreach (Teilnehmer person in ListViewListe.Items)
            {
                if (person.Name == ip)
                {
                    if (person.IP == "unbekannt")
                    {
                        ip_str = "unbekannt.";
                        return ip_str;
                    }
                    if (person.IP == "unbekannt.")
                    {
                        ip_str = "unbekannt..";
                        return ip_str;
                    }
                    if (person.IP == "unbekannt..")
                    {
                        ip_str = "unbekannt...";
                        return ip_str;
                    }
                    if (person.IP == "unbekannt...")
                    {
                        ip_str = "unbekannt....";
                        return ip_str;
                    }
                    if (person.IP == "unbekannt....")
                    {
                        ip_str = "unbekannt.....";
                        return ip_str;
                    }
                }
            }
            try
            {
                GetHostEntryHandler dnsAbfrage = new GetHostEntryHandler(Dns.GetHostEntry);
                // GetHostEntry runs through the delegate's BeginInvoke, so the wait can be capped
                // at timeout ms (1000 from listeTeilnehmer). On a timeout or a failed lookup the
                // text "unbekannt" starts the dot cycle above.
                IAsyncResult ia = dnsAbfrage.BeginInvoke(ip, null, null);
                if (ia.AsyncWaitHandle.WaitOne(timeout, false))
                {
                    // Takes the first entry of the address list. An empty list throws and ends in
                    // the catch below as "unbekannt".
                    return dnsAbfrage.EndInvoke(ia).AddressList[0].ToString();
                }
                else
                {
                    return "unbekannt";
                }
            }
            catch (Exception)
            {
                return "unbekannt";
            }
        }
        #endregion Name aufloesen

        #region Pruefung ob fuer das gesamte Objekt einen Alias gibt
        /// <summary>
        /// Checks the IP address to see if it has a valid format.
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public bool IsValidIPAddress(string addr)
        {
            // IPAddress.TryParse also accepts IPv6 text and shortened IPv4 forms, so names of that
            // shape skip the DNS lookup.
            IPAddress address;
            return IPAddress.TryParse(addr, out address);
        }
        #endregion Pruefung ob fuer das gesamte Objekt einen Alias gibt

        /// <summary>
        /// Clearing SelectedItem removes the whole selection, so the next rebuild has nothing to
        /// restore.
        /// </summary>
        private void ButtonMarkierungEntfernen_Click(object sender, RoutedEventArgs e)
        {
            ListViewListe.SelectedItem = null;
        }

        #region snapshot2_ChekBox_und_TextBox
        /// <summary>
        /// Checking the box validates the interval and writes a first snapshot immediately.
        /// </summary>
        private void CheckBoxSnapshot_Checked(object sender, RoutedEventArgs e)
        {
            Neue_Snapshot_Werte();      //Checkbox, Textbox
        }

        /// <summary>
        /// Reads the interval text. Empty text shows a message but leaves the box checked, with the
        /// old interval still in effect. Non-numeric text or a value of 0 or less unchecks the box.
        /// A valid value such as "30" sets 30 seconds and writes a snapshot at once, which also
        /// restarts the interval.
        /// </summary>
        private void Neue_Snapshot_Werte()
        {
            String temp;

            temp = TextBoxSnapshotIntervall.Text;

            if (temp.Trim() == "") { System.Windows.MessageBox.Show("Bitte gültigen Wert eingeben (Snapshot)."); return; }
            // isNumeric rejects more than 9 characters, so the Int32.Parse below cannot overflow:
            // 9 digits stay below Int32.MaxValue.
            if (isNumeric(temp, System.Globalization.NumberStyles.Integer) == false) { CheckBoxSnapshot.IsChecked = false; System.Windows.MessageBox.Show("Bitte gültigen Wert eingeben (Snapshot)."); return; }

            snapshot_alle_x_sekunden = Int32.Parse(temp);
            if (snapshot_alle_x_sekunden <= 0) { System.Windows.MessageBox.Show("Bitte Wert größer 0 eingeben (Snapshot)."); CheckBoxSnapshot.IsChecked = false; return; }

            SnapshotErstellen();
        }

        private void TextBoxSnapshotIntervall_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Revalidating only while checked means a bad value typed while unchecked is caught when
        /// the box is checked.
        /// </summary>
        private void TextBoxSnapshotIntervall_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CheckBoxSnapshot.IsChecked == true) Neue_Snapshot_Werte();
        }

        #region isNumeric
        /// <summary>
        /// Anything longer than 9 characters, such as "1234567890", is rejected before parsing.
        /// NumberStyles.Integer allows surrounding white space and a leading sign, so " -5 " passes
        /// here and is rejected later by the value check.
        /// </summary>
        public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            if (val.Length > 9) return false;

            Double result;
            return Double.TryParse(val, NumberStyle, System.Globalization.CultureInfo.CurrentCulture, out result);
        }
        #endregion isNumeric
        #endregion snapshot2_ChekBox_und_TextBox

        /// <summary>
        /// Opens the Snapshots folder in Explorer.
        /// </summary>
        private void ButtonSnapshots_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", pfad + @"\Snapshots");

        }

        #region PingKommandozeile, Traceroute, Eigenschaften
        /// <summary>
        /// Opens a visible console running ping -t, which pings until its window is closed, for
        /// each selected row. Close only releases this Process object and leaves ping running.
        /// </summary>
        private void PingKommandozeile_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] kommandozeileObjekte = new String[1000];
            int kommandozeileAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                kommandozeileObjekte[kommandozeileAnzahl] = item.Name;
                kommandozeileAnzahl++;
            }
            {
                for (int i = 0; i < kommandozeileAnzahl; i++)
                {
                    Process pingprozessshell = new Process();
                    ProcessStartInfo p = new ProcessStartInfo();

                    pingprozessshell.StartInfo = p;
                    p.CreateNoWindow = false;
                    p.UseShellExecute = false;

                    p.FileName = "ping.exe";
                    p.WindowStyle = ProcessWindowStyle.Normal;


                    // The name is passed without quotes, so a name with spaces becomes several
                    // arguments.
                    p.Arguments = "-t " + kommandozeileObjekte[i];


                    // *** Start the process ***
                    pingprozessshell.Start();

                    pingprozessshell.Close();
                }

            }
        }

        /// <summary>
        /// Opens a console per selected row that runs tracert and then "pause", so the window stays
        /// open after the trace ends.
        /// </summary>
        private void PingTraceroute_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] kommandozeileObjekte = new String[1000];
            int kommandozeileAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                kommandozeileObjekte[kommandozeileAnzahl] = item.Name;
                kommandozeileAnzahl++;
            }
            {
                for (int i = 0; i < kommandozeileAnzahl; i++)
                {
                    Process pingprozessshell = new Process();
                    ProcessStartInfo p = new ProcessStartInfo();

                    pingprozessshell.StartInfo = p;
                    p.CreateNoWindow = false;
                    p.UseShellExecute = false;

                    p.FileName = "cmd.exe";
                    p.WindowStyle = ProcessWindowStyle.Normal;


                    // Names containing a double quote, percent sign or exclamation mark are
                    // skipped, since cmd would treat them as quoting or variable syntax inside the
                    // command line.
                    if (kommandozeileObjekte[i].IndexOfAny(new char[] { '"', '%', '!' }) >= 0) continue;

                    p.Arguments = "/c tracert.exe \"" + kommandozeileObjekte[i] + "\" & pause";


                    // *** Start the process ***
                    pingprozessshell.Start();

                    pingprozessshell.Close();
                }

            }
        }

        /// <summary>
        /// Starts a remote desktop client for each selected row, using the row name as target.
        /// </summary>
        private void Rdp_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] kommandozeileObjekte = new String[1000];
            int kommandozeileAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                kommandozeileObjekte[kommandozeileAnzahl] = item.Name;
                kommandozeileAnzahl++;
            }
            {
                for (int i = 0; i < kommandozeileAnzahl; i++)
                {
                    Process pingprozessshell = new Process();
                    ProcessStartInfo p = new ProcessStartInfo();

                    pingprozessshell.StartInfo = p;
                    p.CreateNoWindow = false;
                    p.UseShellExecute = false;

                    p.FileName = "mstsc.exe";
                    p.WindowStyle = ProcessWindowStyle.Normal;


                    // Requests a 1280 by 1024 session window and passes the name after -v:.
                    p.Arguments = "-w:1280 -h:1024 -v:" + kommandozeileObjekte[i];
                    // *** Start the process ***
                    pingprozessshell.Start();

                    pingprozessshell.Close();
                }

            }
        }

        private void Http_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] kommandozeileObjekte = new String[1000];
            int kommandozeileAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                kommandozeileObjekte[kommandozeileAnzahl] = item.Name;
                kommandozeileAnzahl++;
            }
            {
                for (int i = 0; i < kommandozeileAnzahl; i++)
                {
                    System.Diagnostics.Process.Start("http://" + kommandozeileObjekte[i]);
                }

            }
        }

        /// <summary>
        /// Starts wol.exe once per selected row, passing only the row name as its argument.
        /// </summary>
        private void Wol_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] kommandozeileObjekte = new String[1000];
            int kommandozeileAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                kommandozeileObjekte[kommandozeileAnzahl] = item.Name;
                kommandozeileAnzahl++;
            }
            {
                for (int i = 0; i < kommandozeileAnzahl; i++)
                {
                    Process pingprozessshell = new Process();
                    ProcessStartInfo p = new ProcessStartInfo();

                    pingprozessshell.StartInfo = p;
                    p.CreateNoWindow = false;
                    p.UseShellExecute = false;

                    p.FileName = "wol.exe";
                    p.WindowStyle = ProcessWindowStyle.Normal;


                    // wol.exe is given by file name only and found through the usual process
                    // search.
                    p.Arguments = kommandozeileObjekte[i];
                    // *** Start the process ***
                    pingprozessshell.Start();

                    pingprozessshell.Close();
                }

            }
        }




        /// <summary>
        /// Makes each selected row an "on answer" monitor. Its name is removed from the other two
        /// monitor folders, so it sits in one kind only, and an empty file with the name is
        /// created. Only the file name matters. The arrays are reread at once.
        /// </summary>
        private void PingMonitorBeiAntwort_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] MonitorListe = new String[1000];
            int MonitorAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                MonitorListe[MonitorAnzahl] = item.Name;
                MonitorAnzahl++;
            }
            {
                for (int i = 0; i < MonitorAnzahl; i++)
                {
                    // DateiLoeschen ignores missing files, so removing a name that was never in
                    // these folders is harmless.
                    DateiLoeschen(pfad + "\\MonitorIfNotExists\\" + MonitorListe[i]);
                    DateiLoeschen(pfad + "\\MonitorIfStatusChange\\" + MonitorListe[i]);
                    StreamWriter neueDatei = new StreamWriter(pfad + "\\MonitorIfExists\\" + MonitorListe[i], false, System.Text.Encoding.Default);
                    neueDatei.Close();

                }
                PingMonitoreEinlesen();
            }
        }

        /// <summary>
        /// Same as above for "on failure" monitors in MonitorIfNotExists.
        /// </summary>
        private void PingMonitorBeiAusfall_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] MonitorListe = new String[1000];
            int MonitorAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                MonitorListe[MonitorAnzahl] = item.Name;
                MonitorAnzahl++;
            }
            {
                for (int i = 0; i < MonitorAnzahl; i++)
                {
                    DateiLoeschen(pfad + "\\MonitorIfExists\\" + MonitorListe[i]);
                    DateiLoeschen(pfad + "\\MonitorIfStatusChange\\" + MonitorListe[i]);
                    StreamWriter neueDatei = new StreamWriter(pfad + "\\MonitorIfNotExists\\" + MonitorListe[i], false, System.Text.Encoding.Default);
                    neueDatei.Close();

                }
                PingMonitoreEinlesen();
            }
        }

        /// <summary>
        /// Same as above for "on status change" monitors in MonitorIfStatusChange.
        /// </summary>
        private void PingMonitorBeiStatuswechsel_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] MonitorListe = new String[1000];
            int MonitorAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                MonitorListe[MonitorAnzahl] = item.Name;
                MonitorAnzahl++;
            }
            {
                for (int i = 0; i < MonitorAnzahl; i++)
                {
                    DateiLoeschen(pfad + "\\MonitorIfExists\\" + MonitorListe[i]);
                    DateiLoeschen(pfad + "\\MonitorIfNotExists\\" + MonitorListe[i]);
                    StreamWriter neueDatei = new StreamWriter(pfad + "\\MonitorIfStatusChange\\" + MonitorListe[i], false, System.Text.Encoding.Default);
                    neueDatei.Close();

                }
                PingMonitoreEinlesen();
            }
        }

        /// <summary>
        /// Removes the selected names from all three monitor folders and rereads the arrays.
        /// </summary>
        private void PingMonitorLoeschen_ContextMenu(object sender, RoutedEventArgs e)
        {
            String[] MonitorListe = new String[1000];
            int MonitorAnzahl = 0;

            foreach (Teilnehmer item in ListViewListe.SelectedItems)
            {
                MonitorListe[MonitorAnzahl] = item.Name;
                MonitorAnzahl++;
            }
            {
                for (int i = 0; i < MonitorAnzahl; i++)
                {
                    DateiLoeschen(pfad + "\\MonitorIfExists\\" + MonitorListe[i]);
                    DateiLoeschen(pfad + "\\MonitorIfNotExists\\" + MonitorListe[i]);
                    DateiLoeschen(pfad + "\\MonitorIfStatusChange\\" + MonitorListe[i]);

                }
                PingMonitoreEinlesen();
            }
        }


        private void PingEigenschaften_ContextMenu(object sender, RoutedEventArgs e)
        {
            Eigenschaften();
        }

        /// <summary>
        /// Edits the first selected row in the add dialog. On OK the file is rewritten with the new
        /// description, and a name that differs other than in case first deletes the old file,
        /// which renames the object. ShowDialog runs a nested dispatcher loop, so both timers keep
        /// ticking while the dialog is open.
        /// </summary>
        private void Eigenschaften()
        {
            if (ListViewListe.SelectedItems.Count > 0)
            {
                Teilnehmer item0 = (Teilnehmer)ListViewListe.SelectedItems[0];

                HinzufuegenDlgBox dlg = new HinzufuegenDlgBox();
                dlg.TextBoxObjektname.Text = item0.Name;
                dlg.TextBoxBeschreibung.Text = item0.Beschreibung;
                dlg.Title = "Objekteigenschaften";

                // Restarting the count keeps the selection restored on the ticks that run while
                // the dialog is open.
                gl_same_single_element_since = 0;
                dlg.ShowDialog();

                if (dlg.DialogResult.HasValue)
                {
                    if (dlg.DialogResult.Value)
                    {
                        string dateiobjekt = dlg.TextBoxObjektname.Text;

                        try
                        {
                            // Case-insensitive, so a change in case alone writes to the existing
                            // file instead of deleting it.
                            if (dateiobjekt.ToLower() != item0.Name.ToLower())
                            {
                                DateiLoeschen(pfad + "\\" + item0.Name);
                            }
                            StreamWriter objWriter = new StreamWriter(pfad + "\\" + dateiobjekt, false, System.Text.Encoding.Default);
                            objWriter.WriteLine(dlg.TextBoxBeschreibung.Text);
                            objWriter.Close();
                        }

                        catch (Exception problem)
                        {
                            System.Windows.MessageBox.Show(problem.Message);
                        }
                    }
                }

                // From 2 the counter needs four more ticks on the same row before it reaches 6 and
                // restoring stops.
                gl_same_single_element_since = 2;
            }
        }
        #endregion PingKommandozeile, Traceroute, Eigenschaften

        #region PingMonitor

        #region PingMonitoreEinlesen
        /// <summary>
        /// Fills the three monitor arrays with the file names of their folders and sets each count.
        /// listeTeilnehmer calls this on every rebuild, and the context-menu actions call it after
        /// changing the folders.
        /// </summary>
        private void PingMonitoreEinlesen()
        {
            int i = 0;

            foreach (string file in Directory.GetFiles(pfad + "\\MonitorIfExists"))
            {
                PingMonitore_IfExists[i] = pfad_entfernen(file);
                i++;
            }
            anzahl_PingMonitore_IfExists = i;

            i = 0;
            foreach (string file in Directory.GetFiles(pfad + "\\MonitorIfNotExists"))
            {
                PingMonitore_IfNotExists[i] = pfad_entfernen(file);
                i++;
            }
            anzahl_PingMonitore_IfNotExists = i;

            i = 0;
            foreach (string file in Directory.GetFiles(pfad + "\\MonitorIfStatusChange"))
            {
                PingMonitore_IfStatusChange[i] = pfad_entfernen(file);
                i++;
            }
            anzahl_PingMonitore_IfStatusChange = i;
        }
        #endregion PingMonitoreEinlesen

        #region pfad_entfernen
        /// <summary>
        /// Returns the text after the last backslash. Example: a path ending in
        /// "\MonitorIfExists\pc1" gives "pc1", and a string without a backslash is returned whole.
        /// </summary>
        private string pfad_entfernen(string datei)
        {
            int pos = datei.LastIndexOf('\\');
            return datei.Substring(pos + 1);
        }
        #endregion pfad_entfernen

        #region PingNotifier
        /// <summary>
        /// Launches PingNotifier.exe when the name is a matching monitor. "antwort" types look in
        /// the on-answer and status-change lists, "keineantwort" types in the on-failure and
        /// status-change lists. Matches are marked "&lt;geloescht&gt;", so later checks in the same
        /// rebuild no longer see them until the next reread.
        /// </summary>
        private void PingNotifier(string antwort, string Name, string Beschreibung)
        {
            //Wird fuer den E-Mail-Alarm benoetigt.
            if (antwort == "antwort" || antwort == "antwort_statuswechsel")
            {
                bool found_in_MonitorList = false;
                for (int i = 0; i < anzahl_PingMonitore_IfExists; i++)
                    if (PingMonitore_IfExists[i].ToLower() == Name.ToLower())
                    {
                        found_in_MonitorList = true;
                        // Marking rather than removing keeps the array count and the other slots
                        // as they are.
                        PingMonitore_IfExists[i] = "<geloescht>";
                    }

                for (int i = 0; i < anzahl_PingMonitore_IfStatusChange; i++)
                    if (PingMonitore_IfStatusChange[i].ToLower() == Name.ToLower())
                    {
                        found_in_MonitorList = true;
                        PingMonitore_IfStatusChange[i] = "<geloescht>";
                    }

                // Only the MonitorIfExists file is deleted. A MonitorIfStatusChange entry keeps
                // its file, returns on the next reread and fires again at the next change.
                if (found_in_MonitorList)
                {
                    //Monitor gefunden => soll geloescht werden (aber: erst E-Mail-Alarm verschicken)
                    DateiLoeschen(pfad + "\\MonitorIfExists\\" + Name);

                    try
                    {
                        Process pn = new Process();
                        ProcessStartInfo p = new ProcessStartInfo();
                        pn.StartInfo = p;
                        p.CreateNoWindow = false;
                        p.UseShellExecute = false;
                        p.FileName = owndir + @"\PingNotifier.exe";
                        p.WindowStyle = ProcessWindowStyle.Normal;
                        // Example: antwort pc1 "Lager" "<pfad>": the type, the name, then the
                        // description and the data folder, each quoted.
                        p.Arguments = antwort + " " + Name + " \"" + Beschreibung + "\" \"" + pfad.TrimStart() + "\"";
                        pn.Start();
                        pn.Close();
                    }
                    catch (Exception problem)
                    {
                        System.Windows.MessageBox.Show(problem.Message + " --> PingNotifier.exe");
                    }
                }
            }


            // Mirror of the block above for lost answers; here the MonitorIfNotExists file is
            // deleted and status-change files stay.
            if (antwort == "keineantwort" || antwort == "keineantwort_statuswechsel")
            {
                bool found_in_MonitorList = false;
                for (int i = 0; i < anzahl_PingMonitore_IfNotExists; i++)
                    if (PingMonitore_IfNotExists[i].ToLower() == Name.ToLower())
                    {
                        found_in_MonitorList = true;
                        PingMonitore_IfNotExists[i] = "<geloescht>";
                    }

                for (int i = 0; i < anzahl_PingMonitore_IfStatusChange; i++)
                    if (PingMonitore_IfStatusChange[i].ToLower() == Name.ToLower())
                    {
                        found_in_MonitorList = true;
                        PingMonitore_IfStatusChange[i] = "<geloescht>";
                    }

                if (found_in_MonitorList)
                {
                    //Monitor gefunden => soll geloescht werden (aber: erst E-Mail-Alarm verschicken)
                    DateiLoeschen(pfad + "\\MonitorIfNotExists\\" + Name);
                    try
                    {
                        Process pn = new Process();
                        ProcessStartInfo p = new ProcessStartInfo();
                        pn.StartInfo = p;
                        p.CreateNoWindow = false;
                        p.UseShellExecute = false;
                        p.FileName = owndir + @"\PingNotifier.exe";
                        p.WindowStyle = ProcessWindowStyle.Normal;
                        p.Arguments = antwort + " " + Name + " \"" + Beschreibung + "\" \"" + pfad.TrimStart() + "\"";
                        pn.Start();
                        pn.Close();
                    }
                    catch (Exception problem)
                    {
                        System.Windows.MessageBox.Show(problem.Message + " --> PingNotifier.exe");
                    }
                }
            }
        }
        #endregion PingNotifier

        #region PingMonitorLoeschen
        /// <summary>
        /// Swallows every exception, so callers can delete files that may be missing or locked
        /// without checking first.
        /// </summary>
        public void DateiLoeschen(string datei)
        {
            try
            {
                System.IO.File.Delete(datei);
            }
            catch (Exception)
            { }

        }
        #endregion PingMonitorLoeschen

        #endregion PingMonitor

        #region Sorting_of_ListViewListe

        // http://stackoverflow.com/questions/1017703/wpf-listview-sort-header-image
        GridViewColumnHeader _CurSortCol = null;
        /// <summary>
        /// The arrow adorner on _CurSortCol; the two fields are always set together in
        /// SortClickListViewListe.
        /// </summary>
        SortAdorner _CurAdorner = null;

        /// <summary>
        /// Draws a small blue triangle in the middle of a column header to show the sort direction.
        /// </summary>
        public class SortAdorner : Adorner
        {
            public ListSortDirection Direction { get; private set; }
            public SortAdorner(UIElement element, ListSortDirection dir)
                : base(element)
            {
                this.Direction = dir;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                // Headers narrower than 20 units get no arrow.
                if (AdornedElement.RenderSize.Width < 20)
                    return;
                // Example: a header of 100 by 25 moves the origin to (50, 4), since (25 - 5) / 2 -
                // 6 = 4. The 6 by 3 triangle then starts at the header's centre.
                drawingContext.PushTransform(
                  new TranslateTransform(
                      AdornedElement.RenderSize.Width / 2,
                      (AdornedElement.RenderSize.Height - 5) / 2 - 6
                      ));
                drawingContext.DrawGeometry(Brushes.Blue, null, this.Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);
                drawingContext.Pop();
            }
            /// <summary>
            /// The ascending shape has its flat edge on top and its point below; the descending
            /// shape is the same triangle flipped.
            /// </summary>
            static readonly Geometry _AscGeometry = Geometry.Parse("M 0,0 L 6,0 L 3,3 Z");
            static readonly Geometry _DescGeometry = Geometry.Parse("M 0,3 L 6,3 L 3,0 Z");
        }

        /// <summary>
        /// Sorts the list by the property name stored in the clicked header's Tag. Clicking the
        /// same column while it is ascending switches to descending; any other click sorts
        /// ascending. Example: Name, Name, Name gives ascending, descending, ascending.
        /// </summary>
        private void SortClickListViewListe(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            String field = column.Tag as String;
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                ListViewListe.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // _CurAdorner is not null here, because it is set whenever _CurSortCol matches a
            // column.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            ListViewListe.Items.SortDescriptions.Add(new SortDescription(field, newDir));
        }

        #endregion Sorting

        #region Gui_Objekte
        /// <summary>
        /// One row of the list. All values are display strings, and Farbe holds a colour name such
        /// as "LIGHTGREEN", "SALMON" or "GOLD".
        /// </summary>
        public class Teilnehmer
        {
            public String Zugriffszeit { get; set; }
            public String Name { get; set; }
            public String IP { get; set; }
            public String Beschreibung { get; set; }
            public String Status { get; set; }
            public String Farbe { get; set; }
        }

        private ObservableCollection<Teilnehmer> _listenElement = new ObservableCollection<Teilnehmer>();

        /// <summary>
        /// Recreates the collection if the backing field is ever null, so the getter never returns
        /// null.
        /// </summary>
        public ObservableCollection<Teilnehmer> listenElement
        {
            get
            {
                if (_listenElement == null)
                {
                    _listenElement = new ObservableCollection<Teilnehmer>();

                }
                return _listenElement;
            }
        }
        #endregion Gui_Objekte

        #region PauseDefinition

        /// <summary>
        /// Toggles pause. Pausing disables the list and the add, delete, unselect and snapshot
        /// buttons, changes the title and logs the change; resuming undoes each of these.
        /// </summary>
        private void ButtonPause_Click(object sender, RoutedEventArgs e)
        {

            if (!pause)
            {
                ListViewListe.IsEnabled = false;
                ButtonHinzufuegen.IsEnabled = false;
                ButtonLoeschen.IsEnabled = false;
                ButtonMarkierungEntfernen.IsEnabled = false;
                ButtonSnapshot.IsEnabled = false;
                pause = true;
                ButtonPause.Content = "Fortsetzen";
                Netzwerkstatus.Title = "PingTool (pausiert)";
                LabelAngehalten.Visibility = System.Windows.Visibility.Visible;
                logg("PingTool wird angehalten...");
            }
            else
            {
                ListViewListe.IsEnabled = true;
                ButtonHinzufuegen.IsEnabled = true;
                ButtonLoeschen.IsEnabled = true;
                ButtonMarkierungEntfernen.IsEnabled = true;
                ButtonSnapshot.IsEnabled = true;
                pause = false;
                ButtonPause.Content = "Pause";
                Netzwerkstatus.Title = "PingTool";
                LabelAngehalten.Visibility = System.Windows.Visibility.Hidden;
                logg("...PingTool wird fortgesetzt");
            }
        }
        #endregion PauseDefinition

        #region loggen

        /// <summary>
        /// Appends one line made of the current time, three spaces and the text, opening and
        /// closing the log file on every call. Exceptions are not caught.
        /// </summary>
        public void logg(String logtext)
        {
            DateTime thisDay = DateTime.Now;

            StreamWriter logdatei = new StreamWriter(pfad + @"\Log\logfile.txt", true, System.Text.Encoding.Default);
            logdatei.WriteLine(thisDay + "   " + logtext);
            logdatei.Close();
        }

        /// <summary>
        /// Opens the log in Notepad; a failure to start it is shown as a message.
        /// </summary>
        private void ButtonLogdatei_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("notepad.exe", pfad + @"\Log\logfile.txt");
            }
            catch (Exception problem)
            {
                System.Windows.MessageBox.Show(problem.Message);
            }
        }
        #endregion

        private void ListViewListe_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Netzwerkstatus_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void ListViewListe_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Eigenschaften();
        }

        /// <summary>
        /// A mouse-up whose element directly under the pointer is the list's ScrollViewer, meaning
        /// empty space rather than a row, clears the selection.
        /// </summary>
        private void ListViewListe_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            String source = e.MouseDevice.DirectlyOver.GetType().ToString();

            if (source == "System.Windows.Controls.ScrollViewer")
            {
                ListViewListe.SelectedItem = null;
            }

        }

        /// <summary>
        /// Toggles sound and swaps the two icons. Turning sound back on plays two beeps as
        /// confirmation.
        /// </summary>
        private void ImageSound_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sound)
            {
                sound = false;
                ImageSound.Visibility = System.Windows.Visibility.Hidden;
                ImageNoSound.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                sound = true;
                ImageSound.Visibility = System.Windows.Visibility.Visible;
                ImageNoSound.Visibility = System.Windows.Visibility.Hidden;

                // These beeps ignore the flag, since sound was just set to true.
                Console.Beep(500, 200);
                Console.Beep(1500, 300);
            }
        }

        /// <summary>
        /// The Delete key runs the same confirmation and delete path as the delete button.
        /// </summary>
        private void ListViewListe_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                MarkierteObjekteLoeschen();

            }
        }

        /// <summary>
        /// Works on Application.Current.MainWindow, which is this window when it is the
        /// application's main window.
        /// </summary>
        void PingTool_temporaer_in_Vordergrund()
        {
            // PingTool Fenster in den Vordergrund holen, sobald ein Objekt gewechselt wurde
            // PingTool bleibt vom Ansatz her zwar im Hitergrund dennoch bleibt das alte Problem, dass der PingTool im Hintergrund bleibt, jetzt nur temporär.

            if (System.Windows.Application.Current.MainWindow.WindowState == WindowState.Minimized)
            {
                System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
            }

            System.Windows.Application.Current.MainWindow.Activate();

            // Setting Topmost and then clearing it puts the window in front once without keeping
            // it above other windows.
            System.Windows.Application.Current.MainWindow.Topmost = true;
            System.Windows.Application.Current.MainWindow.Focus();
            System.Windows.Application.Current.MainWindow.Topmost = false;

        }

        /// <summary>
        /// Steps the list font one size up through 5, 6, 7, 8, 10, 12, 14, 18, 24, 36, 56, 100. The
        /// checks run from largest to smallest so one click moves one step: 12 becomes 14, and the
        /// checks for 14 and above have already passed. Sizes outside this list are not changed.
        /// </summary>
        private void ButtonPlus_Click(object sender, RoutedEventArgs e)
        {
            if (ListViewListe.FontSize == 56) ListViewListe.FontSize = 100;
            if (ListViewListe.FontSize == 36) ListViewListe.FontSize = 56;

            if (ListViewListe.FontSize == 24) ListViewListe.FontSize = 36;
            if (ListViewListe.FontSize == 18) ListViewListe.FontSize = 24;


            if (ListViewListe.FontSize == 14) ListViewListe.FontSize = 18;
            if (ListViewListe.FontSize == 12) ListViewListe.FontSize = 14;
            if (ListViewListe.FontSize == 10) ListViewListe.FontSize = 12;
            if (ListViewListe.FontSize == 8) ListViewListe.FontSize = 10;


            if (ListViewListe.FontSize == 7) ListViewListe.FontSize = 8;
            if (ListViewListe.FontSize == 6) ListViewListe.FontSize = 7;
            if (ListViewListe.FontSize == 5) ListViewListe.FontSize = 6;
        }



        /// <summary>
        /// The same steps downward, checked from smallest to largest for the same reason: 14
        /// becomes 12 and the later checks do not match 12.
        /// </summary>
        private void ButtonMinus_Click(object sender, RoutedEventArgs e)
        {
            if (ListViewListe.FontSize == 6) ListViewListe.FontSize = 5;
            if (ListViewListe.FontSize == 7) ListViewListe.FontSize = 6;
            if (ListViewListe.FontSize == 8) ListViewListe.FontSize = 7;

            if (ListViewListe.FontSize == 10) ListViewListe.FontSize = 8;
            if (ListViewListe.FontSize == 12) ListViewListe.FontSize = 10;
            if (ListViewListe.FontSize == 14) ListViewListe.FontSize = 12;


            if (ListViewListe.FontSize == 18) ListViewListe.FontSize = 14;
            if (ListViewListe.FontSize == 24) ListViewListe.FontSize = 18;
            if (ListViewListe.FontSize == 36) ListViewListe.FontSize = 24;
            if (ListViewListe.FontSize == 56) ListViewListe.FontSize = 36;
            if (ListViewListe.FontSize == 100) ListViewListe.FontSize = 56;

        }


        /// <summary>
        /// Scans the text for dotted IPv4 addresses. At each start position it tries lengths 15
        /// down to 7, the longest and shortest dotted address, so an address ending in ".12" is not
        /// cut to one ending in ".1". Each hit gets an object file and an entry in
        /// FoundIpAddresses, and the counter restarts at 0 per call.
        /// </summary>
        private String AddIpAddressesToList(String ClipText)
        {
            String DnsName = "";

            String kandidat = "";

            bool found = false;

            FoundIpAddresses_counter = 0;



            for (int position = 0; position < ClipText.Length; position++)
            {
                found = false;
                // Trimming lets a window that starts on a space still match, so an address may be
                // found one position early.
                for (int laenge = 15; laenge > 6; laenge--)
                {
                    try
                    {
                        kandidat = ClipText.Substring(position, laenge).Trim();

                        // The object file is opened with append true, so an existing object keeps
                        // its description.
                        if (IsIpAddress(kandidat))
                        {
                            //Ping funktioniert nur mit der IP addresse
                            StreamWriter neueDatei = new StreamWriter(pfad + @"\" + kandidat, true, System.Text.Encoding.Default);
                            neueDatei.Close();

                            FoundIpAddresses[FoundIpAddresses_counter] = kandidat;
                            FoundIpAddresses_counter++;

                            found = true;
                            // Subtracting 10 pushes laenge below 7, which ends the length loop
                            // after the first, longest match.
                            laenge = laenge - 10;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Together with the loop's increment this skips 6 characters, so the tail of an
                // address just found does not match again.
                if (found)
                    position = position + 5;
            }
            return DnsName;


        }

        /// <summary>
        /// True only for text that the pattern matches as a whole. It is anchored at both ends and
        /// needs four dot-separated groups of one to three digits, leading zeros allowed.
        /// </summary>
        private bool IsIpAddress(String kandidat)
        {
            bool IsIpAddressValue = false;
            if (Regex.IsMatch(kandidat, @"^(?:(?:25[0-4]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$"))
            {
                IsIpAddressValue = true;
            }
            return IsIpAddressValue;
        }

        /// <summary>
        /// Runs nslookup synchronously, reading all of standard output and then standard error
        /// before waiting for exit. The answer is the last line whose lower-case form contains
        /// "name:", cut after its first 6 characters and trimmed, or an empty string when no such
        /// line exists.
        /// </summary>
        private String GetDnsNameFromIp(String ip)
        {
            String DnsName = "";
            String output = string.Empty;

            ProcessStartInfo startInfo = new ProcessStartInfo("nslookup.exe", ip);
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.StandardOutputEncoding = System.Text.Encoding.GetEncoding(850);      //DOS -> umlaut output

            Process process = Process.Start(startInfo);
            using (StreamReader streamReader = process.StandardOutput)
            {
                output = streamReader.ReadToEnd();
            }

            using (StreamReader streamReader2 = process.StandardError)
            {
                streamReader2.ReadToEnd();
            }

            process.WaitForExit();
            process.Close();

            // Splitting on '\r' alone leaves a '\n' at the start of every later line.
            var list = output.Split('\r');

            String part = "";

            foreach (var line in list)
            {
                part = line;
                if (part.ToLower().Contains("name:"))
                {
                    // Example: "\nName:    host" loses "\nName:" to Substring(6), and Trim removes
                    // the spaces, leaving "host"; a first line without the '\n' would keep its
                    // first character.
                    DnsName = part.Substring(6).Trim();
                }
            }
            return DnsName;
        }
    }
}
