/*
 * Describes one resource field: its name, matched against command keys; the ADK field ID passed to
 * ADK calls; a permission; and reading and writing of its value, defined by subclasses.
 */
namespace ObveBex.Mappers
{
    public abstract class ResourceField
    {
        public readonly string Name;
        public readonly int AdkFieldID;
        public readonly FieldPermission Permission;
        public abstract object Read(int adkDataStructure);
        public abstract void Write(int adkDataStructure, object value);

        public ResourceField(string name, int adkFieldId, FieldPermission permission)
        {
            Name = name;
            AdkFieldID = adkFieldId;
            Permission = permission;
        }
    }
}
