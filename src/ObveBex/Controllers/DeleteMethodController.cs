/*
 * Deletes one record through ADK. The command's filters are set on a new data structure for the
 * resource's database, and the first matching record is fetched and deleted. The outcome is
 * answered with 204 or with the ADK error. The structure is released in every case by the finally
 * block.
 */
using AdkNet4Wrapper;
using System;
using ObveBex_Configuration.Utils;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex.Communication_Visma;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Controllers
{
    internal class DeleteMethodController : BaseController
    {
        public DeleteMethodController(CommandsRepository commandsRepository, AppConfigModel appSettings) : base(commandsRepository, appSettings)
        {
        }

        /// <summary>
        /// Handles a delete command for a resource.
        /// </summary>
        public async Task HandleDeleteResourceAsync(Command command, IResourceModel resourceModel, Company company)
        {
            var adkDataStructure = Api.AdkCreateData(resourceModel.AdkDatabaseId);
            try
            {
                var lastFilterValue = "UNINITIALIZED";

                // An empty filter list throws before any ADK lookup; this plain Exception is not
                // turned into an answer here and propagates after the structure is freed.
                if (command.filter.Count == 0)
                {
                    throw new Exception("DELETE command must have at least one filter");
                }
                // The last filter's value is kept only to name the record in log messages; with
                // several filters it need not be an ID.
                lastFilterValue = command.filter[command.filter.Count - 1].value;
                // The timestamp flag it returns is ignored, and any FilterException propagates
                // uncaught.
                FilterHandler.SetFilter(command, resourceModel, adkDataStructure);
            
                // Only the first record matching the filters is deleted, even when several match.
                var result = AdkResult.FromADKError(Api.AdkFirst(adkDataStructure));
                if (result.ResultCode != 0)
                {
                    GlobalLogger.Info($"Misslyckades att ta bort posten med ID: {lastFilterValue} från Visma: {result.ResultMessage}", company.CompanyName, command.resource, command.method, command.id);
                    await AnswerWithErrorAsync(result, company, command);
                    return;
                }

                result = AdkResult.FromADKError(Api.AdkDeleteRecord(adkDataStructure));
                if (result.ResultCode != 0)
                {
                    GlobalLogger.Info($"Misslyckades att ta bort posten med ID: {lastFilterValue} från Visma: {result.ResultMessage}", company.CompanyName, command.resource, command.method, command.id);
                    await AnswerWithErrorAsync(result, company, command);
                    return;
                }

                await AnswerWithNoDataAsync(company, command);

                GlobalLogger.Info("Tog bort posten med ID: " + lastFilterValue + " i Visma", company.CompanyName, command.resource, command.method, command.id);
            }
            finally
            {
                Api.AdkDeleteStruct(adkDataStructure);
            }
        }
    }
}
