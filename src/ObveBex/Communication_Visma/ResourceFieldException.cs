/*
 * Exception that carries the name of the resource field a failure concerns, which the controllers
 * copy into the Field of a 400 error answer.
 */
using ObveBex.Mappers;

namespace ObveBex.Communication_Visma
{
    class ResourceFieldException : Exceptions.VismaException
    {
        public string FieldName { get; }

        public ResourceFieldException(ResourceField field, string message) : this(field, message, null)
        {
        }

        public ResourceFieldException(ResourceField field, string message, System.Exception inner) : base(message,
            inner)
        {
            FieldName = field.Name;
        }
    }
}
