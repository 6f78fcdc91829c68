/*
 * Runs one update pass, but only when the update-state check returns false. The service first
 * tries to update itself. If no self-update starts, it checks every active local environment for
 * newer register software and notifies the user interface for each environment that has updates.
 * Failures in either stage are logged and not rethrown.
 */
using Microsoft.Extensions.Logging;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.JobScheduler;
using TelnoRix.Core.model;
using TelnoRix.Core.Self;
using TelnoRix.Core.util;
using System.Threading.Tasks;

namespace TelnoRix.Core
{
    public class UpdateCheckJob : IJob
    {
        private readonly ISelfUpdateUseCase selfUpdateUseCase;
        private readonly ICheckUpdateStateUseCase checkUpdateStateUseCase;
        private readonly ILogger<UpdateCheckJob> logger;
        private readonly ILocalEnvironmentService localEnvironments;
        private readonly ICheckForEnvironmentUpdatesUseCase checkEnvUpdates;
        private readonly IUINotificationService uiNotificationService;

        public UpdateCheckJob(ISelfUpdateUseCase selfUpdateUseCase,
            ILogger<UpdateCheckJob> logger,
            ICheckUpdateStateUseCase checkUpdateStateUseCase,
            ILocalEnvironmentService localEnvironments,
            ICheckForEnvironmentUpdatesUseCase checkEnvUpdates,
            IUINotificationService uINotificationService
            )
        {
            this.selfUpdateUseCase = selfUpdateUseCase;
            this.logger = logger;
            this.checkUpdateStateUseCase = checkUpdateStateUseCase;
            this.localEnvironments = localEnvironments;
            this.checkEnvUpdates = checkEnvUpdates;
            this.uiNotificationService = uINotificationService;
        }

        public void Execute()
        {
            // The whole pass is skipped when Handle returns true.
            if (!checkUpdateStateUseCase.Handle())
            {
                // Execute is synchronous, so it blocks the calling thread until the async pass
                // completes.
                ExecuteAsync().GetAwaiter().GetResult();
            }
        }

        private async Task ExecuteAsync()
        {
            logger.LogInformation("Started CheckEnvironmentsForUpdates job");

            // A failed self-update is logged and counts as not updating, so the environment check
            // still runs after it.
            var updating = await DoSelfUpdate();

            if (!updating)
            {
                await DoCheckEnvironmentsForUpdates();
            }
        }

        private async Task DoCheckEnvironmentsForUpdates()
        {
            try
            {
                await CheckEnvironmentsForUpdates();
            }
            catch (System.Exception ex)
            {
                logger.LogError(ex, "CheckEnvironmentsForUpdates Failure");
            }
        }

        private async Task<bool> DoSelfUpdate()
        {
            bool updating = false;
            try
            {
                updating = await selfUpdateUseCase.HandleAsync();
            }
            catch (System.Exception ex)
            {
                logger.LogError(ex, "SelfUpdate Failure");
            }

            return updating;
        }

        private async Task CheckEnvironmentsForUpdates()
        {
            var envs = await localEnvironments.GetEnvironmentsAsync();
            bool hasActiveEnvironment = false;
            foreach (var env in envs)
            {
                if (env.Active)
                {
                    hasActiveEnvironment = true;
                    await checkEnvUpdates.Check(env);
                    // Check has just refilled AvailableUpdates, so the count reflects this pass
                    // only.
                    if (env.AvailableUpdates.Count > 0)
                    {
                        // An environment without a cloud environment is reported with id zero.
                        uiNotificationService.SendUpdateAvailableNotification(
                            (int)(env.CloudEnvironment?.Id ?? 0), env.Administration.Id, env.AvailableUpdates);
                    }
                }
            }

            // Also logged as an error when the service returns no environments at all.
            if (!hasActiveEnvironment)
            {
                logger.LogError("No active environments found while checking environments for updates");
            }
        }
    }
}
