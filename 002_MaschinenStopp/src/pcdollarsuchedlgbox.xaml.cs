/*
 * Search result dialog: rows of PcDataSuche are shown in a ListView whose columns are built at run
 * time from comma-separated property names and display aliases. Clicking a header sorts the rows
 * by that column, with a SortAdorner showing the direction, and a label shows the selection count
 * on each selection change. OK, Return in the list or a double-click on a row hand the selected
 * hostnames, joined by commas, to TextBoxErgebnis and close the dialog with DialogResult true;
 * cancel closes it with false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace MaschinenStopp
{
    /// <summary>
    /// One result row; the column names passed to the dialog must match these property names, as
    /// they are used both as binding paths and as sort paths.
    /// </summary>
    public class PcDataSuche
    {
        public string Hostname { get; set; }
        public string Mac1 { get; set; }
        public string Mac2 { get; set; }
        public string Mac3 { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public string Comment3 { get; set; }
        public string Comment4 { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Interaktionslogik für PCDollarSucheDlgBox.xaml
    /// </summary>
    public partial class PCDollarSucheDlgBox : Window
    {

        /// <summary>
        /// Backing list for the rows; GeraeteCollection recreates it when it is null, while
        /// AddRow_Click uses the field directly.
        /// </summary>
        private ObservableCollection<PcDataSuche> _GeraeteCollection = new ObservableCollection<PcDataSuche>();

        /// <summary>
        /// Same arrow adorner as the one nested in MainWindow: a 6 by 3 blue triangle, flat edge up
        /// for ascending and down for descending, drawn near the middle of the header and skipped
        /// for headers narrower than 20 units.
        /// </summary>
        public class SortAdorner : Adorner
        {
            static readonly Geometry _AscGeometry = Geometry.Parse("M 0,0 L 6,0 L 3,3 Z");
            static readonly Geometry _DescGeometry = Geometry.Parse("M 0,3 L 6,3 L 3,0 Z");

            public ListSortDirection Direction
            {
                get;
                private set;
            }

            public SortAdorner(UIElement element, ListSortDirection dir)
                : base(element)
            {
                this.Direction = dir;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);

                Size size = this.AdornedElement.RenderSize;
                if (size.Width < 20)
                {
                    return;
                }

                drawingContext.PushTransform(new TranslateTransform(AdornedElement.RenderSize.Width / 2, (AdornedElement.RenderSize.Height - 5) / 2 - 6));
                drawingContext.DrawGeometry(Brushes.Blue, null, this.Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);
                drawingContext.Pop();
            }
        }    
    
    
        public ObservableCollection<PcDataSuche> GeraeteCollection
        {
            get
            {
                if (this._GeraeteCollection == null)
                {
                    this._GeraeteCollection = new ObservableCollection<PcDataSuche>();
                }
                return this._GeraeteCollection;
            }
        }

        private void AddRow_Click(object sender, RoutedEventArgs e)
        {
            // Adds an empty row whose properties are all null.
            this._GeraeteCollection.Add(new PcDataSuche());
        }


        public PCDollarSucheDlgBox(string suchtext,string spaltennamen,string spaltenaliase)
        {
            
            Owner = Application.Current.MainWindow;

            InitializeComponent();

            ListViewPCDollarSuche.KeyUp += new KeyEventHandler(ListViewPCDollarSuche_KeyUp);
            //Control dynamisch verändern
            string[] spalten_liste = spaltennamen.Split(',');
            string[] alias_liste = spaltenaliase.Split(',');
            int spalten_nr = 0;
            GridViewColumn gridViewColumn;
            GridViewColumnHeader header;

            foreach (string spalte in spalten_liste)
            {

                gridViewColumn = new GridViewColumn();
                header = new GridViewColumnHeader();

                // Each header gets the shared sort handler, and its Tag keeps the property name
                // that the handler sorts by.
                header.Click += new RoutedEventHandler(SortClickListViewPCDollarSuche);
                header.Content = alias_liste[spalten_nr];
                header.FontSize = 11;
                header.Tag = spalte;
                gridViewColumn.Header = header;
                gridViewColumn.DisplayMemberBinding = new Binding(spalten_liste[spalten_nr]);
                GridViewControlSuche.Columns.Add(gridViewColumn);
                spalten_nr++;
            }

            // The list takes focus. The rows are added by the caller after construction; it
            // selects the first row then, so pressing Return returns that row at once.
            this.ListViewPCDollarSuche.Focus();
            ListViewPCDollarSuche.SelectedIndex = 0;
        }


        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.gewaehlte_objekte_zurueckgeben();
        }

        private void BtnAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ListViewPCDollarSuche_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Return acts; the selection is returned as with OK.
            if (e.Key == Key.Return)
            {
                this.gewaehlte_objekte_zurueckgeben();
            }
        }

        private void ListViewPCDollarSuche_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //anzahl der ausgewählten Objekte anzeigen
            this.anzahl_objekte_anzeigen();
        }

        private void anzahl_objekte_anzeigen()
        {
            int ml_pc_anz = 0;

            ml_pc_anz = ListViewPCDollarSuche.SelectedItems.Count;

            //Ausgeben des Ergebnisses
            int iCount = ListViewPCDollarSuche.Items.Count;
            // With 5 rows and none selected the label reads "5 Objekt(e)"; with 2 selected it
            // reads "2 markiert (von 5)".
            if (ml_pc_anz == 0)
            {
                this.LabelObjekte.Content = iCount + " Objekt(e)";
            }
            else
            {
                this.LabelObjekte.Content = ml_pc_anz + " markiert" + " (von " + iCount + ")";
            }
        }

        private void ListViewPCDollarSuche_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //alle Controls abfragen, wenn Scrollbalken, Sort-Header, dann nicht das Feld übernehmen und schließen.
            // Double-clicks on scrollbar parts or column headers scroll or sort. They must not
            // close the dialog. The element under the pointer may be an inner part of them (e.g.
            // the caption text of a header), so its parents are checked as well.
            DependencyObject ms_control = e.MouseDevice.DirectlyOver as DependencyObject;
            // Full type names are compared, so only these exact types stop the walk. The loop ends
            // at the root, where GetParent returns null, and is skipped if the element is not a
            // Visual; in both cases the selection is returned.
            while (ms_control is Visual)
            {
                string ms_controltype = ms_control.GetType().ToString();
                if (ms_controltype == "System.Windows.Controls.Primitives.Thumb") { return; }
                if (ms_controltype == "System.Windows.Controls.Primitives.RepeatButton") { return; }
                if (ms_controltype == "System.Windows.Controls.GridViewColumnHeader") { return; }
                ms_control = VisualTreeHelper.GetParent(ms_control);
            }

            this.gewaehlte_objekte_zurueckgeben();
        }

        private void gewaehlte_objekte_zurueckgeben()
        {        
            int li_anz_selektiert = ListViewPCDollarSuche.SelectedItems.Count;
            // With nothing selected the dialog stays open and TextBoxErgebnis keeps its text.
            if (li_anz_selektiert == 0) { return; }

            string ls_markierte_objekte = "";

            PcDataSuche pc_data = ListViewPCDollarSuche.SelectedItems[0] as PcDataSuche;
            // Hostnames are appended in the order of SelectedItems, each followed by a comma, and
            // the trailing commas are trimmed: rows pc1 and pc2 give "pc1,pc2".
            for (int li_i = 0; li_i < li_anz_selektiert; li_i++)
            {
                pc_data = ListViewPCDollarSuche.SelectedItems[li_i] as PcDataSuche;
                ls_markierte_objekte = ls_markierte_objekte + pc_data.Hostname + ",";
            }
            ls_markierte_objekte = ls_markierte_objekte.TrimEnd(',');

            this.TextBoxErgebnis.Text = ls_markierte_objekte;
            //alles OK, DialogResult auf TRUE setzen.
            DialogResult = true;
        }

        /// <summary>
        /// Header and adorner of the current sort; both are set together, so _CurAdorner is not
        /// null whenever _CurSortCol is, which the direction check relies on.
        /// </summary>
        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;

        private void SortClickListViewPCDollarSuche(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader onClick_column_header = sender as GridViewColumnHeader;

            string column_bezeichnung = onClick_column_header.Tag as string;

            //Sortierung einlesen
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                this.ListViewPCDollarSuche.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // Clicking the sorted column while ascending switches to descending; any other click
            // sorts ascending. Three clicks on one header give ascending, descending, ascending.
            if (_CurSortCol == onClick_column_header && _CurAdorner.Direction == newDir)
            {
                newDir = ListSortDirection.Descending;
            }

            _CurSortCol = onClick_column_header;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            this.ListViewPCDollarSuche.Items.SortDescriptions.Add(new SortDescription(column_bezeichnung, newDir));
        }

        private void ImageAlleMarkieren_Click(object sender, MouseButtonEventArgs e)
        {
            // Selects every row, so a following OK returns all hostnames.
            ListViewPCDollarSuche.SelectAll();
        }

        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The help path is the environment variable AdminsRobotDir with the file name appended
            // directly, so that value must end with a path separator.
            string ardir = Environment.GetEnvironmentVariable("AdminsRobotDir");

            Process.Start("hh.exe", "mk:@MSITStore:" + ardir + "AdminsRobot.chm::/SucheVerwenden.htm");
        }
    }
}
