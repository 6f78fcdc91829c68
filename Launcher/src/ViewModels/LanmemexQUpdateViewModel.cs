/*
 * Drives the POS software-update screen by reading a gRPC stream of notifications from the update
 * service. Message and progress notifications become entries in Source and progress pushed through
 * the update progress service. A result notification is stored and cancels the stream. The outcome
 * of that cancellation then either enables Continue and finishes the update, or reports a failed
 * package installation. The progress properties read straight from the progress service and are
 * re-raised together, and StartPOS launches the POS at the version the result reports. Small data
 * classes for packages, updates, notification items, a user-database JSON record and POS
 * environments follow the view model.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.Abstractions;
using System.Text.Json;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

using Grpc.Core;

using Launcher.Contracts.Services;

using Launcher.Core.Commands;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Exceptions;
using Launcher.Core.Helpers;
using Launcher.Core.Models;

using PelteTra.Components.POS.PosSetup;

using TelnoRix.Core.interfaces;
using TelnoRix.Core.util;
using TelnoRix.UpdateServiceFrontendProtocol;

using UpdateServiceFrontEndProtocol;

using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Launcher.ViewModels;

public class LanmemexQUpdateViewModel : WebViewNavigationViewModel, INotifyPropertyChanged
{

    /// <summary>
    /// Token source for the notification stream; cancelling it after a result arrives ends the
    /// MoveNext wait in ReceiveNotifications.
    /// </summary>
    private readonly CancellationTokenSource cancelReceiver = new();
    private readonly IUpdateProgressService updateProgressService;
    private readonly ILauncherEnvironmentService launcherEnvironmentService;
    private readonly INavigationService navigationService;
    private readonly ISelectWorkplaceService selectWorkplaceService;
    private readonly IUpdateServiceProperties updateServiceProperties;


    private string newsUrl = "";

    private string updateToVersionText = "";
    private readonly UpdateServiceClientService frontendClient;
    private readonly IMidetraInstallations midetraInstallations;
    private Update? selectedUpdate;
    private readonly IFileSystem fileSystem;

    private ILogger<LanmemexQUpdateViewModel> logger;
    /// <summary>
    /// Last result notification received; null until one arrives, and read for the success check,
    /// the failure texts and the POS version in StartPOS.
    /// </summary>
    private ResultNotification? updateResult;
    /// <summary>
    /// Backing field for ContinueEnabled; the success path of ReceiveNotifications writes it
    /// directly and relies on NotifyUpdateProgress to raise the change.
    /// </summary>
    private bool continueEnabled = false;
    /// <summary>
    /// Gets one entry per message or progress notification; a progress notification adds an entry
    /// with empty text because its message part is null.
    /// </summary>
    public ObservableCollection<NotificationItem> Source { get; } = new();
    public ObservableCollection<PosEnvironment> Environments { get; } = new();

    public LanmemexQUpdateViewModel(
        IUpdateProgressService updateProgressService,
        ILauncherSettingsService settings,
        INavigationService navigationService,
        ILauncherEnvironmentService launcherEnvironmentService,
        ISelectWorkplaceService selectWorkplaceService,
        IUpdateServiceProperties updateServiceProperties,
        IFileSystem fileSystem,
        IMidetraInstallations midetraInstallations,
        ILogger<LanmemexQUpdateViewModel> logger,
        UpdateServiceClientService frontendClient) : base()
    {
        this.newsUrl = settings.NewsUrl;

        this.updateProgressService = updateProgressService;
        this.launcherEnvironmentService = launcherEnvironmentService;
        this.navigationService = navigationService;
        this.selectWorkplaceService = selectWorkplaceService;
        this.updateServiceProperties = updateServiceProperties;
        // Each progress event re-raises all bound progress properties, and the finished event
        // enables Continue.
        updateProgressService.OnUpdateProgressEvent += Service_OnUpdateProgressEvent;
        updateProgressService.OnUpdateFinishedEvent += Service_OnUpdateFinishedEvent;
        this.fileSystem = fileSystem;
        this.frontendClient = frontendClient;
        this.midetraInstallations = midetraInstallations;
        this.logger = logger;

        // Starts the stream reader without awaiting it: the constructor returns at the first await
        // inside, and the rest runs as continuations.
        ReceiveNotifications(cancelReceiver);
    }

    public IRelayCommand InstallUpdate { get; }

    public Update? SelectedUpdate
    {
        get => selectedUpdate;
        set 
        {
            // SetProperty returns true only when the value really changes, and only then is
            // InstallUpdate asked to re-evaluate whether it can run.
            if(SetProperty(ref selectedUpdate, value)) 
            {
                InstallUpdate?.NotifyCanExecuteChanged();
            }
        }
    }

    /// <summary>
    /// Sets ContinueEnabled and then raises its change again unconditionally, so bindings refresh
    /// even when the value was already true.
    /// </summary>
    private void Service_OnUpdateFinishedEvent(UpdateProgress newProgress)
    {
        ContinueEnabled = true;
        OnPropertyChanged(nameof(ContinueEnabled));
    }

    private void Service_OnUpdateProgressEvent(UpdateProgress newProgress)
    {
        NotifyUpdateProgress();
    }

    public string NewsUrl
    {
        get => newsUrl;
        set => SetProperty(ref newsUrl, value);
    }
    public string UpdateToVersionText
    {
        get => updateToVersionText;
        set => SetProperty(ref updateToVersionText, value);
    }

    /// <summary>
    /// Resets progress with an empty install request and the environment's target version, shows
    /// that version as the target, then refreshes every progress binding; it completes
    /// synchronously.
    /// </summary>
    public Task ResetUI()
    {
        this.updateProgressService.Reset(new InstallUpdateRequest(), this.launcherEnvironmentService.Environment.PosUpdateTargetVersion);
        SetUpdateTarget(this.launcherEnvironmentService.Environment.PosUpdateTargetVersion);
        NotifyUpdateProgress();
        return Task.CompletedTask;
    }

    /// <summary>
    /// The progress properties have no backing fields and are computed from updateProgressService,
    /// so their changes have to be raised by hand here.
    /// </summary>
    private void NotifyUpdateProgress()
    {
        OnPropertyChanged(nameof(UpdateToVersionText));
        OnPropertyChanged(nameof(ProgressInPercentageText));
        OnPropertyChanged(nameof(ProgressInPercentage));
        OnPropertyChanged(nameof(ProgressStep));
        OnPropertyChanged(nameof(ProgressStepUpdateDetails));
        OnPropertyChanged(nameof(ProgressStepUpdateAds));
        OnPropertyChanged(nameof(ContinueEnabled));
    }

    /// <summary>
    /// For example, a percentage of 42 renders as "42 %".
    /// </summary>
    public string ProgressInPercentageText => $"{ProgressInPercentage} %";
    public int ProgressInPercentage
    {
        // Passed through Convert.ToInt16 and widened back to int for binding.
        get => Convert.ToInt16(updateProgressService.UpdateProgressPercentage);
    }
    public int ProgressStep => (updateProgressService.UpdateProgressStep);
    public string ProgressStepDescription => (updateProgressService.UpdateProgressStepDescription);
    public string ProgressStepUpdateDetails => (updateProgressService.UpdateProgressStepUpdateDetails);
    public string ProgressStepUpdateAds => (updateProgressService.UpdateProgressStepUpdateAds);

    public bool ContinueEnabled
    {
        get => continueEnabled;
        set => SetProperty(ref continueEnabled, value);
    }

    /// <summary>
    /// Builds a new command on every call that navigates to the LauncherViewModel page with a null
    /// environment argument.
    /// </summary>
    public ICommand GetSelectedLauncherEnvironmentCommand()
    {
        return new SwitchAdministrationCommand(typeof(LauncherViewModel).FullName ?? "", false, navigationService, launcherEnvironmentService, null);
    }

    /// <summary>
    /// Only Major, Minor and Build of the reported version are used to build the System.Version.
    /// Without a result or a version, the command is built without a version argument.
    /// </summary>
    internal void StartPOS()
    {
        var version = updateResult?.UpdatedToVersion;
        if (version != null)
        {
            var posVersion = new Version(version.Major, version.Minor, version.Build);
            var startPosCommand = new StartPosCommand(midetraInstallations, launcherEnvironmentService, updateServiceProperties, posVersion) as AppLaunchCommand;
            startPosCommand?.Execute(null);
        } else {
            var startPosCommand = new StartPosCommand(midetraInstallations, launcherEnvironmentService, updateServiceProperties) as AppLaunchCommand;
            startPosCommand?.Execute(null);
        }

    }

    /// <summary>
    /// Reads the notification stream until it ends. It sends each notification by its case, then
    /// decides from the stored result whether the installation succeeded.
    /// </summary>
    private async Task ReceiveNotifications(CancellationTokenSource cancellationTokenSource)
    {
        if (frontendClient != null)
        {
            var call = frontendClient.GetNotifications(new Google.Protobuf.WellKnownTypes.Empty());
            bool successfulSoftwarePackageInstallation = false;
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so Source and the property
                // notifications are updated there; the token is the one a result notification
                // cancels.
                while (await call.ResponseStream.MoveNext(cancellationTokenSource.Token).ConfigureAwait(true))
                {
                    // An error while handling one notification is logged, and the loop goes on
                    // with the next one.
                    try
                    {
                        var msg = call.ResponseStream.Current;

                        // A notification whose case is none of message, progress or result is
                        // skipped.
                        switch (msg.NotifyCase)
                        {
                            case Notification.NotifyOneofCase.Message:
                            case Notification.NotifyOneofCase.Progress:
                                ReceiveUpdateServiceNotificationMessage(msg);
                                break;
                            case Notification.NotifyOneofCase.Result:
                                ReceiveUpdateServiceNotificationResult(cancellationTokenSource, msg);
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        logger.LogError("Error processing recieved UpdateService notification {message}", e.Message);
                    }
                }
            }
            catch (Grpc.Core.RpcException e)
            {
                // Cancelling after a result surfaces here as an RpcException. With a Cancelled or
                // OK status, success comes from the stored result; with any other status it stays
                // false.
                if (e.Status.StatusCode == StatusCode.Cancelled || e.Status.StatusCode == StatusCode.OK)
                {
                    successfulSoftwarePackageInstallation = updateResult?.Success ?? false;
                }
            };
            // This branch also runs when the stream ends without an exception, because the flag is
            // then still false.
            if (!successfulSoftwarePackageInstallation)
            {
                logger.LogError("Error in softwarepackage installation: '{message}' ",
                GetInstallUpdateSoftwarePackageResultMessage());
                // Hands the failure to the POS administration handler as an exception carrying the
                // result's instruction, or an empty string when no result was received.
                PosAdministrationHandler.Instance.InvokeHandleInstallSoftwareUpdateException(new InstallUpdateSoftwarePackageFailedException(GetInstallUpdateSoftwarePackageResultInstruction()));
            }
            else
            {
                // NotifyUpdateProgress raises ContinueEnabled with the progress properties, and
                // only then is the progress service told the update finished.
                continueEnabled = true;
                NotifyUpdateProgress();
                updateProgressService.FinishUpdate();
            }
        }
    }
    /// <summary>
    /// Empty string when no result has been received; the instruction getter below behaves the same
    /// way.
    /// </summary>
    private string GetInstallUpdateSoftwarePackageResultMessage()
    {
        return updateResult?.ResultMessage ?? "";
    }

    private string GetInstallUpdateSoftwarePackageResultInstruction()
    {
        return updateResult?.Instruction ?? "";
    }
    /// <summary>
    /// Handles message and progress notifications. With a progress part, the title stays the
    /// (empty) message text and the message comes from the progress part. Step, maximum and
    /// progress are narrowed to int, and UpdateHelper computes the percentage from progress and
    /// maximum. Without a progress part, the plain text goes to the progress service as a message.
    /// </summary>
    private void ReceiveUpdateServiceNotificationMessage(Notification msg)
    {
        Source.Add(new NotificationItem { Message = msg.Message?.Message ?? "" });
        var title = msg.Message?.Message ?? "";
        var message = title;
        if (msg.Progress != null)
        {
            message = msg.Progress.Message;
            var currentStep = (int)msg.Progress.Step;
            var maxSteps = (int)msg.Progress.MaxProgress;
            var progress = (int)msg.Progress.Progress;
            var progressUpdate = new UpdateProgress(UpdateHelper.CalculateProgressPercentage(progress, maxSteps), currentStep, title, message, "");
            updateProgressService.InvokeUpdateProgress(progressUpdate);
        }
        else
        {
            updateProgressService.InvokeUpdateMessage(message);
        }
    }

    /// <summary>
    /// Cancels before storing the result. The loop only sees the token at its next MoveNext, so
    /// updateResult is already set when the RpcException handler reads it. A result case with a
    /// null result part is ignored, and the stream keeps running.
    /// </summary>
    private void ReceiveUpdateServiceNotificationResult(CancellationTokenSource cancellationTokenSource, Notification msg)
    {
        if (msg.Result != null)
        {
            // end response loop
            cancellationTokenSource.Cancel();
            updateResult = msg.Result;
        }

    }

    /// <summary>
    /// Goes through the property setter, so bindings see the new target version.
    /// </summary>
    private void SetUpdateTarget(string posUpdateTargetVersionText)
    {
        UpdateToVersionText = posUpdateTargetVersionText;
    }
}

/// <summary>
/// Plain data holder for a software package, referenced by Update.
/// </summary>
public class Package
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Publisher { get; set; }
    public string? Description { get; set; }
    public SoftwarePackageType Type { get; set; }
    public SoftwareProductLine ProductLine { get; set; }
}

/// <summary>
/// Pairs a package with installed and available version strings; VersionString formats both into
/// one display line, and a null version renders as nothing.
/// </summary>
public class Update
{
    public Package? Package { get; set; }
    public string? CurrentVersion { get; set; }
    public string? AvailableVersion { get; set; }
    public string VersionString => $"Geinstalleerd {CurrentVersion} beschikbaar {AvailableVersion}";
}

/// <summary>
/// One line of text in the Source notification list.
/// </summary>
public class NotificationItem
{
    public string? Message { get; set; }
}

/// <summary>
/// Maps the JSON key named in the attribute to LastUsedDatabase. System.Text.Json extension data
/// keeps every other property in extraStuff, so reading and writing back preserves unknown keys.
/// </summary>
public class UserDatabaseDat
{
    [System.Text.Json.Serialization.JsonPropertyName("laatstgebruikt")]
    public Guid LastUsedDatabase { get; set; }
    [System.Text.Json.Serialization.JsonExtensionData]
    public Dictionary<string, JsonElement>? extraStuff { get; set; }
}

/// <summary>
/// Describes a POS environment by id, name, database id and bin path; the strings default to empty
/// rather than null.
/// </summary>
public class PosEnvironment
{
    public long Id { get; set; }
    public string Name { get; set; } = "";
    public Guid DatabaseId { get; set; }
    public string BinPath { get; set; } = "";
}
