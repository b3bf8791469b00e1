namespace LanvoRo.Views
{
    /// <summary>
    /// Klass för logg data
    /// </summary>
    public class FileListData
    {
        /// <summary>
        /// Stays null until assigned; no default or validation is applied here.
        /// </summary>
        public string FileName { get; set; }
    }
}
