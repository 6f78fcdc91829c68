/*
 * Checks that the process has administrator rights and throws
 * InstallationRequiresAdministratorRightsException when it does not. It is marked Windows-only
 * because the check relies on Windows identities.
 */
using PelteTra.Components.POS.Exceptions;
using System.Runtime.Versioning;

namespace PelteTra.Components.POS.PosSetup
{
    public static class PosInstallRequirementsHandler
    {
        [SupportedOSPlatform("windows")]
        public static void Check()
        {
            if (!UACHelper.HasAdministratorRights())
            {
                throw new InstallationRequiresAdministratorRightsException();
            }
        }
    }
}
