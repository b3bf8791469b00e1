/*
 * Maps a text field of an ADK data structure, storing any written object as its ToString text and
 * reading the stored string back.
 */
using static AdkNet4Wrapper.Api;

namespace ObveBex.Mappers
{
    class StringFieldModel : ResourceField
    {
        public StringFieldModel(string name, int adkFieldId, FieldPermission permission = FieldPermission.RW) : base(name, adkFieldId, permission)
        {
        }

        public override void Write(int adkDataStructure, object value)
        {
            // A null value throws here.
            AdkSetStr(adkDataStructure, AdkFieldID, value.ToString());
        }
        public override object Read(int adkDataStructure)
        {
            string value;
            AdkGetStr(adkDataStructure, AdkFieldID, out value);

            return value;
        }
    }
}
