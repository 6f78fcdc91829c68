/*
 * Exception type with the usual constructor set: no arguments, a message, a message with an inner
 * exception, and the serialization constructor.
 */
namespace TelnoRix.Core.LanmemexQ;

using System;
using System.Runtime.Serialization;

public class InvalidMidetraDatabaseException : Exception
{
    public InvalidMidetraDatabaseException()
    {
    }

    public InvalidMidetraDatabaseException(string message) : base(message)
    {
    }

    public InvalidMidetraDatabaseException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected InvalidMidetraDatabaseException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
