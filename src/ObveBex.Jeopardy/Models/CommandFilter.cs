/*
 * Key and value pair from a command's filter list, bound to the JSON keys "key" and "value".
 */
using Newtonsoft.Json;

namespace ObveBex.Jeopardy.Models
{
    public class CommandFilter
    {
        [JsonProperty("key")]
        public string key { get; set; }
        [JsonProperty("value")]
        public string value { get; set; }
    }
}
