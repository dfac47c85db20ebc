/*
 * Shows planned tasks in two lists: the pending .task files in the folder passed to the
 * constructor, oldest first, and the finished ones in its processed subfolder, newest first.
 * TasksAktualisieren rebuilds both collections from disk and reads each file's start time from a
 * "/st " line; it runs at construction and from the refresh mouse handler. The delete buttons only
 * remove entries from the collections and append their names to a text box, and no file is deleted
 * in this class. The show-files buttons open a task's matching .cmd script in Notepad and are
 * enabled only when exactly one entry is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MaschinenStopp
{
    public partial class TaskDlgBox : Window
    {
        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;
        string usertaskpath = "";
        /// <summary>
        /// TasksAktualisieren clears and refills this collection in place, so the object stays the
        /// same while its contents change.
        /// </summary>
        private ObservableCollection<TaskData> _TaskCollection = new ObservableCollection<TaskData>();
        public ObservableCollection<TaskData> TaskCollection
        {
            get
            {
                if (_TaskCollection == null)
                {
                    _TaskCollection = new ObservableCollection<TaskData>();
                }
                return _TaskCollection;
            }
        }
        private ObservableCollection<TaskData> _ErledigteTaskCollection = new ObservableCollection<TaskData>();
        public ObservableCollection<TaskData> ErledigteTaskCollection
        {
            get
            {
                if (_ErledigteTaskCollection == null)
                {
                    _ErledigteTaskCollection = new ObservableCollection<TaskData>();
                }
                return _ErledigteTaskCollection;
            }
        }
        /// <summary>
        /// The owner is set before the XAML loads. Both lists are then read from taskpfad, and
        /// after that each show-files button is set from its own list's selection.
        /// </summary>
        public TaskDlgBox(string taskpfad)
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Because this starts empty, the first deleted name is stored with a leading comma.
            TextBoxZuLoeschen.Text = "";
            usertaskpath = taskpfad;
            TasksAktualisieren();
            int anzSelected = ListViewTasks.SelectedItems.Count;
            if (anzSelected == 1)
            {
                ButtonDateienAnzeigen.IsEnabled = true;
            }
            else
            {
                ButtonDateienAnzeigen.IsEnabled = false;
            }
            int anzSelectedErledigt = ListViewErledigteTasks.SelectedItems.Count;
            if (anzSelectedErledigt == 1)
            {
                ButtonDateienAnzeigenErledigt.IsEnabled = true;
            }
            else
            {
                ButtonDateienAnzeigenErledigt.IsEnabled = false;
            }
        }

        /// <summary>
        /// Both buttons are recomputed, not only the one for this list. Two or more selected items
        /// also disable a button, because each show-files handler reads only SelectedItems[0].
        /// </summary>
        private void ListViewTasks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int anzSelected = ListViewTasks.SelectedItems.Count;
            if (anzSelected == 1)
            {
                ButtonDateienAnzeigen.IsEnabled = true;
            }
            else
            {
                ButtonDateienAnzeigen.IsEnabled = false;
            }
            int anzSelectedErledigt = ListViewErledigteTasks.SelectedItems.Count;
            if (anzSelectedErledigt == 1)
            {
                ButtonDateienAnzeigenErledigt.IsEnabled = true;
            }
            else
            {
                ButtonDateienAnzeigenErledigt.IsEnabled = false;
            }
            LabelsAktualisieren();
        }
        /// <summary>
        /// Shows the item count of each list view; for example, three entries give "3 Task(s)".
        /// </summary>
        private void LabelsAktualisieren()
        {
            LabelTasks.Content = ListViewTasks.Items.Count.ToString() + " Task(s)";
            LabelErledigteTasks.Content = ListViewErledigteTasks.Items.Count.ToString() + " Task(s)";

        }
        private void SortClickListViewTasks(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Paints a small blue triangle on a column header. Direction is fixed at construction, so
        /// showing the other direction needs a new adorner.
        /// </summary>
        public class SortAdorner : Adorner
        {
            /// <summary>
            /// This triangle is 6 units wide and 3 high, with its flat side on top and its tip
            /// below, and is used for ascending. The descending shape is the same triangle flipped
            /// vertically.
            /// </summary>
            private static readonly Geometry _AscGeometry =
                Geometry.Parse("M 0,0 L 6,0 L 3,3 Z");

            private static readonly Geometry _DescGeometry =
                Geometry.Parse("M 0,3 L 6,3 L 3,0 Z");
            public ListSortDirection Direction { get; private set; }
            public SortAdorner(UIElement element, ListSortDirection dir)
                : base(element)
            {
                this.Direction = dir;
            }
            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);

                if (AdornedElement.RenderSize.Width < 20)
                    return;

                // The origin moves to the horizontal middle of the header, so the triangle's left
                // corner starts there. It also moves near the top: for a header 25 units high the
                // offset is (25 - 5) / 2 - 6 = 4.
                drawingContext.PushTransform(
                  new TranslateTransform(
                     AdornedElement.RenderSize.Width / 2,
                     (AdornedElement.RenderSize.Height - 5) / 2 - 6));

                drawingContext.DrawGeometry(Brushes.Blue, null,
                   this.Direction == ListSortDirection.Ascending ?
                      _AscGeometry : _DescGeometry);

                drawingContext.Pop();
            }
        }

        private void ButtonTasks_Click(object sender, RoutedEventArgs e)
        {
            // %APPDATA% expands to the user's roaming application data folder. The Tasks folder
            // opened below it is fixed here and is not the path passed to the constructor.
            string appdatapath = Environment.ExpandEnvironmentVariables("%APPDATA%");
            try
            {
                Process.Start("explorer.exe", appdatapath + "\\AdminsRobot\\Tasks");
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void ButtonTaskLoeschen_Click(object sender, RoutedEventArgs e)
        {
            int anz = ListViewTasks.SelectedItems.Count;
            if (anz > 0)
            {

                MessageBoxResult result = MessageBox.Show("Markierte Tasks wirklich löschen?", "Löschen bestätigen", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // SelectedItems[0] is removed until the selection is empty, so the loop ends
                    // only if each removal also drops that item from SelectedItems. Deleting
                    // backup and then sync gives ",backup,sync".
                    while (ListViewTasks.SelectedItems.Count > 0)
                    {
                        TaskData taskdat = (TaskData)ListViewTasks.SelectedItems[0];
                        string taskname = taskdat.Taskname;
                        TextBoxZuLoeschen.Text = TextBoxZuLoeschen.Text + "," + taskname;
                        TaskCollection.Remove((TaskData)ListViewTasks.SelectedItems[0]);
                    }
                }
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            // Cancel returns false, so the caller can tell it apart from OK.
            DialogResult = false;
        }

        private void ButtonDateienAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            // A task named backup opens <taskpfad>\cmd\backup.cmd. A failed start is shown in a
            // message box.
            TaskData taskdat = (TaskData)ListViewTasks.SelectedItems[0];
            string taskname = taskdat.Taskname;
            try
            {
                Process.Start("notepad.exe", usertaskpath + "\\cmd\\" + taskname+".cmd");
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        private void TasksAktualisieren()
        {
            string line="";
            string taskname;
            string ausfuehrtag="";

            //aktueller Tasks einladen
            TaskCollection.Clear();
            int line_counter = 0;
            // Pending tasks are the *.task files directly in the task folder, ordered by creation
            // time. This query is outside the try below, so an error here leaves the method.
            IEnumerable<FileInfo> taskfiles = from fn in Directory.GetFiles(usertaskpath, "*.task")
                                              select new FileInfo(fn) into f
                                              orderby f.CreationTime
                                              select f;
            foreach (FileInfo taskdatei in taskfiles)
            {
                StreamReader tmp_file = new StreamReader(taskdatei.ToString(), Encoding.Default);
                ausfuehrtag = "";
                while (tmp_file.Peek() != -1)
                {
                    // Each line is lowercased before the test, so "/ST 14:30" also matches and
                    // yields "14:30". When several lines match, the last one wins.
                    line = tmp_file.ReadLine();
                    line = line.ToLower();
                    if (line.Contains("/st "))
                    {
                        // The start time is reset for each file, so a file with no "/st " line
                        // shows an empty value.
                        ausfuehrtag = line.Replace("/st ", "");
                        ausfuehrtag = ausfuehrtag.ToLower().Trim();
                    }
                }
                tmp_file.Close();
                taskname = pfad_und_endung_entfernen(taskdatei.ToString(), ".task");
                TaskCollection.Add(new TaskData { Taskname = taskname, AusfuehrDatum = ausfuehrtag });

                line_counter++;
            }

            ErledigteTaskCollection.Clear();
            line_counter = 0;
            try
            {
                // Finished tasks come from the processed subfolder, newest first. A missing folder
                // or unreadable file is reported in a message box, and the labels are still
                // updated afterwards.
                taskfiles = from fn in Directory.GetFiles(usertaskpath + "\\processed", "*.task")
                            select new FileInfo(fn) into f
                            orderby f.CreationTime descending
                            select f;
                foreach (FileInfo taskdatei in taskfiles)
                {
                    StreamReader tmp_file = new StreamReader(taskdatei.ToString(), Encoding.Default);
                    ausfuehrtag = "";
                    while (tmp_file.Peek() != -1)
                    {
                        line = tmp_file.ReadLine();
                        line = line.ToLower();
                        if (line.Contains("/st "))
                        {
                            ausfuehrtag = line.Replace("/st ", "");
                            ausfuehrtag = ausfuehrtag.ToLower().Trim();
                        }
                    }
                    tmp_file.Close();
                    taskname = pfad_und_endung_entfernen(taskdatei.ToString(), ".task");
                    ErledigteTaskCollection.Add(new TaskData { Taskname = taskname, AusfuehrDatum = ausfuehrtag });
                    line_counter++;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            LabelsAktualisieren();

        }
        /// <summary>
        /// Everything up to the last backslash is cut off, then endung is removed if the name ends
        /// with it. For example, "C:\t\backup.task" becomes "backup.task"; its last 5 characters
        /// equal ".task", so Remove(6) leaves "backup". Without a backslash, LastIndexOf gives -1
        /// and the whole string is kept. The comparison is case-sensitive, so "Backup.TASK" keeps
        /// its ending.
        /// </summary>
        private string pfad_und_endung_entfernen(string datei, string endung)
        {
            string ret;
            //Pfadanteil entfernen
            int posslash;
            posslash = datei.LastIndexOf('\\');
            ret = datei;
            ret = ret.Substring(posslash + 1);

            //Endung entfernen
            int l1, l2;
            l1 = ret.Length;
            l2 = endung.Length;
            if (ret.Substring(l1 - l2) == endung)
            {
                ret = ret.Remove((ret.Length) - endung.Length);
            }
            return ret;
        }

        private void ButtonDateienAnzeigenErledigt_Click(object sender, RoutedEventArgs e)
        {
            // Finished tasks also look up their script in the cmd folder directly under the task
            // path, not under processed.
            TaskData taskdat = (TaskData)ListViewErledigteTasks.SelectedItems[0];
            string taskname = taskdat.Taskname;
            try
            {
                Process.Start("notepad.exe", usertaskpath + "\\cmd\\" + taskname + ".cmd");
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void ButtonTaskLoeschenErledigt_Click(object sender, RoutedEventArgs e)
        {
            int anz = ListViewErledigteTasks.SelectedItems.Count;
            if (anz > 0)
            {

                MessageBoxResult result = MessageBox.Show("Markierte Tasks wirklich löschen?", "Löschen bestätigen", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    while (ListViewErledigteTasks.SelectedItems.Count > 0)
                    {
                        TaskData taskdat = (TaskData)ListViewErledigteTasks.SelectedItems[0];
                        string taskname = taskdat.Taskname;
                        TextBoxZuLoeschenErledigt.Text = TextBoxZuLoeschenErledigt.Text + "," + taskname;
                        ErledigteTaskCollection.Remove((TaskData)ListViewErledigteTasks.SelectedItems[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Reloading brings back entries removed by the delete buttons, since their files are still
        /// on disk. Names already collected in the text boxes stay.
        /// </summary>
        private void TasksAktualisieren_Click(object sender, MouseButtonEventArgs e)
        {
            TasksAktualisieren();
        }

        private void ImageHilfe_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The variable's value is joined without a separator, so it must end with a backslash.
            // mk:@MSITStore: addresses a page inside a compiled HTML Help file, which hh.exe
            // opens.
            string hilfepfad = Environment.GetEnvironmentVariable("AdminsRobotDir");
            string hilfedatei = "mk:@MSITStore:" + hilfepfad + "AdminsRobot.chm::/EinenTaskPlanen.htm";
            var helpProcess = System.Diagnostics.Process.Start("hh.exe", hilfedatei);
            // Dispose releases only this process handle and leaves the help window open.
            // Process.Start can return null when no new process is started.
            if (helpProcess != null) { helpProcess.Dispose(); }
        }

    }
}
