/*
 * Describes article names as five typed fields at positions 0 to 4 under database id 36.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    class ArticleName : IResourceModel
    {
        public int AdkDatabaseId => 36;
        /// <summary>
        /// Only name_timestamp is given FieldPermission.R; the other four fields rely on the
        /// constructors' defaults.
        /// </summary>
        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField>
        {
             new StringFieldModel("name_language_code", 0),
             new StringFieldModel("name_article_number", 1),
             new StringFieldModel("name_name", 2),
             new StringFieldModel("name_name2", 3),
             new DateFieldModel("name_timestamp", 4, FieldPermission.R)
        };

    }
}
