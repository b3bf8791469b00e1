/*
 * Defines the Visma communication errors. A base exception keeps a message and an inner exception.
 * A filter error adds the field name and an optional ADK result. A not-found error takes its
 * message from the ADK result it keeps.
 */
using System;
using ObveBex.SharedClasses;

namespace ObveBex.Communication_Visma.Exceptions
{
    class VismaException : Exception
    {
        public VismaException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    class FilterException : VismaException
    {
        public string Field { get; }
        public AdkResult Result { get; }

        public FilterException(string field, string message, AdkResult result = null) : base(message, null)
        {
            Field = field;
            Result = result;
        }
    }

    class NotFoundException : VismaException
    {
        public AdkResult AdkResult { get; }

        public NotFoundException(AdkResult adkResult) : base(adkResult.ResultMessage, null)
        {
            AdkResult = adkResult;
        }
    }
}
