/*
 * Main shell window. A left menu swaps the window's DataContext among view objects and highlights
 * the chosen menu border. A one-second timer polls the Windows service named "ObveBex" and shows a
 * running or stopped image with a matching button label. A tray icon reopens or exits the app.
 * Navigating to any view but the active log stops the shared tickerClass timer whenever
 * tickerClass.activeloginit is set, while closing stops it only when currentDataContext is
 * "activelog".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using LanvoRo.Utils;
using ObveBex_Configuration.Utils;
using LanvoRo.ViewModels;

namespace LanvoRo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public bool LogFileExists = false;

        DispatcherTimer Timer = new DispatcherTimer();
        System.Windows.Forms.NotifyIcon notifyicon = new System.Windows.Forms.NotifyIcon();

        /// <summary>
        /// Replaced by a fresh read of the app config on every start/stop click, so the settings
        /// check uses the config as read at click time.
        /// </summary>
        AppConfigModel ServiceConfig = new AppConfigModel();

        /// <summary>
        /// Key of the view last chosen from the menu. It stays empty after startup_tab, so the tray
        /// and close handlers only treat the active log specially once its button has been used.
        /// </summary>
        public string currentDataContext = "";

        public MainWindow()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Appends the executing assembly's four-part version to the title set in the XAML.
            Title = Title + ", version " + Assembly.GetExecutingAssembly().GetName().Version;
            //Timer
            Timer.Interval = TimeSpan.FromSeconds(1);
            Timer.Tick += TimerEventProcessor;
            Timer.Start();

            //Notify Icon
            create_notifyIcon();


            startup_tab();


        }

        /// <summary>
        /// Shows the settings view at startup and highlights its border without setting
        /// currentDataContext.
        /// </summary>
        public void startup_tab()
        {
            this.DataContext = new settings();
            settingsBorder.Background = Brushes.LightGray;
        }

        //Notify Icon 
        public void create_notifyIcon()
        {
            notifyicon.Icon = Properties.Resources.evravan_swoosh;
            notifyicon.Visible = true;
            notifyicon.Text = "Evravan Visma Connector";
            // Double-clicking the tray icon does the same as the first context-menu item.
            notifyicon.MouseDoubleClick += OpenWindowContextMenu;
            notifyicon.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            notifyicon.ContextMenuStrip.Items.Add("Öppna Evravan Visma Connector", null, OpenWindowContextMenu);
            notifyicon.ContextMenuStrip.Items.Add("Avsluta", null, ExitAppContextMenu);
        }

        private void OpenWindowContextMenu(object sender, EventArgs e)
        {
            // Brings the window back from hidden or minimized and to the front.
            App.Current.MainWindow.Show();
            App.Current.MainWindow.WindowState = WindowState.Normal;
            App.Current.MainWindow.Activate();
            // A fresh activelog view is built so it rereads the newest log file and restarts the
            // shared timer.
            if (currentDataContext == "activelog")
            {
                this.DataContext = new activelog();
            }
        }



        private void ExitAppContextMenu(object sender, EventArgs e)
        {
            // Disposing the icon removes it from the notification area; otherwise it can linger
            // until the mouse passes over it.
            notifyicon.Icon.Dispose();
            notifyicon.Dispose();
            Application.Current.Shutdown();
            // Ends the process immediately with exit code 0 instead of waiting for the dispatcher
            // to finish shutting down.
            Environment.Exit(0);
        }

        //Update Service Run Status every second
        private void TimerEventProcessor(Object sender, EventArgs e)
        {
            // The timer is paused while the service is queried, so the next one-second interval
            // counts from the end of this work. The Start at the end always runs because every
            // error is caught.
            Timer.Stop();
            try
            {
                // A missing service or no access makes the status read throw, and the empty catch
                // then leaves image and label as they were.
                ServiceController ServiceIstance = new ServiceController("ObveBex");

                // Only Running and Stopped change the display. Pending states keep the previous
                // image and label until the service settles.
                if (ServiceIstance.Status == ServiceControllerStatus.Running)
                {
                    // TryFindResource returns null when no resource has that key, which leaves the
                    // image empty.
                    ServiceStatusImage.Source = (ImageSource)TryFindResource("turnon");
                    StartServiceBtn.Text = "Stoppa";

                }
                else if (ServiceIstance.Status == ServiceControllerStatus.Stopped)
                {
                    ServiceStatusImage.Source = (ImageSource)TryFindResource("turnoff");
                    StartServiceBtn.Text = "Starta";
                }

            }
            catch { }


            Timer.Start();
        }


        //Check file
        private bool checkIfFileExists()
        {
            try
            {

                // Takes the newest *.txt by last write time in a Logs folder under the current
                // working directory. A missing folder or no matching file makes GetFiles or First
                // throw, so the catch shows the message and returns false.
                DirectoryInfo di = new DirectoryInfo(System.IO.Path.Combine(Environment.CurrentDirectory, "Logs"));
                string fileMask = "*.txt";

                if (!string.IsNullOrEmpty(di.GetFiles(fileMask).OrderByDescending(f => f.LastWriteTime).First().Name))
                {
                    return true;
                }
            }
            catch
            {
                MessageBox.Show("Det finns ingen loggfil att läsa in, vänligen starta tjänsten!");
                return false;
            }

            return false;
        }

        //Reset Backgroudcolor


        private void resetBackground()
        {
            // Clears every menu highlight so the caller can mark just the chosen one.
            activeLogBorder.Background = Brushes.White;
            allLogsBorder.Background = Brushes.White;
            addCompanyBorder.Background = Brushes.White;
            editCompanyBorder.Background = Brushes.White;
            settingsBorder.Background = Brushes.White;
        }




        // -----      Button Control -----

        //Active log button click
        private void activeLogg_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // The active log view opens only when a log file is found. Otherwise the current view
            // and highlight stay as they are.
            if (checkIfFileExists())
            {
                currentDataContext = "activelog";
                resetBackground();
                activeLogBorder.Background = Brushes.LightGray;
                this.DataContext = new activelog();

            }


        }

        // Settings button click
        private void settingss_Click(object sender, RoutedEventArgs e)
        {
            currentDataContext = "settings";
            resetBackground();
            settingsBorder.Background = Brushes.LightGray;
            // activeloginit is set by the first activelog view. While it is set, leaving for
            // another view stops the shared timer that view started.
            if (tickerClass.activeloginit)
            {
                tickerClass.StopTime();
            }
            this.DataContext = new settings();
        }

        // AllLog button click
        private void allogFiles_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            currentDataContext = "alllogfiles";
            resetBackground();
            allLogsBorder.Background = Brushes.LightGray;
            // Same timer stop as in settingss_Click.
            if (tickerClass.activeloginit)
            {
                tickerClass.StopTime();
            }

            this.DataContext = new alllogfiles();
        }

        // Add Company Button Click
        private void addComp_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            currentDataContext = "addcomp";
            resetBackground();
            addCompanyBorder.Background = Brushes.LightGray;
            if (tickerClass.activeloginit)
            {
                tickerClass.StopTime();
            }

            this.DataContext = new addCompany();
        }

        //Edit Company Button Click
        private void editComp_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            currentDataContext = "editcomp";
            resetBackground();
            editCompanyBorder.Background = Brushes.LightGray;
            if (tickerClass.activeloginit)
            {
                tickerClass.StopTime();
            }

            this.DataContext = new editCompany();
        }


        // Window close method

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing stops the timer only when the active log is the current view, and clearing
            // DataContext drops that view.
            if (currentDataContext == "activelog")
            {
                tickerClass.StopTime();
                this.DataContext = null;
            }


        }


        // Background Service Start/Stop Button Click

        private void StartServiceBtn_Click(object sender, RoutedEventArgs e)
        {
            ServiceConfig = ConfigRepository.ReadAppConfig();
            // Without saved settings the service is neither started nor stopped; only the message
            // is shown.
            if (ServiceConfig.IsSettingsSet)
            {
                try
                {
                    ServiceController ServiceIstance = new ServiceController("ObveBex");


                    // Stopped starts the service, while any other status, running or pending, asks
                    // it to stop. The one-second poll updates image and label once the status
                    // settles.
                    if (ServiceIstance.Status == ServiceControllerStatus.Stopped)
                    {
                        ServiceIstance.Start();

                    }
                    else
                    {
                        ServiceIstance.Stop();
                    }

                }
                catch
                {
                    // A failing Start or Stop lands here with one message for both directions,
                    // pointing at the Windows logon settings.
                    MessageBox.Show("Det gick inte att starta tjänsten, kolla Windows inloggningsuppgifter under inställningar!");

                }
            }
            else
            {
                MessageBox.Show("Vänligen konfigurera tjänsten i inställningar innan du startar den!");
            }
            

        }
    }
}
