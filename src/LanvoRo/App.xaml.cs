/*
 * Starts Sentry error reporting when the application is built and forwards exceptions left
 * unhandled on the UI dispatcher to it.
 */
using Sentry;
using System.Windows;

namespace LanvoRo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            SentrySdk.Init(o =>
            {
                o.Dsn = "https://00000000000000000000000000000000@sentry.example/1";
                o.IsGlobalModeEnabled = true;

            });
            DispatcherUnhandledException += App_DispatcherUnhandledException;

        }

        public void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {

            SentrySdk.CaptureException(e.Exception);
            // Marking it handled stops the dispatcher from ending the application after the
            // capture.
            e.Handled = true;

        }




    }
}
