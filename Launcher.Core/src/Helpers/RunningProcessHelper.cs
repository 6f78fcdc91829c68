/*
 * Looks up running processes by a fixed name, either to refuse to continue when one exists or to
 * bring an existing one forward.
 */
using System.Diagnostics;
using Launcher.Core.Exceptions;
using Launcher.Core.Services;

namespace Launcher.Core.Helpers
{
    public static class RunningProcessHelper
    {
        public static void CheckLanmemexQRunningState()
        {
            CheckProcessRunningState("LanmemexQ");
        }

        private static void CheckProcessRunningState(string processName)
        {
            // GetProcessesByName takes the bare process name without the .exe extension, and any
            // matching instance counts.
            var processes = Process.GetProcessesByName(processName);

            if (processes.Length > 0)
            {
                throw new ProcessIsRunningException(processName);
            }
        }

        public static void SwitchToLanmemexQIfRunning()
        {
            SwitchToProcessIfRunning("LanmemexQ");
        }

        private static void SwitchToProcessIfRunning(string processName)
        {
            var processes = Process.GetProcessesByName(processName);

            if (processes.Length > 0 && processes[0] != null)
            {
                // Only the first match is switched to, and its window handle is passed on as is.
                AppLauncherService.SwitchToProcess(processes[0].MainWindowHandle);
            }
        }
    }
}
