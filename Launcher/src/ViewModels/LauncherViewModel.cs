/*
 * Drives the launcher's main screen. It merges update-service state, the live notification stream,
 * the POS environment and the launcher's own package self-update into bindable properties. State
 * is pulled through FetchUpdateServiceStateInfo or pushed by the poller, the administration
 * handler and the update-progress service. Each path funnels into
 * RefreshUpdateServiceStateInfoProperties, which writes into the shared launcher environment.
 * RefreshUI then re-raises the derived display properties on the UI dispatcher. Three
 * BackgroundWorkers handle, in turn, package-version readout, the self-update availability check
 * and the self-update itself; their results reach the UI through observable properties. Dispose
 * detaches every handler the constructor attached and cancels the notification stream.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Launcher.Contracts.Services;
using Launcher.Core.Commands;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Helpers;
using Launcher.Core.Models;
using Launcher.Helpers;
using Launcher.Services;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.Windows.AppLifecycle;
using PelteTra.Components.POS.PosSetup.Models;
using TelnoRix.Core.util;
using TelnoRix.UpdateServiceFrontendProtocol;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Windows.ApplicationModel;
using Windows.Management.Deployment;
using UpdateServiceFrontEndProtocol;
using PelteTra.Components.POS.PosSetup;

namespace Launcher.ViewModels
{
    public partial class LauncherViewModel : ObservableRecipient, IDisposable
    {
        /// <summary>
        /// Raised by SetLauncherCulture and whenever the environment service reports a culture
        /// change.
        /// </summary>
        public event OnCultureChangedEventHandler? OnCultureChanged;
        /// <summary>
        /// Raised after each poller result has been applied, with the state the poller delivered.
        /// </summary>
        public event UpdateServiceStatePollingEventHandler? OnUpdateServiceStateUpdated;
        public event SelfUpdateStateEventHandler? OnSelfUpdateStateChanged;

        private readonly ILauncherEnvironmentService launcherEnvironmentService;
        private readonly INavigationService navigationService;
        /// <summary>
        /// Backs the launcher menu. Index 0 is reserved for the licence-description message entry,
        /// which RefreshLicenceDescriptionProperties replaces in place and
        /// ResetSelectedControlOption selects.
        /// </summary>
        private readonly ObservableCollection<ILauncherEvent> LauncherEventOptions;
        private readonly ILauncherSettingsService settingsService;
        private readonly IUpdateServiceProperties updateServiceProperties;
        /// <summary>
        /// Used for the version call and the server-streaming notification call. When it is null
        /// the notification loop does nothing.
        /// </summary>
        private readonly UpdateServiceClientService? updateServiceClient;
        private readonly ILogger<LauncherViewModel> logger;
        private readonly IUpdateServiceStatePollerService updateServiceStatePollerService;
        private readonly IMidetraInstallations midetraInstallations;
        /// <summary>
        /// Cached by GetUpdateServiceVersion and read by UpdateServiceVersionText. It stays null
        /// until a version has been fetched.
        /// </summary>
        private VersionResponse? updateServiceVersion;
        /// <summary>
        /// Shared by every run of the notification loop, including restarts. Dispose cancels and
        /// disposes it, which ends a running stream.
        /// </summary>
        private readonly CancellationTokenSource cancelReceiver = new CancellationTokenSource();
        /// <summary>
        /// Set once all handlers are attached, so that Dispose only detaches them on its first
        /// call.
        /// </summary>
        private bool eventsAttached;
        private readonly ImageBrush backGroundBrush;
        private readonly IUpdateProgressService updateProgressService;
        private readonly IUpdateServiceStateInfoService updateServiceStateInfoService;
        /// <summary>
        /// True while a notification stream is open. It is set before the first await and cleared
        /// in the loop's finally block, so at most one stream is started at a time.
        /// </summary>
        private bool receivingNotifications;
        /// <summary>
        /// Captured from the thread that constructs the view model. RefreshUI and the worker
        /// results post through it, so they can be called from background threads.
        /// </summary>
        private readonly DispatcherQueue _dispatcherQueue = DispatcherQueue.GetForCurrentThread();

        public LauncherViewModel(INavigationService navigationService,
            ILauncherEnvironmentService launcherEnvironmentService,
            ILauncherSettingsService settingsService,
            IUpdateServiceProperties updateServiceProperties,
            IBackgroundImageBrushProviderService backgroundImageBrushProviderService,
            IMidetraInstallations midetraInstallations,
            ILogger<LauncherViewModel> logger,
            UpdateServiceClientService updateServiceClient,
            IUpdateProgressService updateProgressService,
            IUpdateServiceStatePollerService updateServiceStatePollerService,
            IUpdateServiceStateInfoService updateServiceStateInfoService)
        {
            this.navigationService = navigationService;
            this.launcherEnvironmentService = launcherEnvironmentService;
            this.settingsService = settingsService;
            this.updateServiceProperties = updateServiceProperties;
            this.updateServiceClient = updateServiceClient;
            this.midetraInstallations = midetraInstallations;
            this.updateProgressService = updateProgressService;
            this.updateServiceStatePollerService = updateServiceStatePollerService;
            this.updateServiceStateInfoService = updateServiceStateInfoService;
            this.logger = logger;
            backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
            // The first menu entry shows the current licence text and starts out as the selected
            // option.
            selectedLauncherControlOption = new LauncherEvent(LicenceDescription, LauncherEventType.Message);
            LauncherEventOptions = new ObservableCollection<ILauncherEvent>()
            {
                selectedLauncherControlOption,
                new LauncherEvent("About".GetLocalized(),LauncherEventType.About),
                new LauncherEvent("Settings".GetLocalized(), new OpenPageCommand(typeof(SettingsViewModel).FullName??"", false,(ICommandNavigationService)navigationService)),
                GetLanguageSelectionControlOption(),
                new LauncherEvent("Exit".GetLocalized(),LauncherEventType.Exit)
            };

            // Three administration-handler events feed state changes in. A changed administration
            // triggers a fresh fetch, a pushed update-service state is applied as given, and a
            // finished version update sets the displayed version directly.
            PosAdministrationHandler.Instance.OnPosAdministrationChanged += CheckUpdateServiceStateInfo;
            PosAdministrationHandler.Instance.OnUpdateServiceStateChanged += CheckUpdateServiceState;
            PosAdministrationHandler.Instance.OnPosAdministrationVersionUpdated += Instance_OnPosAdministrationVersionUpdated;
            launcherEnvironmentService.OnCultureChanged += LauncherEnvironmentService_OnCultureChanged;
            launcherEnvironmentService.OnEnvironmentChanged += LauncherEnvironmentService_OnEnvironmentChanged;
            this.updateProgressService.OnUpdateFinishedEvent += UpdateProgressService_OnUpdateFinishedEvent;
            this.updateServiceStatePollerService.OnUpdateServiceStatePollingEnd += UpdateServiceStatePollerService_OnUpdateServiceStatePollingEnd;
            // Fetches and applies state once at construction, and starts the poller if the service
            // is not reachable yet.
            RefreshUpdateServiceState();

            //initial readout of self update state
            readLauncherPackageInfoWorker = new BackgroundWorker();
            readLauncherPackageInfoWorker.DoWork += CollectLauncherPackageInfo;

            //retrieve self update info
            checkLauncherAppUpdatesWorker = new BackgroundWorker();
            checkLauncherAppUpdatesWorker.DoWork += CheckSelfUpdateAvailability;
            checkLauncherAppUpdatesWorker.RunWorkerCompleted += CheckSelfUpdateCompleted;

            //execute self update
            executeSelfUpdateWorker = new BackgroundWorker();
            executeSelfUpdateWorker.DoWork += SelfUpdateWorker_DoWork;
            executeSelfUpdateWorker.RunWorkerCompleted += SelfUpdateWorker_RunWorkerCompleted;
            // Puts the self-update area into its idle look: progress hidden and the "check for
            // updates" text shown.
            ShowDoingSelfUpdateIsIdle();

            // Marks the handlers as attached before the stream starts, so Dispose can detach them
            // even if the stream fails to open.
            eventsAttached = true;
            // The returned task is not awaited, so the constructor returns while the stream keeps
            // running on the captured context.
            StartReceivingUpdateServiceNotifications();
        }

        /// <summary>
        /// Guards against opening a second concurrent stream when a connection is detected again.
        /// </summary>
        private void StartReceivingUpdateServiceNotifications()
        {
            if (!receivingNotifications)
                ReceiveUpdateServiceNotifications(cancelReceiver);
        }

        /// <summary>
        /// Queries the state-info service and stores the result in the cached field, so
        /// UpdateServiceVersionText reflects the latest answer.
        /// </summary>
        public VersionResponse? GetUpdateServiceVersion()
        {
            updateServiceVersion = updateServiceStateInfoService.GetUpdateServiceVersion();
            return updateServiceVersion;
        }

        /// <summary>
        /// Any exception from the fetch or refresh is only logged, so construction continues with
        /// whatever state was already applied.
        /// </summary>
        private void RefreshUpdateServiceState()
        {
            try
            {
                UpdateServiceStateInfo updateServiceStateInfo = DoRefreshUpdateServiceStateInfo();
                // When the service is connected nothing more happens here, because
                // DoRefreshUpdateServiceStateInfo has already applied the properties and started
                // notifications.
                if (!updateServiceStateInfo.IsConnected)
                {
                    //start poller if not connected
                    updateServiceStatePollerService.Start();
                    RefreshUpdateServiceStateInfoProperties(updateServiceStateInfo);
                }
            }
            catch (Exception any)
            {
                logger.LogError("Error refreshing updatestateserviceinfo {err}", any.Message);
            }
        }

        /// <summary>
        /// Copies a state snapshot into the shared environment. It assigns the backing fields
        /// directly, so no change notification fires here; RefreshUI raises the dependent
        /// properties afterwards.
        /// </summary>
        private void RefreshUpdateServiceStateInfoProperties(UpdateServiceStateInfo updateServiceStateInfo)
        {
            // HasValidUpdateServiceState is read back through its generated property by
            // PosUpdateTargetVersionText.
            isUpdateServiceConnected = updateServiceStateInfo.IsConnected;
            hasValidUpdateServiceState = updateServiceStateInfo.HasValidState;
            if (isUpdateServiceConnected)
            {
                if (updateServiceStateInfo.HasValidState)
                {
                    // Version, licence, workplace and branch are only overwritten when the service
                    // answered with a valid state. Otherwise the previous values stay in place.
                    Environment.CurrentPosVersion = updateServiceStateInfo.MidetraVersion.ToString();
                    Environment.LicenceDescription = updateServiceStateInfo.LicenseDescription;
                    Environment.CurrentWorkplaceNumber = updateServiceStateInfo.Workplace.WorkplaceNumber;
                    Environment.CurrentBranchNumber = updateServiceStateInfo.Workplace.BranchNumber;
                    Environment.CurrentBranchName = updateServiceStateInfo.Workplace.BranchName;

                    if (updateServiceStateInfo.HasAvailableUpdates)
                    {
                        // AvailableUpdateText becomes the target version shown after the
                        // "PosVersionShortText" prefix. For example, a text of "5.2.0" with a
                        // valid, licensed state displays that prefix followed by "5.2.0".
                        Environment.PosUpdateTargetVersion = updateServiceStateInfo.AvailableUpdateText;
                        Environment.PosUpdateTargetMandatoryDate = updateServiceStateInfo.UpdateBeforeDateTime;
                    }
                    else
                    {
                        // An empty target is what PosUpdateTargetVersionText treats as up to date.
                        // The mandatory date is still copied in both branches.
                        Environment.PosUpdateTargetVersion = "";
                        Environment.PosUpdateTargetMandatoryDate = updateServiceStateInfo.UpdateBeforeDateTime;
                    }
                }
                else
                {
                    // In the invalid and the disconnected cases the target slot holds a localized
                    // status message instead of a version number.
                    Environment.PosUpdateTargetVersion = "UpdateServiceCommunicationFailed".GetLocalized();
                }
            }
            else
            {
                Environment.PosUpdateTargetVersion = "UpdateServiceUnavailable".GetLocalized();
            }
        }

        /// <summary>
        /// Builds the language-switch menu entry. Its title comes from the "Dutch" resource key.
        /// </summary>
        private static LauncherEvent GetLanguageSelectionControlOption() => new(title: "Dutch".GetLocalized(), LauncherEventType.ChangeLanguage);

        private void LauncherEnvironmentService_OnEnvironmentChanged()
        {
            RefreshUI();
        }

        /// <summary>
        /// Fetches fresh state, applies it, and then starts or stops the poller to match the
        /// connection.
        /// </summary>
        private void CheckUpdateServiceStateInfo()
        {
            UpdateServiceStateInfo serviceState = DoRefreshUpdateServiceStateInfo();
            DoCheckUpdateServiceStatePoller(serviceState);
        }

        /// <summary>
        /// The poller keeps retrying only while the service is unreachable. Once connected it is
        /// stopped, and the notification stream is restarted if it has ended.
        /// </summary>
        private void DoCheckUpdateServiceStatePoller(UpdateServiceStateInfo serviceState)
        {
            if (!serviceState.IsConnected)
            {
                //start poller to start check until connection is made
                updateServiceStatePollerService.Start();
            }
            else
            {
                //stop poller, no need to retry
                updateServiceStatePollerService.Stop();
                DoCheckReceivingUpdateServiceNotifications(serviceState);
            }
        }

        /// <summary>
        /// The else branch logs both when the service is disconnected and when a stream is already
        /// open.
        /// </summary>
        private void DoCheckReceivingUpdateServiceNotifications(UpdateServiceStateInfo serviceState)
        {
            if (serviceState.IsConnected && !receivingNotifications)
            {
                StartReceivingUpdateServiceNotifications();
            }
            else
            {

                logger.LogInformation("Did not start recieving notifications from updateservice updateserviceconnected={connected}, recievingNotifications = {recieving} ",
                    serviceState.IsConnected, receivingNotifications);
            }
        }

        /// <summary>
        /// Fetch and apply in one call, returning the snapshot so callers can decide about the
        /// poller.
        /// </summary>
        private UpdateServiceStateInfo DoRefreshUpdateServiceStateInfo()
        {
            UpdateServiceStateInfo serviceState = FetchUpdateServiceStateInfo();
            DoRefreshUpdateServiceStateInfo(serviceState);
            return serviceState;
        }

        /// <summary>
        /// The order matters: the environment is updated first, then the licence menu entry is
        /// compared with the new licence text, and only then does RefreshUI read the updated
        /// values.
        /// </summary>
        private void DoRefreshUpdateServiceStateInfo(UpdateServiceStateInfo updateServiceInfo)
        {
            RefreshUpdateServiceStateInfoProperties(updateServiceInfo);
            DoCheckReceivingUpdateServiceNotifications(updateServiceInfo);
            RefreshLicenceDescriptionProperties();
            RefreshUI();
        }

        /// <summary>
        /// Replaces the first menu entry only when the licence text changed, which raises a
        /// collection Replace notification. The selection is moved to the new entry so it does not
        /// point at the removed one.
        /// </summary>
        private void RefreshLicenceDescriptionProperties()
        {
            if (!(LicenceDescription == LauncherEventOptions[0].Description))
            {
                LauncherEventOptions[0] = new LauncherEvent(LicenceDescription, LauncherEventType.Message);
                selectedLauncherControlOption = LauncherEventOptions[0];
            }
        }

        /// <summary>
        /// Re-raises every derived display property in one dispatcher callback. TryEnqueue returns
        /// false if the queue no longer accepts work, and that result is ignored.
        /// </summary>
        public void RefreshUI()
        {
            _dispatcherQueue.TryEnqueue(() =>
            {
                    //Refresh the ui between checks, no point in starting a background worker for this
                    //the values are retrieved from pos registry and service
                    this.OnPropertyChanged(nameof(LauncherControlOptionsList));
                this.OnPropertyChanged(nameof(BranchAndWorkplaceText));
                this.OnPropertyChanged(nameof(PosVersionText));
                this.OnPropertyChanged(nameof(PosUpdateTargetVersionText));
                this.OnPropertyChanged(nameof(AdministrationDescription));
                this.OnPropertyChanged(nameof(BranchDescription));
                this.OnPropertyChanged(nameof(UserButtonLabel));
                this.OnPropertyChanged(nameof(CallSupport));
                this.OnPropertyChanged(nameof(DaysUntilMandatoryUpdateText));
                this.OnPropertyChanged(nameof(IsUpdateServiceConnected));
                // Clearing the cache before raising DealerImageSource makes the next binding read
                // download the dealer image again.
                dealerBitmapImage = null;
                this.OnPropertyChanged(nameof(DealerImageSource));
                this.OnPropertyChanged("DealerPhone");
                this.OnPropertyChanged(nameof(DealerInfoButtonVisibility));
                this.OnPropertyChanged(nameof(StartRemoteSupportVisibility));
            });
         
        }

        /// <summary>
        /// Called after a version update has finished. The new version becomes current, and the
        /// target slot is set to the localized "up to date" text.
        /// </summary>
        private void Instance_OnPosAdministrationVersionUpdated(string updatedToVersion)
        {
            Environment.CurrentPosVersion = updatedToVersion;
            Environment.PosUpdateTargetVersion = "YouAreUpToDate".GetLocalized();
            RefreshUI();
        }

        public ImageBrush BackGroundImage => backGroundBrush;
        public string NewsUrl => settingsService.NewsUrl;
        /// <summary>
        /// Every environment-backed property below reads through this accessor, so it always
        /// reflects the service's current environment object.
        /// </summary>
        private ILauncherEnvironment Environment => launcherEnvironmentService.Environment;
        public string LicenceDescription => Environment.LicenceDescription;
        public string DealerName => Environment.DealerName;
        /// <summary>
        /// The setter is empty, so bindings cannot replace the collection.
        /// </summary>
        public ObservableCollection<ILauncherEvent> LauncherControlOptionsList { get => LauncherEventOptions; set { } }
        private ILauncherEvent selectedLauncherControlOption;
        /// <summary>
        /// The setter stores the value without raising PropertyChanged.
        /// </summary>
        public ILauncherEvent SelectedLauncherControlOption
        {
            get => selectedLauncherControlOption;
            set
            {
                selectedLauncherControlOption = value;
            }
        }
        /// <summary>
        /// Builds a greeting from the time of day plus the relation name, for example the localized
        /// morning greeting, a space, and the relation name. The setter ignores its value.
        /// </summary>
        public string UserButtonLabel
        {
            get
            {
                // Evening and any unmatched value both map to the "GoodDay" key.
                var partOfDayString = PartOfDayHelper.GetPartOfDay(DateTime.Now) switch
                {
                    PartOfDay.Morning => "GoodMorning".GetLocalized(),
                    PartOfDay.Afternoon => "GoodAfternoon".GetLocalized(),
                    PartOfDay.Evening => "GoodDay".GetLocalized(),
                    PartOfDay.Night => "GoodNight".GetLocalized(),
                    _ => "GoodDay".GetLocalized()
                };
                // If the resource lookup yields an empty string, a fixed literal greeting is used
                // instead.
                string greetingMessage = string.IsNullOrEmpty(partOfDayString) ? "Goedendag" : partOfDayString;
                string relationName = Environment.RelationName;

                return greetingMessage + " " + relationName;
            }
            set { }
        }

        public string StartPosButtonLabel => "StartPosApp".GetLocalized();
        public string DealerLabel => "Dealer".GetLocalized();
        public string StartOnline => "StartOnline".GetLocalized();
        public string Releasenotes => "Releasenotes".GetLocalized();
        public string UpdatePosApp => "UpdatePosApp".GetLocalized();
        public string RemoteDesktop => "RemoteDesktop".GetLocalized();
        /// <summary>
        /// The localized label and the dealer phone are joined by a line break, so the phone number
        /// appears on its own line.
        /// </summary>
        public string CallSupport
        {
            get
            {
                string dealerPhone = Environment.DealerPhone;
                return "CallSupport".GetLocalized() + "\n" + dealerPhone;
            }
            set { }
        }

        /// <summary>
        /// A result of exactly 0 days hides the text by returning an empty string. Any other value
        /// is formatted into the localized template.
        /// </summary>
        public string DaysUntilMandatoryUpdateText
        {
            get
            {
                double days = DateTimeHelper.GetDaysUntilMandatoryUpdate(Environment.PosUpdateTargetMandatoryDate, System.DateTime.Now);
                if (days == 0) return "";
                return string.Format("DaysUntilMandatoryUpdateText".GetLocalized(), days);
            }
            set { }
        }

        public string BranchAndWorkplaceText
        {
            get => string.Format("BranchAndWorkplaceText".GetLocalized(), Environment.CurrentBranchNumber, Environment.CurrentWorkplaceNumber);
            set { }
        }

        /// <summary>
        /// Without a licence description only the "NoLicence" text is shown.
        /// </summary>
        public string PosVersionText
        {
            get
            {
                if (string.IsNullOrEmpty(Environment.LicenceDescription))
                    return "NoLicence".GetLocalized();

                string prefix = "v";
                string gksVersion = Environment.GKSVersionText;
                string currentPosVersionValue = Environment.CurrentPosVersion;
                string branchAndWork = BranchAndWorkplaceText;
                // Trim removes the leading space when GKSVersionText is empty. For example, an
                // empty GKS text, version "5.1.0" and branch text "B" give "v5.1.0 - B".
                string posText = $"{gksVersion} {prefix}{currentPosVersionValue} - {branchAndWork}".Trim();
                return posText;
            }
            set { }
        }

        /// <summary>
        /// Chooses the update line from the connection state. It appends the target version only in
        /// the connected, valid, licensed case that has a target version.
        /// </summary>
        public string PosUpdateTargetVersionText
        {
            get
            {
                string posUpdateText;
                string updateVersion = "";

                if (isUpdateServiceConnected)
                {
                    if (HasValidUpdateServiceState)
                    {
                        if (string.IsNullOrEmpty(Environment.LicenceDescription))
                        {
                            posUpdateText = "NoLicence".GetLocalized();
                        }
                        else
                        {
                            updateVersion = Environment.PosUpdateTargetVersion;
                            posUpdateText = string.IsNullOrEmpty(updateVersion)
                                ? "YouAreUpToDate".GetLocalized()
                                : "PosVersionShortText".GetLocalized();
                        }
                    }
                    else
                    {
                        posUpdateText = "UpdateServiceCommunicationFailed".GetLocalized();
                    }
                }
                else if (updateServiceStatePollerService.IsRunning())
                {
                    posUpdateText = "WaitingForService".GetLocalized();
                }
                else
                {
                    posUpdateText = "UpdateServiceUnavailable".GetLocalized();
                }

                // updateVersion is still empty in every branch except the one that has a target,
                // so the other branches show only their message.
                return posUpdateText + updateVersion;
            }
            set { }
        }

        public string ProductionChannelText => "ProductionChannelText".GetLocalized();
        public string TestChannelText => "TestChannelText".GetLocalized();

        public string AdministrationDescription
        {
            get { return Environment.SelectedPosAdministration.Name; }
            set { }
        }

        public ObservableCollection<IAdministration> PosAdministrationList
        {
            get => Environment.PosAdministrations;
            set => Environment.PosAdministrations = value;
        }

        public IAdministration SelectedPosAdministration
        {
            get => Environment.SelectedPosAdministration;
            set => Environment.SelectedPosAdministration = value;
        }

        private ICommand? startPosCommand;
        /// <summary>
        /// Like the other commands, it is created on first access and reused afterwards.
        /// </summary>
        public ICommand StartPosCommand => startPosCommand ??= new StartPosCommand(midetraInstallations, launcherEnvironmentService, updateServiceProperties);

        private ICommand? posAdministrationItemChangedCommand;
        public ICommand PosAdministrationItemChangedCommand => posAdministrationItemChangedCommand ??= new PosAdministrationItemChangedCommand(launcherEnvironmentService);

        private ICommand? openPageOnlineCommand;
        /// <summary>
        /// The in-app or browser choice is read only on the first access. Because of ??=, a later
        /// change to UseInAppBrowserPagesEnabled does not swap the cached command.
        /// </summary>
        public ICommand OpenPageOnlineCommand
        {
            get
            {
                if (Environment.UseInAppBrowserPagesEnabled)
                    openPageOnlineCommand ??= new OpenPageCommand(typeof(LanmemexOnlineViewModel).FullName ?? "", false, (ICommandNavigationService)navigationService);
                else
                    openPageOnlineCommand ??= new OpenBrowserCommand(settingsService.LanmemexOnlineUrl);
                return openPageOnlineCommand;
            }
        }

        public ObservableCollection<IAdministration> OnlineAdministrationList => Environment.OnlineAdministrations;
        public IAdministration SelectedOnlineAdministration
        {
            set => Environment.SelectedOnlineAdministration = value;
            get => Environment.SelectedOnlineAdministration;
        }

        private ICommand? openPageReleaseNotesCommand;
        public ICommand OpenPageReleaseNotesCommand
        {
            get
            {
                // The same first-access caching applies here, as with OpenPageOnlineCommand.
                if (Environment.UseInAppBrowserPagesEnabled)
                    openPageReleaseNotesCommand ??= new OpenPageCommand(typeof(ReleaseNotesViewModel).FullName ?? "", false, (ICommandNavigationService)navigationService);
                else
                    openPageReleaseNotesCommand ??= new OpenBrowserCommand(settingsService.LanmemexQReleasenotesUrl);
                return openPageReleaseNotesCommand;
            }
        }

        private ICommand? openPageUpdatesCommand;
        public ICommand OpenPageUpdatesCommand => openPageUpdatesCommand ??= new OpenUpdatePageCommand(typeof(LanmemexQUpdateViewModel).FullName ?? "", false,
            (ICommandNavigationService)navigationService, launcherEnvironmentService, updateServiceStateInfoService);


        private ICommand? startTeamViewerCommand;
        public ICommand StartTeamViewerCommand => startTeamViewerCommand ??= new StartTeamViewerCommand(settingsService);

        private BitmapImage? dealerBitmapImage;
        /// <summary>
        /// Downloads the dealer image on the first read after a refresh and caches it. The getter
        /// waits synchronously for the download through .Result.
        /// </summary>
        public ImageSource? DealerImageSource
        {
            get
            {
                // With no dealer URI the bundled asset is returned, and it is not cached, so each
                // read creates a new bitmap.
                if (!string.IsNullOrEmpty(Environment.DealerImageUri))
                {
                    if (dealerBitmapImage == null)
                    {
                        try
                        {
                            System.Uri imageUri = new(Environment.DealerImageUri);
                            using var httpClient = new HttpClient();
                            // An invalid URI, a network error or an HTTP error status surfaces
                            // here as an exception, which falls through to the bundled asset.
                            var imageStream = httpClient.GetByteArrayAsync(imageUri).Result;
                            var bitmapImage = new BitmapImage();
                            bitmapImage.SetSource(new MemoryStream(imageStream).AsRandomAccessStream());
                            dealerBitmapImage = bitmapImage;
                        }
                        catch
                        {
                            // The fallback is cached too, so a failed download is not retried
                            // until RefreshUI clears the cache.
                            dealerBitmapImage = new BitmapImage(new Uri("ms-appx:///Assets/PelteTra.png"));
                        }
                    }

                    return dealerBitmapImage;
                }

                return new BitmapImage(new Uri("ms-appx:///Assets/PelteTra.png"));
            }
            // The assigned value is ignored; any assignment only clears the cache.
            set => dealerBitmapImage = null;
        }

        public Visibility StartPosVisibility => Environment.HasPosAdministrations ? Visibility.Visible : Visibility.Collapsed;

        public Visibility StartOnlineVisibility => Environment.HasValidOnlineLicence ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Visible only when a remote-assistance process path is configured and the environment
        /// reports remote-desktop support.
        /// </summary>
        public Visibility StartRemoteSupportVisibility => !string.IsNullOrWhiteSpace(settingsService.RemoteAssistanceProcessPath) && Environment.HasRemoteDesktopSupport
                    ? Visibility.Visible
                    : Visibility.Collapsed;
        public Visibility DealerInfoButtonVisibility => (string.IsNullOrEmpty(Environment.DealerPhone) ? Visibility.Collapsed : Visibility.Visible);

        public string BranchDescription
        {
            get => Environment.CurrentBranchName;
            set { }
        }

        /// <summary>
        /// Formats the cached version as major.minor.build, for example Major 2, Minor 1, Build 7
        /// gives "UpdateService v2.1.7".
        /// </summary>
        public string UpdateServiceVersionText => updateServiceVersion == null
            ? "UpdateServiceNotConnected".GetLocalized()
            : $"UpdateService v{updateServiceVersion.Major}.{updateServiceVersion.Minor}.{updateServiceVersion.Build}";

        /// <summary>
        /// Reselects the licence entry at index 0. This goes through a setter that raises no change
        /// notification.
        /// </summary>
        public void ResetSelectedControlOption()
        {
            SelectedLauncherControlOption = LauncherControlOptionsList[0];
        }

        /// <summary>
        /// The setter raises notification, but RefreshUpdateServiceStateInfoProperties writes the
        /// field directly and relies on RefreshUI for the notification.
        /// </summary>
        private bool isUpdateServiceConnected;
        public bool IsUpdateServiceConnected
        {
            get => isUpdateServiceConnected;
            set
            {
                isUpdateServiceConnected = value;
                this.OnPropertyChanged(nameof(IsUpdateServiceConnected));
            }
        }

        public string ConfirmStartUpdateTitle { get => "ConfirmStartUpdateTitle".GetLocalized(); set { } }
        public string ConfirmStartUpdatePrimaryButtonText { get => "ConfirmStartUpdatePrimaryButtonText".GetLocalized(); set { } }
        public string ConfirmStartUpdateCloseButtonText { get => "ConfirmStartUpdateCloseButtonText".GetLocalized(); set { } }
        /// <summary>
        /// Falls back to 0.0.0 when the executing assembly name carries no version.
        /// </summary>
        public static Version ApplicationVersion => Assembly.GetExecutingAssembly().GetName()?.Version ?? new Version(0, 0, 0);
        /// <summary>
        /// Pads major, minor and build to two digits each and drops the revision. For example,
        /// 1.2.3 gives "010203", while a part of 100 or more adds digits, so 1.2.345 gives
        /// "0102345".
        /// </summary>
        public static string VersionCode
        {
            get
            {
                Version ver = ApplicationVersion;
                return $"{ver.Major:D2}{ver.Minor:D2}{ver.Build:D2}";
            }
        }

        public string PosUserId => Environment.CurrentPosUserId ?? "";

        private void InvokeLauncherCultureChanged()
        {
            if (OnCultureChanged != null)
            {
                OnCultureChanged.Invoke();
            }
        }

        private void LauncherEnvironmentService_OnCultureChanged()
        {
            InvokeLauncherCultureChanged();
        }

        /// <summary>
        /// Detaches the same handlers the constructor attached. The eventsAttached guard turns a
        /// second call into a no-op, so the disposed token source is not cancelled again.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);

            if (eventsAttached)
            {
                PosAdministrationHandler.Instance.OnPosAdministrationChanged -= CheckUpdateServiceStateInfo;
                launcherEnvironmentService.OnCultureChanged -= LauncherEnvironmentService_OnCultureChanged;
                PosAdministrationHandler.Instance.OnPosAdministrationVersionUpdated -= Instance_OnPosAdministrationVersionUpdated;
                launcherEnvironmentService.OnEnvironmentChanged -= LauncherEnvironmentService_OnEnvironmentChanged;
                updateProgressService.OnUpdateFinishedEvent -= UpdateProgressService_OnUpdateFinishedEvent;
                PosAdministrationHandler.Instance.OnUpdateServiceStateChanged -= CheckUpdateServiceState;
                updateServiceStatePollerService.OnUpdateServiceStatePollingEnd -= UpdateServiceStatePollerService_OnUpdateServiceStatePollingEnd;

                //unbind background workers
                readLauncherPackageInfoWorker.DoWork -= CollectLauncherPackageInfo;
                checkLauncherAppUpdatesWorker.DoWork -= CheckSelfUpdateAvailability;
                checkLauncherAppUpdatesWorker.RunWorkerCompleted -= CheckSelfUpdateCompleted;
                executeSelfUpdateWorker.DoWork -= SelfUpdateWorker_DoWork;
                executeSelfUpdateWorker.RunWorkerCompleted -= SelfUpdateWorker_RunWorkerCompleted;

                //end the notification stream
                cancelReceiver.Cancel();
                // Cancelling ends the pending MoveNext. When that surfaces as a Cancelled
                // RpcException, the receive loop logs it as an ordinary end.
                cancelReceiver.Dispose();

                eventsAttached = false;
            }
        }

        /// <summary>
        /// Applies the language override for Windows App SDK resources, stores the culture in the
        /// environment, and then notifies subscribers directly.
        /// </summary>
        internal void SetLauncherCulture(CultureInfo ci)
        {
            Microsoft.Windows.Globalization.ApplicationLanguages.PrimaryLanguageOverride = ci.Name;
            this.launcherEnvironmentService.SetCurrentCulture(ci);
            InvokeLauncherCultureChanged();
        }

        /// <summary>
        /// Delegates selection by product identifier to the environment.
        /// </summary>
        internal void SetSelectedPosAdministration(string posProductIdentifier)
        {
            Environment.SetSelectedPosAdministration(posProductIdentifier);
        }

        /// <summary>
        /// Reception of UpdateService status information on updates for Pos
        /// </summary>
        private void UpdateProgressService_OnUpdateFinishedEvent(UpdateProgress newProgress)
        {
            // A finished update may change the version, license or target, so the full state is
            // fetched again rather than read from the progress value.
            CheckUpdateServiceStateInfo();
        }

        /// <summary>
        /// Reception of update service status information on 'normal polling'
        /// Updatestateinformation from updateservice is updated
        /// </summary>
        /// <param name="state"></param>
        private void UpdateServiceStatePollerService_OnUpdateServiceStatePollingEnd(UpdateServiceStateInfo state)
        {
            // A valid poller state is applied as delivered. An invalid one triggers a fresh fetch,
            // which may already see a recovered service.
            if (state.HasValidState)
            {
                DoRefreshUpdateServiceStateInfo(state);
            }
            else
            {
                DoRefreshUpdateServiceStateInfo();
            }
            // Subscribers get the poller's state even when a fresh fetch was applied instead.
            InvokeUpdateServiceStateChanged(state);
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void InvokeUpdateServiceStateChanged(UpdateServiceStateInfo state)
        {
            if (OnUpdateServiceStateUpdated != null)
                OnUpdateServiceStateUpdated(state);
        }

        /// <summary>
        /// The single point where this class pulls state from the state-info service; every
        /// fetching refresh goes through it.
        /// </summary>
        public UpdateServiceStateInfo FetchUpdateServiceStateInfo()
        {
            return updateServiceStateInfoService.GetUpdateServiceStateInfo();
        }

        /// <summary>
        /// Reception of UpdateService status information
        /// </summary>
        private void CheckUpdateServiceState(UpdateServiceStateInfo state)
        {
            // Unlike CheckUpdateServiceStateInfo, this applies the pushed state without fetching
            // and does not update the licence menu entry.
            RefreshUpdateServiceStateInfoProperties(state);
            DoCheckUpdateServiceStatePoller(state);
            RefreshUI();
        }

        /// <summary>
        /// Matches the DoWork signature, so it can be attached to a BackgroundWorker; it only
        /// queues RefreshUI.
        /// </summary>
        public void DoRefreshUI(object sender, DoWorkEventArgs e)
        {
            RefreshUI();
        }

        /// <summary>
        /// Reads the server stream until it completes, fails or is cancelled. Each message is
        /// handled on the captured context because of ConfigureAwait(true).
        /// </summary>
        private async Task ReceiveUpdateServiceNotifications(CancellationTokenSource cancellationTokenSource)
        {
            if (updateServiceClient != null)
            {
                // Set before the first await, so a guard check made right after this call already
                // sees the stream as open.
                receivingNotifications = true;
                LogStartReceiving();
                using var notificationStream = updateServiceClient.GetNotifications(new Empty());
                try
                {
                    // MoveNext returns false when the server completes the stream normally, which
                    // exits the loop without an exception.
                    while (await notificationStream.ResponseStream.MoveNext(cancellationTokenSource.Token).ConfigureAwait(true))
                    {
                        ReceiveNotification(notificationStream);
                    }
                }
                catch (RpcException e)
                {
                    // Cancelled comes from Dispose cancelling the token, and OK from a stream the
                    // server ended cleanly; both are logged as information.
                    if (e.Status.StatusCode == StatusCode.Cancelled || e.Status.StatusCode == StatusCode.OK)
                    {
                        logger.LogInformation("Recieving notifications in launcher main view ended {state}", e.Status.StatusCode);
                    }
                    else
                    {
                        logger.LogError("Error receiving notifications in launcher main view {error}", e.Message);
                    }
                }
                finally
                {
                    // Clearing the flag lets the next connected-state check open a new stream
                    // after this one has ended.
                    receivingNotifications = false;
                }
            }
        }

        /// <summary>
        /// Makes a blocking version call purely for logging. The local variable shadows the cached
        /// field, so UpdateServiceVersionText is not affected.
        /// </summary>
        private void LogStartReceiving()
        {
            try
            {
                VersionResponse updateServiceVersion = updateServiceClient.GetVersion(new Empty());
                logger.LogInformation("Start recieving notifications from updateservice v{ma}.{mi}.{bu}", updateServiceVersion.Major, updateServiceVersion.Minor, updateServiceVersion.Build);
            }
            catch (Exception any)
            {
                // A failed version read is only logged, so opening the stream still goes ahead.
                logger.LogInformation("Start recieving notifications from updateservice (version could not be read) {err}", any.Message);
            }
        }

        /// <summary>
        /// A failure while handling one message is logged, and the loop moves on to the next
        /// message.
        /// </summary>
        private void ReceiveNotification(AsyncServerStreamingCall<Notification> notificationStream)
        {
            try
            {
                Notification msg = notificationStream.ResponseStream.Current;
                // Only software-update-available notifications are handled; other cases are
                // skipped without logging.
                if (msg.NotifyCase == Notification.NotifyOneofCase.SoftwareUpdateAvailable)
                    ProcessAvailableSoftwarePackageUpdateNotification(msg);

            }
            catch (Exception any)
            {
                logger.LogError("Error processing recieved UpdateService notification {message}", any.Message);
            }
        }

        /// <summary>
        /// The filter returns null when the notification is for another administration, carries no
        /// updates, or has no matching package.
        /// </summary>
        private void ProcessAvailableSoftwarePackageUpdateNotification(Notification msg)
        {
            // Filter on LanmemexQ update
            AvailableSoftwarePackageUpdate? availableLanmemexQUpdate = GetLanmemexQUpdateInfoForSelectedAdministration(msg);
            if (availableLanmemexQUpdate != null)
                RefreshUIForNewAvailableLanmemexQUpdate(availableLanmemexQUpdate);
            else
            {
                logger.LogInformation("Recieved AvailableSoftwarePackageUpdate notification but not for LanmemexQ");
            }
        }

        private void RefreshUIForNewAvailableLanmemexQUpdate(AvailableSoftwarePackageUpdate availableLanmemexQUpdate)
        {
            System.Version version = UpdateServiceEnvironmentMapper.MapVersion(availableLanmemexQUpdate.AvailableVersion);
            if (version.Equals(new System.Version(0, 0, 0, 0)))
            {
                //no update data available
                return;
            }
            string updateTargetVersion = version.ToString();
            if (!Environment.PosUpdateTargetVersion.Equals(updateTargetVersion) &&
                !Environment.CurrentPosVersion.Equals(updateTargetVersion))
            {
                Environment.PosUpdateTargetVersion = updateTargetVersion;
                RefreshUI();
            }
        }

        /// <summary>
        /// Reduces a notification to the single update entry for the selected administration's POS
        /// package.
        /// </summary>
        private AvailableSoftwarePackageUpdate? GetLanmemexQUpdateInfoForSelectedAdministration(Notification notification)
        {
            AvailableSoftwarePackageUpdate? availableLanmemexQUpdate = null;
            SoftwarePackageUpdateAvailableNotification updatesAvailable = notification.SoftwareUpdateAvailable;
            // The database UUID bytes are turned into a Guid so they can be compared with the
            // selected administration's ConfigId.
            var uuid = new Guid(notification.SoftwareUpdateAvailable.DatabaseUuid.ToByteArray());
            if (Environment.SelectedPosAdministration.ConfigId.Equals(uuid))
            {
                if (updatesAvailable.AvailableUpdates.Count > 0)
                {
                    logger.LogInformation("Recieved AvailableSoftwarePackageUpdate notification {count}", updatesAvailable.AvailableUpdates.Count);
                    // Keeps the first update whose package id equals the
                    // SoftwarePackageIds.PelteTraPos constant, or null when none matches.
                    availableLanmemexQUpdate = updatesAvailable.AvailableUpdates.Where(u => u.SoftwarePackage.Id == TelnoRix.Core.SoftwarePackageIds.PelteTraPos).FirstOrDefault();
                }
                else
                {
                    logger.LogWarning("Recieved AvailableSoftwarePackageUpdate notification with missing details for {id}", uuid.ToString());
                }
            }
            else
            {
                logger.LogInformation("Recieved AvailableSoftwarePackageUpdate info for {id}, but skip for ui because it is not selected {selectedId}", uuid.ToString(), Environment.SelectedPosAdministration.ConfigId.ToString());
            }

            return availableLanmemexQUpdate;
        }

        /// <summary>
        /// Read all packages and determine the versionnumbers for PelteTra (launcher) and the updateservice
        /// the reading is done in a backgroundworker because it takes up to a second
        /// </summary>
        private void CollectLauncherPackageInfo(object? sender, DoWorkEventArgs e)
        {
            //the reading of the packages takes a while (about 1 second)
            UpdateLauncherPackageVersionText();
            // Both readouts marshal their results through the dispatcher queue, because this runs
            // on a worker thread.
            RefreshUpdateServiceStateText();
        }

        /// <summary>
        /// Produces one of three texts: the formatted version, a waiting text when no version is
        /// returned, or an error text when the query throws. The text is assigned on the UI thread.
        /// </summary>
        public void RefreshUpdateServiceStateText()
        {
            string updateServiceStateText;
            try
            {
                // This also refreshes the cached field that UpdateServiceVersionText reads on the
                // next line.
                updateServiceVersion = GetUpdateServiceVersion();
                if (updateServiceVersion != null)
                {
                    updateServiceStateText = UpdateServiceVersionText;
                }
                else
                {
                    updateServiceStateText = "WaitingForUpdateService".GetLocalized();
                }
            }
            catch
            {
                updateServiceStateText = "ErrorGettingUpdaterServiceVersion".GetLocalized();
            }

            _dispatcherQueue.TryEnqueue(() =>
            {
                UpdateServiceStateText = updateServiceStateText;
            });
        }

        /// <summary>
        /// Reads the launcher package version, or shows a localized error text if the read throws.
        /// </summary>
        private void UpdateLauncherPackageVersionText()
        {
            string applicationNameAndVersionText;
            try
            {
                string launcherPackageVersion = LauncherPackageInfoHelper.GetLauncherAppPackageVersionText();
                applicationNameAndVersionText = "PelteTra " + launcherPackageVersion;
            }
            catch
            {
                applicationNameAndVersionText = "ErrorGettingLauncherPackageVersionText".GetLocalized();
            }

            _dispatcherQueue.TryEnqueue(() =>
            {
                ApplicationNameAndVersionText = applicationNameAndVersionText;
            });
        }

        /// <summary>
        /// The placeholder texts are set on the calling thread at once, and the slow package read
        /// then runs in the worker. Starting the worker from Task.Run means it runs without the UI
        /// synchronization context.
        /// </summary>
        public void StartReadLauncherPackageInfo()
        {
            //set some initial default texts
            UpdateServiceStateText = "CheckForUpdates".GetLocalized();
            ApplicationNameAndVersionText = "PelteTra Launcher";
            Task.Run(() => readLauncherPackageInfoWorker.RunWorkerAsync());
        }

        /// <summary>
        /// The restart registration comes before deployment, because ForceTargetAppShutdown may end
        /// this process while the package is being added.
        /// </summary>
        private void SelfUpdateWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            Windows.ApplicationModel.Package installed = LauncherPackageInfoHelper.GetLauncherAppPackageOrCurrent();
            try
            {
                AppInstallerInfo installerInfo = installed.GetAppInstallerInfo();
                //this will try to restart this app after installation.
                //it will not restart if an external console launcher app called this instance
                RegisterLauncherAppForRestart();
                //it will try to find the package for the launcher app, and update it
                UpdateDeploymentResult = ExecuteLauncherAppSelfUpdate(installerInfo);
                // The result is stored in an observable property, and the completion handler reads
                // it to decide whether to restart.
                logger.LogInformation("Launcher selfupdate result {result}", UpdateDeploymentResult.ToString());
            }
            catch (Exception ex)
            {
                logger.LogError("Launcher selfupdate failed {error}", ex.Message);
                SelfUpdateStateText = "LauncherUpdateFailed".GetLocalized();
            }
            finally
            {
                // Cleared whether or not the update succeeded, so the offer to update disappears
                // after any attempt.
                UpdateAvailable = false;
            }
        }

        /// <summary>
        /// Deploys the package named by the App Installer URI with forced app shutdown.
        /// </summary>
        private DeploymentResult ExecuteLauncherAppSelfUpdate(AppInstallerInfo installerInfo)
        {
            PackageManager pm = new();
            // Blocks the worker thread until deployment completes. A failure arrives as an
            // exception caught by SelfUpdateWorker_DoWork.
            return Task.Run(async () => await pm.AddPackageByUriAsync(installerInfo.Uri, new AddPackageOptions { ForceTargetAppShutdown = true })).Result;
        }

        private void RegisterLauncherAppForRestart()
        {
            var result = RelaunchHelper.RegisterApplicationRestart("", RelaunchHelper.RestartFlags.RESTART_NO_REBOOT);
            logger.LogInformation("Restart_no_reboot for selfupdate result {result}", result);
        }

        /// <summary>
        /// Hides the progress indicator, and restarts the app only when the deployment reports the
        /// package as registered.
        /// </summary>
        private void SelfUpdateWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            CheckingForUpdatesIsIdle = true;
            ShowSelfUpdateFinished();
            // The null check covers a failed or skipped deployment, where no result was stored.
            if (UpdateDeploymentResult?.IsRegistered ?? false)
            {
                try
                {
                    logger.LogInformation("Launcher selfupdate result registred {reg} : Restart!", UpdateDeploymentResult.IsRegistered);
                    RestartApp();
                }
                catch (Exception ex)
                {
                    logger.LogError("Restart after selfupdate failed: {err}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Resets the self-update area to its initial look, including the "check for updates" text.
        /// </summary>
        private void ShowDoingSelfUpdateIsIdle()
        {
            CheckingForUpdatesProgressVisibility = Visibility.Collapsed;
            CheckingForUpdatesProgressIsActive = false;
            SelfUpdateStateText = "CheckForUpdates".GetLocalized();
        }

        private void ShowSelfUpdateStarted()
        {
            CheckingForUpdatesProgressVisibility = Visibility.Visible;
            CheckingForUpdatesProgressIsActive = true;
            SelfUpdateStateText = "Updating".GetLocalized();
        }

        /// <summary>
        /// Hides progress but leaves SelfUpdateStateText alone, so the outcome message stays
        /// visible.
        /// </summary>
        public void ShowSelfUpdateFinished()
        {
            CheckingForUpdatesProgressVisibility = Visibility.Collapsed;
            CheckingForUpdatesProgressIsActive = false;
        }

        /// <summary>
        /// Restarts the current app instance with an empty argument string.
        /// </summary>
        private static void RestartApp()
        {
            Microsoft.Windows.AppLifecycle.AppInstance.Restart("");
        }

        /// <summary>
        /// Maps the stored availability result to a status text. Error and Unknown give "no info",
        /// NoUpdates gives "up to date", and Available or Required sets UpdateAvailable and gives
        /// the "update available" text.
        /// </summary>
        private void CheckSelfUpdateCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                PackageUpdateAvailabilityResult? result = checkSelfUpdateResult;
                // e.Error is set when CheckSelfUpdateAvailability threw, for example from the
                // .Result wait, and in that case the stored result is not consulted.
                if (e.Error != null)
                {
                    SelfUpdateStateText = "LauncherUpdateError".GetLocalized();
                }
                else if (result != null)
                {
                    CheckingForUpdatesProgressIsActive = false;

                    switch (result.Availability)
                    {
                        case PackageUpdateAvailability.Error:
                        case PackageUpdateAvailability.Unknown:
                            SelfUpdateStateText = "LauncherNoUpdateInfo".GetLocalized();
                            break;
                        case PackageUpdateAvailability.NoUpdates:
                            SelfUpdateStateText = "LauncherYouAreUpToDate".GetLocalized();
                            break;
                        case PackageUpdateAvailability.Available:
                        case PackageUpdateAvailability.Required:
                            UpdateAvailable = true;
                            SelfUpdateStateText = "LaucherUpdateAvailable".GetLocalized();
                            break;
                    }
                }
                else
                {
                    SelfUpdateStateText = "LauncherNoUpdateInfo".GetLocalized();
                }
            }
            catch
            {
                SelfUpdateStateText = "LauncherUpdateError".GetLocalized();
            }

            // Runs on every path, including exceptions, so the check button becomes usable again
            // and the progress indicator is hidden.
            CheckingForUpdatesIsIdle = true;
            ShowSelfUpdateFinished();
        }

        /// <summary>
        /// Runs on the worker thread and stores its result in a field that the completion handler
        /// reads.
        /// </summary>
        private void CheckSelfUpdateAvailability(object? sender, DoWorkEventArgs e)
        {
            // Starts from the current package and switches to the launcher package whenever the
            // helper finds one.
            Windows.ApplicationModel.Package package = Windows.ApplicationModel.Package.Current;
            Windows.ApplicationModel.Package? launcherPackage = LauncherPackageInfoHelper.TryFindLauncherAppPackage();
            if (launcherPackage != null)
            {
                package = launcherPackage;
            }
            checkSelfUpdateResult =  Task.Run(async () => await package.CheckUpdateAvailabilityAsync()).Result;
        }

        /// <summary>
        /// Marks the area busy before starting. RunWorkerAsync throws if this worker is still
        /// running.
        /// </summary>
        public void StartSelfUpdate()
        {
            CheckingForUpdatesIsIdle = false;
            ShowSelfUpdateStarted();
            executeSelfUpdateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Sets the busy state and progress before the worker starts. The result is reported by
        /// CheckSelfUpdateCompleted.
        /// </summary>
        internal void CheckIfSelfUpdateIsAvailable()
        {
            CheckingForUpdatesProgressIsActive = true;
            CheckingForUpdatesProgressVisibility = Visibility.Visible;
            CheckingForUpdatesIsIdle = false;
            SelfUpdateStateText = "LauncherCheckUpdates".GetLocalized();
            checkLauncherAppUpdatesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns the self-update area to its initial state, dropping any earlier "update
        /// available" result.
        /// </summary>
        internal void ResetSelfUpdateAvailabilityResult()
        {
            UpdateAvailable = false;
            CheckingForUpdatesIsIdle = true;
            ShowDoingSelfUpdateIsIdle();
        }

        /// <summary>
        /// Generated into HasValidUpdateServiceState. RefreshUpdateServiceStateInfoProperties
        /// writes the field directly.
        /// </summary>
        [ObservableProperty]
        private bool hasValidUpdateServiceState;

        [ObservableProperty]
        private string updateServiceStateText;

        [ObservableProperty]
        private string applicationNameAndVersionText;

        /// <summary>
        /// Holds the last deployment result, and stays null until a self-update has run.
        /// </summary>
        [ObservableProperty]
        private DeploymentResult updateDeploymentResult;

        [ObservableProperty]
        private bool checkingForUpdatesIsIdle;

        [ObservableProperty]
        private string selfUpdateStateText;

        [ObservableProperty]
        private Visibility checkingForUpdatesProgressVisibility;

        [ObservableProperty]
        private bool checkingForUpdatesProgressIsActive;

        /// <summary>
        /// The CommunityToolkit generator turns this field into the UpdateAvailable property that
        /// the self-update code sets.
        /// </summary>
        [ObservableProperty]
        public bool updateAvailable;

        /// <summary>
        /// Created in the constructor and started by StartReadLauncherPackageInfo.
        /// </summary>
        private readonly BackgroundWorker readLauncherPackageInfoWorker;
        /// <summary>
        /// Written by the availability worker and read by its completion handler.
        /// </summary>
        private PackageUpdateAvailabilityResult? checkSelfUpdateResult;
        private readonly BackgroundWorker checkLauncherAppUpdatesWorker;
        private readonly BackgroundWorker executeSelfUpdateWorker;
    }
}
