/*
 * Forwards a result produced elsewhere straight to the shared error answer, so its status, code
 * and message reach the caller unchanged.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ObveBex_Configuration.Utils;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Controllers
{
    internal class ErrorController : BaseController
    {
        public ErrorController(CommandsRepository commandsRepository, AppConfigModel appSettings) : base(commandsRepository, appSettings)
        {
        }

        public async Task HandleErrorAsync(Command command, AdkResult result, Company company)
        {
            await AnswerWithErrorAsync(result, company, command);
        }
    }
}
