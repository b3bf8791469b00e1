/*
 * Applies a command's filter list to an ADK data structure before a lookup. Each filter key is
 * matched by name against the resource model's fields. Ordinary keys must be filterable in ADK and
 * are set one by one. A "timestamp" key takes a separate path: if the model has a booking year
 * field, that year is set first, then a sort order and a timestamp value are set. Any rejected key
 * or nonzero ADK return code surfaces as a FilterException.
 */
using AdkNet4Wrapper;
using System;
using System.Globalization;
using System.Linq;
using ObveBex.Communication_Visma.Exceptions;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;
using ObveBex.Jeopardy.Models;

namespace ObveBex.Communication_Visma
{
    class FilterHandler
    {

        /// <summary>
        /// Utility to set filters directly on the ADK data structure and returns
        /// whether the timestamp filter is present
        /// </summary>
        /// <param name="command">The command, with all the filter keys and values</param>
        /// <param name="resourceDataModel">The corresponding resource model</param>
        /// <param name="adkDataStructure">The ADK data structure to set filter on</param>
        public static bool SetFilter(Command command, IResourceModel resourceDataModel, int adkDataStructure)
        {
            // A command with no filter list leaves the structure untouched and reports that no
            // timestamp filter is present.
            if (command.filter == null)
            {
                return false;
            }
            bool timestampFilter = false;
            foreach (CommandFilter filter in command.filter)
            {
                // Keys are matched exactly and case-sensitively against field names.
                var field = resourceDataModel.Fields.FirstOrDefault
                    (x => x.Name == filter.key);
                // This check runs before the timestamp branch, so "timestamp" must also be a
                // declared field of the model.
                if (field == null)
                    throw new FilterException(filter.key, $"Unknown resource field: {filter.key}.");
                if (filter.key == "timestamp")
                {
                    // RoundtripKind keeps the Kind implied by the text, so a trailing Z yields a
                    // UTC value; text that does not parse throws FormatException, which is not
                    // wrapped in a FilterException.
                    DateTime timeStamp = DateTime.Parse(filter.value, null, DateTimeStyles.RoundtripKind);
                    var bookingYearModel = resourceDataModel as IResourceWithBookingYearModel;
                    if (bookingYearModel != null)
                    {
                        SetBookingYearFilter(timeStamp, adkDataStructure, bookingYearModel.AdkBookingYearFieldId);
                    }
                    SetTimestampSorting(timeStamp, adkDataStructure);
                    timestampFilter = true;
                    // Leaving the loop here means filters listed after the timestamp one are never
                    // applied, while those before it are already set.
                    break;
                }
                bool filterable = false;
                // Whether a field is filterable is asked of ADK for each field, not taken from the
                // model's permissions.
                AdkNet4Wrapper.Api.AdkIsFilterable(adkDataStructure, field.AdkFieldID, ref filterable);
                if (!filterable)
                    throw new FilterException(filter.key, $"Resource field {filter.key} is not filterable.");
                var filterResult = AdkNet4Wrapper.Api.AdkSetFilter(adkDataStructure, field.AdkFieldID, filter.value, 0);
                // Any nonzero lRc aborts the whole call, and filters set earlier in the loop stay
                // on the structure.
                if (filterResult.lRc != 0)
                    throw new FilterException("filter", "Filter failed", AdkResult.FromADKError(filterResult));
            }

            return timestampFilter;
        }

        private static void SetBookingYearFilter(DateTime timeStamp, int adkDataStructure, int yearFieldId)
        {
            // The booking year ID is resolved from the same date the timestamp filter uses, then
            // written as a string into the model-specific year field.
            var result = Api.AdkGetBookingYearId(timeStamp, out var yearId);
            if (result.lRc != 0)
            {
                throw new FilterException("timestamp", "Could not get booking year ID",
                    AdkResult.FromADKError(result));
            }
            result = Api.AdkSetStr(adkDataStructure, yearFieldId, yearId);
            if (result.lRc != 0)
            {
                throw new FilterException("timestamp", "Could not set booking year ID for filter",
                    AdkResult.FromADKError(result));
            }
        }
        private static void SetTimestampSorting(DateTime timeStamp, int adkDataStructure)
        {
            //Sets sorting to order by timestamp
            var sortResult = Api.AdkSetSortOrder(adkDataStructure, (Api.ADK_SORT_ORDER)220);
            if (sortResult.lRc != 0)
            {
                throw new FilterException("timestamp", "Could not set timestamp sortorder",
                    AdkResult.FromADKError(sortResult));
            }
            // The timestamp field ID is asked of ADK for this structure rather than taken from the
            // model, and the parsed date is written into it after the sort order is set.
            var result = Api.AdkGetTimestampFieldId(adkDataStructure, out int timestampFieldID);
            if (result.lRc != 0)
            {
                throw new FilterException("timestamp", "Could not get timestamp field ID",
                    AdkResult.FromADKError(result));
            }
            result = Api.AdkSetTimestamp(adkDataStructure, timestampFieldID, timeStamp);
            if (result.lRc != 0)
            {
                throw new FilterException("timestamp", "Could not set timestamp date",
                    AdkResult.FromADKError(result));
            }
        }
    }
}
