/*
 * Poller contract with start, stop and a running check, and events that carry the
 * UpdateServiceStateInfo when polling starts and ends.
 */
using Launcher.Core.Models;

namespace Launcher.Core.Contracts.Services
{
    public interface IUpdateServiceStatePollerService
    {
        event UpdateServiceStatePollingEventHandler OnUpdateServiceStatePollingStart;
        event UpdateServiceStatePollingEventHandler OnUpdateServiceStatePollingEnd;

        void Start();
        void Stop();
        bool IsRunning();
    }
}
