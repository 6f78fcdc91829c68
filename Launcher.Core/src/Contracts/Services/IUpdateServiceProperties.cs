/*
 * Source of POS start info: a fixed one, one for a given edition and version, and a default that
 * StartPosCommand falls back to.
 */
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.model;
using System.Diagnostics;

namespace Launcher.Core.Contracts.Services
{
    public interface IUpdateServiceProperties
    {
        ProcessStartInfo LanmemexQStartInfo { get; }
        ProcessStartInfo LanmemexQStartInfoLauncherVersion(MidetraEdition edition, VersionNumber versionNumber);
        ProcessStartInfo GetDefaultLanmemexQProcessStartInfo();
    }
}
