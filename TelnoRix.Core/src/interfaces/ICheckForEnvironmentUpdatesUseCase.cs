/*
 * Asynchronously checks one LocalEnvironment for updates.
 */
using TelnoRix.Core.model;

namespace TelnoRix.Core.interfaces
{
    public interface ICheckForEnvironmentUpdatesUseCase
    {
        Task Check(LocalEnvironment environment);
    }
}
