/*
 * Handles the first launch. It shows the main view, then checks the till's configuration. Without
 * a valid configuration, a setup-support setting chooses the home view or the service-partner
 * login. With one, a background worker refreshes the background brush, loads the POS configuration
 * and loads the environment. It uses the update service when that service reports a version and
 * falls back to the database otherwise. The launcher view opens once the worker finishes.
 */
using System.ComponentModel;

using global::Launcher.Contracts.Services;
using global::Launcher.Services;
using global::Launcher.ViewModels;

using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;

using PelteTra.Components.POS.PosSetup;

using UpdateServiceFrontEndProtocol;
using System.IO.Abstractions;
using Serilog;

namespace Launcher.Activation;

public class DefaultActivationHandler : ActivationHandler<LaunchActivatedEventArgs>
{
    private readonly INavigationService _navigationService;
    private readonly ILauncherEnvironmentService _launcherEnvironmentService;
    private readonly IConfiguration launcherConfiguration;
    private readonly IBackgroundImageBrushProviderService _backgroundImageBrushProviderService;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Runs the environment load off the calling thread; its completion event drives the final
    /// navigation.
    /// </summary>
    private readonly System.ComponentModel.BackgroundWorker getEnvironmentWorker;
    private readonly ILogger<DefaultActivationHandler> _logger;
    private readonly UpdateServiceClientService _updateServiceClient;
    private readonly IPosConfigurationService _posConfigurationService;
    private readonly IUpdateServiceStateInfoService _updateServiceStateInfoService;

    public DefaultActivationHandler(
        INavigationService navigationService,
        ILauncherEnvironmentService launcherEnvironmentService,
        IConfiguration configuration,
        IBackgroundImageBrushProviderService backgroundImageService,
        IFileSystem fileSystem,
        ILogger<DefaultActivationHandler> logger,
        IPosConfigurationService posConfigurationService,
        UpdateServiceClientService updateServiceClient,
        IUpdateServiceStateInfoService updateServiceStateInfoService
        )
    {
        this._navigationService = navigationService;
        this._launcherEnvironmentService = launcherEnvironmentService;
        this.launcherConfiguration = configuration;
        this._backgroundImageBrushProviderService = backgroundImageService;
        this._fileSystem = fileSystem;
        this._logger = logger;
        this._updateServiceStateInfoService = updateServiceStateInfoService;
        this._posConfigurationService = posConfigurationService;
        this._updateServiceClient = updateServiceClient;
        this.getEnvironmentWorker = new()
        {
        };
        getEnvironmentWorker.DoWork += GetEnvironmentWorker_DoWork;
        getEnvironmentWorker.RunWorkerCompleted += GetEnvironmentWorker_RunWorkerCompleted;
    }

    private void GetEnvironmentWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
    {
        // This runs even when DoWork threw (the exception arrives in e.Error, which is logged), so
        // the launcher view opens whether or not loading succeeded.
        if (e.Error != null)
        {
            _logger.LogError(e.Error, "Loading the launcher environment failed");
        }
        this._navigationService.NavigateTo(typeof(LauncherViewModel).FullName!); 
    }

    private void GetEnvironmentWorker_DoWork(object? sender, DoWorkEventArgs e)
    {
        // The order is: new brush, then the version query, then the POS configuration, and only
        // then the choice of source. A null version selects the database.
        _backgroundImageBrushProviderService.SetNewBackgroundImageBrush();
        var versionResponse = _updateServiceStateInfoService.GetUpdateServiceVersion();
        _posConfigurationService.LoadPosConfiguration();
        if (versionResponse != null)
        {
            LoadLauncherEnvironmentFromUpdateService();
        }
        else
        {
            LoadLauncherEnvironmentFromDatabase();
        }
    }

    private void LoadLauncherEnvironmentFromDatabase()
    {
        // Wait blocks the worker thread until loading ends; a failure surfaces as an
        // AggregateException.
        _launcherEnvironmentService.LoadLastUsedOrFirstEnvironment().Wait();
    }

    private void LoadLauncherEnvironmentFromUpdateService()
    {
        try
        {
            // Any exception from the update-service path falls back to the database load.
            _launcherEnvironmentService.LoadLastUsedOrFirstEnvironment(_updateServiceClient).Wait();
        }
        catch
        {
            LoadLauncherEnvironmentFromDatabase();
        }
    }

    protected override async Task HandleInternalAsync(LaunchActivatedEventArgs args)
    {
        var path = LauncherConfigurationHandler.GetLauncherLocalAppDataFolder();
        // Writes one start marker to a file in the launcher's local app data folder, independent
        // of the injected logger, and closes the file again.
        using (var startLogger = new Serilog.LoggerConfiguration()
            .WriteTo.File(path + "\\LanmemexLauncher-start.log")
            .CreateLogger())
        {
            startLogger.Information("Started");
        }

        // Any exception from showing the main view is ignored, so the configuration check below
        // still runs.
        try
        {
            NavigateToMainView(args);
        }
        catch {

        }

        if (!PosConfigurationHandler.HasValidLanmemexQConfiguration())
        {
            var configurationHandler = new LauncherConfigurationHandler(this.launcherConfiguration);
            if (!configurationHandler.LanmemexQSetupSupportEnabled)
            {
                this.NavigateToHomeView(args);
            }
            else
            {
                NavigateToServicePartnerLoginView(args);
            }
        }
        else
        {
            // The IsBusy check avoids the InvalidOperationException that RunWorkerAsync throws
            // while a run is in progress.
            if (getEnvironmentWorker?.IsBusy == false)
            {
                getEnvironmentWorker!.RunWorkerAsync(this);
            }
        }

        // The method finishes at once; environment loading continues on the worker.
        await Task.CompletedTask;
    }

    private void NavigateToServicePartnerLoginView(LaunchActivatedEventArgs args)
    {
        _navigationService.NavigateTo(typeof(ServicePartnerLoginViewModel).FullName!, args.Arguments);
    }

    private void NavigateToHomeView(LaunchActivatedEventArgs args)
    {
        _navigationService.NavigateTo(typeof(LanmemexHomeViewModel).FullName!, args.Arguments);
    }
    
    private void NavigateToMainView(LaunchActivatedEventArgs args)
    {
        _navigationService.NavigateTo(typeof(MainViewModel).FullName!, args.Arguments);
    }

    protected override bool CanHandleInternal(LaunchActivatedEventArgs args)
    {
        // Applies only while the frame has no content yet, which makes this the handler for the
        // first display.
        return _navigationService.Frame!.Content == null;
    }
}
