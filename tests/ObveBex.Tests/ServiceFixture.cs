using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommandApi;
using Newtonsoft.Json.Linq;
using ObveBex.Models;
using ObveBex_Configuration.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObveBex.Tests
{
    /// <summary>
    /// The service as it joins itself: an ApplicationController polling two companies, each with its own command API
    /// stand-in on 127.0.0.1 and its own Visma company folder, configured through the shared configuration file.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Fresh for each fixture, so separate runs never see each other's files.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "obvebex-tests-" + Guid.NewGuid().ToString("N"));
        public string Files => Path.Combine(Root, "files");
        public string Url { get; }
        public string Documents => Path.Combine(Root, "docs");
        public CommandApiServer Api { get; }
        public CommandApiServer OtherApi { get; }
        private readonly ApplicationController _controller;
        /// <summary>
        /// A counter shared by all tests that gives every command a distinct id. It is incremented
        /// atomically because commands may be built on any thread.
        /// </summary>
        private static int nextId;

        public ServiceFixture()
        {
            foreach (var folder in new[] { "common", "company", "other", "docs", "files" })
                Directory.CreateDirectory(Path.Combine(Root, folder));
            // Only Api serves files, taken from the files folder, for the download tests.
            Api = StartApi("token-a", out var url, Files);
            Url = url;
            OtherApi = StartApi("token-b", out var otherUrl);
            // A page size of 2 makes a three-record answer arrive as two pages followed by an
            // empty final answer.
            WriteConfiguration(new AppConfigModel { SyncWaitSeconds = 1, MaxAnswerPageSize = 2, IsSettingsSet = true },
                NewCompany("Company A", url, "token-a", Root, "company"), NewCompany("Company B", otherUrl, "token-b", Root, "other"));
            _controller = new ApplicationController();
            _controller.Start();
        }

        public static Company NewCompany(string name, string url, string token, string root, string folder)
        {
            return new Company
            {
                CompanyName = name, ApiUrl = url, ApiToken = token, VismaUsername = "system", VismaPassword = "",
                CommonFilePath = Path.Combine(root, "common"), CompanyFilePath = Path.Combine(root, folder), DocumentFilePath = Path.Combine(root, "docs")
            };
        }

        public static void WriteConfiguration(AppConfigModel settings, params Company[] companies)
        {
            // Deleting first means the file ends up holding exactly the companies given here.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObveBexConfig.xml"));
            ConfigRepository.WriteAppConfig(settings);
            foreach (var company in companies)
                ConfigRepository.AddCompany(company);
        }

        public static CommandApiServer StartApi(string token, out string url, string files = null)
        {
            // Port 0 makes the OS hand out a free loopback port. The listener is then released so
            // the server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server starts with no commands, serves files from the temp folder unless told
            // otherwise, and discards its own output.
            var api = new CommandApiServer(port, token, new JObject[0], files ?? Path.GetTempPath(), TextWriter.Null);
            api.Start();
            url = $"http://127.0.0.1:{port}";
            return api;
        }

        public static JObject Command(string method, string resource, object body = null, params string[] filter)
        {
            var command = new JObject { ["id"] = Interlocked.Increment(ref nextId), ["method"] = method, ["resource"] = resource };
            if (body != null)
                command["body"] = JObject.FromObject(body);
            // Filter strings are read as key-value pairs: ("code", "B1") gives one filter. With
            // three strings, 3 / 2 = 1 pair, so the last string is dropped.
            command["filter"] = new JArray(Enumerable.Range(0, filter.Length / 2).Select(i => new JObject { ["key"] = filter[2 * i], ["value"] = filter[2 * i + 1] }));
            return command;
        }

        /// <summary>Hands the command to the company's API and waits for its final answer; gives every answer and page.</summary>
        public List<JObject> Run(JObject command, CommandApiServer api = null)
        {
            api = api ?? Api;
            api.AddCommand(command);
            // A command counts as done only once a PUT for its id is recorded. Any POSTs before it
            // are pages.
            var deadline = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < deadline)
            {
                // Answers is locked while it is filtered, the same way every other reader here
                // does it.
                lock (api.Answers)
                {
                    var answers = api.Answers.Where(a => (int)a["id"] == (int)command["id"]).ToList();
                    if (answers.Any(a => (string)a["method"] == "PUT"))
                        return answers;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No answer to command " + command);
        }

        /// <summary>The final answer's status and data.</summary>
        public JToken Answer(JObject command, out int status, CommandApiServer api = null)
        {
            // Run returns as soon as the PUT appears, so the last matching answer is the final
            // one.
            var final = Run(command, api).Last();
            status = (int)final["status"];
            return final["answer"];
        }

        public void Dispose()
        {
            _controller.Stop();
            Thread.Sleep(1500);
            Api.Dispose();
            OtherApi.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
