/*
 * Stores numbers into a numeric ADK field, rounding each write to the decimal count that the field
 * itself reports, and reads the stored number back as a double.
 */
using System;
using System.Globalization;
using static AdkNet4Wrapper.Api;

namespace ObveBex.Mappers
{
    class DoubleFieldModel : ResourceField
    {
        public DoubleFieldModel(string name, int adkFieldId, FieldPermission permission = FieldPermission.RW) : base(name, adkFieldId, permission)
        {
        }

        public override void Write(int adkDataStructure, object value)
        {
            var decimals = AdkGetDecimals(adkDataStructure, AdkFieldID);
            // Invariant culture makes "3.5" parse the same on every machine; with 2 decimals,
            // 0.125 rounds to even, giving 0.12.
            double valueMapped = Math.Round(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture), decimals);
            AdkSetDouble(adkDataStructure, AdkFieldID, valueMapped);
        }

        public override object Read(int adkDataStructure)
        {
            double value;
            
            AdkGetNumeric(adkDataStructure, AdkFieldID, out value);

            return value;
        }
    }
}
