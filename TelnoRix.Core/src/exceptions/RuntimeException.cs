/*
 * Exception subclass that NotFoundException builds on, with empty, message and message-plus-inner
 * constructors.
 */
namespace TelnoRix.Core.exceptions;

public class RuntimeException : Exception
{
    public RuntimeException()
    {
    }

    public RuntimeException(string message)
        : base(message)
    {
    }

    public RuntimeException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
