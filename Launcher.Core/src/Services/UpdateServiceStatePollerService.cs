/*
 * Polls the update service state on a timer until a connection is seen. Start raises the start
 * event with a waiting text and enables the timer. On each tick the poller asks the state info
 * service, and a connected state stops the timer and raises the end event with that state. Stop
 * without arguments ends polling with an unknown-state text instead. The timer's Enabled flag is
 * the only running state.
 */
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using Microsoft.Extensions.Configuration;
using PelteTra.Components.POS.PosSetup.Models;
using System;

namespace Launcher.Core.Services
{
    public class UpdateServiceStatePollerService : IUpdateServiceStatePollerService
    {
        public event UpdateServiceStatePollingEventHandler OnUpdateServiceStatePollingStart;

        public event UpdateServiceStatePollingEventHandler OnUpdateServiceStatePollingEnd;

        private readonly IResourceLoaderService _resourceLoaderService;
        private readonly UpdateServiceStatePollerSettings settings;
        private readonly ITimer _timer;
        private readonly IUpdateServiceStateInfoService _updateServiceInfoService;

        public UpdateServiceStatePollerService(
            ITimer timer, 
            IConfiguration configuration, 
            IResourceLoaderService resourceLoaderService,
            IUpdateServiceStateInfoService updateServiceInfoService)
        {
            _resourceLoaderService = resourceLoaderService;
            _updateServiceInfoService = updateServiceInfoService;
            settings = new UpdateServiceStatePollerSettings(new LauncherConfigurationHandler(configuration));

            _timer = timer;
            _timer.Enabled = false;
            // The configured seconds are converted to milliseconds, so 5 seconds gives an interval
            // of 5000.
            _timer.Interval = TimeSpan.FromSeconds(settings.GetPollTimeoutInSeconds()).TotalMilliseconds;
            _timer.TimerIntervalElapsed += TimerIntervalElapsed;
        }

        private void TimerIntervalElapsed(object sender, DateTime dateTime)
        {
            DoPoll();
        }

        private void DoPoll()
        {
            var updateServiceState = _updateServiceInfoService.GetUpdateServiceStateInfo();

            // A state that is not connected is ignored, and polling continues on the next tick
            // with no limit.
            if (updateServiceState.IsConnected)
            {
                Stop(updateServiceState);
            }
        }

        public void Start()
        {
            // The start event is raised before the timer runs, so listeners can show the waiting
            // text before any poll result.
            OnUpdateServiceStatePollingStart?.Invoke(GetStartState());

            _timer.Enabled = true;
            _timer.Start();
        }

        private UpdateServiceStateInfo GetStartState() => new UpdateServiceStateInfo
        {
            HasValidState = false,
            AvailableUpdateText = _resourceLoaderService.GetString("WaitingForService")
        };

        private UpdateServiceStateInfo GetUnknownState() => new UpdateServiceStateInfo
        {
            HasValidState = false,
            AvailableUpdateText = _resourceLoaderService.GetString("Unknown")
        };

        public void Stop()
        {
            Stop(GetUnknownState());
        }

        public void Stop(UpdateServiceStateInfo state)
        {
            // Checking Enabled makes the end event fire once per run, and stopping an idle poller
            // raises nothing.
            if (_timer.Enabled)
            {
                _timer.Stop();
                _timer.Enabled = false;
                OnUpdateServiceStatePollingEnd?.Invoke(state);
            }
        }

        public bool IsRunning()
        {
            return _timer.Enabled;
        }
    }
}
