/*
 * Simulates an update run for UI work without the update service. Reset stores the request and
 * target text, then starts a BackgroundWorker that reports 40 ticks over about four seconds. Each
 * report becomes an UpdateProgress with a step number, Dutch detail text and a message. That
 * progress is stored for the bound properties and raised through OnUpdateProgressEvent. The last
 * tick, at 100 percent, also raises OnUpdateFinishedEvent with step 5. Property change names are
 * passed as strings and must match the property names below.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using TelnoRix.UpdateServiceFrontendProtocol;

namespace Launcher.Core.MockServices
{
    public class MockUpdateProgressService : IUpdateProgressService, INotifyPropertyChanged
    {
        private UpdateProgress updateProgress;
        private readonly BackgroundWorker UpdateProgressWorker;
        private InstallUpdateRequest installUpdateRequest;
        private string updateToVersionText = "Mock-52.1.2";

        public MockUpdateProgressService()
        {
            installUpdateRequest = new InstallUpdateRequest();
            updateProgress = new UpdateProgress(0, 0, string.Empty, string.Empty, string.Empty);
            UpdateProgressWorker = new BackgroundWorker();
            UpdateProgressWorker.DoWork += UpdateProgressWorker_DoWork;
            UpdateProgressWorker.ProgressChanged += UpdateProgressWorker_ProgressChanged;
            // ReportProgress throws unless WorkerReportsProgress is true, so this must be set
            // before the worker runs.
            UpdateProgressWorker.WorkerReportsProgress = true;
        }

        private void UpdateProgressWorker_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            // Percent bands map to steps as follows. 0–49 gives step 1, with 0–24 bumped up from
            // 0. 50–74 gives step 2 and 75–99 gives step 3. Only 100 reaches step 4.
            var uiStep = e.ProgressPercentage / 25;

            if (uiStep == 0)
            {
                uiStep = 1;
            }

            var updateDetails = string.Empty;
            var updateAdvertisement = string.Empty;

            if (uiStep == 1)
            {
                // The file counter climbs with the percentage, so 2 percent shows file 1 and 45
                // percent shows file 5.
                updateDetails = $"Downloaden bestand {e.ProgressPercentage / 10 + 1} van 5";
                updateAdvertisement = "Neem even de tijd om de releasenotes van de nieuwe versie door te nemen.";
            }
            else if (uiStep == 2)
            {
                updateDetails = "Installatie LanmemexQ bezig";
                updateAdvertisement = "We zijn geweldig en we zijn nu de tofste kassa van de wereld voor je aan het installeren";
            }
            else if (uiStep == 3)
            {
                updateDetails = "Uitvoeren database wijzigingen";
                updateAdvertisement = "Nog heel even en dan kun je de nieuwste versie van onze kassa in gebruik nemen";
            }
            else if (uiStep == 4)
            {
                updateDetails = "Update is klaar";
                updateAdvertisement = "Veel plezier met het werken met deze nieuwe kassaversie";

                // The finished event fires before the step 4 progress event below, so listeners
                // see completion first.
                FinishUpdate();
            }

            var percentage = e.ProgressPercentage;
            var stepName = $"Stap {uiStep}";

            var progress = new UpdateProgress(percentage, uiStep, stepName, updateDetails, updateAdvertisement);
            InvokeUpdateProgress(progress);
        }

        private void UpdateProgressWorker_DoWork(object sender,
            DoWorkEventArgs e)
        {
            for (var progress = 1; progress <= 40; progress++)
            {
                if (UpdateProgressWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Thread.Sleep(100);
                // Convert.ToInt16 rounds halves to even, so ticks 1, 2 and 3 report 2, 5 and 8
                // percent, and tick 40 reports exactly 100.
                UpdateProgressWorker.ReportProgress(Convert.ToInt16(progress * 2.5));
            }
        }

        public void Reset(InstallUpdateRequest installUpdateRequest, string updateTargetText)
        {
            this.installUpdateRequest = installUpdateRequest;
            updateToVersionText = updateTargetText;

            // While a run is in progress, the new request and text are stored but no second run
            // starts.
            if (!UpdateProgressWorker.IsBusy)
            {
                UpdateProgressWorker.RunWorkerAsync(this);
            }
        }

        public void FinishUpdate()
        {
            InvokeUpdateFinished(new UpdateProgress(100, 5, "Finished", string.Empty, string.Empty));
        }

        /// <summary>
        /// Stores the progress and raises the property changes before the event, so event handlers
        /// that read the properties see the new values.
        /// </summary>
        public void InvokeUpdateProgress(UpdateProgress progress)
        {
            UpdateProgress(progress);
            OnUpdateProgressEvent?.Invoke(progress);
        }

        public void UpdateProgress(UpdateProgress newUpdateProgress)
        {
            updateProgress = newUpdateProgress;
            OnPropertyChanged("UpdateProgressStep");
            OnPropertyChanged("UpdateProgressPercentage");
            OnPropertyChanged("UpdateProgressStepDescription");
            OnPropertyChanged("UpdateProgressStepUpdateDetails");
            OnPropertyChanged("UpdateProgressStepUpdateAds");
        }

        public void InvokeUpdateFinished(UpdateProgress progress)
        {
            OnUpdateFinishedEvent?.Invoke(progress);
        }

        public string UpdateToVersionText => updateToVersionText;

        public InstallUpdateRequest InstallUpdateRequest => installUpdateRequest;

        public int UpdateProgressPercentage => Convert.ToInt16(updateProgress.Percentage);

        public int UpdateProgressStep => updateProgress.Step;

        public string UpdateProgressStepDescription => updateProgress.StepDescription;

        public string UpdateProgressStepUpdateDetails => updateProgress.UpdateDetails;

        public string UpdateProgressStepUpdateAds => updateProgress.UpdateAds;

        public event PropertyChangedEventHandler PropertyChanged;

        public event UpdateProgressEventHandler OnUpdateProgressEvent;

        public event UpdateProgressEventHandler OnUpdateFinishedEvent;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Changes only the details text of the current progress and re-raises the progress event
        /// with that same object.
        /// </summary>
        public void InvokeUpdateMessage(string progressMessage)
        {
            updateProgress.UpdateDetails = progressMessage;
            OnPropertyChanged("UpdateProgressStepUpdateDetails");
            OnUpdateProgressEvent?.Invoke(updateProgress);
        }
    }
}
