/*
 * Plain Exception subclass with the three usual constructors; unlike NotFoundException, it does
 * not derive from RuntimeException.
 */
namespace TelnoRix.Core.exceptions;

public class LogicException : Exception
{
    public LogicException()
    {
    }

    public LogicException(string message)
        : base(message)
    {
    }

    public LogicException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
