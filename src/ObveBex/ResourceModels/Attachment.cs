/*
 * Describes attachments as five fields under database id 88, keyed by document_number, with
 * constants for the document type codes.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    class Attachment : IResourceModel
    {
        /// <summary>
        /// Codes stored in document_type, the string field at position 1.
        /// </summary>
        public const string TYPE_AGREEMENT = "A";
        public const string TYPE_QUOTATION = "OF";
        public const string TYPE_ORDER = "O";
        public const string TYPE_INVOICE = "F";

        public string PrimaryKeyName => "document_number";
        /// <summary>
        /// Field id 0 is the position of document_number in Fields, so changes to either must keep
        /// them in step.
        /// </summary>
        public int AdkPrimaryKeyFieldId => 0;
        public int AdkDatabaseId => 88;
        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField>
        {
            new DoubleFieldModel("document_number", 0),
            new StringFieldModel("document_type", 1),
            new DoubleFieldModel("row_number", 2),
            new StringFieldModel("path", 3),
            new DateFieldModel("timestamp", 4, FieldPermission.R)
        };
    }
}
