/*
 * Holds MainWindow's shared state: colour-name constants, counters and flags, and two lazily
 * created PcData collections. Each collection property builds its backing list on first read and
 * returns that same instance afterwards, so every consumer and AddRow_Click work on one shared
 * list. Because the lists are ObservableCollections, adding a row notifies any bound view.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Security.Principal;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security;
using System.Windows.Media.TextFormatting;
namespace MaschinenStopp
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Colours are kept as WPF colour names in strings, not as Brush objects.
        /// </summary>
        const string weiss = "White", rot = "Salmon", gruen = "LightGreen";

        public string arshare;
        public string arfile;
        public int anzahl_geraete;
        public int selectedusbdevice;
        public int selectedusbuser;
        public string usbgeraet;
        private aktion aktuelle_aktion;
        public int myobjekt_aktiv_counter;
        public int myobjekt_passiv_counter;
        public int mypc_aktiv_counter;
        public int mypc_selected_counter;
        public int myaktion_counter;
        public int mygroup_counter;
        public int myumgebung_counter;
        private int actioncounter;
        private int favcounter;
        private int global_objects_counter;
        private int local_objects_counter;
        private int verlauf_counter;
        private int navigations_zeiger;
        private int navigations_zeiger_hoechstwert;
        public int variable_counter;
        private int spalten_objekte_counter;
        private int spalten_auswahl_counter;
        private int spalten3counter;
        private bool ausfuehrung_abbrechen;
        private int uptime;
        private int PingWurdeDurchgefuehrt;
        private int Ping_AllesGruenOderRot;
        private int yellowcounter_notonservers;
        private int TextBoxSuchenNeedsFocus;
        private int nur1xprosekunde;
        private int FilterWortTimeCounter;
        private int nur_jeden_dritten_timer;
        private int current_filterworteindex;
        private int openscript_linecounter;
        private int closescript_linecounter;
        private bool gl_runscripts_whenarshare;
        private bool gl_logentry_whenarshare;
        private bool gl_windowvisible_whenarshare;
        private int gl_scriptdelay_whenarshare;
        /// <summary>
        /// Together with _CurAdorner, this records which column header currently carries a
        /// SortAdorner.
        /// </summary>
        private GridViewColumnHeader _CurSortCol;
        private SortAdorner _CurAdorner;

        public ObservableCollection<PcData> PcCollection
        {
            get
            {
                // The list is created on first access, so the getter never returns null. The same
                // instance is kept afterwards, so a binding made on it keeps seeing later
                // additions.
                if (null == _PcCollection)
                    _PcCollection = new ObservableCollection<PcData>();

                return _PcCollection;
            }
        }

        void AddRow_Click(object sender, RoutedEventArgs e)
        {
            // Appends a PcData made with its parameterless constructor. The add goes to the
            // backing field, which is the same list PcCollection returns once it has been created.
            _PcCollection.Add(new PcData());
        }


        public ObservableCollection<PcData> SelectedPcCollection
        {
            get
            {
                // Same lazy pattern as PcCollection but a separate instance, so the selection and
                // the full list change independently.
                if (null == _SelectedPcCollection)
                    _SelectedPcCollection = new ObservableCollection<PcData>();

                return _SelectedPcCollection;
            }
        }
    }
}
