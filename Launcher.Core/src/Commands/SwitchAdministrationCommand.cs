/*
 * Command that may switch the launcher environment and then navigates. The environment is fixed at
 * construction. Execute switches to it only when it is not null, then always forwards the page
 * key, parameter and clear flag, so navigation happens even when no switch takes place.
 */
using System;
using System.Windows.Input;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;

namespace Launcher.Core.Commands
{
    public class SwitchAdministrationCommand : ICommand
    {
        private readonly ICommandNavigationService navigationService;
        private readonly ILauncherEnvironmentService launcherEnvironmentService;
        private readonly ILauncherEnvironment launcherEnvironment;
        private readonly string pageKey;
        private readonly bool clearNavigation;

        public event EventHandler CanExecuteChanged;

        public SwitchAdministrationCommand(string pageKey, bool clearNavigation, ICommandNavigationService navigationService,
            ILauncherEnvironmentService launcherEnvironmentService, ILauncherEnvironment launcherEnvironment)
        {
            this.pageKey = pageKey;
            this.clearNavigation = clearNavigation;
            this.navigationService = navigationService;
            this.launcherEnvironmentService = launcherEnvironmentService;
            this.launcherEnvironment = launcherEnvironment;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (launcherEnvironment != null)
            {
                // The switch runs first and nothing catches its exceptions, so if it throws, no
                // navigation takes place.
                launcherEnvironmentService.SwitchEnvironment(launcherEnvironment);
            }
            navigationService.NavigateToCommand(pageKey, parameter, clearNavigation);
        }
    }
}
