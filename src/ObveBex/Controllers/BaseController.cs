/*
 * Shared answer path for the controllers. Each Answer method wraps a result in a CommandAnswer
 * with a status code and hands it to one sender. The sender either sends the answer whole with a
 * PUT or, for record lists longer than the configured page size, POSTs it in pages and closes with
 * a PUT carrying only the status. Subclasses receive the commands repository and settings through
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex_Configuration.Utils;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;
using ObveBex.SharedClasses;

namespace ObveBex.Controllers
{
    internal abstract class BaseController
    {
        protected readonly CommandsRepository _commandsRepository;
        protected readonly AppConfigModel _appSettings;

        public BaseController(CommandsRepository commandsRepository, AppConfigModel appSettings)
        {
            _commandsRepository = commandsRepository;
            _appSettings = appSettings;
        }

        protected async Task AnswerWithNoDataAsync(Company company, Command command)
        {
            var answer = new CommandAnswer();
            answer.Data = new List<string>();
            // An empty list with status 204 reports success without content, as the delete
            // controller uses it.
            answer.Status = 204;
            await SendCommandAnswerAsync(answer, company, command);
        }

        protected async Task AnswerWithDataAsync(AdkResult result, Company company, Command command)
        {
            var answer = new CommandAnswer();
            answer.Data = result.Data;
            // The status comes from the result, so a data answer carries whatever status the ADK
            // call produced.
            answer.Status = (int)result.HttpStatusCode;
            await SendCommandAnswerAsync(answer, company, command);
        }

        protected async Task AnswerWithErrorAsync(AdkResult result, Company company, Command command)
        {
            var answer = new CommandAnswer();
            // Only the error details are sent; any Data on the result is dropped.
            answer.Data = new ErrorAnswerWrapper
            {
                Error = new ErrorAnswer
                {
                    ResultCode = result.ResultCode,
                    ResultMessage = result.ResultMessage,
                    DbTable = result.DbTable,
                    Field = result.Field,
                    Function = result.Function
                }
            };
            answer.Status = (int)result.HttpStatusCode;
            await SendCommandAnswerAsync(answer, company, command);
        }

        private async Task SendCommandAnswerAsync(CommandAnswer commandAnswer, Company company, Command command)
        {
            // Only record lists of this exact type can be paged; error wrappers, the empty string
            // list and other shapes go out in one PUT.
            var answerList = commandAnswer.Data as List<Dictionary<string, object>>;
            if (answerList != null)
            {
                int pageSize = _appSettings.MaxAnswerPageSize;
                // A list exactly the page size is still sent whole; paging starts at one record
                // more.
                if (answerList.Count > pageSize)
                {
                    int countPages = (int)Math.Ceiling((double)answerList.Count / pageSize);
                    GlobalLogger.Info("Delar upp svar i " + countPages + " sidor", company.CompanyName, command.resource, command.method, command.id);
                    await PaginateAnswerAsync(command, commandAnswer, answerList, pageSize, company);
                    return;
                }
            }
            GlobalLogger.Info("Skickar komplett svar", company.CompanyName, command.resource, command.method, command.id);
            await _commandsRepository.AnswerCommandAsync(company, HttpMethod.Put, command, commandAnswer);
        }

        private async Task PaginateAnswerAsync(Command command, CommandAnswer commandAnswer, List<Dictionary<string, object>> answerList, int pageSize, Company company)
        {
            // Example: 250 records with page size 100 give 3 pages, at offsets 0, 100 and 200,
            // with counts 100, 100 and 50.
            int countPages = (int)Math.Ceiling((double)answerList.Count / pageSize);
            for (int page = 1; page <= countPages; page++)
            {
                // page starts at 1, so the Max guard never changes the offset.
                int offset = pageSize * Math.Max(0, page - 1);
                int count = Math.Min(answerList.Count - offset, pageSize);
                var pageData = answerList.GetRange(offset, count);
                var answerPage = new CommandAnswerPage();
                answerPage.Data = pageData;
                GlobalLogger.Info("Skickar sida " + page + ", spann " + offset + " - " + count, company.CompanyName, command.resource, command.method, command.id);
                // Each page is a POST, awaited before the next so the pages go out in order.
                await _commandsRepository.AnswerCommandAsync(company, HttpMethod.Post, command, answerPage);
            }

            GlobalLogger.Info("Kompletterar svar med status " + commandAnswer.Status, company.CompanyName, command.resource, command.method, command.id);
            var finalAnswer = new CommandAnswer();
            // The closing PUT has an empty array as data and the original status, completing the
            // answer after the pages.
            finalAnswer.Data = new int[0];
            finalAnswer.Status = commandAnswer.Status;
            await _commandsRepository.AnswerCommandAsync(company, HttpMethod.Put, command, finalAnswer);
        }
    }
}
