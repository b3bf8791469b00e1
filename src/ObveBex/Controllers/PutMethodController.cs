/*
 * Answers a put command by updating the resource through ADK and reading the updated record back
 * from the same data structure. A non-OK update or an empty read-back is answered with that result
 * as an error. A ResourceFieldException becomes a 400 naming the field.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex_Configuration.Utils;
using ObveBex.Communication_Visma;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Mappers;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Controllers
{
    internal class PutMethodController : BaseController
    {
        public PutMethodController(CommandsRepository commandsRepository, AppConfigModel appSettings) : base(commandsRepository, appSettings)
        {
        }

        /// <summary>
        /// Handles a put command for a resource.
        /// </summary>
        public async Task HandlePutResourceAsync(Command command, IResourceModel resourceModel, Company company)
        {
            AdkResult result;
            try
            {
                // adkDataStructure comes out of the update call and is read only when its result
                // is OK; the read-back supplies the answer data.
                result = UpdateResource.UpdateResourceList(command, resourceModel, company, out int adkDataStructure);
                if (result.HttpStatusCode == HttpStatusCode.OK)
                {
                    result = GetResource.GetResourceList(adkDataStructure, resourceModel, company);
                    if (result.Data != null)
                    {
                        await AnswerWithDataAsync(result, company, command);
                        return;
                    }
                }
            }
            catch (ResourceFieldException rfe)
            {
                // Exception types other than ResourceFieldException pass through uncaught.
                result = new AdkResult
                {
                    Field = rfe.FieldName,
                    ResultMessage = rfe.Message,
                    HttpStatusCode = HttpStatusCode.BadRequest
                };
            }
            await AnswerWithErrorAsync(result, company, command);
        }
    }
}
