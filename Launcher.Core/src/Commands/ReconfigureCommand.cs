/*
 * Command that always allows execution and forwards the command parameter, page key and clear flag
 * to the navigation service, in the same way as OpenPageCommand.
 */
using System;
using System.Windows.Input;

namespace Launcher.Core.Commands
{
    public class ReconfigureCommand : ICommand
    {
        private readonly ICommandNavigationService navigationService;
        private readonly string pageKey;
        private readonly bool clearNavigation;
        public event EventHandler CanExecuteChanged;

        public ReconfigureCommand(string pageKey, bool clearNavigation, ICommandNavigationService navigationService)
        {
            this.pageKey = pageKey;
            this.clearNavigation = clearNavigation;
            this.navigationService = navigationService;
        }
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The bool returned by the navigation is ignored, so this method shows no sign of a
            // failed navigation.
            navigationService.NavigateToCommand(pageKey, parameter, clearNavigation);
        }
    }
}
