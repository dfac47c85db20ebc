/*
 * Nested helper types of the main window. spalte, umgebung and gruppe are plain property holders
 * over private fields: a column with name, display alias and a shown flag, a name/value pair, and
 * a named group with a member array and a favourite. objekttyp numbers the two object kinds, and
 * AuswahlObjekteFarbe carries a color string. SortAdorner draws a small blue triangle over a list
 * column header to show the sort direction; its Direction is fixed when it is created, so a new
 * adorner is needed for each change.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.ComponentModel;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Net.NetworkInformation;


namespace MaschinenStopp
{
    public partial class MainWindow : Window
    {
        public class spalte
        {
            private string  privname;  
            private string  privalias;  
            private bool priveingeblendet;


            public string Name
            {
                get { return privname; }
                set { privname = value; }
            }

            public string Alias
            {
                get { return privalias; }
                set { privalias = value; }
            }

            public bool Eingeblendet
            {
                get { return priveingeblendet; }
                set { priveingeblendet = value; }
            }
        }    
        public class umgebung
        {
            private string privname;
            private string privwert;
            private bool priveingeblendet;

            public string Name
            {
                get { return privname; }
                set { privname = value; }
            }

            public string Wert
            {
                get { return privwert; }
                set { privwert = value; }
            }
        }
        public class gruppe
        {
            private string privname;
            /// <summary>
            /// Starts as an array of 10000 null entries; a caller that replaces it through Mitglied
            /// may pass an array of any length.
            /// </summary>
            private string[] priv_mitglied = new string[10000];

            public string Name
            {
                get { return privname; }
                set { privname = value; }
            }

            public string[] Mitglied 
            { 
                get { return priv_mitglied; } 
                set {priv_mitglied=value;} 
            }

            /// <summary>
            /// Der Aktionsfavorit, der beim Wählen der Gruppe angezeigt wird; "" oder null für keinen.
            /// </summary>
            private string privfavorit;

            public string Favorit
            {
                get { return privfavorit; }
                set { privfavorit = value; }
            }
        }

        private delegate IPHostEntry GetHostEntryHandler(string ip);

        /// <summary>
        /// The explicit values fix the integers that casts between objekttyp and int produce,
        /// Geraet as 0 and Liste as 1.
        /// </summary>
        public enum objekttyp {
            Geraet = 0,
            Liste = 1
        }

        public partial class AuswahlObjekteFarbe {
            public string Farbe { get; set; }
        }
    
     public class SortAdorner : Adorner
        {
            /// <summary>
            /// Both triangles are 6 units wide and 3 high: the ascending one has its flat edge on
            /// top and its tip at the bottom, the descending one the reverse.
            /// </summary>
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
                // Headers narrower than 20 units get no arrow at all.
                if (size.Width < 20)
                {
                    return;
                }
            
                // The origin moves to the header's horizontal middle and to (Height - 5) / 2 - 6
                // vertically; for a 100 by 25 header the triangle starts at (50, 4) and spans x 50
                // to 56. Pop undoes this transform so later drawing is unaffected.
                drawingContext.PushTransform(new TranslateTransform( AdornedElement.RenderSize.Width/2,(AdornedElement.RenderSize.Height - 5) / 2-6));
                drawingContext.DrawGeometry(Brushes.Blue, null, this.Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);
                drawingContext.Pop();
            }
        }    


    }
}
