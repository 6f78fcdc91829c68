using System;
using Microsoft.Extensions.Logging;

namespace TelnoRix.Core.Self;

public class CheckUpdateStateUseCase : ICheckUpdateStateUseCase
{
    private readonly ISelfUpdateStateFile stateFile;
    private readonly ISelfInformation information;
    private readonly ILogger<CheckUpdateStateUseCase> logger;

    public CheckUpdateStateUseCase(ISelfUpdateStateFile stateFile, ISelfInformation information, ILogger<CheckUpdateStateUseCase> logger)
    {
        this.stateFile = stateFile;
        this.information = information;
        this.logger = logger;
    }

    /**
     * Checks update state from state file, handle:
     *   - if update completed, clear update state file
     *   - if invalid state, clear state file
     *   - if update done more than 2 minutes ago and not completed, clear state file (and endup in failure state)
     *
     *  @returns true if an update is ongoing and completion could not yet be determined
     */
    public bool Handle()
    {
        SelfUpdateState state = stateFile.Load();
        if (!state.IsUpdating)
            return false;

		if(state.ToVersion is null)
        {
			logger.LogInformation($"Clearing invalid update state.");
			ClearUpdateState();
            return false;
		}

        if (state.ToVersion == information.Version)
        {
            logger.LogInformation($"Update from {state.FromVersion} to {state.ToVersion} completed.");
            ClearUpdateState();
            return false;
        }

        var timeSinceUpdate = (DateTime.Now - state.Started).Value;
        if (timeSinceUpdate > TimeSpan.FromSeconds(120))
        {
            // Update has taken way too long
            logger.LogError($"Update from {state.FromVersion} to {state.ToVersion} failed we are on version {information.Version}.");
            ClearUpdateState();
            return false;
        }

        return true;
    }

    private void ClearUpdateState()
    {
        stateFile.Save(new SelfUpdateState() { IsUpdating = false });
    }
}
