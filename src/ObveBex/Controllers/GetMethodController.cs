/*
 * Answers a get command by reading the resource list through ADK and sending the records, or by
 * turning the failure into an error answer. Field errors become 400 answers. Filter errors reuse
 * the ADK result attached to them when there is one.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex_Configuration.Utils;
using ObveBex.Communication_Visma;
using Exceptions = ObveBex.Communication_Visma.Exceptions;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Controllers
{
    internal class GetMethodController : BaseController
    {
        public GetMethodController(CommandsRepository commandsRepository, AppConfigModel appSettings) : base(commandsRepository, appSettings)
        {
        }

        /// <summary>
        /// Handles a get command for a resource.
        /// </summary>
        public async Task HandleGetResourceAsync(Command command, IResourceModel resourceModel, Company company)
        {
            AdkResult result;
            try
            {
                result = GetResource.GetResourceList(command, resourceModel, company);

                // A result without data, even when no exception was thrown, is sent as an error
                // with its own status.
                if (result.Data != null)
                {
                    await AnswerWithDataAsync(result, company, command);
                    return;
                }
            }
            catch (ResourceFieldException rfe)
            {
                result = new AdkResult
                {
                    Field = rfe.FieldName,
                    ResultMessage = rfe.Message,
                    HttpStatusCode = HttpStatusCode.BadRequest
                };
            }
            catch (Exceptions.FilterException filterException)
            {
                // An attached result keeps the ADK code and status; otherwise, as for an unknown
                // or non-filterable key, a 400 is built from the filter's field and message.
                result = filterException.Result;
                if (result == null)
                {
                    result = new AdkResult
                    {
                        Field = filterException.Field,
                        ResultMessage = filterException.Message,
                        HttpStatusCode = HttpStatusCode.BadRequest
                    };
                }
            }

            await AnswerWithErrorAsync(result, company, command);
        }
    }
}
