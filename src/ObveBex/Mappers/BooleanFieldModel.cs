/*
 * Maps a yes/no field of an ADK data structure, coercing written values to bool and returning the
 * stored flag boxed.
 */
using System;
using static AdkNet4Wrapper.Api;

namespace ObveBex.Mappers
{
    class BooleanFieldModel : ResourceField
    {
        public BooleanFieldModel(string name, int adkFieldId, FieldPermission permission = FieldPermission.RW) : base(name, adkFieldId, permission)
        {
        }

        public override void Write(int adkDataStructure, object value)
        {
            // Null becomes false and nonzero numbers true; strings other than "true" or "false"
            // throw.
            bool asBool = Convert.ToBoolean(value);
            AdkSetBool(adkDataStructure, AdkFieldID, asBool);
        }
        public override object Read(int adkDataStructure)
        {
            bool value;

            AdkGetBool(adkDataStructure, AdkFieldID, out value);

            return value;
        }
    }
}
