/*
 * Describes one resource to the mappers: a fixed AdkDatabaseId of 37 and eight typed fields, each
 * given a snake_case name and an integer from 0 to 7 in declaration order.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    class Price : IResourceModel
    {
        public int AdkDatabaseId
        {
            get
            {
                return 37;
            }
        }

        /// <summary>
        /// Three entries pass no permission: base, date_of_change and timestamp. They get whatever
        /// their constructors use when none is given.
        /// </summary>
        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField>()
        {
            new StringFieldModel("price_list", 0, FieldPermission.RW),
            new StringFieldModel("article_number", 1, FieldPermission.RW),
            new DoubleFieldModel("quantity", 2, FieldPermission.RW ),
            new DoubleFieldModel("price", 3, FieldPermission.RW),
            new BooleanFieldModel("base", 4),
            new DoubleFieldModel("per_cent", 5, FieldPermission.RW),
            new DateFieldModel("date_of_change", 6),
            new DateFieldModel("timestamp", 7),
        };
    }
}
