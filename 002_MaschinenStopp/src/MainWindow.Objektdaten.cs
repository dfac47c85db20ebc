namespace MaschinenStopp
{
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private void ImageVorwaerts_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImagePointsAuswahl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImagePointsAuswahl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageNeueAktion_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageNeueAktion_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageAktionBearbeiten_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageAktionBearbeiten_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageFilter_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageFilter_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImagePointsAktionen_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImagePointsAktionen_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageX_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageX_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// A plain holder for Name, Mac and Typ. Values are stored as given, with no check, and
        /// null is allowed.
        /// </summary>
        public class aktionsobjekt
        {
            private string privname;
            private string privmac;
            private MaschinenStopp.MainWindow.objekttyp privtyp;

            public string Name
            {
                get
                {
                    return this.privname;
                }
                set
                {
                    this.privname = value;
                }
            }

            public string Mac
            {
                get
                {
                    return this.privmac;
                }
                set
                {
                    this.privmac = value;
                }
            }

            public MaschinenStopp.MainWindow.objekttyp Typ
            {
                get
                {
                    return this.privtyp;
                }
                set
                {
                    this.privtyp = value;
                }
            }
        }

        /// <summary>
        /// A plain holder. IPAdresse and Datei are kept as unchecked strings, and null is allowed.
        /// </summary>
        public class pc_dollar_objekt
        {
            private string privname;
            private string privip;
            private string privdatei;
            private string privmac;

            public string Name
            {
                get
                {
                    return this.privname;
                }
                set
                {
                    this.privname = value;
                }
            }

            public string Mac
            {
                get
                {
                    return this.privmac;
                }
                set
                {
                    this.privmac = value;
                }
            }

            public string IPAdresse
            {
                get
                {
                    return this.privip;
                }
                set
                {
                    this.privip = value;
                }
            }

            public string Datei
            {
                get
                {
                    return this.privdatei;
                }
                set
                {
                    this.privdatei = value;
                }
            }
        }

        /// <summary>
        /// PcData has no change notification, so editing a property does not update a shown row,
        /// and rows are replaced instead. Export_Click matches column names against these property
        /// names as strings, so renaming a property drops that column from the export.
        /// </summary>
        public class PcData
        {
            public string Hostname { get; set; }
            /// <summary>
            /// Mac1 to Mac3 hold Mac[0] to Mac[2] of a maschine.
            /// </summary>
            public string Mac1 { get; set; }
            public string Mac2 { get; set; }
            public string Mac3 { get; set; }
            public string Comment1 { get; set; }
            public string Comment2 { get; set; }
            public string Comment3 { get; set; }
            public string Comment4 { get; set; }
            public string Type { get; set; }
            /// <summary>
            /// objekteigenschaften_anzeigen passes Farbe of the old row into its replacement, so an
            /// edit keeps the colour.
            /// </summary>
            public string Farbe { get; set; }
        }

        public partial class AuswahlObjekteFarbe
        {
            public string Hostname { get; set; }
        }

    }
}
