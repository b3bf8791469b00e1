/*
 * Describes the terms of payment resource with four descriptors indexed 0 to 3, all marked RW
 * except the timestamp at the last index, which is R, and a fixed database id of 15.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    internal class TermsOfPayment : IResourceModel
    {
        public IEnumerable<ResourceField> Fields {
            get;
        } = new List<ResourceField>
        {
            new StringFieldModel("code", 0, FieldPermission.RW),
            new StringFieldModel("text", 1, FieldPermission.RW),
            new StringFieldModel("payment_code", 2, FieldPermission.RW),
            new DateFieldModel("timestamp", 3, FieldPermission.R)
        };

        public int AdkDatabaseId {
            get {
                return 15;
            }
        }
    }
}
