/*
 * Hosts the connector as a Windows service. Main sets up Sentry and treats any command-line
 * argument as a setup request. Otherwise it runs the service either under the service control
 * manager or, in an interactive session, through a console loop that calls the protected OnStart
 * and OnStop by reflection. OnStart builds and starts the ApplicationController; OnStop asks it to
 * stop and then blocks until the shared cleanup flag is set.
 */
using System;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Sentry;
using ObveBex.SharedClasses;

namespace VismaConnector
{
    public class VismaConnector : ServiceBase
    {
        private ApplicationController _applicationController;
        
        public VismaConnector()
        {
            // Set some properties
            ServiceName = "ObveBex";
            CanStop = true;
            AutoLog = true;
            CanPauseAndContinue = false;
        }

        protected override void OnStart(string[] args)
        {
            // Construction throws on a bad or missing config, which fails the service start; an
            // ADK version failure ends the process instead.
            _applicationController = new ApplicationController();
            _applicationController.Start();
        }

        protected override void OnStop()
        {
            GlobalLogger.Logger.Info("Stop Signal Received");
            _applicationController.Stop();
            // Stop sets IsServiceCleaned as its last step, so by the time it returns this check is
            // already satisfied.
            while (GlobalThreadCommunication.IsServiceCleaned == false)
            {
                GlobalLogger.Logger.Info("Service Cleaning...");
                Thread.Sleep(2000);
            }
        }
    }

    static class Program
    {
        public static void Main(string[] args)
        {
            SentrySdk.Init(o => {
                o.Dsn = "https://YOUR_SENTRY_KEY@sentry.example/1";
                o.IsGlobalModeEnabled = true;
            });

            if (HandleArguments(args))
            {
                return;
            }

            var servicesToRun = new ServiceBase[]
            {
                new VismaConnector()
            };
            // An interactive session runs the same service objects from the console instead of
            // through ServiceBase.Run.
            if (Environment.UserInteractive)
            {
                RunInteractiveServices(servicesToRun);
            }
            else
            {
                ServiceBase.Run(servicesToRun);
            }
        }

        private static bool HandleArguments(string[] args)
        {
            if (args.Length == 0) return false;

            switch (args[0])
            {
                case "--install":
                    InstallService();
                    break;
                case "--uninstall":
                    UninstallService();
                    break;
                default:
                    break;
            }

            // Returns true for any first argument, even an unrecognized one, so Main exits without
            // starting the service.
            return true;
        }

        private static void InstallService()
        {
            try
            {
                // Installs through the installer classes in this assembly; failures are printed to
                // the console rather than thrown, while uninstall lets them propagate.
                System.Configuration.Install.ManagedInstallerClass.InstallHelper(new string[] { System.Reflection.Assembly.GetExecutingAssembly().Location });
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
        private static void UninstallService()
        {
            System.Configuration.Install.ManagedInstallerClass.InstallHelper(new string[] { "/u", System.Reflection.Assembly.GetExecutingAssembly().Location });
        }

        private static void RunInteractiveServices(ServiceBase[] servicesToRun)
        {
            Console.WriteLine();
            Console.WriteLine("Start the services in interactive mode.");
            Console.WriteLine();

            // OnStart and OnStop are protected, so reflection is used to call them outside the
            // service host; OnStart receives an empty argument array.
            MethodInfo onStartMethod = typeof(ServiceBase).GetMethod("OnStart",
                BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.WriteLine("Starting {0} ... ", service.ServiceName);
                onStartMethod.Invoke(service, new object[] { new string[] { } });
                Console.WriteLine("Started");
            }

            Console.WriteLine();
            Console.WriteLine("Press any key to stop services and finish process...");
            // Services run until a key is pressed in the console.
            Console.ReadKey();
            Console.WriteLine();

            MethodInfo onStopMethod = typeof(ServiceBase).GetMethod("OnStop",
                BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (ServiceBase service in servicesToRun)
            {
                Console.WriteLine("Stopping {0} ... ", service.ServiceName);
                onStopMethod.Invoke(service, null);
                Console.WriteLine("Stopped");
            }

            Console.WriteLine();
            Console.WriteLine("All services are stopped.");

            // Print message and allow window to close only if debugger is attached
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine();
                Console.Write("=== Press a key to quit ===");
                Console.ReadKey();
            }
        }

    }
}
