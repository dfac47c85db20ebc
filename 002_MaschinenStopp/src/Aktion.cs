/*
 * Holds the settings of one action as a plain data object. Each public property reads and writes
 * its own private string field with no checks or conversion, so whatever a caller assigns,
 * including null, comes back unchanged.
 */
namespace MaschinenStopp
{
    public class aktion
    {
        public string Name { get { return privname; } set { privname = value; } }
        private string privname;
        public string Befehl { get { return privbefehl; } set { privbefehl = value; } }
        private string privbefehl;
        public string Dateityp { get { return privdateityp; } set { privdateityp = value; } }
        private string privdateityp;
        /// <summary>
        /// Kept as text like every other property here; a caller needing a number or flag from it
        /// must parse the string itself.
        /// </summary>
        public string Risiko { get { return privrisiko; } set { privrisiko = value; } }
        private string privrisiko;
        public string Mittellimit { get { return privmittellimit; } set { privmittellimit = value; } }
        private string privmittellimit;
        public string NiemalsChecked { get { return privniemalschecked; } set { privniemalschecked = value; } }
        private string privniemalschecked;
        public string Niemalslimit { get { return privniemalslimit; } set { privniemalslimit = value; } }
        private string privniemalslimit;
        public string Nurlokal { get { return privnurlokal; } set { privnurlokal = value; } }
        private string privnurlokal;
        public string Beschreibung { get { return privbeschreibung; } set { privbeschreibung = value; } }
        private string privbeschreibung;
        /// <summary>
        /// Unset values stay null, since no field here has an initializer or constructor default.
        /// </summary>
        public string Verzoegerung { get { return privverzoegerung; } set { privverzoegerung = value; } }
        private string privverzoegerung;
        public string NiemalsServer { get { return privniemalsserver; } set { privniemalsserver = value; } }
        private string privniemalsserver;
        public string Input { get { return privinput; } set { privinput = value; } }
        private string privinput;

    }
}
