/*
 * Command that always allows execution and navigates to the page key given at construction.
 */
using System;
using System.Windows.Input;

namespace Launcher.Core.Commands
{
    public class OpenPageCommand : ICommand
    {
        private readonly ICommandNavigationService navigationService;
        private readonly string pageKey;
        private readonly bool clearNavigation;

        public event EventHandler CanExecuteChanged;

        public OpenPageCommand(string pageKey, bool clearNavigation, ICommandNavigationService navigationService)
        {
            this.pageKey = pageKey;
            this.clearNavigation = clearNavigation;
            this.navigationService= navigationService;
        }
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The command parameter is passed on unchanged together with the stored page key and
            // clear flag; the bool result of the navigation is discarded.
            navigationService.NavigateToCommand(pageKey, parameter, clearNavigation);
        }
    }
}
