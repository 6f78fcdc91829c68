/*
 * Brings an already running process's main window to the front, restoring it first if it is
 * minimized so it does not stay collapsed on the taskbar.
 */

using Launcher.Contracts.Services;

using Microsoft.UI.Dispatching;
using Microsoft.Win32;

using Windows.Graphics;

using WinRT;
using System.Runtime.InteropServices;

namespace Launcher.Helpers;

internal class AppProcessHelper
{
    [DllImport("User32.dll")]
    private static extern bool SetForegroundWindow(IntPtr handle);

    [DllImport("User32.dll")]
    private static extern bool ShowWindow(IntPtr handle, int nCmdShow);

    [DllImport("User32.dll")]
    private static extern bool IsIconic(IntPtr handle);

    const int SW_RESTORE = 9;

    /// <summary>
    /// The id comes from the other app instance; GetProcessById throws if that process has already
    /// exited.
    /// </summary>
    internal static void SetForegroundWindow(int processId)
    {
        IntPtr windowHandle = System.Diagnostics.Process.GetProcessById(processId).MainWindowHandle;

        // Get the icon status
        if (IsIconic(windowHandle))
        {
            // Restore if iconized (minimized)
            ShowWindow(windowHandle, SW_RESTORE);
        }

        // Finally bring it forwards
        SetForegroundWindow(windowHandle);
    }
}
