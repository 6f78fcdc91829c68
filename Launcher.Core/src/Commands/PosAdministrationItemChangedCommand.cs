/*
 * Command that switches the launcher to the administration passed as its parameter. Execute
 * ignores a parameter that is null, is not an IAdministration, or has no ConfigId. Otherwise it
 * asks the environment service to switch to that id, and only when the switch returns true does it
 * tell PosAdministrationHandler which administration is current. Exceptions from either call go to
 * the handler's exception hook.
 */
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using PelteTra.Components.POS.PosSetup;
using PelteTra.Components.POS.PosSetup.Models;
using System;
using System.Windows.Input;

namespace Launcher.Core.Commands
{
    public class PosAdministrationItemChangedCommand : ICommand
    {
        private readonly ILauncherEnvironmentService launcherEnvironmentService;

        public event EventHandler CanExecuteChanged;

        public PosAdministrationItemChangedCommand(ILauncherEnvironmentService launcherEnvironmentService)
        {
            this.launcherEnvironmentService = launcherEnvironmentService;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is IAdministration administration)
                {
                    if (administration.ConfigId.HasValue)
                    {
                        try
                        {
                            // The Guid overload reports success as a bool; a false result leaves
                            // the handler unchanged and raises no error.
                            if (launcherEnvironmentService.SwitchEnvironment(administration.ConfigId.Value))
                            {
                                PosAdministrationHandler.Instance.SetLanmemexQAdministration(administration.ConfigId.Value);
                            }
                        }
                        catch (Exception ex)
                        {
                            PosAdministrationHandler.Instance.InvokeHandlePosAdministrationException(ex);
                        }
                    }
                }
            }
        }
    }
}
