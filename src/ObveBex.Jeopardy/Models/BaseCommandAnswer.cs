/*
 * Base for answer payloads; Data is serialized under the key "answer".
 */
using Newtonsoft.Json;

namespace ObveBex.Jeopardy.Models
{
    public abstract class BaseCommandAnswer
    {
        [JsonProperty("answer")]
        public object Data { get; set; }
    }
}
