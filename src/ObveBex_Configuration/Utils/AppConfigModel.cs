/*
 * Application settings stored next to the companies. Sync wait defaults to 30 seconds and the
 * answer page size to 100.
 */
namespace ObveBex_Configuration.Utils
{
    public class AppConfigModel
    {
        public int SyncWaitSeconds { get; set; } = 30;
        public int MaxAnswerPageSize { get; set; } = 100;
        public bool IsSettingsSet { get; set; }
        public string WindowsUsername { get; set; }
        public string WindowsPassword { get; set; }
    }
}
