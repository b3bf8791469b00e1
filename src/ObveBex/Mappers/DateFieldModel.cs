/*
 * Maps a date field between text and the ADK date slot: Write parses a string, and Read formats
 * the stored date back to text.
 */
using System;
using System.Globalization;

namespace ObveBex.Mappers
{
    class DateFieldModel : ResourceField
    {
        public DateFieldModel(string name, int adkFieldId, FieldPermission permission = FieldPermission.RW) : base(name, adkFieldId, permission)
        {
        }

        public override void Write(int adkDataStructure, object value)
        {
            // A non-string value becomes null here, so Parse throws; RoundtripKind keeps a
            // trailing Z as UTC kind.
            DateTime? valueMapped = DateTime.Parse(value as string, null, DateTimeStyles.RoundtripKind);
            AdkNet4Wrapper.Api.AdkSetDate(adkDataStructure, AdkFieldID, valueMapped);
        }
        public override object Read(int adkDataStructure)
        {
            DateTime? value;

            AdkNet4Wrapper.Api.AdkGetDate(adkDataStructure, AdkFieldID, out value);
            // A null stored date reads back as null.
            return value?.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }
    }
}
