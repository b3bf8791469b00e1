/*
 * Shows the Logs folder under the process's current working directory in an embedded web browser
 * control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Diagnostics;

namespace LanvoRo.Views
{
    /// <summary>
    /// Interaction logic for alllogfiles.xaml WebBrowser page.
    /// </summary>
    public partial class alllogfiles : UserControl
    {
        public List<FileListData> ListOfData = new List<FileListData>();

        /// <summary>Filplaceringen</summary>
        private readonly string logFolderPath = Path.Combine(Environment.CurrentDirectory, "Logs");
        public alllogfiles()
        {
            InitializeComponent();
            try
            {    
                // Source is set later on the dispatcher, so the try/catch only covers queuing the
                // call; an exception from the Uri or the browser inside the lambda is raised
                // outside it.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    webbrowser.Source = new Uri(logFolderPath);

                }));

            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }

        }
    }
}
