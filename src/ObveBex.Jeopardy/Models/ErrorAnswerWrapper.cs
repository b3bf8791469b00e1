/*
 * Holds a single ErrorAnswer under an Error property, one level deep.
 */
namespace ObveBex.Jeopardy.Models
{
    public class ErrorAnswerWrapper
    {
        public ErrorAnswer Error { get; set; }
    }
}
