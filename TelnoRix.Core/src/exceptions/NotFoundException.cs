/*
 * Derives from RuntimeException, so handlers that catch RuntimeException also catch it; offers the
 * three usual constructors.
 */
namespace TelnoRix.Core.exceptions;

public class NotFoundException : RuntimeException
{
    public NotFoundException()
    {
    }

    public NotFoundException(string message)
        : base(message)
    {
    }

    public NotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
