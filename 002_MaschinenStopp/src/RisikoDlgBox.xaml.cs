/*
 * Confirmation dialog for an action flagged as dangerous, with the action's name inserted into the
 * warning text. The OK button stays disabled while a background worker fills a progress bar over
 * about five seconds. OK becomes usable only after the worker reports completion.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;

namespace MaschinenStopp
{
    /// <summary>
    /// Interaktionslogik für RisikoDlgBox.xaml
    /// </summary>
    public partial class RisikoDlgBox : Window
    {
        private readonly BackgroundWorker worker = new BackgroundWorker();
        public RisikoDlgBox(string aktionsname, int anzahl_anzuwendende_pcs)
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();

            LabelAchtung.Text = "Achtung: Aktion '" + aktionsname + "' wurde als besonders gefährlich eingestuft und kann drastische Auswirkungen haben. Klicken Sie nur auf OK, wenn Sie sich ganz sicher sind!";

            BtnOK.IsEnabled = false;

            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;

            ProgressBarWarten.Value = 20;
            worker.RunWorkerAsync();
        }

        
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int millisekunden = 0;

            var stopwatch = Stopwatch.StartNew();
            // The bar moves in steps of 20 by the elapsed time. For example, 1234 ms give
            // 1234 / 50 = 24, which rounds down to 20.
            while (stopwatch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(1);
                millisekunden = (int)stopwatch.ElapsedMilliseconds;
                int fortschritt = millisekunden / 50;
                fortschritt = (fortschritt / 20) * 20;

                // DoWork runs off the UI thread, so the progress bar is updated through
                // Dispatcher.Invoke. Within the loop the value peaks at 80, because 4999 ms give
                // 99, which rounds down to 80.
                Dispatcher.Invoke(new Action(() => {  ProgressBarWarten.Value = fortschritt; }));
            }
        }


        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The completion event is raised on the UI thread, so the bar can be set to 100 and OK
            // enabled directly.
            ProgressBarWarten.Value = 100;
            BtnOK.IsEnabled = true;
        }


        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
