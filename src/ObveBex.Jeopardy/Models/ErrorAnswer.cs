/*
 * Error record holding a result code and message, plus the table, field and function they concern.
 */
namespace ObveBex.Jeopardy.Models
{
    public class ErrorAnswer
    {
        public int ResultCode { get; set; }
        public string ResultMessage { get; set; }
        public string DbTable { get; set; }
        public string Field { get; set; }
        public string Function { get; set; }
    }
}
