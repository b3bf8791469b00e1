/*
 * Wraps one log4net logger and lets callers tag a single log line with company, resource, method
 * and command id. Each helper writes those values into log4net's per-thread context, logs, and
 * then resets them to null, so later direct calls to Logger carry no stale values.
 * InitializeLogger must run before any helper or any use of Logger, since Logger stays null until
 * then; the service controller calls it first.
 */
using log4net;
using log4net.Appender;

namespace ObveBex.SharedClasses
{
    public static class GlobalLogger
    {
        /// <summary>
        /// Ensures the startup line is logged only the first time InitializeLogger runs in a
        /// process, though configuration is redone on every call.
        /// </summary>
        private static bool logNeedsInit = true;
        public static ILog Logger{get;private set;} = null;
        public static void InitializeLogger()
        {
            log4net.Config.XmlConfigurator.Configure();
            log4net.GlobalContext.Properties["ThreadID"] = new ThreadId();
            Logger = LogManager.GetLogger("Log");
            if (logNeedsInit)
            {
                Logger.Info("Logg initialiserad");
                logNeedsInit = false;
            }
        }

        // Gives the logging thread's id whenever the layout asks, as the configurator's log view expects digits there.
        private class ThreadId
        {
            public override string ToString() => System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
        }

        /// <summary>
        /// The values are per thread, so lines logged at the same time from other threads do not
        /// pick them up.
        /// </summary>
        private static void SetContext(string company, string resource, string method, int? commandId)
        {
            log4net.ThreadContext.Properties["Company"] = company;
            log4net.ThreadContext.Properties["Resource"] = resource;
            log4net.ThreadContext.Properties["Method"] = method;
            log4net.ThreadContext.Properties["CommandID"] = commandId;
        }

        private static void ClearContext()
        {
            log4net.ThreadContext.Properties["Company"] = null;
            log4net.ThreadContext.Properties["Method"] = null;
            log4net.ThreadContext.Properties["Resource"] = null;
            log4net.ThreadContext.Properties["CommandID"] = null;
        }

        public static void Info(object message,string company = null,string resource = null,string method = null,int? commandId = null)
        {
            SetContext(company,resource, method, commandId);
            Logger.Info(message);
            ClearContext();
        }

        public static void Fatal(object message, string company = null, string resource = null, string method = null, int? commandId = null)
        {
            SetContext(company, resource, method, commandId);
            Logger.Fatal(message);
            ClearContext();
        }
        public static void Error(object message, string company = null, string resource = null, string method = null, int? commandId = null)
        {
            SetContext(company, resource, method, commandId);
            Logger.Error(message);
            ClearContext();
        }
    }
}
