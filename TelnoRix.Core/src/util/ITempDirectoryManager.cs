using System.Diagnostics.CodeAnalysis;
using TelnoRix.Core.model;
using TelnoRix.Core.services;

namespace TelnoRix.Core.util;

/**
 * Provides access centralized access to a temporary directory
 */
[SuppressMessage("ReSharper", "ConvertToPrimaryConstructor")]
public interface ITempDirectoryManager {
    string GetTempPath();

    void Clean();
}
