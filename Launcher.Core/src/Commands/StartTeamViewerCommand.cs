/*
 * Launch command for the remote-assistance process; its start info is read once from the settings
 * service at construction and is never refreshed.
 */
using Launcher.Core.Contracts.Services;

namespace Launcher.Core.Commands
{
    public class StartTeamViewerCommand : AppLaunchCommand
    {
        public StartTeamViewerCommand(ILauncherSettingsService settingsService)
        {
            this.processStartInfo = settingsService.RemoteAssistanceProcess;
        }

        public override void RefreshProcessStartInfo()
        {
            //no action needed
        }
    }
}
