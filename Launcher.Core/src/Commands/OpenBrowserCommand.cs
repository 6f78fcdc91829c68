/*
 * Command that opens a fixed URL through AppLauncherService and is always executable.
 */
using Launcher.Core.Services;
using System;
using System.Windows.Input;

namespace Launcher.Core.Commands
{
    public class OpenBrowserCommand : ICommand
    {
        private readonly Uri uri;

        public event EventHandler CanExecuteChanged;

        public OpenBrowserCommand(string url)
        {
            // The URL is parsed once, here, so a malformed or relative string throws when the
            // command is built rather than when it runs.
            uri = new Uri(url);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            new AppLauncherService(uri).Launch();
        }
    }
}
