/*
 * Wraps an HttpClient set up for one company: its ApiUrl is the base address, it sends a JSON
 * Accept header and a "token" authorization header, and its User-Agent is built from the assembly
 * name and version. GetCommandAsync reads the pending command list from "/api/command", and
 * SendAnswerAsync sends a JSON answer to "/api/command/{id}/answer". Each instance owns its
 * HttpClient and disposes it. A failed status code surfaces as an HttpRequestException.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ObveBex.Models;
using Newtonsoft.Json;
using ObveBex.Jeopardy.Models;
using System.Collections.Generic;
using System.Text;

namespace ObveBex.Jeopardy.Http
{
    internal class JeopardyHttpClient : IDisposable
    {
        private readonly HttpClient _httpClient;
        private bool disposedValue;

        public JeopardyHttpClient(Company company)
        {
            _httpClient = InitializeHttpClient(company);

            // The name and version come from the entry assembly, or from this library's assembly
            // when GetEntryAssembly returns null.
            _httpClient.DefaultRequestHeaders.Add("User-Agent", $"{Name}/{Version}");
        }

        public JeopardyHttpClient(Company company, string vismaProgramVersion): this(company)
        {
            // A null version keeps the plain User-Agent already set by the chained constructor.
            if (vismaProgramVersion == null)
                return;

            // The header is removed first because Add would append a second User-Agent value
            // rather than replace the first.
            _httpClient.DefaultRequestHeaders.Remove("User-Agent");
            _httpClient.DefaultRequestHeaders.Add("User-Agent", $"{Name}/{Version} Visma Administration/{vismaProgramVersion}");
        }
        
        private HttpClient InitializeHttpClient(Company company)
        {
            // Every request passes through Sentry's HTTP message handler before it is sent.
            var httpClient = new HttpClient(new Sentry.SentryHttpMessageHandler())
            {
                BaseAddress = new Uri(company.ApiUrl)
            };

            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("token", company.ApiToken);

            return httpClient;
        }

        private string Name { get => (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(JeopardyHttpClient).Assembly).GetName().Name; }
        private string Version { get => (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(JeopardyHttpClient).Assembly).GetName().Version.ToString(); }

        public async Task<IEnumerable<Command>> GetCommandAsync()
        {
            using (HttpResponseMessage response = await this._httpClient.GetAsync("/api/command"))
            {
                // A non-success status throws HttpRequestException, which CommandsRepository
                // catches when fetching commands.
                response.EnsureSuccessStatusCode();

                var responseContent = await response.Content.ReadAsStringAsync();

                // DateParseHandling.None keeps date-like strings inside the command's body JObject
                // as raw strings instead of converting them to dates.
                return JsonConvert.DeserializeObject<List<Command>>(responseContent, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            }
        }

        public async Task SendAnswerAsync(HttpMethod method, Command command, BaseCommandAnswer commandAnswer)
        {
            using (HttpRequestMessage sendRequest = new
            HttpRequestMessage(method, $"/api/command/{command.id}/answer"))
            {
                // Data is written under "answer", and a CommandAnswer also writes "status".
                var body = JsonConvert.SerializeObject(commandAnswer);

                sendRequest.Content = new StringContent(body, Encoding.UTF8, "application/json");

                (await this._httpClient.SendAsync(sendRequest)).EnsureSuccessStatusCode();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // This flag makes a second Dispose call do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    _httpClient.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
