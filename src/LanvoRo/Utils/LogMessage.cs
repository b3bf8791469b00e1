using System.Collections.ObjectModel;

namespace LanvoRo.Utils
{
    /// <summary>One line of the service's log, as the active log view parses it.</summary>
    public class LogMessage
    {
        public string Date { get; set; }
        public string Time { get; set; }
        public string LogLevel { get; set; }
        public string Company { get; set; }
        public string Method { get; set; }
        public string Resource { get; set; }
        public string CommandId { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// This is its own type so the XAML can declare the logMessages resource that activelog casts
    /// to it.
    /// </summary>
    public class LogMessageCollection : ObservableCollection<LogMessage>
    {
    }
}
