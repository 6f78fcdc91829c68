/*
 * Base command that starts a process from processStartInfo. CanExecute asks the subclass to
 * rebuild that start info and always returns true; Execute hands a non-null start info to
 * AppLauncherService.
 */
using Launcher.Core.Services;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Launcher.Core.Commands
{
    public abstract class AppLaunchCommand : ICommand
    {
        protected ProcessStartInfo processStartInfo;
        public abstract void RefreshProcessStartInfo();

        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            // Each CanExecute call rebuilds the start info before Execute reads it.
            RefreshProcessStartInfo();
            return true;
        }

        public void Execute(object parameter)
        {
            if (processStartInfo != null)
            {
                new AppLauncherService(processStartInfo, true, true).Launch();
            }
        }
    }
}
