// Stand-in for the command API (the "Evravan API") that hands out commands to the machines running ObveBex; the real
// server cannot be had here. It listens on 127.0.0.1 only, serves the commands of a JSON file until each has its final
// answer, records answers (each printed as one JSON line) and serves documents from a folder at /files/<name>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CommandApi
{
    public class CommandApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _token;
        private readonly string _filesFolder;
        private readonly TextWriter _output;
        private readonly List<JObject> _commands;
        private readonly HashSet<int> _done = new HashSet<int>();

        /// <summary>Every answer and answer page received, as printed: id, method (PUT final, POST page), answer, status.</summary>
        public List<JObject> Answers { get; } = new List<JObject>();

        public CommandApiServer(int port, string token, IEnumerable<JObject> commands, string filesFolder, TextWriter output)
        {
            _token = token;
            _filesFolder = filesFolder;
            _output = output;
            _commands = commands.ToList();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void AddCommand(JObject command)
        {
            lock (_commands)
                _commands.Add(command);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Reply(context.Response, 500, e.Message);
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (request.HttpMethod == "GET" && path.StartsWith("/files/"))
            {
                ServeFile(Path.GetFileName(Uri.UnescapeDataString(path.Substring("/files/".Length))), response);
                return;
            }
            if (request.Headers["Authorization"] != "token " + _token)
            {
                Reply(response, 401, "{\"detail\":\"Invalid token.\"}");
                return;
            }
            var parts = path.Trim('/').Split('/');
            lock (_commands)
            {
                if (request.HttpMethod == "GET" && path.TrimEnd('/') == "/api/command")
                {
                    Reply(response, 200, new JArray(_commands.Where(c => !_done.Contains((int)c["id"]))).ToString(Formatting.None));
                    return;
                }
                if (parts.Length == 4 && parts[0] == "api" && parts[1] == "command" && parts[3] == "answer"
                    && (request.HttpMethod == "PUT" || request.HttpMethod == "POST")
                    && int.TryParse(parts[2], out int id) && _commands.Any(c => (int)c["id"] == id))
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var answer = (JObject)Parse(body);
                    var line = new JObject { ["id"] = id, ["method"] = request.HttpMethod, ["answer"] = answer["answer"], ["status"] = answer["status"] };
                    if (request.HttpMethod == "PUT")
                        _done.Add(id);
                    lock (Answers)
                        Answers.Add(line);
                    _output.WriteLine(line.ToString(Formatting.None));
                    _output.Flush();
                    Reply(response, 200, "{}");
                    return;
                }
            }
            Reply(response, 404, "{\"detail\":\"Not found.\"}");
        }

        /// <summary>Parses JSON keeping date strings as they were written.</summary>
        public static JToken Parse(string json)
        {
            return JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }

        private void ServeFile(string name, HttpListenerResponse response)
        {
            var file = Path.Combine(_filesFolder, name);
            if (name == "" || !File.Exists(file))
            {
                Reply(response, 404, "{\"detail\":\"Not found.\"}");
                return;
            }
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".pdf": response.ContentType = "application/pdf"; break;
                case ".png": response.ContentType = "image/png"; break;
                case ".jpg":
                case ".jpeg": response.ContentType = "image/jpeg"; break;
                default: response.ContentType = "application/octet-stream"; break;
            }
            response.AddHeader("Content-Disposition", $"attachment; filename=\"{name}\"");
            var bytes = File.ReadAllBytes(file);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void Reply(HttpListenerResponse response, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    static class Program
    {
        /// <summary>CommandApi.exe PORT TOKEN COMMANDS.json FILES_FOLDER: serves until it is stopped.</summary>
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: CommandApi.exe PORT TOKEN COMMANDS.json FILES_FOLDER");
                return 2;
            }
            var commands = CommandApiServer.Parse(File.ReadAllText(args[2])).Cast<JObject>();
            using (var server = new CommandApiServer(int.Parse(args[0]), args[1], commands, args[3], Console.Out))
            {
                server.Start();
                Console.Error.WriteLine($"Command API stand-in listening on http://127.0.0.1:{args[0]}/");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
