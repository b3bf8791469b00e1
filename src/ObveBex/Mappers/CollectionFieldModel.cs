namespace ObveBex.Mappers
{
    /// <summary>A field that holds a set of rows: Read gives the handle of the set, Write puts a set into the field.</summary>
    class CollectionFieldModel : ResourceField
    {
        public CollectionFieldModel(string name, int adkFieldId, FieldPermission permission) : base(name, adkFieldId, permission)
        {
        }

        public override void Write(int adkDataStructure, object value)
        {
            // The value must be a boxed int holding a row-set handle; any other type throws
            // InvalidCastException.
            AdkNet4Wrapper.Api.AdkSetData(adkDataStructure, AdkFieldID, (int)value);
        }

        public override object Read(int adkDataStructure)
        {
            AdkNet4Wrapper.Api.AdkGetData(adkDataStructure, AdkFieldID, out int rows);
            return rows;
        }
    }
}
