/*
 * Reads the poll timeout and poll period for the update-service state poller from launcher
 * configuration, with defaults of 5 and 30 seconds.
 */
using Launcher.Core.Services;

namespace Launcher.Core.Models
{
    public class UpdateServiceStatePollerSettings
    {
        public const int DefaultPollTimeoutInSeconds = 5;
        public const int DefaultPollPeriodInSeconds = 30;
        private readonly LauncherConfigurationHandler _configuration;

        public UpdateServiceStatePollerSettings(LauncherConfigurationHandler configuration)
        {
            this._configuration = configuration;
        }

        public int GetPollTimeoutInSeconds()
        {
            int pollTimeoutInSeconds = DefaultPollTimeoutInSeconds;
            var settingsValue = _configuration.GetSetting("UpdateServiceStatePollTimeOutInSeconds");
            // A null, blank or non-integer value keeps the default. A parsed value is used as is,
            // so 0 or a negative number passes through unchanged.
            if (!string.IsNullOrWhiteSpace(settingsValue))
            {
                int pollTimeOutValue;
                if (int.TryParse(settingsValue, out pollTimeOutValue))
                {
                    // Example: a setting of "10" gives 10, while "ten" gives 5.
                    pollTimeoutInSeconds = pollTimeOutValue;
                }
            }
            return pollTimeoutInSeconds;
        }

        public int GetPollPeriodInSeconds()
        {
            int pollPeriodInSeconds = DefaultPollPeriodInSeconds;
            var settingsValue = _configuration.GetSetting("UpdateServiceStatePollPeriodInSeconds");
            // Same rules as the timeout: "45" gives 45, and an empty or unparsable value gives 30.
            if (!string.IsNullOrWhiteSpace(settingsValue))
            {
                int pollPeriodValue;
                if (int.TryParse(settingsValue, out pollPeriodValue))
                {
                    pollPeriodInSeconds = pollPeriodValue;
                }
            }
            return pollPeriodInSeconds;
        }
    }
}
