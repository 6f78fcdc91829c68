/*
 * Read-only facts about the running application: its version, install path and common application
 * data path.
 */
using TelnoRix.Core.model;

namespace TelnoRix.Core.Self;

public interface ISelfInformation
{
    public VersionNumber Version { get; }
    public String InstallPath { get; }
    public String CommonAppDataPath { get; }
}
