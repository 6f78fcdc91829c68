using TelnoRix.Core.model;
using System.Diagnostics.CodeAnalysis;

namespace TelnoRix.Core.interfaces;

/**
 * Abstract interface to interact with the local environments on the end users system
 */
[SuppressMessage("ReSharper", "ConvertToPrimaryConstructor")]
public interface ILocalEnvironmentService {
    /**
     * detect the local environments and report if they have defects
     */
    Task<LocalEnvironment[]> GetEnvironmentsAsync();

    /**
     * write configuration to local environment installation
     */
    Task SaveConfig(LocalEnvironment environment);
}
