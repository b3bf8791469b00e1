namespace ObveBex.Mappers
{
    abstract class CollectionFieldModel : ResourceField
    {
        public CollectionFieldModel(string name, int adkFieldId, FieldPermission permission) : base(name, adkFieldId, permission)
        {
        }
    }
}
