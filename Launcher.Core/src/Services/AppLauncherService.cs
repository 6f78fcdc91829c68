/*
 * Starts an executable or a web address on a background worker, or brings its window to the front
 * if a process with a matching name is already running. Launch creates a worker that runs
 * AppLauncherBackgroundWorker. That method calls CheckFile, which can validate the path and
 * rewrite FileName to a full path, and then starts the process, waiting for it to exit when asked.
 * The worker thread writes exitCode, and Launch reads it without waiting for the worker.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Launcher.Core.Services;

/// <summary>
/// Service launch other windows application
/// </summary>
public class AppLauncherService
{
    /// You can get the process start information from Process ProcessStatInfo.
    private readonly ProcessStartInfo startInfo;

    /// <summary>
    /// Written by the worker thread and read by Launch; -1 means no exit code has been collected.
    /// </summary>
    private volatile int exitCode = -1;

    /// <summary>
    /// Every constructor overwrites this field, so the true initializer never takes effect.
    /// </summary>
    private readonly bool checkFilePathEnabled = true;

    private readonly bool waitForExitEnabled;

    /// <summary>
    /// Native call that brings the given window to the foreground; passing true for fAltTab asks
    /// for Alt+Tab-style switching.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

    public AppLauncherService(string exeName, string workingDirectory, string arguments, bool waitForExitEnabled, bool checkFilePathEnabled, bool useShellExecute)
    {
        this.waitForExitEnabled = waitForExitEnabled;
        this.checkFilePathEnabled = checkFilePathEnabled;
        this.startInfo = new ProcessStartInfo() { FileName = exeName, WorkingDirectory = workingDirectory, Arguments = arguments, UseShellExecute = useShellExecute };
    }

    /// <summary>
    /// Keeps the caller's ProcessStartInfo object itself, so the FileName rewrite in CheckFile is
    /// visible to that caller. The parameter order here differs from the first constructor.
    /// </summary>
    public AppLauncherService(ProcessStartInfo startInfo, bool checkFilePathEnabled, bool waitForExitEnabled)
    {
        this.startInfo = startInfo;
        this.waitForExitEnabled = waitForExitEnabled;
        this.checkFilePathEnabled = checkFilePathEnabled;
    }

    /// <summary>
    /// For web addresses: uses the shell, with no path check, no waiting and no working directory.
    /// </summary>
    public AppLauncherService(Uri uri) : this(uri.ToString(), "", null, false, false, true) { }

    /// <summary>
    /// Start a background thread to launch the app.
    /// </summary>
    /// <returns></returns>
    public int Launch()
    {
        // A new worker is created on every call, so IsBusy is always false here and repeated calls
        // can run at the same time.
        BackgroundWorker worker = new();
        worker.DoWork += new DoWorkEventHandler(AppLauncherBackgroundWorker);
        if (!worker.IsBusy)
        {
            exitCode = -1;
            worker.RunWorkerAsync();
        }

        // Returns immediately after scheduling the worker, so this is normally -1: no exit code yet.
        return exitCode;
    }

    public void AppLauncherBackgroundWorker(object sender, DoWorkEventArgs e)
    {
        exitCode = -1;
        // Takes the name without its folder and removes every ".exe" in it, with case-sensitive
        // matching; for example "C:\Test\notepad.exe" is looked up as "notepad".
        var activateProcess = Process.GetProcessesByName(Path.GetFileName(startInfo.FileName).Replace(".exe", ""));

        if (activateProcess.Length == 0)
        {
            exitCode = LaunchNewProcess(startInfo);
        }
        else
        {
            // When several processes share the name, only the first one returned is brought to the
            // front.
            var proc = activateProcess[0];
            if (proc != null)
            {
                SwitchToThisWindow(proc.MainWindowHandle, true);
            }
        }

        foreach (var process in activateProcess)
        {
            process.Dispose();
        }
    }

    /// <summary>
    /// Start the app that you defined, and returns the exit code of
    /// the other app. When the process is succesfull the exitcode is zero
    /// (0). The exitSuccess code is -1 when there is no need to wait for
    /// he exit code.
    /// </summary>
    /// <returns>Exit code of the procesed start</returns>
    private int LaunchNewProcess(ProcessStartInfo start)
    {
        int exitSuccess = -1;

        // Any exception thrown here ends the worker before the process starts, and this happens
        // after Launch has already returned.
        CheckFile(start);

        // Process.Start can return null when no new process is started, for example when the shell
        // hands the request to an existing one; no exit code is read in that case.
        using (var process = System.Diagnostics.Process.Start(start))
        {
            if (process != null)
            {
                if (waitForExitEnabled)
                {
                    // Blocks the worker thread, not the caller, until the started process ends.
                    process.WaitForExit();
                    exitSuccess = process.ExitCode;
                }
            }
        }

        return exitSuccess;
    }

    /// <summary>
    /// Check the directory and file name if they are correct
    /// and set the correct file name to launch.
    /// </summary>
    /// <param name="start"></param>
    /// <exception cref="Exception"></exception>
    public void CheckFile(ProcessStartInfo start)
    {
        if (checkFilePathEnabled)
        {
            // With a working directory, the file is resolved inside it; without one, FileName is
            // checked as given, relative to the current directory.
            if (!string.IsNullOrEmpty(start.WorkingDirectory))
            {
                if (!Directory.Exists(start.WorkingDirectory))
                {
                    throw new Exception($"Invalid working directory {start.WorkingDirectory}");
                }

                // For example, WorkingDirectory "C:\Test\" becomes "C:\Test", and FileName
                // "C:\Test\notepad.exe" or "notepad.exe" both resolve to "C:\Test\notepad.exe".
                var workingDirectory = start.WorkingDirectory.TrimEnd('\\');
                var filename = GetBareFileName(start.FileName, workingDirectory);
                var fullFilename = $"{workingDirectory}\\{filename}";

                if (!File.Exists(fullFilename))
                {
                    throw new Exception($"Invalid filename {start.FileName}");
                }

                // Executable path changed to full path. Workingdirectory, arguments, filename and useShellExecute does not changed.
                start.FileName = fullFilename;
            }
            else
            {
                if (!File.Exists(start.FileName))
                {
                    throw new Exception($"Invalid path {start.FileName}");
                }
            }
        }
    }

    /// <summary>
    /// Get the bare filename. First remove the working directory if
    /// the file starts with the working directory.
    /// </summary>
    /// <param name="fileName">filename to check</param>
    /// <param name="workingDirectory">workingdirectory, for example C:\Test</param>
    /// <returns>Bare filename. Fox example: notepad.exe</returns>
    private static string GetBareFileName(string fileName, string workingDirectory)
    {
        var result = fileName;

        // The comparison is case-sensitive, so a different casing of the directory leaves the full
        // name unchanged and joins it to the directory.
        if (fileName.StartsWith(workingDirectory))
        {
            result = fileName[workingDirectory.Length..].TrimStart('\\');
        }

        return result;
    }

    /// <summary>
    /// Lets callers that already have a window handle bring that window to the front without
    /// launching anything.
    /// </summary>
    public static void SwitchToProcess(nint hwnd)
    {
        SwitchToThisWindow(hwnd, true);
    }
}
