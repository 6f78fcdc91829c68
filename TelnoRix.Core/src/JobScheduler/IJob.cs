/*
 * Defines a job with a single Execute method, and a scheduler that registers a job to repeat at a
 * NodaTime Duration interval.
 */
using NodaTime;

namespace TelnoRix.Core.JobScheduler
{
    public interface IJob
    {
        public void Execute();
    }

    public interface IJobScheduler
    {
        void AddJob(IJob job, Duration every);
    }
}
