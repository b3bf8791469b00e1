/*
 * Answer payload that carries only the inherited "answer" data and has no status.
 */
namespace ObveBex.Jeopardy.Models
{
    public class CommandAnswerPage : BaseCommandAnswer
    {
    }
}
