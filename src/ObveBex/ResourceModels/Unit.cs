/*
 * Describes the unit resource with seven descriptors indexed 0 to 6 and a fixed database id of 24.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    internal class Unit : IResourceModel
    {
        /// <summary>
        /// Only domestic and timestamp are marked R. Decimals uses a double descriptor, as every
        /// numeric field in these models does.
        /// </summary>
        public IEnumerable<ResourceField> Fields {
            get;
        } = new List<ResourceField>
        {
            new StringFieldModel("code", 0, FieldPermission.RW),
            new BooleanFieldModel("domestic", 1, FieldPermission.R),
            new StringFieldModel("language", 2, FieldPermission.RW),
            new StringFieldModel("text", 3, FieldPermission.RW),
            new DoubleFieldModel("decimals", 4, FieldPermission.RW),
            new StringFieldModel("iso", 5, FieldPermission.RW),
            new DateFieldModel("timestamp", 6, FieldPermission.R)
        };

        public int AdkDatabaseId {
            get {
                return 24;
            }
        }
    }
}
