using System.Timers;

namespace LanvoRo.Utils
{
    /// <summary>The active log's one-second ticker, shared by the views: MainWindow stops it when it leaves the log.</summary>
    public static class tickerClass
    {
        public static Timer _timer = new Timer(1000);
        public static bool activeloginit;

        public static void StartTime()
        {
            _timer.Start();
        }

        public static void StopTime()
        {
            // The timer is disposed and replaced instead of stopped, so Elapsed handlers still
            // attached to the old timer go with it.
            _timer.Dispose();
            _timer = new Timer(1000);
            activeloginit = false;
        }
    }
}
