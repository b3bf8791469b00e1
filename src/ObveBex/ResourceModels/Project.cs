/*
 * Describes the project resource for the mappers. AdkDatabaseId returns the constant 10, and
 * Fields lists 23 typed entries with integers 0 to 22, matching their declaration order. The
 * property initializer runs for each new instance, so every Project holds its own list, seen by
 * callers only as IEnumerable.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    class Project : IResourceModel
    {
        /// <summary>
        /// This getter has no backing field, so every read yields the same literal and no setter
        /// exists to change it.
        /// </summary>
        public int AdkDatabaseId
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Every entry passes FieldPermission.RW except chart_of_accounts_type and timestamp, which
        /// omit the argument. Dates, strings and the closed flag each use their own field model
        /// class, so the value type is fixed by which constructor is chosen, not by the name
        /// string.
        /// </summary>
        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField>()
        {
            new StringFieldModel("code_of_project", 0, FieldPermission.RW),
            new StringFieldModel("name", 1, FieldPermission.RW),
            new DateFieldModel("date_of_beginning", 2, FieldPermission.RW),
            new DateFieldModel("date_of_end", 3, FieldPermission.RW),
            new DateFieldModel("date_of_closure", 4, FieldPermission.RW),
            new StringFieldModel("responsible_of_project", 5, FieldPermission.RW),
            new StringFieldModel("customer_number", 6, FieldPermission.RW),
            new StringFieldModel("customer_name", 7, FieldPermission.RW),
            new StringFieldModel("our_order_number", 8, FieldPermission.RW),
            new StringFieldModel("customer_order_number", 9, FieldPermission.RW),
            new StringFieldModel("customer_reference_name", 10, FieldPermission.RW),
            new StringFieldModel("telephone", 11, FieldPermission.RW),
            new StringFieldModel("fax", 12, FieldPermission.RW),
            new StringFieldModel("note_about_workplace", 13, FieldPermission.RW),
            new StringFieldModel("note_about_workplace2", 14, FieldPermission.RW),
            new StringFieldModel("note1", 15, FieldPermission.RW),
            new StringFieldModel("note2", 16, FieldPermission.RW),
            new StringFieldModel("note3", 17, FieldPermission.RW),
            new StringFieldModel("note4", 18, FieldPermission.RW),
            new StringFieldModel("chart_of_accounts_type", 19),
            new BooleanFieldModel("closed", 20, FieldPermission.RW),
            new DateFieldModel("timestamp", 21),
            new StringFieldModel("document_path", 22, FieldPermission.RW)
        };
    }
}
