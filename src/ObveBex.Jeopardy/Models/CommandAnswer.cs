/*
 * Answer payload that adds an integer "status" next to the inherited "answer" data.
 */
using Newtonsoft.Json;

namespace ObveBex.Jeopardy.Models
{
    public class CommandAnswer : BaseCommandAnswer
    {
        [JsonProperty("status")]
        public int Status { get; set; }
    }
}
