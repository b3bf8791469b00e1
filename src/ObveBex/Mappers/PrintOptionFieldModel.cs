/*
 * Lets a numeric print-choice field be written and read by ADK_PRINT_CHOICE member names, turning
 * names into numbers before the base numeric write and back into names after its read.
 */
using AdkNet4Wrapper;
using System;

namespace ObveBex.Mappers
{
    class PrintOptionFieldModel : DoubleFieldModel
    {
        public PrintOptionFieldModel(string name, int adkFieldId, FieldPermission permission) : base(name, adkFieldId, permission)
        {
        }

        public override void Write(int adkDataStructure, object value)
        {
            if(value is string valueAsString)
            {
                if(Enum.TryParse(valueAsString, out Api.ADK_PRINT_CHOICE option))
                {
                    value = (int)option;
                }
                else
                {
                    // Strings that match no member name are written as 0.
                    value = 0;
                }
            }

            base.Write(adkDataStructure, value);
        }
        public override object Read(int adkDataStructure)
        {
            var rawValue = base.Read(adkDataStructure);

            if(rawValue is double doubleValue)
            {
                // The fraction is cut off before the lookup, and a number with no matching member
                // returns null.
                return Enum.GetName(typeof(Api.ADK_PRINT_CHOICE), (int)doubleValue);
            }
            else
            {
                return rawValue;
            }
        }
    }
}
