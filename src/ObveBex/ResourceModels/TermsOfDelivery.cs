/*
 * Describes the terms of delivery resource with three descriptors indexed 0 to 2, code and text
 * marked RW and timestamp marked R, and a fixed database id of 13.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    internal class TermsOfDelivery : IResourceModel
    {
        public IEnumerable<ResourceField> Fields {
            get;
        } = new List<ResourceField>
        {
            new StringFieldModel("code", 0, FieldPermission.RW),
            new StringFieldModel("text", 1, FieldPermission.RW),
            new DateFieldModel("timestamp", 2, FieldPermission.R)
        };

        public int AdkDatabaseId {
            get {
                return 13;
            }
        }
    }
}
