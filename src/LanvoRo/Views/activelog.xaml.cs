/*
 * Live view of the newest *.txt file in the Logs folder. Every tick of the shared tickerClass
 * timer rereads the whole file and compares it with the static ActiveLogText to find lines added
 * since the last read. Those lines are parsed with logFormatRegEx into LogMessage rows and
 * appended to LogMessages, a collection taken from the XAML resources and shown through a filtered
 * CollectionViewSource. The company and level combo boxes drive that filter, and FollowTheLog
 * decides whether the grid scrolls to the newest row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using LanvoRo.Utils;
using ObveBex_Configuration.Utils;
using LanvoRo.ViewModels;
using ObveBex.Models;
using System.IO;
using System.Timers;

namespace LanvoRo.Views
{
    /// <summary>
    /// Interaction logic for activelog.xaml
    /// </summary>
    public partial class activelog 
    {
        /// <summary>
        /// Static, so it outlives each view. The constructor overwrites it with a full read before
        /// the timer handler diffs against it.
        /// </summary>
        public static string ActiveLogText = "";

        public LogMessageCollection LogMessages;
        public bool FollowTheLog = true;
        /// <summary>
        /// Groups: 1 date as four-two-two digits, 2 time with comma and milliseconds, 3 a
        /// four-or-five character level of capitals and spaces, 4 the bracketed company, 5-7 three
        /// space-free tokens used as method, resource and command id, 8 everything after " - " as
        /// the message. A bracketed run of digits and the literal word "Log" sit between time and
        /// company but are not captured.
        /// </summary>
        private static readonly Regex logFormatRegEx = new Regex(@"^(\d{4}-\d{2}-\d{2}) (\d{2}:\d{2}:\d{2},\d{3}) \[\d*?\] ([A-Z ]{4,5}) Log \[([^]]+)\] ([^ ]+) ([^ ]+) ([^ ]+) - (.*)$");
        public List<Company> CompaniesConfigInformation;

        public activelog()
        {
            InitializeComponent();
            this.DataContext = this;

            CompanyComboBox.SelectedItem = 0;
            LogLevelComboBox.SelectedItem = 0;

            // Must be fetched before Active_log_refresh, since TextToGrid adds rows to it.
            LogMessages = (LogMessageCollection)Resources["logMessages"];
            GC.Collect();

            // Starts the shared timer; MainWindow stops it again when another view is picked.
            tickerClass.StartTime();
            // Only the shown view reads the log: a view that leaves the window lets go of the shared timer.
            Loaded += (sender, e) => tickerClass._timer.Elapsed += _timer_Elapsed;
            Unloaded += (sender, e) => tickerClass._timer.Elapsed -= _timer_Elapsed;
            checkCompanies();
            Active_log_refresh();
            // The flag tells MainWindow's navigation handlers that a timer may be running and must
            // be stopped.
            if (!tickerClass.activeloginit)
            {
                this.DataContext = this;
                tickerClass.activeloginit = true;
            }
            // "All" is the value the filter treats as matching every level or company.
            LogLevelComboBox.Text = "All";
            CompanyComboBox.Text = "All";
        }


        public void checkCompanies()
        {

            try
            {
                CompanyComboBox.Items.Clear();
                CompanyComboBox.Text = "Välj företag";
                CompaniesConfigInformation = ConfigRepository.ReadCompanyList(); //Read companies in config

                // With no companies the list stays empty, so SelectedValue stays null and the
                // filter accepts every row.
                if (CompaniesConfigInformation.Count > 0)
                {
                    CompanyComboBox.Items.Add("All");
                }

                foreach (var company in CompaniesConfigInformation)
                {
                    CompanyComboBox.Items.Add(company.CompanyName);
                }
            }
            catch (Exception exc)
            {

                MessageBox.Show("error" + exc.ToString());
            }


        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Invoke runs the update on the UI thread, which owns the grid and collection, and
            // blocks the timer's thread until it is done.
            Dispatcher.Invoke(TimerEventProcessor);
        }


        private void TimerEventProcessor()
        {
            // ActiveLogText is replaced only after the diff, so the next tick compares against
            // this read. When GetLogInfo fails it returns the old text, and the diff comes back
            // empty.
            string NewActiveLogText = GetLogInfo();
            string NewLogText = CheckNewInfo(ActiveLogText, NewActiveLogText);
            ActiveLogText = NewActiveLogText;

            try
            {
                if (NewLogText != "")
                {
                    // CheckNewInfo ends every line with "\n", so the last piece is empty and
                    // simply fails the pattern in TextToGrid.
                    string[] NewLogLines = NewLogText.Split('\n');
                    TextToGrid(NewLogLines);
                }

            }
            catch { }

        }



        public string GetLogInfo()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Path.Combine(Environment.CurrentDirectory, "Logs"));
                string fileMask = "*.txt";
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for writing. A missing folder or file throws into the catch below.
                FileStream logStream = File.Open(di.GetFiles(fileMask).OrderByDescending(f => f.LastWriteTime).First().FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);


                StreamReader reader = new StreamReader(logStream, Encoding.Default, true);
                string logText = reader.ReadToEnd();
                // Cuts from the last line break on, so a trailing partial line waits for a later
                // read. For example, "a\r\nb\r\nc" becomes "a\r\nb", and "a\r\nb\r\n" also becomes
                // "a\r\nb". With no break, or one at index 0, the text is kept whole.
                int lastNewLineIndex = logText.LastIndexOf(System.Environment.NewLine);
                if (lastNewLineIndex > 0)
                {
                    logText = logText.Remove(lastNewLineIndex);
                }

                reader.Close();
                logStream.Close();

                return logText;
            }
            catch (Exception)
            {
                // No log file yet, or it can't be read just now: keep what was read last.
                return ActiveLogText;
            }
        }


        //Get all text and add it to the dataGrid
        private void Active_log_refresh()
        {
            ActiveLogText = GetLogInfo();
            // Splitting on '\n' leaves '\r' at the end of each line but the last; the pattern
            // still matches because '.' accepts '\r'.
            string[] ActiveLogTextLines = ActiveLogText.Split('\n');

            // The first whitespace-separated token of the first line is its date. An empty log
            // leaves the label with no date.
            setDate(ActiveLogTextLines[0]);
            TextToGrid(ActiveLogTextLines);

            if (ActiveLogDataGrid.Items.Count > 0)
            {
                // On opening, the grid scrolls to the last row regardless of FollowTheLog.
                ActiveLogDataGrid.ScrollIntoView(ActiveLogDataGrid.Items[ActiveLogDataGrid.Items.Count - 1]);
            }
        }


        private void setDate(string firstrow)
        {
            string[] logrow = firstrow.Split();
            datelabel.Content = "Datum: " + logrow[0];
        }

        public string CheckNewInfo(string ActiveLogText, string logTextNew)
        {
            string NewLogs = "";
            // A log that doesn't begin with the old text (or none was read) is a new file: all of its lines are new.
            int OldLogLineCount = ActiveLogText != "" && logTextNew.StartsWith(ActiveLogText, StringComparison.Ordinal) ? ActiveLogText.Split('\n').Length : 0;
            // Old text is counted by '\n' and new text split on Environment.NewLine; for \r\n line
            // ends both give the same count. For example, old "a\r\nb" counts 2 and new
            // "a\r\nb\r\nc" splits into 3, so the loop starts at index 2 and returns "c\n". Equal
            // text returns "".
            string[] NewLogLines = logTextNew.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            // Get all new rows to be added in log, only new not the last one
            if (NewLogLines.Length > OldLogLineCount)
            {

                for (int lineIndex = OldLogLineCount; lineIndex <= NewLogLines.Length - 1; lineIndex++)
                {
                    NewLogs += NewLogLines[lineIndex] + "\n";

                }

            }



            return NewLogs;
        }



        public void TextToGrid(string[] LogText)
        {


            foreach (var logRowText in LogText)
            {
                // Lines without the expected header, such as blank ones, produce no row.
                Match match = logFormatRegEx.Match(logRowText);
                if (match.Success)
                {
                    // Time keeps only its first eight characters, so "12:34:56,789" becomes
                    // "12:34:56". The level is trimmed, so "INFO " becomes "INFO" and can equal
                    // the upper-cased filter value.
                    LogMessage logMessage = new LogMessage
                    {
                        Date = match.Groups[1].Value,
                        Time = match.Groups[2].Value.Substring(0, 8),
                        LogLevel = match.Groups[3].Value.Trim(),
                        Company = match.Groups[4].Value,
                        Method = match.Groups[5].Value,
                        Resource = match.Groups[6].Value,
                        CommandId = match.Groups[7].Value,
                        Message = match.Groups[8].Value
                    };

                    LogMessages.Add(logMessage);
                }
            }

            // New rows scroll the grid only while following is on, so turning it off keeps the
            // user's scroll position as rows still arrive.
            if (FollowTheLog && ActiveLogDataGrid.Items.Count > 0)
            {
                ActiveLogDataGrid.ScrollIntoView(ActiveLogDataGrid.Items[ActiveLogDataGrid.Items.Count - 1]);
            }
        }

        //Log Level change event
        private void LogFilterChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Refresh reruns CollectionViewSource_Filter over every row, so a new choice also
            // applies to rows already shown.
            CollectionViewSource.GetDefaultView(ActiveLogDataGrid.ItemsSource).Refresh();
        }



        // Button Follow Log click event

        private void FollowLog_Click(object sender, RoutedEventArgs e)
        {
            // The flag only affects scrolling in TextToGrid; rows are added either way.
            if (FollowTheLog == false)
            {
                FollowTheLog = true;
                FollowLogBtnText.Text = "Avfölj loggen";
            }
            else
            {
                FollowTheLog = false;
                FollowLogBtnText.Text = "Följ Loggen";
            }



        }



        // Apply filter to loggrows
        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            LogMessage log = e.Item as LogMessage;

            if (log == null) return;

            // Filter not set yet, just accept all.
            if (LogLevelComboBox.SelectedValue == null || CompanyComboBox.SelectedValue == null)
            {
                e.Accepted = true;
                return;
            }

            // The level is upper-cased to compare with the log's capitals, so "All" becomes "ALL".
            // The company is compared exactly and case-sensitively, including "All".
            string logLevel = LogLevelComboBox.SelectedValue.ToString().ToUpper();
            string company = CompanyComboBox.SelectedValue.ToString();

            e.Accepted = ((logLevel == log.LogLevel || logLevel == "ALL") && (company == log.Company || company == "All"));
        }
    }
}
