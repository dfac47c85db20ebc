/*
 * Holds one file-list row; MainWindow fills Name and leaves Datum and Groesse empty.
 */
namespace FolderAnalyzer {
    public partial class MainWindow {
        public class Teilnehmer {
            public string Name { get; set; }
            public string Datum { get; set; }
            public string Groesse { get; set; }
        }
    }
}
