/*
 * Pairs a favourites name with a list of action strings.
 */
namespace MaschinenStopp
{
    public class aktionsfavoriten
    {
        public string Name
        {
            get { return privname; }
            set { privname = value; }
        }
        private string privname;

        public string[] Aktionen
        {
            get { return priv_aktionen; }
            set { priv_aktionen = value; }
        }
        /// <summary>
        /// Starts as 1000 null slots; assigning Aktionen replaces the array and its length.
        /// </summary>
        private string[] priv_aktionen = new string[1000];
    }
}
