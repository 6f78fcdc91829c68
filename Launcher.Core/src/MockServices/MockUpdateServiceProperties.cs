/*
 * Supplies one fixed start description for the client executable, with a hard-coded working
 * directory and shell execution turned off. All three members hand back the same ProcessStartInfo
 * instance and ignore edition and version. A change a caller makes to that instance is therefore
 * seen by every later caller.
 */
using Launcher.Core.Contracts.Services;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;
using System.Diagnostics;

namespace Launcher.Core.MockServices
{
    public class MockUpdateServiceProperties : IUpdateServiceProperties
    {
        private readonly ProcessStartInfo lanmemexQStartInfo;

        public MockUpdateServiceProperties()
        {
            lanmemexQStartInfo = new ProcessStartInfo()
                              {
                                  FileName         = "LanmemexQ.exe",
                                  WorkingDirectory = "C:\\Builder\\Bin",
                                  UseShellExecute  = false
                              };
        }

        public ProcessStartInfo LanmemexQStartInfo => lanmemexQStartInfo;

        public ProcessStartInfo GetDefaultLanmemexQProcessStartInfo()
        {
            return lanmemexQStartInfo;
        }

        public ProcessStartInfo LanmemexQStartInfoLauncherVersion(MidetraEdition edition, VersionNumber versionNumber)
        {
            return lanmemexQStartInfo;
        }
    }
}
