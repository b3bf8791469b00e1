using System.Collections.Generic;
using System.Linq;
using AdkNet4Wrapper;
using Newtonsoft.Json.Linq;
using ObveBex.Jeopardy.Models;
using ObveBex.Mappers;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Communication_Visma
{
    static class AddResource
    {
        /// <summary>Stores the command's body as a new record.</summary>
        public static AdkResult AddResourceList(Command command, IResourceModel resourceModel, Company company, out int adkDataStructure)
        {
            // The structure goes back to the caller through the out parameter, so the stored
            // record can be read from it after the add.
            adkDataStructure = Api.AdkCreateData(resourceModel.AdkDatabaseId);
            WriteFields(command.body, resourceModel.Fields, resourceModel, adkDataStructure);
            return AdkResult.FromADKError(Api.AdkAdd(adkDataStructure));
        }

        /// <summary>Writes the body's fields by name; rows go through the model's row fields.</summary>
        internal static void WriteFields(JObject body, IEnumerable<ResourceField> fields, IResourceModel resourceModel, int adkDataStructure)
        {
            foreach (var property in body.Properties())
            {
                // Body properties with no field of the same name are skipped, so unknown keys
                // neither fail nor get written.
                var field = fields.FirstOrDefault(x => x.Name == property.Name);
                if (field == null)
                    continue;
                // A collection field becomes rows only when the model has rows and the value is a
                // JSON array; otherwise it is written as a single value.
                if (field is CollectionFieldModel && resourceModel is IResourceWithRowsModel rowsModel && property.Value is JArray rows)
                {
                    var rowSet = Api.AdkCreateDataRow(rowsModel.AdkRowsDatabaseId, rows.Count);
                    for (int row = 0; row < rows.Count; row++)
                        WriteFields((JObject)rows[row], rowsModel.RowFields, null, Api.AdkGetDataRow(rowSet, row));
                    // The row count field gets the array length, so a body with 3 rows stores 3.
                    Api.AdkSetDouble(adkDataStructure, rowsModel.AdkNumberRowsFieldId, rows.Count);
                    WriteField(field, adkDataStructure, rowSet);
                }
                else
                {
                    // Values that are not JSON scalars, such as objects, reach the field as null.
                    WriteField(field, adkDataStructure, (property.Value as JValue)?.Value);
                }
            }
        }

        /// <summary>Writes one field, refusing read-only fields and values the field cannot take.</summary>
        internal static void WriteField(ResourceField field, int adkDataStructure, object value)
        {
            // Read-only fields are refused before any write, even when the value would be valid.
            if (field.Permission == FieldPermission.R)
                throw new ResourceFieldException(field, $"Field {field.Name} is read-only.");
            try
            {
                field.Write(adkDataStructure, value);
            }
            catch (System.Exception e)
            {
                // Every write failure is wrapped with the field, so callers can name it in a
                // BadRequest answer.
                throw new ResourceFieldException(field, $"Invalid value for field {field.Name}: {e.Message}", e);
            }
        }
    }
}
