/*
 * Keeps a single launcher instance through AppInstance keys: the first process to register the key
 * keeps running, and any later one forwards its activation to it. When forwarding fails, the later
 * process focuses the existing window and throws ExitAppInstanceException, so its caller can shut
 * it down.
 */
using Launcher.Core.Exceptions;
using Microsoft.Windows.AppLifecycle;

namespace Launcher.Helpers;

internal class AppRedirection
{
    // always make sure the app key is unique, it could clash with other apps using AppInstance
    // a better way is to use this format: [Company].[Product].[Subproduct].
    // You should only have one 'Default' app key in each package.
    // NOTE: this is case sensitive
    private const string randomAppKey = "aa0142d612d1b3689174ef6b8dc19361d5aeef1f";

    /// <summary>
    /// Returns false for the instance that owns the key and true after a successful redirect; a
    /// failed redirect ends in the exception instead of a return value.
    /// </summary>
    public static bool EnsureSingleInstance()
    {
        bool result = false;

        var args = AppInstance.GetCurrent().GetActivatedEventArgs();

        // Note: This key has to be unique from other apps (check comment above)
        AppInstance keyInstance = AppInstance.FindOrRegisterForKey(randomAppKey);

        if (keyInstance.IsCurrent)
        {
            keyInstance.Activated += OnActivated;
        }
        else
        {
            result = true;
            RedirectActivationTo(args, keyInstance);
        }

        return result;
    }

    private static void OnActivated(object? sender, AppActivationArguments args)
    {
    }

    public static void RedirectActivationTo(AppActivationArguments args, AppInstance keyInstance)
    {
        if (!ThreadedRedirectActivationTo(args, keyInstance))
        {
            // NOTE: We cannot close here, close the app later
            AppProcessHelper.SetForegroundWindow((int)keyInstance.ProcessId);
            throw new Launcher.Core.Exceptions.ExitAppInstanceException();
            
        }
    }

    public static bool ThreadedRedirectActivationTo(AppActivationArguments args, AppInstance keyInstance)
    {
        // Runs the async redirect on a pool thread and blocks until it finishes, so the caller
        // gets a plain bool; any exception during the redirect becomes false.
        Semaphore redirectSemaphore = new Semaphore(0, 1);

        bool isRedirectActivation = Task.Run(() =>
        {
            try
            {
                keyInstance.RedirectActivationToAsync(args).AsTask().Wait();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                redirectSemaphore.Release();
            }
        }).Result;

        redirectSemaphore.WaitOne();

        return isRedirectActivation;
    }
}
