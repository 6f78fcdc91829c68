using Microsoft.Extensions.Logging;
using NodaTime;

namespace TelnoRix.Core.JobScheduler
{
    /// <summary>
    /// Runs each added job on its own background task, once every interval after it was added. A
    /// failing run is logged and the next one still comes; disposing stops all jobs.
    /// </summary>
    public sealed class PeriodicJobScheduler : IJobScheduler, IDisposable
    {
        private readonly ILogger<PeriodicJobScheduler> logger;
        private readonly List<PeriodicTimer> timers = new List<PeriodicTimer>();

        public PeriodicJobScheduler(ILogger<PeriodicJobScheduler> logger)
        {
            this.logger = logger;
        }

        public void AddJob(IJob job, Duration every)
        {
            var timer = new PeriodicTimer(every.ToTimeSpan());
            lock (timers)
            {
                timers.Add(timer);
            }

            _ = Task.Run(async () =>
            {
                while (await timer.WaitForNextTickAsync())
                {
                    try
                    {
                        job.Execute();
                    }
                    catch (Exception ex)
                    {
                        logger.LogError(ex, "Job {job} failed", job.GetType().Name);
                    }
                }
            });
        }

        public void Dispose()
        {
            lock (timers)
            {
                timers.ForEach(timer => timer.Dispose());
            }
        }
    }
}
