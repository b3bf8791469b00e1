/*
 * Updates Visma ADK records that a command's filters find. UpdateResourceList gets a positioned
 * data structure from GetAdkDataStructure and writes the command body through AddResource. It then
 * calls AdkUpdate and hands the structure back through the out parameter for the caller to use and
 * free. A NotFoundException is turned into a returned result. UpdateField writes one field and
 * updates, and ReadField reads one field.
 */
using AdkNet4Wrapper;
using ObveBex.Communication_Visma.Exceptions;
using ObveBex.Jeopardy.Models;
using ObveBex.Mappers;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Communication_Visma
{
    static class UpdateResource
    {
        /// <summary>Writes the command's body over the record that its filters find.</summary>
        public static AdkResult UpdateResourceList(Command command, IResourceModel resourceModel, Company company, out int adkDataStructure)
        {
            try
            {
                adkDataStructure = GetAdkDataStructure(command, resourceModel);
            }
            catch (NotFoundException notFound)
            {
                // A zero handle marks that no structure exists, so the caller has nothing to free.
                adkDataStructure = 0;
                return notFound.AdkResult;
            }
            AddResource.WriteFields(command.body, resourceModel.Fields, resourceModel, adkDataStructure);
            // AdkUpdate writes over the record that AdkFirst loaded, so it must follow
            // GetAdkDataStructure on the same structure.
            return AdkResult.FromADKError(Api.AdkUpdate(adkDataStructure));
        }

        /// <summary>The data structure holding the record that the command's filters find.</summary>
        public static int GetAdkDataStructure(Command command, IResourceModel resourceModel)
        {
            var adkDataStructure = Api.AdkCreateData(resourceModel.AdkDatabaseId);
            // Unlike GetResourceList, this path always uses AdkFirst, whatever SetFilter returns.
            // The first matching record is the one updated.
            FilterHandler.SetFilter(command, resourceModel, adkDataStructure);
            var result = AdkResult.FromADKError(Api.AdkFirst(adkDataStructure));
            if (result.ResultCode != 0)
            {
                // The structure is freed before throwing, so a caller that catches the exception
                // holds no handle to delete.
                Api.AdkDeleteStruct(adkDataStructure);
                throw new NotFoundException(result);
            }
            return adkDataStructure;
        }

        public static object ReadField(ResourceField field, int adkDataStructure)
        {
            return field.Read(adkDataStructure);
        }

        /// <summary>Writes one field and updates the record.</summary>
        public static Api.ADKERROR UpdateField(ResourceField field, int adkDataStructure, object value)
        {
            AddResource.WriteField(field, adkDataStructure, value);
            return Api.AdkUpdate(adkDataStructure);
        }
    }
}
