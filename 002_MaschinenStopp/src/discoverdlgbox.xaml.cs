/*
 * A discovery dialog that scans a range of IPv4 addresses by starting one GetHostname.cmd script
 * per address and then collects the results as they arrive. A one-second DispatcherTimer polls a
 * temp folder where every file is named after an IP and holds a host name. The timer reads each
 * file, deletes it and adds a row to DiscoverCollection. A second timer moves the progress bar
 * until as many new grid rows as requested have appeared. Each action in the combo box first
 * copies the grid rows into the parallel sich_* arrays through ObjekteWegsichern, then clears
 * DiscoverCollection and rebuilds it from those arrays with the change applied. OK, Cancel and
 * closing the window stop the polling.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Windows.Threading;

namespace MaschinenStopp
{
    /// <summary>
    /// One row of the result table. Hostname starts as an empty string, so the Trim and Length
    /// calls made on it elsewhere work for rows created without one; IP, Typ and Benutzer start as
    /// null.
    /// </summary>
    public class DiscoverData
    {
        public string Hostname { get; set; } = "";
        public string IP { get; set; }
        public string Typ { get; set; }
        public string Benutzer { get; set; }
    }
    /// <summary>
    /// Interaction logic for DiscoverDlgBox.xaml
    /// </summary>
    public partial class DiscoverDlgBox : Window
    {
        /// <summary>
        /// Number of valid entries in the sich_* arrays, recounted by ObjekteWegsichern; array
        /// slots beyond it hold values from earlier copies and are not read.
        /// </summary>
        public int anz_objekte = 0;
        public string own_ipaddress;
		
		/// <summary>
		/// Only ever set, to true, by ButtonStart_Click; while it is true the progress timer
		/// advances the bar.
		/// </summary>
		bool DiscoveryIsRunning = false;
		/// <summary>
		/// Grid item count when Start was pressed; the progress tick subtracts it to count the rows
		/// added by this scan.
		/// </summary>
		public int anz_objekte_beim_start = 0;
	    /// <summary>
	    /// Number of addresses in the current scan, reduced when the range is clamped at .255.
	    /// </summary>
	    public int anzahl_soll = 0;
		
		
		
        /// <summary>
        /// Created lazily if null, although the field initializer already creates the collection.
        /// </summary>
        public ObservableCollection<DiscoverData> DiscoverCollection
        {
            get
            {
                if (_DiscoverCollection == null)
                    _DiscoverCollection = new ObservableCollection<DiscoverData>();
                return _DiscoverCollection;
            }
        }
	
	  public string appdatapath = Environment.ExpandEnvironmentVariables("%APPDATA%");
	  public string combotext = "Bearbeiten";
      /// <summary>
      /// Parallel arrays: index i in each array describes the same row. The capacity is 10000 rows;
      /// a grid with more rows makes ObjekteWegsichern throw IndexOutOfRangeException.
      /// </summary>
      public string[] sich_hostname = new string[10000];
      public string[] sich_ip = new string[10000];
      public string[] sich_typ = new string[10000];
      public string[] sich_benutzer = new string[10000];
      public bool[] sich_selected = new bool[10000];
	  
	  
	/// <summary>
	/// DispatcherTimer ticks run on the UI thread, so the handlers can touch controls directly.
	/// </summary>
	private System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
	private System.Windows.Threading.DispatcherTimer dispatcherTimerProgress = new System.Windows.Threading.DispatcherTimer();

	/// <summary>
	/// Disabled entry that shows combotext; it is selected again after every action, so choosing
	/// the same action twice still changes the selection.
	/// </summary>
	private ComboBoxItem ComboBoxAktionenPlatzhalter = new ComboBoxItem();
	
	
	private ObservableCollection<DiscoverData> _DiscoverCollection = new ObservableCollection<DiscoverData>();
	public DiscoverDlgBox()
	{
		int Pos = 0;
		
			this.Owner = System.Windows.Application.Current.MainWindow;
			InitializeComponent();

		   ComboBoxAktionenPlatzhalter.Content = combotext;
		   ComboBoxAktionenPlatzhalter.IsEnabled = false;
		   ComboBoxAktionen.Items.Add(ComboBoxAktionenPlatzhalter);

		   ComboBoxAktionen.SelectedItem = ComboBoxAktionenPlatzhalter;


		
			//alte Dateien löschen

			string DelPath = appdatapath + "\\AdminsRobot\\temp\\Discover";
			// Clears result files left by earlier scans, so the first tick adds no stale rows;
			// files that cannot be deleted are skipped silently.
			if (Directory.Exists(DelPath))
			{
				foreach (string DelFile in Directory.GetFiles(DelPath))
				{
					try
					{
						File.Delete(DelFile);
					}
					catch (Exception)
					{
					}
				}
			}
			// The scripts move their result files into this folder, and the timer reads it.
			Directory.CreateDirectory(DelPath);
			
			LabelAktualisieren();
			
			
			// Timer initialisieren

			dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
			// Polls the result folder once per second.
			dispatcherTimer.Interval = new TimeSpan(0,0,1);
			dispatcherTimer.Start();		


			dispatcherTimerProgress.Tick += new EventHandler(dispatcherTimerProgress_Tick);
			dispatcherTimerProgress.Interval = new TimeSpan(0, 0, 0, 0, 400); // nach x Millisekunden aktualisieren
			dispatcherTimerProgress.Start();


			
	
			// Takes the first IPv4 address. If there is none, own_ip ends as the last address in
			// the list; if the list is empty, it stays IPAddress.None.
			IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());
			IPAddress own_ip = IPAddress.None;
			foreach (IPAddress addr in localIPs)
			{
				own_ip = addr;
	
				if (addr.AddressFamily.ToString() == "InterNetwork")
				{
					break;
				}
			}
			
			own_ipaddress = own_ip.ToString();
	
			Pos = own_ipaddress.LastIndexOf(".");
			if (Pos > -1)
			{
				TextBoxStartip.Text = own_ipaddress.Substring(0, Pos) + ".1";			
			}
		}
		
		
		


		/// <summary>
		/// Handles files oldest first by creation time. The host name is the last line of the file
		/// and the IP is the file name.
		/// </summary>
		private void dispatcherTimer_Tick(object sender, EventArgs e) {
			
			string IP = "";
			string Hostname = "";
			int Pos = 0;
		
			try
	  		{
				// A file still locked by its script ends this tick without a message; it is read on
				// a later tick.
				var files = Directory.GetFiles(appdatapath + "\\AdminsRobot\\temp\\Discover", "*.*")
							.Select(fn => new FileInfo(fn)) 
							.OrderBy(f => f.CreationTime);

				foreach (var file in files)
				{		  
				
					StreamReader objReader = new StreamReader(file.ToString(),Encoding.Default);
					Hostname = "";
				   
					// Only the last line read is kept, in lower case; an empty file gives an empty
					// host name.
					while (objReader.Peek() != -1)
					{
					   Hostname = (objReader.ReadLine()).ToLower();
					}

					objReader.Close();
					
					// The file is deleted before its row is added, so it is not read again on a
					// later tick.
					System.IO.File.Delete(file.ToString());
					
					
					//IP trennen

					Pos = file.ToString().LastIndexOf("\\");
					if (Pos > -1)
					{
						 IP =  file.ToString().Substring(Pos+1);  
					}

					// Every discovered row starts with the type Workstation.
					DiscoverCollection.Add(new DiscoverData{Hostname = Hostname.Trim() ,IP = IP, Typ="Workstation" });
					
					LabelAktualisieren();


				}
				

        }
        catch (IOException)
        {
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }

	

		}	 
		
		
		
		
		/// <summary>
		/// Adds 2 to the bar every 400 ms. The bar jumps to 100 once the rows added since Start
		/// reach anzahl_soll. Example: 10 rows at start and anzahl_soll 20, so at 30 rows 30-10=20
		/// &gt; 19.
		/// </summary>
		private void dispatcherTimerProgress_Tick(object sender, EventArgs e)
		{
			int cnt_dg = DataGridDiscover.Items.Count;
					   
			if (DiscoveryIsRunning)
			{
				ProgressBarDiscovery.Value = ProgressBarDiscovery.Value + 2;
				
				if ((cnt_dg - anz_objekte_beim_start) > (anzahl_soll-1))
				{
					ProgressBarDiscovery.Value = 100;
				}
			}	
			
		}
		
		
		
		private void LabelAktualisieren()
		{
			// The number shown is the grid item count minus one. Selected entries that are not
			// DiscoverData are not counted as marked.
			int cnt = DataGridDiscover.Items.Count - 1;
			LabelAnzahlObjekte.Content = cnt.ToString() + " Objekt(e)";

			int cntMarkiert = 0;
			  
			foreach (var selectedItem in DataGridDiscover.SelectedItems)
			{   
				DiscoverData item = selectedItem as DiscoverData;
              
				if (item != null)
				{	
				   cntMarkiert = cntMarkiert + 1;
				}
			} 

			if (cntMarkiert > 0)
			{
				LabelAnzahlObjekte.Content = cntMarkiert.ToString() + " markiert (von " + cnt.ToString() + ")";
			}
			
		
		}
		
		private void ButtonStart_Click(object sender, RoutedEventArgs e) 
		{
			
			ProgressBarDiscovery.Visibility = Visibility.Visible;
			ProgressBarDiscovery.Value = 0;
			// Taken before validation, so a rejected start still resets the bar and this baseline.
			anz_objekte_beim_start = DataGridDiscover.Items.Count;

			if (IstPositiveZahl(TextboxAnzahl.Text) == false)
			{
				msg("Bitte gültige Anzahl eingeben.");
				return;
			}

			// Only counts dots. The last part is checked below; the first three parts are not
			// checked.
			if (anzahl_punkte(TextBoxStartip.Text) != 3)
			{
				msg("Bitte gültige IPv4-Adresse eingeben.");
				return;
			}
			
			anzahl_soll = Int32.Parse(TextboxAnzahl.Text);
		




			string StartIP = TextBoxStartip.Text;

			string DateiName = "";
			string Host = "";
			int Count_IP = 0;
			string IP_nummern_ergaenzung = "";
			int IP_nummern_letzentwert = 0;
			string AppDir = "";
			

			int Pos = 0;
			//AppDir
			
			string AppDirTemp = Environment.GetCommandLineArgs()[0];
			
			// Folder of the executable, taken from command-line argument 0; without a backslash
			// AppDir stays empty.
			Pos = AppDirTemp.LastIndexOf(@"\");
			if (Pos > -1)
			{
			  AppDir = AppDirTemp.Substring(0, Pos);
			}
			


			Pos = StartIP.LastIndexOf(".");
			if (Pos > -1)
			{
				string IP_letzte_nummer = StartIP.Substring(Pos + 1);
				
				// The last octet must be a non-negative integer; larger values such as 300 pass
				// here, and the clamp below then makes Count_IP negative (256-300 = -44), so no
				// script starts.
				if (IstPositiveZahl(IP_letzte_nummer) == false)
				{
					msg("Bitte gültige IPv4-Adresse eingeben.");
					return;
				}
				
				IP_nummern_letzentwert = Int32.Parse(IP_letzte_nummer);
				
			} 
			
			
			
			
			Count_IP = Int32.Parse(TextboxAnzahl.Text);

			// More than 256 addresses is rejected outright.
			if (Count_IP > 256)
			{
				msg("Bitte gültige Anzahl eingeben (Höchstwert: 256).");
				return;
			}

			// Clamps the range so it ends at .255: a start at .200 with a count of 100 gives
			// Count_IP = 56 (.200 to .255).
			if (IP_nummern_letzentwert + Count_IP > 255)
			{
				Count_IP = 256 - IP_nummern_letzentwert;
				TextboxAnzahl.Text = Count_IP.ToString();
				anzahl_soll = Count_IP;
			}

			

			DiscoveryIsRunning = true;
			dispatcherTimer.Start();		
			
			Pos = StartIP.LastIndexOf(".");
			if (Pos > -1)
			{
 				IP_nummern_ergaenzung = StartIP.Substring(0,Pos + 1);
			} 
			


			for (int i = 0 + IP_nummern_letzentwert; i <= IP_nummern_letzentwert + Count_IP - 1; i++)
			{
				Host = IP_nummern_ergaenzung + i.ToString();

				DateiName = appdatapath + "\\AdminsRobot\\Temp\\Discover\\" + Host;
					
					// Scripts are started without waiting for them; their result files appear
					// later and are picked up by the poll timer.
					DiscoverDevices(Host, AppDir, DateiName);
					

			}
			
			


		}
		
		/// <summary>
		/// Skips text that is not an IP address and starts the script with the IP as its only
		/// argument. Close releases the Process handle without waiting for the script or ending it.
		/// </summary>
		private void DiscoverDevices(string ip, string ardir, string datei)
		{
			try
			{
				IPAddress parsedIp;
				if (!IPAddress.TryParse(ip, out parsedIp))
				{
					return;
				}

				Process process = new Process();

				
				ProcessStartInfo myInfo = new ProcessStartInfo();
                process.StartInfo = myInfo;
                myInfo.CreateNoWindow = true;
                myInfo.UseShellExecute = false;
                
                myInfo.FileName = ardir + "\\bin\\GetHostname.cmd";

		
				
				myInfo.WindowStyle = ProcessWindowStyle.Normal;
				myInfo.Arguments = ip;

				process.Start();
				process.Close();
				
			}
			catch(Exception e)
			{
			   System.Windows.MessageBox.Show(e.Message);
			   
			}
			
		}


		private void Button_Click(object sender, RoutedEventArgs e)
		{
			
		}

		/// <summary>
		/// Only selected rows with a non-blank host name count; if there are none, the dialog stays
		/// open.
		/// </summary>
		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{

			//Check, ob Objekte markiert sind

			int cntMarkiert = 0;
		  
			foreach (var selectedItem in DataGridDiscover.SelectedItems)
			{   
			   DiscoverData item = selectedItem as DiscoverData;
              
				if (item != null)
				{	
				    if (item.Hostname.Trim().Length > 0)
					{
						cntMarkiert = cntMarkiert + 1;
					}
				}
			} 

			if (cntMarkiert == 0)
			{
				msg("Bitte Objekte markieren.");
				return;
			}
	

			dispatcherTimer.Stop();
			// Removing a new delegate for the same method and target detaches the handler attached
			// in the constructor.
			dispatcherTimer.Tick -= new EventHandler(dispatcherTimer_Tick);	
			DialogResult = true;
		}
		
		private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
		{
			dispatcherTimer.Stop();
			dispatcherTimer.Tick -= new EventHandler(dispatcherTimer_Tick);				
			DialogResult = false;
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			 dispatcherTimer.Stop();
			 dispatcherTimer.Tick -= new EventHandler(dispatcherTimer_Tick);			
			 // The progress timer is stopped only here, not by the OK or Cancel buttons.
			 dispatcherTimerProgress.Stop();
		}


		private void DataGridDiscover_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			
			LabelAktualisieren();
		}

		private void ComboBoxAktionen_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			
			  // nur reagieren wenn das Ereignis vom Element nicht von Tastatur herrührt !!!
			  // Ansonsten läuft er 2x durch !!!!!

			  if (System.Windows.Input.Keyboard.FocusedElement != null)
			  {
				// Proceeds only when keyboard focus is on a ComboBoxItem, that is, when the choice
				// was made from the open drop-down list.
				if (System.Windows.Input.Keyboard.FocusedElement.GetType().ToString() != "System.Windows.Controls.ComboBoxItem")
				{
					return;
				}
			  }

			  // For the placeholder, ToString returns "System.Windows.Controls.ComboBoxItem: "
			  // plus its content, which the check below filters out; the other actions are matched
			  // by their text.
			  string itemsel = ComboBoxAktionen.SelectedValue.ToString();

			  // Selecting the placeholder raises SelectionChanged again; that pass stops at the
			  // placeholder check below.
			  ComboBoxAktionen.SelectedItem = ComboBoxAktionenPlatzhalter;

			  if (itemsel != "System.Windows.Controls.ComboBoxItem: " + combotext && itemsel != "Abbrechen")
			  {

				if (itemsel == "Domain aus Hostnamen entfernen")
				{
				
					string Rest = ".domain.de";
					
					string suchwert = "";
					
					ObjekteWegsichern();
					
				
					int PosIndexOf = 0; 
					int PosPkt = 0;
					
					string HostAktuell = "";
					string HostNeu = "";
					string Domainendung = "";
					
					for (int i = 0; i < anz_objekte; i++)
					{	
																
		
							PosIndexOf = sich_hostname[i].LastIndexOf(".");

							if (PosIndexOf > -1)
							{
								HostAktuell = sich_hostname[i].Substring(0,PosIndexOf);
								
								PosPkt = HostAktuell.LastIndexOf(".");
									
								if (PosPkt > -1)
								{
									HostNeu = HostAktuell.Substring(0,PosPkt);
								
									// Replace removes HostNeu wherever it occurs, not only at the
									// start.
									Domainendung = sich_hostname[i].Replace(HostNeu,"");

									if (isNumeric(Domainendung.Substring(1,1), System.Globalization.NumberStyles.Integer) == false)
									{
										Rest = Domainendung;
									
										break;
									}
									
								}	
								

							}		
						
					}
					
						// neu initialisieren
					InitializeComponent();
						
					InputDlg EingabeDlg = new InputDlg("Domainsuffix entfernen" ,"Welche Domainendung soll entfernt werden?" ,Rest,"","Text");
					EingabeDlg.ShowDialog();
					if (EingabeDlg.DialogResult.HasValue)
						if (EingabeDlg.DialogResult.Value)
						{
							suchwert = EingabeDlg.TextBoxInput.Text;
							// An empty suffix removes nothing (Replace does not accept an empty search text).
							if (suchwert == "") { return; }

							DiscoverCollection.Clear();

							for (int i = 0; i < anz_objekte; i++)
                			{
								// Every occurrence of the suffix is removed, for example
								// ".firma.local" turns "pc1.firma.local" into "pc1"; every row is
								// rebuilt, not only the selected ones.
								DiscoverCollection.Add(new DiscoverData{Hostname = sich_hostname[i].Replace(suchwert,"") ,IP = sich_ip[i], Benutzer = sich_benutzer[i], Typ =  sich_typ[i] });
								
							}
						}		


				}


				if (itemsel == "Typ für markierte Objekte neu setzen")
				{
					int cntMarkiert = DataGridDiscover.SelectedItems.Count;
					     	   
						if (cntMarkiert == 0)
						{
							msg("Bitte Objekte markieren.");		 
							return;
						}



					// neu initialisieren
					InitializeComponent();
						
					// The choices are passed as one pipe-separated string.
					InputDlg EingabeDlg = new InputDlg("Typ neu setzen" ,"Auf welchen Typ sollen die markierten Objekte gesetzt werden?" ,"Workstation|Server|Drucker|Netzwerk|Sonstiges","","Combo");
					EingabeDlg.ShowDialog();
					if (EingabeDlg.DialogResult.HasValue)
						if (EingabeDlg.DialogResult.Value)
						{
							string Typ_neu = EingabeDlg.ComboBoxInput.Text;

							// Called after the input dialog closes, so the marks come from the
							// grid selection at that moment; rows with an empty host name never
							// get the new type.
							ObjekteWegsichern();

							DiscoverCollection.Clear();

							for (int i = 0; i < anz_objekte; i++)
                			{
								
								if(sich_selected[i] == true)
								{
									DiscoverCollection.Add(new DiscoverData{Hostname = sich_hostname[i] ,IP = sich_ip[i], Benutzer = sich_benutzer[i], Typ = Typ_neu });
									
								}
								else
								{
									DiscoverCollection.Add(new DiscoverData{Hostname = sich_hostname[i] ,IP = sich_ip[i], Benutzer = sich_benutzer[i], Typ =  sich_typ[i] });
									
								}
							}
						}
				}



				// Assigns names in order across all rows, not by chance: row 0 gets Mueller, row
				// 49 Schubert, and row 50 starts again at Mueller.
				if (itemsel == "Benutzernamen zufällig vergeben")
				{
	
					
					string[] Names = new string[50] 
					{ 
						"Mueller", "Schmidt","Schneider","Fischer","Weber", 
						"Meyer", "Wagner", "Becker","Schulz","Hofmann",
						"Schaefer", "Koch", "Bauer","Richter","Klein",
						"Wolf","Schroeder","Neumann","Schwarz","Zimmermann", 
						"Braun", "Krueger","Hofmann", "Hartmann", "Lange",
						"Schmitt", "Werner", "Schmitz", "Krause", "Meier",
						"Lehmann", "Schmid", "Schulze", "Maier", "Koehler",
						"Herrmann", "Koenig", "Mayer", "Walter", "Huber",
						"Kaiser", "Fuchs", "Peters", "Lang", "Scholz",
						"Moeller", "Weiss", "Jung", "Hahn", "Schubert"
					};

	

					ObjekteWegsichern();
					
					DiscoverCollection.Clear();

					int zaehler = 0;

					for (int i = 0; i < anz_objekte; i++)
					{
						
						if (zaehler > 49)
						{
							zaehler = 0;
						}
						DiscoverCollection.Add(new DiscoverData{Hostname = sich_hostname[i] ,IP = sich_ip[i], Benutzer = Names[zaehler], Typ =  sich_typ[i] });	

						zaehler = zaehler + 1;
					}
					
					
						
				
				}
				  
			  }		

		}
		
		
		
		/// <summary>
		/// Copies the grid rows into the sich_* arrays and marks a row as selected when that row
		/// itself is selected. Rows with an empty host name count as not selected.
		/// </summary>
		private void ObjekteWegsichern()
		{
			// Items that are not DiscoverData are skipped, so anz_objekte counts only real rows.
			anz_objekte = 0;
        
			foreach (var tabItem in DataGridDiscover.Items)
			{   
				DiscoverData item = tabItem as DiscoverData;
              
				if (item != null)
				{	
					sich_hostname[anz_objekte] = item.Hostname;
					sich_ip[anz_objekte] = item.IP;
					sich_typ[anz_objekte] = item.Typ;
					sich_benutzer[anz_objekte] = item.Benutzer;			
				
				    anz_objekte = anz_objekte + 1;             
					
				}
			}    
				
			//markierte Zeilen ermitteln

			for (int i = 0; i < anz_objekte; i++)
			{
				sich_selected[i] = false;
				if (sich_hostname[i].Length > 0)
				{	
				
		
					// Scans the whole selection for every row, so the cost grows with rows times
					// selected rows.
					foreach (var selectedItem in DataGridDiscover.SelectedItems)
					{   
						DiscoverData item = selectedItem as DiscoverData;
              
						if (item != null)
						{	
							// Row i of the arrays is item i of the grid (same order as above).
							if (DataGridDiscover.Items[i] == selectedItem)
							{
								sich_selected[i] = true;
								break;
							}
							else
							{
								sich_selected[i] = false;
							}
						}
					} 
						
				}
				
			}
		}		
		
		private void ImageAlleMarkieren_Click(object sender, MouseButtonEventArgs e)
		{
			DataGridDiscover.SelectAll();
			DataGridDiscover.Focus();
		}
		
		private void ImageLoeschen_Click(object sender, MouseButtonEventArgs e)
		{
			// Scripts that are still running keep writing files, and the timer still adds their
			// rows.
			DiscoverCollection.Clear();

			LabelAktualisieren();
		} 
		
		
		public void msg(string text)
		{
			System.Windows.MessageBox.Show(text);
		}
		
		public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
		{
		   Double result;
		   // With NumberStyles.Integer, leading and trailing whitespace and a sign are accepted,
		   // but a decimal point is not.
		   return Double.TryParse(val, NumberStyle,
			   System.Globalization.CultureInfo.CurrentCulture, out result);
		}

		
		private bool IstPositiveZahl(string wert)
		{
			bool rueckgabe = true;
			
			// At most nine characters, so Int32.Parse cannot overflow (999999999 fits). Zero
			// counts as valid, "-5" is rejected and "+5" is accepted.
			if (wert.Length > 9)
			{
				return false;
			}
			
			
			if (isNumeric(wert, System.Globalization.NumberStyles.Integer) == true)
			{
				int ZahlWert = Int32.Parse(wert);
				
				if (ZahlWert < 0) 
				{
					rueckgabe = false;			
				}
				
			}
			else
			{
				rueckgabe = false;
			}
			
			return rueckgabe;
		}  
		
		private int	anzahl_punkte(string ipaddress)
		{
			bool suche = true;
			int PosPkt = 0;
			int AnzahlPkt = 0;
			
			
			do 
			{
				PosPkt = ipaddress.LastIndexOf(".");
				if (PosPkt > -1)
				{
					ipaddress = ipaddress.Substring(0, PosPkt);
					AnzahlPkt = AnzahlPkt + 1;
				}
				else
				{
				 suche = false;
				}
				
			}
			while (suche);
			
			
			
			return AnzahlPkt;
		}
		
		private void TextBoxStartip_GotFocus(object sender, RoutedEventArgs e)
		{
			TextBoxStartip.SelectAll();
		}
	  
	
		private void TextboxAnzahl_GotFocus(object sender, RoutedEventArgs e)
		{	
			TextboxAnzahl.SelectAll();
		}


		private void TextBoxStartip_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			 TextBox tb = sender as TextBox;
   
                if (tb == null)
                    return;


                // A first click into an unfocused box selects all its text and takes focus.
                // Marking the event handled stops the click from placing the caret and undoing the
                // selection; later clicks behave normally.
                if (!tb.IsKeyboardFocusWithin)
                {
                    tb.SelectAll();
                    e.Handled = true;
                    tb.Focus();
               }
		}

		private void TextboxAnzahl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			  TextBox tb = sender as TextBox;
   
                if (tb == null)
                    return;


                if (!tb.IsKeyboardFocusWithin)
                {
                    tb.SelectAll();
                    e.Handled = true;
                    tb.Focus();
               }
		}

		private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
		{	

			string AppDir = Environment.GetEnvironmentVariable("AdminsRobotDir");

			// Opens the discovery help page; the AdminsRobotDir value must end with a path
			// separator.
			Process.Start("hh.exe", "mk:@MSITStore:" + AppDir + "AdminsRobot.chm::/NeueObjekteDiscovern.htm");

		}
	}
}
