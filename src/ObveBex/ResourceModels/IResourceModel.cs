/*
 * Describes an ADK resource to the readers and writers: its database id and fields. Resources with
 * rows add the rows field, the row count field, the rows database and the row fields. The
 * booking-year field id is a separate interface.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    public interface IResourceModel
    {
        int AdkDatabaseId { get; }
        IEnumerable<ResourceField> Fields { get; }
    }

    public interface IResourceWithRowsModel : IResourceModel
    {
        int AdkRowsFieldId { get; }
        int AdkNumberRowsFieldId { get; }
        int AdkRowsDatabaseId { get; }
        IEnumerable<ResourceField> RowFields { get; }
    }

    public interface IResourceWithBookingYearModel
    {
        int AdkBookingYearFieldId { get; }
    }
}
