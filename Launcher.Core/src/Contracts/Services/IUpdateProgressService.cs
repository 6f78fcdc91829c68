/*
 * Contract holding the state of an update install: the request and target version text set by
 * Reset, the progress percentage, step and texts, calls that report progress or a message or
 * finish the update, and progress and finish events that both carry UpdateProgress.
 */
using Launcher.Core.Models;
using TelnoRix.UpdateServiceFrontendProtocol;

namespace Launcher.Core.Contracts.Services
{
    public interface IUpdateProgressService
    {
        InstallUpdateRequest InstallUpdateRequest { get; }

        string UpdateToVersionText { get; }

        /// <summary>
        /// An int here, whereas UpdateProgress carries its percentage as a double.
        /// </summary>
        int UpdateProgressPercentage { get; }

        int UpdateProgressStep { get; }

        string UpdateProgressStepDescription { get; }

        string UpdateProgressStepUpdateDetails { get; }

        string UpdateProgressStepUpdateAds { get; }

        event UpdateProgressEventHandler OnUpdateProgressEvent;

        void Reset(InstallUpdateRequest request, string UpdateToVersionText);

        void InvokeUpdateProgress(UpdateProgress progress);

        void InvokeUpdateMessage(string progressMessage);

        void FinishUpdate();

        event UpdateProgressEventHandler OnUpdateFinishedEvent;
    }
}
