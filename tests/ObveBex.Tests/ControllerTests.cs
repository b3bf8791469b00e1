using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ObveBex.Models;
using ObveBex_Configuration.Utils;
using Xunit;
using static ObveBex.Tests.ServiceFixture;

namespace ObveBex.Tests
{
    /// <summary>An ApplicationController of the test's own: stopping with a command in hand, and a company whose books can't be opened.</summary>
    public class ControllerTests : IDisposable
    {
        /// <summary>
        /// Unique per instance; xUnit builds a new instance of the class for each test.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "obvebex-controller-" + Guid.NewGuid().ToString("N"));
        private ApplicationController _controller;

        public ControllerTests()
        {
            // No "missing" folder is created here, and the broken-company test depends on that.
            foreach (var folder in new[] { "common", "company", "docs" })
                Directory.CreateDirectory(Path.Combine(_root, folder));
        }

        public void Dispose()
        {
            // Stop returns once no command is in hand; the loop's last sleep ends before the next test's controller starts.
            _controller.Stop();
            Thread.Sleep(1500);
            Directory.Delete(_root, true);
        }

        private ApplicationController Start(params Company[] companies)
        {
            // A one-second wait keeps the poll loop quick enough for tests that finish within
            // seconds.
            WriteConfiguration(new AppConfigModel { SyncWaitSeconds = 1, IsSettingsSet = true }, companies);
            _controller = new ApplicationController();
            _controller.Start();
            return _controller;
        }

        [Fact]
        public void stop_returns_only_when_the_command_in_hand_is_answered()
        {
            // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint when
            // the URL is built.
            var files = new TcpListener(IPAddress.Loopback, 0);
            files.Start();
            var downloading = new ManualResetEventSlim();
            var serving = Task.Run(() =>
            {
                using (var client = files.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // A single read of up to 4096 bytes is taken to mean the request has arrived.
                    stream.Read(new byte[4096], 0, 4096);
                    // Signals that the download is under way, then holds back the reply for two
                    // seconds so that Stop is called while the command is still in hand.
                    downloading.Set();
                    Thread.Sleep(2000);
                    // A minimal response whose 4-byte body matches its Content-Length.
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/pdf\r\nContent-Length: 4\r\nConnection: close\r\n\r\n%PDF");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            using (var api = StartApi("stop", out var url))
            {
                var path = $"http://127.0.0.1:{((IPEndPoint)files.LocalEndpoint).Port}/slow.pdf";
                api.AddCommand(Command("POST", "ATTACHMENT", new { document_number = 3, document_type = "O", row_number = 1, path }));
                var controller = Start(NewCompany("Company Stop", url, "stop", _root, "company"));
                // Stop only after the controller has actually begun the download; if nothing
                // happens within ten seconds, the test fails.
                Assert.True(downloading.Wait(10000));

                controller.Stop();

                // Locked like every other reader of Answers. Because Stop has already returned,
                // exactly one answer with status 200 must be there.
                lock (api.Answers)
                    Assert.Equal(200, (int)Assert.Single(api.Answers)["status"]);
            }
            // The serving task ends after writing its reply, so the listener is stopped only
            // afterwards.
            serving.Wait();
            files.Stop();
        }

        [Fact]
        public void a_company_whose_books_cannot_be_opened_does_not_hold_up_the_next()
        {
            using (var broken = StartApi("broken", out var brokenUrl))
            using (var api = StartApi("next", out var url))
            {
                // This command must never be answered, because the broken company's books cannot
                // be opened.
                broken.AddCommand(Command("GET", "WAY_OF_DELIVERY"));
                api.AddCommand(Command("POST", "WAY_OF_DELIVERY", new { code = "N1", text = "Nästa" }));
                // The broken company comes first and points at the folder "missing", so the next
                // company is reached only if the failure does not block the loop.
                Start(NewCompany("Company Broken", brokenUrl, "broken", _root, "missing"), NewCompany("Company Next", url, "next", _root, "company"));

                // Polls for up to ten seconds and stops as soon as the next company's answer
                // appears.
                var deadline = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < deadline && !api.Answers.Any())
                    Thread.Sleep(50);

                lock (api.Answers)
                    Assert.Equal(200, (int)Assert.Single(api.Answers)["status"]);
                Assert.Empty(broken.Answers);
            }
        }
    }
}
