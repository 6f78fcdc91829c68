/*
 * Command that starts an update and opens the update page. CanExecute validates the POS state,
 * reads the update-service state, broadcasts it through PosAdministrationHandler, and enables the
 * command only when updates are available. Execute starts the update, then navigates, and sends
 * any exception to the same handler.
 */
using Launcher.Core.Contracts.Services;
using PelteTra.Components.POS.PosSetup;
using System;
using System.Windows.Input;

namespace Launcher.Core.Commands
{
    public class OpenUpdatePageCommand : ICommand
    {
        private readonly ICommandNavigationService navigationService;
        private readonly string pageKey;
        private readonly bool clearNavigation;
        private readonly ILauncherEnvironmentService launcherEnvironmentService;
        private readonly IUpdateServiceStateInfoService updateServiceStateInfoService;

        public event EventHandler CanExecuteChanged;

        public OpenUpdatePageCommand(string pageKey, bool clearNavigation, ICommandNavigationService navigationService,
            ILauncherEnvironmentService launcherEnvironmentService, IUpdateServiceStateInfoService updateServiceStateInfoService)
        {
            this.pageKey = pageKey;
            this.clearNavigation = clearNavigation;
            this.navigationService = navigationService;
            this.launcherEnvironmentService = launcherEnvironmentService;
            this.updateServiceStateInfoService = updateServiceStateInfoService;
        }

        public bool CanExecute(object parameter)
        {
            // Validation runs before the state is read, and CanExecute has no try block, so an
            // exception thrown here reaches its caller, unlike in Execute.
            updateServiceStateInfoService.ValidateLanmemexQStateForUpdate();
            var info = updateServiceStateInfoService.GetUpdateServiceStateInfo();
            PosAdministrationHandler.Instance.InvokeUpdateServiceStateChanged(info);
            return info.HasAvailableUpdates;
        }

        public void Execute(object parameter)
        {
            try
            {
                // StartUpdate runs before navigation, so if it throws the page is not opened and
                // the handler receives the exception instead; its returned state is not used.
                updateServiceStateInfoService.StartUpdate();
                navigationService.NavigateToCommand(pageKey, parameter, clearNavigation);
            }
            catch (Exception ex)
            {
                PosAdministrationHandler.Instance.InvokeHandlePosAdministrationException(ex);
            }
        }
    }
}
