/*
 * A WPF dialog for picking a domain account: it filters a text file of accounts by up to two
 * search words and shows details for the selected account. Typing only sets a flag. A 500 ms
 * DispatcherTimer runs the search once the text has stayed the same for a whole tick. ShowAccounts
 * splits the text with GetSearchWords, and AccountsAnzeigen fills UserCollection from lines shaped
 * like "user||display name||…||enabled". Selecting a row, clicking the Details or Groups label, or
 * clicking the refresh image also sets a gl_…Now flag, and the next tick runs the blocking work:
 * "net user /domain" or a cscript helper. So these handlers can change visibility and show
 * progress before the work starts. OK or a double-click copies the chosen account name into
 * TextBoxErgebnis and sets DialogResult to true.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Threading;

namespace MaschinenStopp
{
	/// <summary>
	/// Interaktionslogik für BenutzerSucheDlgBox.xaml
	/// </summary>
	public partial class BenutzerSucheDlgBox : Window
	{

		/// <summary>
		/// Path of the account list; AccountsAnzeigen reopens and reads it on every search, so it
		/// must be assigned before the first ShowAccounts call.
		/// </summary>
		public string dateiname_global;
		/// <summary>
		/// Lower-cased and tested with Contains on each file line, so both must be non-null before
		/// AccountsAnzeigen runs; an empty word matches every line.
		/// </summary>
		public string suchwort1_global;
		public string suchwort2_global;

		/// <summary>
		/// Debounce state for the search box: the current text, the text seen on the previous tick,
		/// and the flag that TextBoxSearch_TextChanged sets.
		/// </summary>
		public string gl_filtertext;
		public string gl_filtertext_old;
		public bool gl_filtertext_is_stable;
		public bool gl_text_has_changed;

		/// <summary>
		/// Counts AccountsAnzeigen calls; focus and first-row selection only happen while it is
		/// below 2.
		/// </summary>
		public int displaycounter = 0;
		/// <summary>
		/// Base folder joined with "\\bin\\" to locate the cscript helper scripts in GetAttributes
		/// and RefreshLastLogon.
		/// </summary>
		public string gl_ardir;
		/// <summary>
		/// Request flags: UI handlers set them, and dispatcherTimer_Tick runs the matching job and
		/// clears them.
		/// </summary>
		public bool gl_GetAttributesNow;
		public bool gl_GetGroupsNow;
		public bool gl_StartNetUserNow;
		public bool gl_GetRealLastLogonNow;

		/// <summary>
		/// Lines containing "*" from the latest net user output, each with the leading '\n' left by
		/// the '\r' split; RunNetUser resets it and GetGroups reads it.
		/// </summary>
		public string GroupMembership = "";

		/// <summary>
		/// Liste der Benutzer  
		/// </summary>
		private ObservableCollection<UserDataSuche> _UserCollection = new ObservableCollection<UserDataSuche>();

		/// <summary>
		/// Recreates the collection if the backing field is null; otherwise this returns the same
		/// instance the code below adds to and clears.
		/// </summary>
		public ObservableCollection<UserDataSuche> UserCollection
		{
			get
			{
				if (_UserCollection == null)
				{
					_UserCollection = new ObservableCollection<UserDataSuche>();
				}
				return _UserCollection;
			}
		}

		/// <summary>
		/// Appends an entry with no user name or display name set.
		/// </summary>
		private void AddRow_Click( object sender, RoutedEventArgs e )
		{
			_UserCollection.Add( new UserDataSuche() );
		}
		/// <summary>
		/// Builds the sortable columns, the context menu and the polling timer, then loads the list
		/// for the passed search words and queues net user for the first row.
		/// </summary>
		public BenutzerSucheDlgBox( string dateiname, 
									string suchwoerter, 
									bool lizenzcheck_durchfuehren,
									string ardir )
		{
			this.Owner = System.Windows.Application.Current.MainWindow;
			InitializeComponent();
			this.ImageOkSmall.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxSearch.Text = suchwoerter;
			this.LabelDetails.Visibility = System.Windows.Visibility.Visible;
			this.LabelGroups.Visibility = System.Windows.Visibility.Visible;
			this.ListBoxDetails.Visibility = System.Windows.Visibility.Hidden;
			this.MediaElementProgressDetails.Visibility = System.Windows.Visibility.Hidden;
			this.LabelPleaseWait.Visibility = System.Windows.Visibility.Hidden;
			this.MediaElementProgressNetUser.Visibility = System.Windows.Visibility.Hidden;
			this.LabelPleaseWaitLastLogon.Visibility = System.Windows.Visibility.Hidden;
			this.LabelPleaseWaitNetUser.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxLetzteAnmeldung.Background = System.Windows.Media.Brushes.White;
			
			// The passed ardir is replaced by the folder of the running executable whenever
			// argument 0 contains a backslash, e.g. "C:\\Tools\\app.exe" gives "C:\\Tools";
			// without a backslash the caller's value is kept.
			string ar = System.Environment.GetCommandLineArgs()[0];
			int i = ar.LastIndexOf("\\");
			if (i > -1)
			{
				ardir = ar.Substring(0,i);
			}
			// The value is concatenated directly with "bin\\…", so it must end with a backslash;
			// an undefined variable stays as literal "%AdminsRobotDir%" text, which gives a
			// relative string that new Uri rejects with UriFormatException.
			string at_dir = System.Environment.ExpandEnvironmentVariables("%AdminsRobotDir%");

			this.MediaElementProgressDetails.Source = new Uri(at_dir + "bin\\Progress.gif");
			this.MediaElementProgressNetUser.Source = new Uri(at_dir + "bin\\Progress.gif");

			// http://stackoverflow.com/questions/791210/wpf-listview-how-to-sort-by-clicking-on-column-header
			// GridViewColumnHeader zur Spaltensortierung 
			System.Windows.Controls.GridViewColumn gvc1 = new System.Windows.Controls.GridViewColumn();
			System.Windows.Controls.GridViewColumnHeader gvch1 = new System.Windows.Controls.GridViewColumnHeader();
			gvch1.Content = "Account";
			// Tag carries the property name that SortClickListViewBenutzerSuche puts into the
			// SortDescription, so it must match a UserDataSuche property, as the binding below
			// does.
			gvch1.Tag = "Username";
			gvch1.Click += new System.Windows.RoutedEventHandler(SortClickListViewBenutzerSuche);
			gvc1.Header = gvch1;
			gvc1.DisplayMemberBinding = new System.Windows.Data.Binding("Username");
			GridViewControlUserSuche.Columns.Add(gvc1);

			System.Windows.Controls.GridViewColumn gvc2 = new System.Windows.Controls.GridViewColumn();
			System.Windows.Controls.GridViewColumnHeader gvch2 = new System.Windows.Controls.GridViewColumnHeader();
			gvch2.Content = "Anzeigename";
			gvch2.Click += new System.Windows.RoutedEventHandler(SortClickListViewBenutzerSuche);
			gvch2.Tag = "Displayname";
			gvc2.Header = gvch2;
			gvc2.DisplayMemberBinding = new System.Windows.Data.Binding("Displayname");
			GridViewControlUserSuche.Columns.Add(gvc2);

			// The item Name values are the keys that BenutzerSucheContextMenuItem_Click compares
			// against, so a rename must change both places.
			System.Windows.Controls.ContextMenu cm = new System.Windows.Controls.ContextMenu();
			cm.StaysOpen = true;
			this.ListViewBenutzerSuche.ContextMenu = cm;
			System.Windows.Controls.MenuItem item_informationen = new System.Windows.Controls.MenuItem();
			item_informationen.Header = "Informationen zum Benutzer";
			item_informationen.Name = "InformationenzumBenutzerIVD";
			item_informationen.Click += new System.Windows.RoutedEventHandler(this.BenutzerSucheContextMenuItem_Click);
			cm.Items.Add(item_informationen);

			System.Windows.Controls.MenuItem item_zwischenablage = new System.Windows.Controls.MenuItem();
			item_zwischenablage.Header = "Benutzernamen in Zwischenablage kopieren";
			item_zwischenablage.Name = "BenutzerinZwischenablageIVD";
			item_zwischenablage.Click += new System.Windows.RoutedEventHandler(this.BenutzerSucheContextMenuItem_Click);
			cm.Items.Add(item_zwischenablage);

			if (lizenzcheck_durchfuehren == false) // nur, wenn die Programm von admins_robot.exe gestartet wird 
			{
				System.Windows.Controls.MenuItem item_benutzerverwaltung = new System.Windows.Controls.MenuItem();
				item_benutzerverwaltung.Header = "Benutzerverwaltung";
				item_benutzerverwaltung.Name = "BenutzerverwaltungIVD";
				item_benutzerverwaltung.Click += new System.Windows.RoutedEventHandler(this.BenutzerSucheContextMenuItem_Click);
				cm.Items.Add(item_benutzerverwaltung);
			}

			// The timer is stopped when the dialog closes.
			DispatcherTimer dispatcherTimer = new DispatcherTimer();
			dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
			// A search runs only when the text is unchanged between two consecutive ticks, so
			// roughly 0.5 to 1 s after the last keystroke.
			dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
			dispatcherTimer.Start();
			this.Closed += delegate { dispatcherTimer.Stop(); };

			// Must be set before ShowAccounts below, which reads the file named here.
			dateiname_global = dateiname;

			gl_ardir = ardir;

			// TextBoxSearch.Text was set from suchwoerter above, so this first load uses the
			// caller's search words.
			ShowAccounts();
			if (this.ListViewBenutzerSuche.Items.Count > 0)
			{
				// Hides the detail fields and shows the net-user progress until the queued
				// RunNetUser fills them.
				SetNetuserAttributesHidden();
				// Going through -1 makes 0 a real change even when AccountsAnzeigen already
				// selected row 0. The SelectionChanged handler may return early depending on
				// focus, so the net user request is also queued directly below.
				this.ListViewBenutzerSuche.SelectedIndex = -1;
				this.ListViewBenutzerSuche.SelectedIndex = 0;
				this.gl_StartNetUserNow = true;
			}

		} // Konstruktor BenutzerSucheDlgBox 

		/// <summary>
		/// Runs on the UI thread, so each job blocks the window until it returns and ticks never
		/// overlap; in one tick the jobs run in the order search, attributes, groups, net user,
		/// last logon.
		/// </summary>
		private void dispatcherTimer_Tick(object sender, EventArgs e)
		{
			gl_filtertext = TextBoxSearch.Text;
			{
				// Example: typing "ab" stores "ab" as old on one tick; on the next tick the text
				// is still "ab", gl_text_has_changed is true, and the search runs once. While the
				// user keeps typing, the texts differ and nothing runs.
				if (gl_filtertext == gl_filtertext_old)
				{
					if (gl_text_has_changed)
					{
						ShowAccounts();
					}
					gl_text_has_changed = false;
				}

				gl_filtertext_old = gl_filtertext;
			}
			
			{
				// Each flag is cleared only after its job returns; a flag set again during the job
				// is lost, because it is cleared afterwards.
				if (gl_GetAttributesNow)
				{
					GetAttributes();
					gl_GetAttributesNow = false;
				}
			}
			{
				if (gl_GetGroupsNow)
				{
					GetGroups();
					gl_GetGroupsNow = false;
				}
			}
			{
				if (gl_StartNetUserNow)
				{
					this.RunNetUser();
					gl_StartNetUserNow = false;
				}
			}
			{
				if (gl_GetRealLastLogonNow)
				{
					this.RefreshLastLogon();
					gl_GetRealLastLogonNow = false;
				}
			}
		}
		/// <summary>
		/// Builds the list from the account file. A line is kept when it contains both search
		/// words, compared without case, and has a "||". Text before the first "||" is the user
		/// name, and the next field is the display name. Example: "mmuster||Max Muster||x||enabled"
		/// gives "mmuster" and "Max Muster". With only_active_accounts, the text from the last "||"
		/// onward must contain "enabled".
		/// </summary>
		private void AccountsAnzeigen(bool only_active_accounts)

		{
			

			int suchtreffer = 0;
			string zeile = "";
			int musterposition = 0;
			string Username = "";
			string Displayname = "";

			// Clearing first means a failed read leaves at most the two notice rows added in the
			// catch block.
			UserCollection.Clear();
			try
			{
				// Encoding.Default is the system ANSI code page on .NET Framework, so the file is
				// expected in that encoding.
				System.IO.StreamReader dl = new System.IO.StreamReader(dateiname_global, System.Text.Encoding.Default);
				while (dl.Peek() != -1)
				{
					zeile = dl.ReadLine();
					// A "<nichtaufloesbar>" word from GetSearchWords only matches lines that
					// contain that literal text, so an unparsable query normally shows no rows.
					if (zeile.ToLower().Contains(suchwort1_global.ToLower()) && zeile.ToLower().Contains(suchwort2_global.ToLower()))
					{
						musterposition = zeile.IndexOf("||");
						if (musterposition > -1)
						{

							Username = zeile.Substring(0, musterposition);
							Displayname = zeile.Substring(musterposition + 2);
							musterposition = Displayname.IndexOf("||");
							if (musterposition > -1)
							{
								Displayname = Displayname.Substring(0, musterposition);
							}

							// letztes Feld ist noch enabled / disabled
							if (only_active_accounts)
							{
								// With a single "||", LastIndexOf finds the same separator, so the
								// test runs on the display-name field.
								musterposition = zeile.LastIndexOf("||");
								if (musterposition > -1)
								{
									if (zeile.Substring(musterposition).Contains("enabled"))
									{
										UserCollection.Add(new UserDataSuche() {
											Username = Username, 
											Displayname = Displayname});
										suchtreffer++;

									}

								}
							}
							else
							{
								UserCollection.Add(new UserDataSuche() { 
									Username = Username, 
									Displayname = Displayname });
								suchtreffer++;
							}
						}
					}
				}
				dl.Close();
			}
			catch (Exception other_ex)
			{
				// The sharing-violation case is recognised by the German wording of the exception
				// message; under another UI language the same condition goes to the message box
				// instead.
				if (other_ex.Message.StartsWith("Der Prozess kann nicht auf die Datei", StringComparison.Ordinal))
				{
					// wenn die Datei gerade geschrieben wird 
					UserCollection.Add(new UserDataSuche() {
						Username = "Die Liste der Domänenbenutzer wird gerade erstellt. ",
						Displayname = Displayname });
					UserCollection.Add(new UserDataSuche() {
						Username = "Bitte dieses Fenster schließen und erneut öffnen...",
						Displayname = Displayname });
					// The list and refresh image stay disabled until ButtonOK_Click or
					// ButtonAbbrechen_Click turns them back on.
					this.ListViewBenutzerSuche.IsEnabled = false;
					this.ImageAktualisierenAnmeldung.IsEnabled = false;
				}
				else
				{
					System.Windows.MessageBox.Show(other_ex.Message);
				}
			}
			// Only real matches are counted; the two notice rows do not raise the number.
			LabelObjekte.Content = suchtreffer.ToString() + " Benutzer";

			{
				// nur beim ersten Aufruf den Focus auf die Liste 
				if (displaycounter < 2)
				{
					this.ListViewBenutzerSuche.Focus();
					if (this.ListViewBenutzerSuche.Items.Count > 0)
					{
						this.ListViewBenutzerSuche.SelectedIndex = 0;
					}
				}
				displaycounter++;
			}
		}

		/// <summary>
		/// Double-clicks on scrollbar parts and column headers are ignored, so scrolling and
		/// sorting do not close the dialog with a selection.
		/// </summary>
		private void BenutzerSuche_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// https://msdn.microsoft.com/de-de/library/ms754529.aspx
			string type = e.MouseDevice.DirectlyOver.GetType().ToString();

			// Thumb = bewegliches Element in Slider, ScrollBar etc.
			if (type == "System.Windows.Controls.Primitives.Thumb") return;

			// Endlosschleife von Doubleklick auf Scrollpfeilchen ueber ScrollBar etc.
			if (type == "System.Windows.Controls.Primitives.RepeatButton") return;

			// Spaltenuebersriften in GridBoxen
			if (type == "System.Windows.Controls.GridViewColumnHeader") return;

			gewaehlte_objekte_zurueckgeben();
		}

		/// <summary>
		/// If several rows are selected, the loop leaves obj at the last one, so only that account
		/// name is returned. Setting DialogResult closes a window shown with ShowDialog.
		/// </summary>
		void gewaehlte_objekte_zurueckgeben()
		{
			int number_of_items_selected = this.ListViewBenutzerSuche.SelectedItems.Count;
			if (number_of_items_selected == 0) { return; }

			UserDataSuche obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[0];

			for (int i = 0; i < number_of_items_selected; i++)
			{
				obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[i];
			}
			TextBoxErgebnis.Text = obj.Username;

			DialogResult = true;
		}
		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			// Undoes the disabled state left by a busy account file before closing.
			this.ImageAktualisierenAnmeldung.IsEnabled = true;
			this.ListViewBenutzerSuche.IsEnabled = true;
			gewaehlte_objekte_zurueckgeben();
		}

		

		/// <summary>
		/// Closing with false leaves TextBoxErgebnis unchanged.
		/// </summary>
		private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
		{
			this.ImageAktualisierenAnmeldung.IsEnabled = true;
			this.ListViewBenutzerSuche.IsEnabled = true;
			DialogResult = false;
		}


		// Checkbox "nur aktive"
		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			UserCollection.Clear();
			// Reuses the search words stored by the last ShowAccounts call rather than reading
			// TextBoxSearch again.
			this.AccountsAnzeigen(true);
		}

		// Checkbox "nur aktive"
		private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
		{
			UserCollection.Clear();
			this.AccountsAnzeigen(false);
		}

		/// <summary>
		/// Finds the action by the MenuItem's Name and applies it to every selected row in turn;
		/// with nothing selected each branch returns.
		/// </summary>
		void BenutzerSucheContextMenuItem_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Controls.MenuItem menu_item = e.Source as System.Windows.Controls.MenuItem;
			if (menu_item.Name == "InformationenzumBenutzerIVD")
			{
				int number_of_items_selected = this.ListViewBenutzerSuche.SelectedItems.Count;
				if (number_of_items_selected == 0) { return; }

				UserDataSuche obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[0];

				for (int i = 0; i < number_of_items_selected; i++)
				{
					obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[i];
					// Opens a visible console for each selected user; "pause" keeps it open after
					// net user prints.
					System.Diagnostics.Process.Start("cmd.exe", "/c net user " + QuoteArgument(obj.Username) + " /domain & pause");
				}
			}

			if (menu_item.Name == "BenutzerverwaltungIVD")
			{
				int number_of_items_selected = this.ListViewBenutzerSuche.SelectedItems.Count;
				if (number_of_items_selected == 0) { return; }

				// GetEnvironmentVariable gives null for an undefined variable, and concatenating
				// null leaves just "AccountGUI.exe" in quotes. A defined value must end with a
				// backslash.
				string arbeitsverzeichnis = System.Environment.GetEnvironmentVariable("AdminsRobotDir");
				
				UserDataSuche obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[0];

				for (int i = 0; i < number_of_items_selected; i++)
				{
					obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[i];

					// The user name goes through as the raw argument string, without
					// QuoteArgument.
					System.Diagnostics.Process.Start( '"'+ arbeitsverzeichnis + "AccountGUI.exe" + '"', obj.Username);
				}
			}

			if (menu_item.Name == "BenutzerinZwischenablageIVD")
			{
				int number_of_items_selected = this.ListViewBenutzerSuche.SelectedItems.Count;
				if (number_of_items_selected == 0) { return; }

				UserDataSuche obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[0];

				for (int i = 0; i < number_of_items_selected; i++)
				{
					obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[i];
					// Each call replaces the clipboard content, so with several rows selected only
					// the last name remains.
					put_in_clipboard( obj.Username );
				}
			}

		} // BenutzerSucheContextMenuItem_Click

		// Benutzername fuer die Kommandozeile in Anfuehrungszeichen setzen
		private static string QuoteArgument(string text)
		{
			// Drops embedded quotes and wraps the rest in quotes, e.g. ab"c d becomes "abc d";
			// null becomes "" in quotes. The result stays one command-line argument even with
			// spaces.
			return "\"" + (text ?? "").Replace("\"", "") + "\"";
		}

		/// <summary>
		/// Clipboard.SetData can throw while another process holds the clipboard, so it is tried up
		/// to 10 times with 10 ms pauses. The pause runs only after a failure, and after 10
		/// failures the text is silently not copied.
		/// </summary>
		private void put_in_clipboard(string text)
		{
			for (int i = 0; i < 10; i++)
			{
				try
				{
					System.Windows.Clipboard.SetData(System.Windows.DataFormats.Text, text);
					break;
				}
				catch
				{
					// nothing to do
				}
				System.Threading.Thread.Sleep(10);

			} // for
		}

		private void ListViewBenutzerSuche_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// wenn die Focusanzeige geaendert wird, dann nichts weiter tun 
			// in dem Fall stimmen die Koordinaten der MouseEvents nicht mehr 

			var focused = Keyboard.FocusedElement;
			// Proceeds only when the keyboard focus is on a list row, or when nothing has focus.
			if (focused != null)
			{
				if (focused.GetType().ToString() != "System.Windows.Controls.ListViewItem") { return; }
			}

			// Puts the detail area in its waiting state and re-enables both links; the net user
			// call itself waits for the next timer tick.
			SetNetuserAttributesHidden();
			this.MediaElementProgressNetUser.Visibility = System.Windows.Visibility.Visible;
			this.LabelPleaseWaitNetUser.Visibility = System.Windows.Visibility.Visible;
			this.ImageOkSmall.Visibility = System.Windows.Visibility.Hidden;
			{
				BrushConverter bc = new BrushConverter();
				this.LabelGroups.IsEnabled = true;
				this.LabelGroups.Foreground = (Brush)bc.ConvertFrom("#FF6368D8");

				this.LabelDetails.IsEnabled = true;
				this.LabelDetails.Foreground = (Brush)bc.ConvertFrom("#FF6368D8");
			}
			this.gl_StartNetUserNow = true;
		}

		/// <summary>
		/// Runs "net user &lt;name&gt; /domain" synchronously and fills the detail boxes from its
		/// German output. Backgrounds are reset to white first, so the colours from an earlier
		/// account do not carry over. With several rows selected, each user is queried in turn, and
		/// the last one's values remain.
		/// </summary>
		private void RunNetUser()
		{
			int number_of_items_selected = this.ListViewBenutzerSuche.SelectedItems.Count;

			GroupMembership = "";
			this.TextBoxKontoAktiv.Background = System.Windows.Media.Brushes.White;
			this.TextBoxKennwortLaeuftAb.Background = System.Windows.Media.Brushes.White;
			this.TextBoxKontoAbgelaufen.Background = System.Windows.Media.Brushes.White;
			this.TextBoxKennwortAenderbar.Background = System.Windows.Media.Brushes.White;
			this.TextBoxErlaubteArbeitsstationen.Background = System.Windows.Media.Brushes.White;
			this.TextBoxErlaubteAnmeldezeiten.Background = System.Windows.Media.Brushes.White;
			this.LabelDetails.Visibility = System.Windows.Visibility.Visible;
			this.LabelGroups.Visibility = System.Windows.Visibility.Visible;
			this.ListBoxDetails.Visibility = System.Windows.Visibility.Hidden;

			// The resets above still happen when nothing is selected; only the query is skipped.
			if (number_of_items_selected == 0) { return; }

			UserDataSuche obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[0];

			for (int i = 0; i < number_of_items_selected; i++)
			{
				obj = (UserDataSuche)this.ListViewBenutzerSuche.SelectedItems[i];

				string content = string.Empty;
				string errorContent = string.Empty;

				// https://msdn.microsoft.com/de-de/library/system.diagnostics.process.standardoutput%28v=vs.110%29.aspx

				ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c net user " + QuoteArgument(obj.Username) +" /domain" );

				startInfo.RedirectStandardOutput = true;
				startInfo.RedirectStandardError = true;// Any error in standard output will be redirected back
				startInfo.WindowStyle = ProcessWindowStyle.Normal;
				startInfo.UseShellExecute = false;
				startInfo.CreateNoWindow = true;
				// Code page 850 is used to decode the console output so that umlauts in the labels
				// arrive as the characters the Contains tests below look for.
				startInfo.StandardOutputEncoding = System.Text.Encoding.GetEncoding(850);

				Process p = Process.Start(startInfo);

				using (StreamReader stream = p.StandardOutput)
				{
					// Both streams are read to the end before WaitForExit, so the process has
					// finished writing when the parsing starts.
					content = stream.ReadToEnd(); // Here is the result of StandardOutput
				}

				using (StreamReader stream = p.StandardError)
				{
					errorContent = stream.ReadToEnd(); // Here is the result of StandardError
				}

				p.WaitForExit();
				p.Close();

				this.SetNetuserAttributesVisible();
				this.MediaElementProgressNetUser.Visibility = System.Windows.Visibility.Hidden;
				this.LabelPleaseWaitNetUser.Visibility = System.Windows.Visibility.Hidden;

				{
					string befehlsresult = "";

					{
						string zeile = "";
						{
							// Splitting on '\r' leaves the '\n' of each CRLF at the start of every
							// later piece. That character counts in the offset 37 below, so the
							// value column is one character further left on later lines than on
							// the first.
							string[] resultarray_all_lines = content.Split('\r');
							{
								System.DateTime VerfallsDatum;
								System.DateTime Jetzt = System.DateTime.Now;

								// befehlsresult is the text from offset 37 on; a line of 36
								// characters or fewer keeps the value of the previous line.
								foreach (string s in resultarray_all_lines)
								{
									zeile = s;
									if (zeile.Length > 36)
									{
										befehlsresult = zeile.Substring(37);
									}
									if (zeile.Contains("Benutzername"))
									{
										this.TextBoxBenutzername.Text = zeile.Substring(37);
									}
									if (zeile.Contains("ndiger Name"))
									{
										this.TextBoxVollstaendig.Text = zeile.Substring(37);
									}
									if (zeile.Contains("Beschreibung"))
									{
										this.TextBoxBeschreibung.Text = zeile.Substring(37);
									}
									if (zeile.Contains("enutzerbeschreibung"))
									{
										this.TextBoxBenutzerbeschreibung.Text = zeile.Substring(37);
									}
									if (zeile.Contains("Konto aktiv"))
									{
										this.TextBoxKontoAktiv.Text = befehlsresult;
										// Marks the account red when net user reports it as locked
										// ("Gesperrt") or not active ("Nein").
										if (befehlsresult.Contains("Gesperrt") || befehlsresult.Contains("Nein"))
										{
											this.TextBoxKontoAktiv.Background = System.Windows.Media.Brushes.Salmon;
										}
									}
									if (zeile.Contains("Konto abgelaufen")) // Wenn Konto abgelaufen -> Salmon
									{
										this.TextBoxKontoAbgelaufen.Text = befehlsresult;
										// "Nie" means no expiry. Any other value is parsed;
										// because GetDate falls back to one year ahead, unparsable
										// text is never treated as past.
										if (!befehlsresult.Contains("Nie"))
										{
											VerfallsDatum = GetDate(befehlsresult);
											if (Jetzt > VerfallsDatum) { this.TextBoxKontoAbgelaufen.Background = System.Windows.Media.Brushes.Salmon; }
										}
									}
									if (zeile.Contains("Letztes Setzen des Kennworts"))
									{
										this.TextBoxLetztesSetzenDesKennworts.Text = befehlsresult;
									}
									if (zeile.Contains("Kennwort l\u00e4uft ab"))
									{
										this.TextBoxKennwortLaeuftAb.Text = befehlsresult;
										if (!befehlsresult.Contains("Nie"))
										{
											VerfallsDatum = GetDate(befehlsresult);
											if (Jetzt > VerfallsDatum) { this.TextBoxKennwortLaeuftAb.Background = System.Windows.Media.Brushes.Salmon; }
										}
									}
									if (zeile.Contains("Kennwort \u00e4nderbar"))
									{
										this.TextBoxKennwortAenderbar.Text = befehlsresult;
										VerfallsDatum = GetDate(befehlsresult);
										// Gold means the password cannot be changed yet.
										// Unparsable text also turns gold, since GetDate then
										// returns now plus one year, which is later than Jetzt.
										if (Jetzt < VerfallsDatum) { this.TextBoxKennwortAenderbar.Background = System.Windows.Media.Brushes.Gold; }
									}

									if (zeile.Contains("Kennwort erforderlich"))
									{
										this.TextBoxKennwortErforderlich.Text = befehlsresult;
									}
									if (zeile.Contains("Benutzer kann Kennwort \u00e4ndern"))
									{
										this.TextBoxBenutzerKannKennwortAendern.Text = befehlsresult;
									}
									if (zeile.Contains("Erlaubte Arbeitsstationen")) // Nicht "Alle" -> Gold
									{
										this.TextBoxErlaubteArbeitsstationen.Text = befehlsresult;
										// Exact string comparison: any value other than precisely
										// "Alle", including one with extra spaces, turns gold.
										if (befehlsresult != "Alle") { this.TextBoxErlaubteArbeitsstationen.Background = System.Windows.Media.Brushes.Gold; }
									}
									if (zeile.Contains("Anmeldeskript"))
									{
										this.TextBoxAnmeldeskript.Text = befehlsresult;
									}
									if (zeile.Contains("Benutzerprofil"))
									{
										this.TextBoxBenutzerprofil.Text = befehlsresult;
									}
									if (zeile.Contains("Basisverzeichnis"))
									{
										this.TextBoxBasisverzeichnis.Text = befehlsresult;
									}
									if (zeile.Contains("Letzte Anmeldung"))
									{
										this.TextBoxLetzteAnmeldung.Text = befehlsresult;
									}
									if (zeile.Contains("Erlaubte Anmeldezeiten"))
									{
										this.TextBoxErlaubteAnmeldezeiten.Text = befehlsresult;
										if (befehlsresult != "Alle") { this.TextBoxErlaubteAnmeldezeiten.Background = System.Windows.Media.Brushes.Gold; }
									}
									// Group entries are the lines containing "*"; they are kept
									// raw, with their leading '\n', for GetGroups to split.
									if (zeile.Contains("*"))
									{
										GroupMembership += zeile;
									}
								} // foreach
							}
						}
					}
				}
			}
		} // RunNetUser

		/// <summary>
		/// Returns the parsed date or, on failure, a date one year ahead.
		/// </summary>
		private DateTime GetDate(string text)
		{
			// DateTime.TryParse uses the current culture. Example: "Nie" or garbage fails and
			// returns now plus one year; "01.02.2020 10:00" parses under a German culture.
			DateTime result = System.DateTime.Now;
			result = result.AddYears(1);
			DateTime geparst;
			if (DateTime.TryParse(text, out geparst)) { result = geparst; }
			return result;
		} // GetDate

		/// <summary>
		/// Encoding.ASCII replaces every non-ASCII character with '?', so umlauts come back as '?'.
		/// The input and each byte value are also written to the console.
		/// </summary>
		string ConvertToUmlauts(string uebergabe)
		{
			string rueckgabe = "";
			byte[] numbers = System.Text.Encoding.ASCII.GetBytes(uebergabe);
			System.Console.WriteLine(uebergabe);
			foreach (byte b in numbers)
			{
				System.Console.WriteLine(b.ToString());
				char zeichen = (char)b;
				rueckgabe += zeichen.ToString();
			}
			return rueckgabe;
		}
		/// <summary>
		/// IsChecked is a nullable bool; in the indeterminate null state neither branch runs and
		/// the list is not reloaded.
		/// </summary>
		private void ShowAccounts()
		{
			string[] SuchWoerter = new string[2];
			SuchWoerter = GetSearchWords(TextBoxSearch.Text);

			suchwort1_global = SuchWoerter[0];
			suchwort2_global = SuchWoerter[1];

			if (CheckBoxActive.IsChecked == false)
			{
				this.AccountsAnzeigen(false);
			}
			if (CheckBoxActive.IsChecked == true)
			{
				this.AccountsAnzeigen(true);
			}
		} // ShowAccounts 

		/// <summary>
		/// Splits the query into two words. Examples: `max muster` gives [max, muster]; `a b c`
		/// gives [a, "b c"]; `"Max Muster" Berlin` gives [Max Muster, Berlin]; `abc "x y"` gives
		/// [abc, x y]; `ab"c` has a quote but no ` "`, so both become "&lt;nichtaufloesbar&gt;".
		/// Empty text gives two empty words, which match every line.
		/// </summary>
		private string[] GetSearchWords(string suchtext)
		{
			string[] SuchWoerter = new string[] { string.Empty, string.Empty };

			// Leading spaces are dropped first, so the indexes below fit the text they are applied to.
			suchtext = suchtext.TrimStart();
			// After TrimStart, Trim only removes trailing spaces, so this index is also valid in
			// suchtext.
			int muster = suchtext.Trim().IndexOf('\"');
			if (muster > -1)
			{
				if (muster == 0)
				{
					suchtext = suchtext.Substring(1);
					muster = suchtext.IndexOf('\"');
					if (muster > -1)
					{
						SuchWoerter[0] = suchtext.Substring(0, muster);
						SuchWoerter[1] = suchtext.Substring(muster + 1).Trim();
					}
					else
					{
						SuchWoerter[0] = suchtext;
						SuchWoerter[1] = "";
					}
				}
				else
				{
					// A quote that is not at the start is only accepted when a space directly
					// precedes it; the text after the space and quote becomes the second word.
					muster = suchtext.Trim().IndexOf(" \"");
					if (muster > -1)
					{
						SuchWoerter[0] = suchtext.Substring(0, muster).Trim();
						SuchWoerter[1] = suchtext.Substring(muster + 2);
					}
					else
					{
						SuchWoerter[0] = "<nichtaufloesbar>";
						SuchWoerter[1] = "<nichtaufloesbar>";
					}
				}
			}
			else
			{
				muster = suchtext.Trim().IndexOf(" ");
				if (muster > -1)
				{
					SuchWoerter[0] = suchtext.Trim().Substring(0, muster).Trim();
					SuchWoerter[1] = suchtext.Trim().Substring(muster + 1).Trim();
				}
				else
				{
					SuchWoerter[0] = suchtext.Trim();
					SuchWoerter[1] = "";
				}
			}
			// Removes any quotes left at the ends, e.g. an unclosed `"Max` or the closing quote
			// after the second word.
			SuchWoerter[0] = SuchWoerter[0].Trim('\"'); // Gaensefuesschen weg 
			SuchWoerter[1] = SuchWoerter[1].Trim('\"'); // Gaensefuesschen weg 

			return SuchWoerter;
		}

		private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
		{
			// wenn die Focusanzeige geaendert wird, dann nichts weiter tun 

			var focused = Keyboard.FocusedElement;
			// Only edits made while a TextBox has keyboard focus, or while nothing has focus, mark
			// the text as changed; the timer then runs the search.
			if (focused != null)
			{
				if( focused.GetType().ToString() != "System.Windows.Controls.TextBox" ) { return; }
			}

			gl_text_has_changed = true;
		}

		/// <summary>
		/// One sort column at a time: the old arrow and sort are removed first. Clicking the
		/// current column while it is ascending switches it to descending; clicking any other
		/// column, or a descending one, starts ascending.
		/// </summary>
		private void SortClickListViewBenutzerSuche(object sender, RoutedEventArgs e)
		{
			System.Windows.Controls.GridViewColumnHeader headerClicked = sender as System.Windows.Controls.GridViewColumnHeader;
			string property = headerClicked.Tag as string;
			if (_CurSortCol != null)
			{
				AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
				this.ListViewBenutzerSuche.Items.SortDescriptions.Clear();
			}

			ListSortDirection newDir = ListSortDirection.Ascending;
			if (_CurSortCol == headerClicked &&
				_CurAdorner.Direction == newDir)
				newDir = ListSortDirection.Descending;

			_CurSortCol = headerClicked;
			_CurAdorner = new SortAdorner(_CurSortCol, newDir);
			AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
			this.ListViewBenutzerSuche.Items.SortDescriptions.Add(new SortDescription(property, newDir));
		}

		/// <summary>
		/// Stay null until the first header click, which is why the removal above is guarded.
		/// </summary>
		private System.Windows.Controls.GridViewColumnHeader _CurSortCol = null;
		private SortAdorner _CurAdorner = null;

		/// <summary>
		/// Events ListViewBenutzerSuche 
		/// </summary>                                                    
		/// 
		// http://stackoverflow.com/questions/1827383/wpf-underline-label-with-click-event
		private void LabelDetails_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// Switches to the attributes view: the links are hidden and the spinner is shown, and
			// the Details link is greyed out while the Groups link stays active. GetAttributes
			// runs on the next tick.
			this.LabelDetails.Visibility = System.Windows.Visibility.Hidden;
			this.LabelGroups.Visibility = System.Windows.Visibility.Hidden;
			this.ListBoxDetails.Visibility = System.Windows.Visibility.Hidden;
			this.MediaElementProgressDetails.Visibility = System.Windows.Visibility.Visible;
			this.LabelPleaseWait.Visibility = System.Windows.Visibility.Visible;
			BrushConverter bc = new BrushConverter();
			this.LabelDetails.IsEnabled = false;
			this.LabelDetails.Foreground = System.Windows.Media.Brushes.LightGray;
			this.LabelGroups.IsEnabled = true;
			this.LabelGroups.Foreground = (Brush)bc.ConvertFrom("#FF6368D8");
			this.gl_GetAttributesNow = true;
			
		}

		private void LabelGroups_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// The same switch for the group view; GetGroups runs on the next tick.
			this.LabelDetails.Visibility = System.Windows.Visibility.Hidden;
			this.LabelGroups.Visibility = System.Windows.Visibility.Hidden;
			this.ListBoxDetails.Visibility = System.Windows.Visibility.Hidden;
			this.MediaElementProgressDetails.Visibility = System.Windows.Visibility.Visible;
			this.LabelPleaseWait.Visibility = System.Windows.Visibility.Visible;
			BrushConverter bc = new BrushConverter();
			this.LabelGroups.IsEnabled = false;
			this.LabelGroups.Foreground = System.Windows.Media.Brushes.LightGray;
			this.LabelDetails.IsEnabled = true;
			this.LabelDetails.Foreground = (Brush)bc.ConvertFrom("#FF6368D8");
			this.gl_GetGroupsNow = true;

		}
		/// <summary>
		/// Starts no process: it lists the "*" lines collected by the last RunNetUser. Splitting on
		/// '\n' drops those separators, and empty pieces are skipped.
		/// </summary>
		private void GetGroups()
		{
			this.ListBoxDetails.Visibility = System.Windows.Visibility.Visible;
			this.MediaElementProgressDetails.Visibility = System.Windows.Visibility.Hidden;
			this.LabelPleaseWait.Visibility = System.Windows.Visibility.Hidden;
			string[] resultarray_all_lines = this.GroupMembership.Split('\n');
			this.ListBoxDetails.Items.Clear();
			foreach (string eingabezeile in resultarray_all_lines)
			{
				string LeerzeilenManipulation = '\n'.ToString();
				if (eingabezeile.Length > 0)
				{
					if (eingabezeile.Substring(0, 1) == LeerzeilenManipulation)
					{
						this.ListBoxDetails.Items.Add(eingabezeile.Substring(1));
					}
					else
					{
						this.ListBoxDetails.Items.Add(eingabezeile);
					}
				}
			}
			this.LabelGroups.Visibility = System.Windows.Visibility.Visible;
			this.LabelDetails.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Runs a helper VBScript through cscript and lists its output lines. Pieces after a '\r'
		/// split start with '\n', which is cut off before each line is added.
		/// </summary>
		private void GetAttributes()
		{
			string content = string.Empty;
			string errorContent = string.Empty;
			// The user name comes from the detail text box, i.e. from the last net user result,
			// and is quoted, so a name with spaces arrives as one argument.
			ProcessStartInfo startInfo = new ProcessStartInfo("cscript.exe", "/nologo \"" + gl_ardir + "\\bin\\GetUserAttributes.vbs\" " + QuoteArgument(this.TextBoxBenutzername.Text));
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			startInfo.WindowStyle = ProcessWindowStyle.Normal;
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			startInfo.StandardOutputEncoding = System.Text.Encoding.GetEncoding(850);

			Process p = Process.Start(startInfo);

			// Reading both redirected streams to the end waits until the script has closed its
			// output.
			using (StreamReader stream = p.StandardOutput)
			{
				content = stream.ReadToEnd(); // Here is the result of StandardOutput
			}

			using (StreamReader stream = p.StandardError)
			{
				errorContent = stream.ReadToEnd(); // Here is the result of StandardError
			}

			p.Close();

			this.ListBoxDetails.Visibility = System.Windows.Visibility.Visible;
			this.MediaElementProgressDetails.Visibility = System.Windows.Visibility.Hidden;
			this.LabelPleaseWait.Visibility = System.Windows.Visibility.Hidden;
			string[] resultarray_all_lines = content.Split('\r');
			this.ListBoxDetails.Items.Clear();
			foreach (string eingabezeile in resultarray_all_lines)
			{
				string LeerzeilenManipulation = '\n'.ToString();
				if (eingabezeile.Length > 0)
				{
					if (eingabezeile.Substring(0, 1) == LeerzeilenManipulation)
					{
						this.ListBoxDetails.Items.Add(eingabezeile.Substring(1));
					}
					else
					{
						this.ListBoxDetails.Items.Add(eingabezeile);
					}
				}
			}
			this.LabelDetails.Visibility = System.Windows.Visibility.Visible;
			this.LabelGroups.Visibility = System.Windows.Visibility.Visible;
		}

		private void LabelDetails_MouseEnter(object sender, MouseEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Hand;

		}

		private void LabelDetails_MouseLeave(object sender, MouseEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
		}

		// http://stackoverflow.com/questions/12055598/control-wpf-mediaelement-for-video-looped-play
		private void MediaElementProgressDetails_MediaEnded(object sender, RoutedEventArgs e)
		{
			// Restarts the animated GIF at the one-second mark when it ends, so it keeps playing
			// while visible.
			this.MediaElementProgressDetails.Position = new System.TimeSpan(0, 0, 1);
			this.MediaElementProgressDetails.Play();
		}

		// http://stackoverflow.com/questions/12055598/control-wpf-mediaelement-for-video-looped-play
		private void MediaElementProgressNetUser_MediaEnded(object sender, RoutedEventArgs e)
		{
			this.MediaElementProgressNetUser.Position = new System.TimeSpan(0, 0, 1);
			this.MediaElementProgressNetUser.Play();
		}

		/// <summary>
		/// Counterpart of SetNetuserAttributesHidden; RunNetUser calls it once output has arrived,
		/// and it also brings back the refresh image.
		/// </summary>
		private void SetNetuserAttributesVisible()
		{
			this.TextBoxBenutzername.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxVollstaendig.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxBeschreibung.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxBenutzerbeschreibung.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxKontoAktiv.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxKontoAbgelaufen.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxLetztesSetzenDesKennworts.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxKennwortLaeuftAb.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxKennwortAenderbar.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxKennwortErforderlich.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxBenutzerKannKennwortAendern.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxErlaubteArbeitsstationen.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxAnmeldeskript.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxBenutzerprofil.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxBasisverzeichnis.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxLetzteAnmeldung.Visibility = System.Windows.Visibility.Visible;
			this.TextBoxErlaubteAnmeldezeiten.Visibility = System.Windows.Visibility.Visible;
			this.LabelBenutzername.Visibility = System.Windows.Visibility.Visible;
			this.LabelVollstaendig.Visibility = System.Windows.Visibility.Visible;
			this.LabelBeschreibung.Visibility = System.Windows.Visibility.Visible;
			this.LabelBenutzerbeschreibung.Visibility = System.Windows.Visibility.Visible;
			this.LabelKontoAktiv.Visibility = System.Windows.Visibility.Visible;
			this.LabelKontoAbgelaufen.Visibility = System.Windows.Visibility.Visible;
			this.LabelLetztesSetzenDesKennworts.Visibility = System.Windows.Visibility.Visible;
			this.LabelKennwortLaeuftAb.Visibility = System.Windows.Visibility.Visible;
			this.LabelKennwortAenderbar.Visibility = System.Windows.Visibility.Visible;
			this.LabelKennwortErforderlich.Visibility = System.Windows.Visibility.Visible;
			this.LabelBenutzerKannKennwortAendern.Visibility = System.Windows.Visibility.Visible;
			this.LabelErlaubteArbeitsstationen.Visibility = System.Windows.Visibility.Visible;
			this.LabelAnmeldeskript.Visibility = System.Windows.Visibility.Visible;
			this.LabelBenutzerprofil.Visibility = System.Windows.Visibility.Visible;
			this.LabelBasisverzeichnis.Visibility = System.Windows.Visibility.Visible;
			this.LabelLetzteAnmeldung.Visibility = System.Windows.Visibility.Visible;
			this.LabelErlaubteAnmeldezeiten.Visibility = System.Windows.Visibility.Visible;
			this.LabelDetails.Visibility = System.Windows.Visibility.Visible;
			this.LabelGroups.Visibility = System.Windows.Visibility.Visible;
			this.ImageAktualisierenAnmeldung.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Waiting state during a net user query: the fields, links and details list are hidden,
		/// the spinner and wait label are shown, and the last-logon background is reset.
		/// </summary>
		private void SetNetuserAttributesHidden()
		{
			this.TextBoxBenutzername.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxVollstaendig.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxBeschreibung.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxBenutzerbeschreibung.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxKontoAktiv.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxKontoAbgelaufen.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxLetztesSetzenDesKennworts.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxKennwortLaeuftAb.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxKennwortAenderbar.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxKennwortErforderlich.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxBenutzerKannKennwortAendern.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxErlaubteArbeitsstationen.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxAnmeldeskript.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxBenutzerprofil.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxBasisverzeichnis.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxLetzteAnmeldung.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxErlaubteAnmeldezeiten.Visibility = System.Windows.Visibility.Hidden;
			this.LabelBenutzername.Visibility = System.Windows.Visibility.Hidden;
			this.LabelVollstaendig.Visibility = System.Windows.Visibility.Hidden;
			this.LabelBeschreibung.Visibility = System.Windows.Visibility.Hidden;
			this.LabelBenutzerbeschreibung.Visibility = System.Windows.Visibility.Hidden;
			this.LabelKontoAktiv.Visibility = System.Windows.Visibility.Hidden;
			this.LabelKontoAbgelaufen.Visibility = System.Windows.Visibility.Hidden;
			this.LabelLetztesSetzenDesKennworts.Visibility = System.Windows.Visibility.Hidden;
			this.LabelKennwortLaeuftAb.Visibility = System.Windows.Visibility.Hidden;
			this.LabelKennwortAenderbar.Visibility = System.Windows.Visibility.Hidden;
			this.LabelKennwortErforderlich.Visibility = System.Windows.Visibility.Hidden;
			this.LabelBenutzerKannKennwortAendern.Visibility = System.Windows.Visibility.Hidden;
			this.LabelErlaubteArbeitsstationen.Visibility = System.Windows.Visibility.Hidden;
			this.LabelAnmeldeskript.Visibility = System.Windows.Visibility.Hidden;
			this.LabelBenutzerprofil.Visibility = System.Windows.Visibility.Hidden;
			this.LabelBasisverzeichnis.Visibility = System.Windows.Visibility.Hidden;
			this.LabelLetzteAnmeldung.Visibility = System.Windows.Visibility.Hidden;
			this.LabelErlaubteAnmeldezeiten.Visibility = System.Windows.Visibility.Hidden;
			this.LabelDetails.Visibility = System.Windows.Visibility.Hidden;
			this.LabelGroups.Visibility = System.Windows.Visibility.Hidden;
			this.ListBoxDetails.Visibility = System.Windows.Visibility.Hidden;
			this.MediaElementProgressNetUser.Visibility = System.Windows.Visibility.Visible;
			this.LabelPleaseWaitNetUser.Visibility = System.Windows.Visibility.Visible;
			this.ImageAktualisierenAnmeldung.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxLetzteAnmeldung.Background = System.Windows.Media.Brushes.White;
		}

		/// <summary>
		/// Clears the last-logon field and shows the wait label; RefreshLastLogon runs on the next
		/// tick.
		/// </summary>
		private void ImageAktualisierenAnmeldung_MouseUp(object sender, MouseButtonEventArgs e)
		{
			this.TextBoxLetzteAnmeldung.Background = System.Windows.Media.Brushes.White;
			this.ImageAktualisierenAnmeldung.Visibility = System.Windows.Visibility.Hidden;
			this.ImageOkSmall.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxLetzteAnmeldung.Text = "";
			this.LabelPleaseWaitLastLogon.Visibility = System.Windows.Visibility.Visible;
			this.gl_GetRealLastLogonNow = true;
		} // ImageAktualisierenAnmeldung_MouseUp 

		/// <summary>
		/// Runs the LastLogon helper script for the name in TextBoxBenutzername and puts its raw
		/// output, line breaks included, into the last-logon box.
		/// </summary>
		private void RefreshLastLogon()
		{
			string ausgabe = string.Empty;
			string errorContent = string.Empty;
			ProcessStartInfo startInfo = new ProcessStartInfo("cscript.exe", "/nologo \"" + gl_ardir + "\\bin\\LastLogon.vbs\" " + QuoteArgument(this.TextBoxBenutzername.Text));
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			startInfo.WindowStyle = ProcessWindowStyle.Normal;
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			startInfo.StandardOutputEncoding = System.Text.Encoding.GetEncoding(850);
			Process p = Process.Start(startInfo);
			// Waits for the script to exit before reading its output.
			p.WaitForExit();
			using (StreamReader stream = p.StandardOutput)
			{
				ausgabe = stream.ReadToEnd(); // Here is the result of StandardOutput
			}

			using (StreamReader stream = p.StandardError)
			{
				errorContent = stream.ReadToEnd(); // Here is the result of StandardError
			}

			p.Close();
			// The refresh image ends up hidden and the small OK image visible.
			// SetNetuserAttributesVisible shows the refresh image again and the next selection
			// change hides the OK image.
			this.ImageAktualisierenAnmeldung.Visibility = System.Windows.Visibility.Visible;
			this.LabelPleaseWaitLastLogon.Visibility = System.Windows.Visibility.Hidden;
			this.TextBoxLetzteAnmeldung.Text = ausgabe;
			this.ImageAktualisierenAnmeldung.Visibility = System.Windows.Visibility.Hidden;
			this.ImageOkSmall.Visibility = System.Windows.Visibility.Visible;
			

		} // RefreshLastLogon

		private void ImageAktualisierenAnmeldung_MouseEnter(object sender, MouseEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Hand;
		}

		private void ImageAktualisierenAnmeldung_MouseLeave(object sender, MouseEventArgs e)
		{
			this.Cursor = System.Windows.Input.Cursors.Arrow;
		}

		// showing details in the new labelbox for exact view 
		private void ListBoxDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// https://msdn.microsoft.com/de-de/library/ms754529.aspx

			var type = e.MouseDevice.DirectlyOver.GetType().ToString();
			// Thumb = bewegliches Element in Slider, ScrollBar etc.
			if (type == "System.Windows.Controls.Primitives.Thumb") return;

			// Endlosschleife von Doubleklick auf Scrollpfeilchen ueber ScrollBar etc.
			if (type == "System.Windows.Controls.Primitives.RepeatButton") return;

			// Spaltenuebersriften in GridBoxen
			if (type == "System.Windows.Controls.GridViewColumnHeader") return;
			// Besides the cases above, a double-click on the list's empty scroll area is ignored
			// too.
			if (type == "System.Windows.Controls.ScrollViewer") return;

			if (ListBoxDetails.SelectedItems.Count > 0)
			{
				// Shows the first selected detail line in a separate modal window, where long
				// values can be read in full.
				var ShowLine = new ShowLineDlgBox();
				ShowLine.TextBoxLine.Focus();
				ShowLine.TextBoxLine.Text = ListBoxDetails.SelectedItems[0].ToString();
				ShowLine.Title = "Details";
				ShowLine.ShowDialog();
				var ergebnis = ShowLine.DialogResult;
				if (ergebnis != null)
				{
					ergebnis = ShowLine.DialogResult.Value;
				}
			}
		} // ListBoxDetails_MouseDoubleClick

		/// <summary>
		/// GridViewColumnHeader fuer Sortierungssymbol
		/// </summary>
		public class SortAdorner : Adorner
		{
			/// <summary>
			/// Two 6×3 triangles: the ascending one has its apex at the bottom and points down, the
			/// descending one points up.
			/// </summary>
			static readonly Geometry _AscGeometry = Geometry.Parse( "M 0,0 L 6,0 L 3,3 Z" );
			static readonly Geometry _DescGeometry = Geometry.Parse( "M 0,3 L 6,3 L 3,0 Z" );

			/// <summary>
			/// Read by SortClickListViewBenutzerSuche to decide whether the next click on the same
			/// header flips to descending.
			/// </summary>
			public ListSortDirection Direction
			{
				get;
				private set;
			}

			public SortAdorner( UIElement element, ListSortDirection dir ) : base( element )
			{
				Direction = dir;
			}

			protected override void OnRender( DrawingContext drawingContext )
			{
				base.OnRender( drawingContext );

				Size size = AdornedElement.RenderSize;

				// Headers narrower than 20 units get no arrow.
				if( size.Width < 20 )
					return;

				// Centres the arrow horizontally and lifts it above the middle; e.g. a 100×25
				// header puts its left corner at x 50, y (25-5)/2-6 = 4.
				drawingContext.PushTransform( new TranslateTransform( AdornedElement.RenderSize.Width / 2.0, ( AdornedElement.RenderSize.Height - 5.0 ) / 2.0 - 6.0 ) );
				drawingContext.DrawGeometry( Brushes.Blue, null, Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry );
				drawingContext.Pop();
			}
		}
	} // class BenutzerSucheDlgBox
} // class of Namespace 
