/*
 * Describes the tax reduction resource as eleven field descriptors indexed 0 to 10 with no gaps,
 * plus a fixed database id of 73 exposed through IResourceModel.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    internal class TaxReduction : IResourceModel
    {
        public IEnumerable<ResourceField> Fields {
            get;
        } = new List<ResourceField>
        {
            new DoubleFieldModel("document_connection_number", 0, FieldPermission.RW),
            new StringFieldModel("personal_identity_number", 1, FieldPermission.RW),
            new StringFieldModel("name", 2, FieldPermission.RW),
            new DoubleFieldModel("applied_amount", 3, FieldPermission.RW),
            new DateFieldModel("applied_date", 4, FieldPermission.R),
            new DoubleFieldModel("granted_amount", 5, FieldPermission.R),
            new DateFieldModel("granted_date", 6, FieldPermission.R),
            new DateFieldModel("customer_payment_date", 7, FieldPermission.R),
            new StringFieldModel("status", 8, FieldPermission.R),
            new DateFieldModel("timestamp", 9, FieldPermission.R),
            new StringFieldModel("doctype", 10, FieldPermission.RW)
        };

        /// <summary>
        /// This value is constant on every call; there are no row ids here because the class
        /// implements the plain IResourceModel rather than the rows variant.
        /// </summary>
        public int AdkDatabaseId {
            get {
                return 73;
            }
        }
    }
}
