/*
 * Asynchronous handler that returns a bool outcome.
 */
namespace TelnoRix.Core.Self
{
    public interface ISelfUpdateUseCase
    {
        Task<bool> HandleAsync();
    }
}
