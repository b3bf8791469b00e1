/*
 * Describes the tax reduction type resource as six descriptors indexed 0 to 5, every one marked R
 * and none RW, with a fixed database id of 83.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    internal class TaxReductionType : IResourceModel
    {
        public IEnumerable<ResourceField> Fields {
            get;
        } = new List<ResourceField>
        {
            new StringFieldModel("id", 0, FieldPermission.R),
            new StringFieldModel("name", 1, FieldPermission.R),
            new StringFieldModel("type", 2, FieldPermission.R),
            new StringFieldModel("subtype", 3, FieldPermission.R),
            new BooleanFieldModel("active", 4, FieldPermission.R),
            new StringFieldModel("taxname", 5, FieldPermission.R)
        };

        public int AdkDatabaseId {
            get {
                return 83;
            }
        }
    }
}
