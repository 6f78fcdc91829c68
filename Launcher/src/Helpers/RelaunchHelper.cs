/*
 * Exposes the Win32 call that registers the process for automatic restart.
 */
using System.Runtime.InteropServices;
using WinRT.Interop;

namespace Launcher.Helpers;

internal class RelaunchHelper
{
    /// <summary>
    /// Flags combine bitwise, e.g. RESTART_NO_CRASH | RESTART_NO_HANG is 3.
    /// </summary>
    [Flags]
    internal enum RestartFlags : int
    {
        NONE = 0,
        RESTART_NO_CRASH = 1,
        RESTART_NO_HANG = 2,
        RESTART_NO_PATCH = 4,
        RESTART_NO_REBOOT = 8
    }

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    internal static extern uint RegisterApplicationRestart(string? pwzCommandLine, RestartFlags dwFlags);

}
