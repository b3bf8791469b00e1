/*
 * Command read from the "/api/command" list; lowercase property names match the JSON keys, and
 * body stays a raw JObject.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ObveBex.Jeopardy.Models
{
    public class Command
    {
        public int id { get; set; }
        public string method { get; set; }
        public string resource { get; set; }
        public JObject body { get; set; }
        public List<CommandFilter> filter { get; set; }
        public object answer { get; set; }
        public string created_time { get; set; }
    }
}
