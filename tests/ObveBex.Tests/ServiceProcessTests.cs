/*
 * Runs the built ObveBex.exe as a real process, under mono-service and under mono, and reads what
 * it writes to the day's log file in the base directory. RunService records the log's length
 * before starting, so Read returns only what this run appended. It then polls until a given text
 * appears and, when asked to, stops the service by sending kill to the process id written in the
 * lock file. One test checks that a command is answered, that every log line matches the
 * configurator's format, and that starting with default settings logs a FATAL line. The other
 * checks that a failing install prints something.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ObveBex_Configuration.Utils;
using Xunit;

namespace ObveBex.Tests
{
    /// <summary>The built service started by mono-service and stopped by its stop signal, its log read as the configurator reads it.</summary>
    public class ServiceProcessTests
    {
        // The configurator's active-log format (src/LanvoRo/Views/activelog.xaml.cs).
        private static readonly Regex LogFormat = new Regex(@"^(\d{4}-\d{2}-\d{2}) (\d{2}:\d{2}:\d{2},\d{3}) \[\d*?\] ([A-Z ]{4,5}) Log \[([^]]+)\] ([^ ]+) ([^ ]+) ([^ ]+) - (.*)$");
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The file name is fixed from the local date when the class loads.
        /// </summary>
        private static readonly string LogFile = Path.Combine(Folder, "Logs", DateTime.Now.ToString("yyyy-MM-dd") + ".txt");

        [Fact]
        public void the_service_starts_carries_out_commands_logs_and_stops_and_refuses_to_start_without_settings()
        {
            var root = Path.Combine(Path.GetTempPath(), "obvebex-s1-" + Guid.NewGuid().ToString("N"));
            foreach (var folder in new[] { "common", "company" })
                Directory.CreateDirectory(Path.Combine(root, folder));
            string[] lines;
            using (var api = ServiceFixture.StartApi("s1", out var url))
            {
                // An unknown resource is answered 404, so the command completes without touching
                // the books.
                api.AddCommand(ServiceFixture.Command("GET", "NO_SUCH_RESOURCE"));
                ServiceFixture.WriteConfiguration(new AppConfigModel { SyncWaitSeconds = 1, IsSettingsSet = true },
                    ServiceFixture.NewCompany("Company S1", url, "s1", root, "company"));
                // Waits for the given log text, then stops the service.
                lines = RunService(log => log.Contains("Skickar komplett svar"), stop: true);
                Assert.Equal(404, (int)api.Answers.Single()["status"]);
            }
            Directory.Delete(root, true);
            Assert.Contains(lines, l => l.EndsWith("- Stop Signal Received"));
            Assert.Contains(lines, l => l.Contains("Log [Company S1] GET NO_SUCH_RESOURCE "));
            // Every line, not just some of them, must parse with the configurator's pattern.
            Assert.All(lines, l => Assert.Matches(LogFormat, l));

            // Default settings and no companies; the service is expected to refuse to run.
            ServiceFixture.WriteConfiguration(new AppConfigModel());
            lines = RunService(log => log.Contains("Saknar konfigurationsfil"), stop: false);
            // Group 3 of the pattern is the log level.
            Assert.Contains(lines, l => LogFormat.Match(l).Groups[3].Value == "FATAL" && l.EndsWith("- Saknar konfigurationsfil"));
        }

        [Fact]
        public void an_install_that_fails_says_why()
        {
            // Run directly under mono, with standard output captured so that the message can be
            // checked.
            var process = Process.Start(new ProcessStartInfo("mono", "ObveBex.exe --install")
            {
                UseShellExecute = false, WorkingDirectory = Folder, RedirectStandardOutput = true
            });
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            Assert.NotEmpty(output.Trim());
        }

        private static string[] RunService(Func<string, bool> until, bool stop)
        {
            // The length of the log content already there, or 0 when there is no file yet, so that
            // only this run's lines are read.
            var start = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
            var lockFile = Path.Combine(Folder, "service.lock");
            // Cleared first so that the process id read later belongs to this run.
            File.Delete(lockFile);
            var process = Process.Start(new ProcessStartInfo("mono-service", $"-l:\"{lockFile}\" -d:\"{Folder}\" ObveBex.exe")
            {
                UseShellExecute = false, WorkingDirectory = Folder
            });
            // A bounded wait for the launcher; the service itself is followed only through the
            // log.
            process.WaitForExit(10000);
            // A single 20-second deadline covers both waiting for the text and waiting for the
            // stop line.
            var deadline = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < deadline && !until(Read(start)))
                Thread.Sleep(200);
            if (stop)
            {
                var pid = int.Parse(File.ReadAllText(lockFile).Trim());
                // Plain kill sends SIGTERM, the stop signal the service logs.
                Process.Start("kill", pid.ToString()).WaitForExit();
                while (DateTime.Now < deadline && !Read(start).Contains("Stop Signal Received"))
                    Thread.Sleep(200);
                // Gives the service a moment to finish writing after its stop line.
                Thread.Sleep(500);
            }
            // Splits on newlines, drops empty lines, and strips trailing carriage returns and a
            // leading byte-order mark.
            return Read(start).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r').TrimStart('\uFEFF')).ToArray();
        }

        private static string Read(long start)
        {
            if (!File.Exists(LogFile))
                return "";
            // FileShare.ReadWrite allows the file to be opened while the service still holds it
            // open for writing.
            using (var stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(start, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }
    }
}
