/*
 * Keeps the latest UpdateProgress of a package update and republishes it in two ways: as
 * property-change notifications for bound views, and as progress or finished events for code
 * subscribers. Reset stores the request and target version text and zeroes the progress. Later
 * changes arrive through InvokeUpdateProgress, or as message-only changes through
 * InvokeUpdateMessage, and FinishUpdate raises the finished event with a 100 percent, step 5
 * value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using TelnoRix.UpdateServiceFrontendProtocol;

namespace Launcher.Core.Services;

public class UpdateProgressService : IUpdateProgressService, INotifyPropertyChanged
{
    private UpdateProgress updateProgress;

    public event PropertyChangedEventHandler? PropertyChanged;
    public event UpdateProgressEventHandler? OnUpdateProgressEvent;
    public event UpdateProgressEventHandler? OnUpdateFinishedEvent;

    private InstallUpdateRequest installUpdateRequest;

    private string updateToVersionText = "";

    public UpdateProgressService()
    {
        this.updateProgress = new UpdateProgress(0, 0, "", "", "");
    }

    /// <summary>
    /// When Reset has not yet stored a request, each read returns a new empty one.
    /// </summary>
    public InstallUpdateRequest InstallUpdateRequest => this.installUpdateRequest ?? new InstallUpdateRequest();

    public void Reset(InstallUpdateRequest installUpdateRequest, string updateTargetVersion)
    {
        this.installUpdateRequest = installUpdateRequest;
        this.updateToVersionText = updateTargetVersion;
        UpdateProgress initialProgress = new(0, 0, "", "", "");
        // Goes through UpdateProgress so views learn of the zeroed values and the new version
        // text; OnUpdateProgressEvent is not raised.
        UpdateProgress(initialProgress);
    }

    public void FinishUpdate()
    {
        // Leaves the stored progress and bound properties unchanged; only finished-event
        // subscribers see this value.
        InvokeUpdateFinished(new UpdateProgress(100, 5, "Finished", "", ""));
    }

    public void InvokeUpdateProgress(UpdateProgress progress)
    {
        UpdateProgress(progress);
        OnUpdateProgressEvent?.Invoke(progress);
    }

    public void InvokeUpdateMessage(string progressMessage)
    {
        // Changes only the details of the stored progress and notifies just that property;
        // subscribers then receive the stored value.
        this.updateProgress.UpdateDetails = progressMessage;
        OnPropertyChanged(nameof(UpdateProgressStepUpdateDetails));
        OnUpdateProgressEvent?.Invoke(this.updateProgress);
    }

    /// <summary>
    /// Raises a change for every displayed property, version text included, so one call refreshes
    /// the whole view.
    /// </summary>
    public void UpdateProgress(UpdateProgress newUpdateProgress)
    {
        updateProgress = newUpdateProgress;
        OnPropertyChanged(nameof(UpdateToVersionText));
        OnPropertyChanged(nameof(UpdateProgressStep));
        OnPropertyChanged(nameof(UpdateProgressPercentage));
        OnPropertyChanged(nameof(UpdateProgressStepDescription));
        OnPropertyChanged(nameof(UpdateProgressStepUpdateDetails));
        OnPropertyChanged(nameof(UpdateProgressStepUpdateAds));
    }

    public void InvokeUpdateFinished(UpdateProgress progress)
    {
        OnUpdateFinishedEvent?.Invoke(progress);
    }

    public string UpdateToVersionText => updateToVersionText;

    /// <summary>
    /// Percentage passes through Convert.ToInt16 before widening to Int32, so a value outside the
    /// Int16 range throws OverflowException.
    /// </summary>
    public Int32 UpdateProgressPercentage => Convert.ToInt16(updateProgress.Percentage);

    public Int32 UpdateProgressStep => updateProgress.Step;

    public string UpdateProgressStepDescription => updateProgress.StepDescription;

    public string UpdateProgressStepUpdateDetails => updateProgress.UpdateDetails;

    public string UpdateProgressStepUpdateAds => updateProgress.UpdateAds;

    protected void OnPropertyChanged([CallerMemberName] string? name = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
