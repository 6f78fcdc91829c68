/*
 * Synchronous handler that reports its outcome as a bool.
 */
namespace TelnoRix.Core.Self
{
    public interface ICheckUpdateStateUseCase
    {
        bool Handle();
    }
}
