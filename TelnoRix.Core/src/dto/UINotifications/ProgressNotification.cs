/*
 * Timestamped progress report for a process. Step of MaxSteps and Progress of MaxProgress are two
 * separate counters, for example step 2 of 5 at 40 of 100. The constructor stores all values
 * without checks.
 */
namespace TelnoRix.Core.dto.UINotifications
{
    public class ProgressNotification : UINotification
    {
        public string ProcessId { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
        public int Step { get; set; }
        public int MaxSteps { get; set; }
        public int Progress { get; set; }
        public int MaxProgress { get; set; }

        public ProgressNotification(string processId, string message, int step, int maxSteps, int progress, int maxProgress)
        {
            ProcessId = processId;
            Message = message;
            Step = step;
            MaxSteps = maxSteps;
            Progress = progress;
            MaxProgress = maxProgress;
        }
    }
}
