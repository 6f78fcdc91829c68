/*
 * Reports whether the current Windows identity is in the built-in Administrators role. Under UAC,
 * a process that is not elevated gets false even for an administrator account.
 */
using System.Runtime.Versioning;
using System.Security.Principal;

namespace PelteTra.Components.POS
{
    public static class UACHelper
    {
        [SupportedOSPlatform("windows")]
        public static bool HasAdministratorRights() 
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
