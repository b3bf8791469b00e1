/*
 * Reads Visma ADK records into dictionaries keyed by field name. The first GetResourceList creates
 * a data structure for the model's database and moves to the first record. It then walks forward
 * with AdkNext until the loop ends, and it always deletes the structure. The second overload wraps
 * the record already loaded in the caller's structure. ReadRecord turns row collections into
 * nested lists of records.
 */
using System.Collections.Generic;
using System.Linq;
using AdkNet4Wrapper;
using ObveBex.Jeopardy.Models;
using ObveBex.Mappers;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Communication_Visma
{
    static class GetResource
    {
        /// <summary>Reads every record that the command's filters match.</summary>
        public static AdkResult GetResourceList(Command command, IResourceModel resourceModel, Company company)
        {
            var adkDataStructure = Api.AdkCreateData(resourceModel.AdkDatabaseId);
            try
            {
                // When SetFilter returns true, AdkFind searches using the values set in the
                // structure. Otherwise AdkFirst starts at the first record.
                var error = FilterHandler.SetFilter(command, resourceModel, adkDataStructure)
                    ? Api.AdkFind(adkDataStructure)
                    : Api.AdkFirst(adkDataStructure);
                // Any nonzero code on the first read is returned as the error. A successful result
                // therefore always holds at least one record.
                if (error.lRc != 0)
                    return AdkResult.FromADKError(error);

                var records = new List<Dictionary<string, object>>();
                while (error.lRc == 0)
                {
                    records.Add(ReadRecord(adkDataStructure, resourceModel.Fields, resourceModel));
                    error = Api.AdkNext(adkDataStructure);
                }
                // Only code 79 counts as a normal end of the walk. Any other nonzero code discards
                // the records read so far and returns that error.
                if (error.lRc != 79)
                    return AdkResult.FromADKError(error);
                return new AdkResult { Data = records };
            }
            finally
            {
                // Runs on every path, including the early returns and any exception, so the
                // structure is never left allocated.
                Api.AdkDeleteStruct(adkDataStructure);
            }
        }

        /// <summary>Reads the record now held in a data structure.</summary>
        public static AdkResult GetResourceList(int adkDataStructure, IResourceModel resourceModel, Company company)
        {
            // The caller keeps ownership of the structure, and it is not deleted here.
            return new AdkResult
            {
                Data = new List<Dictionary<string, object>> { ReadRecord(adkDataStructure, resourceModel.Fields, resourceModel) }
            };
        }

        private static Dictionary<string, object> ReadRecord(int adkDataStructure, IEnumerable<ResourceField> fields, IResourceModel resourceModel)
        {
            var record = new Dictionary<string, object>();
            foreach (var field in fields)
            {
                var value = field.Read(adkDataStructure);
                // For a collection field of a model with rows, the value read is used as a row-set
                // handle, and the count comes from AdkNumberRowsFieldId. For example, a count of 3
                // reads rows 0, 1 and 2 with RowFields. The null model stops any further row
                // expansion.
                if (field is CollectionFieldModel && resourceModel is IResourceWithRowsModel rowsModel)
                {
                    Api.AdkGetNumeric(adkDataStructure, rowsModel.AdkNumberRowsFieldId, out double numberOfRows);
                    value = Enumerable.Range(0, (int)numberOfRows)
                        .Select(row => ReadRecord(Api.AdkGetDataRow((int)value, row), rowsModel.RowFields, null))
                        .ToList();
                }
                // If two fields share a name, the later field overwrites the earlier one's value.
                record[field.Name] = value;
            }
            return record;
        }
    }
}
