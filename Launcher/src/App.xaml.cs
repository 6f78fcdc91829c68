/*
 * Starts the launcher. On launch it makes sure only one copy runs, builds the Autofac container,
 * and passes the launch arguments to the activation service. Any failure while building or
 * activating is appended to an error log in the temp folder and shown on a crash page in the main
 * window. Settings come from an optional appsettings.json in the program-data folder plus user
 * secrets. That one configuration feeds options binding and Autofac's configuration module, and
 * the Microsoft DI registrations are copied into the Autofac builder so everything resolves from
 * one container.
 */
using System.Diagnostics;

using System.IO.Abstractions;

using System.Reflection;

using Autofac;

using Autofac.Configuration;

using Autofac.Extensions.DependencyInjection;

using Launcher.Activation;

using Launcher.Contracts.Services;

using Launcher.Core;

using Launcher.Core.Contracts;

using Launcher.Core.Contracts.Services;

using Launcher.Core.Models;

using Launcher.Core.Services;

using Launcher.Helpers;

using Launcher.Services;

using Launcher.Views;

using Microsoft.Extensions.Configuration;

using Microsoft.Extensions.DependencyInjection;

using Microsoft.Extensions.Logging;

using Microsoft.UI.Xaml;

using FenlaTor;

using TelnoRix;

using TelnoRix.Core.PackageLogic;

using TelnoRix.Core.services;

using TelnoRix.Infra;

using Serilog;

using UpdateServiceFrontEnd;

using UpdateServiceFrontEndProtocol;

// To learn more about WinUI 3, see https://docs.microsoft.com/windows/apps/winui/winui3/.
namespace Launcher;

/// <summary>
/// Provides application-specific behavior to supplement the default Application class.
/// </summary>
public partial class App : Application
{
    /// <summary>
    /// Created when the App type is first used, before any launch code runs. Its title comes from
    /// the localized "AppDisplayName" resource, and its content extends into the title bar.
    /// </summary>
    public static Window MainWindow { get; set; } = new WindowMinMax()
    {
        Title = "AppDisplayName".GetLocalized(),
        ExtendsContentIntoTitleBar = true, // enable custom titlebar
    };

    /// <summary>
    /// Stays null until OnLaunched assigns the result of ConfigureServices, so nothing can resolve
    /// services before that point.
    /// </summary>
    public static IContainer Container { get; private set; } = null;

    public static string AccessToken = "";

    /// <summary>
    /// Initializes the singleton application object. This is the first line of authored code
    /// executed, and as such is the logical equivalent of main() or WinMain().
    /// </summary>
    public App()
    {
        this.InitializeComponent();
        // Crashes after launch are only logged here, because the handler never sets Handled.
        this.UnhandledException += App_UnhandledException;
    }

    private void App_UnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
    {
        LogUnhandledException(e.Exception);
    }

    /// <summary>
    /// Appends one line per exception to an error log under the user temp folder, creating the
    /// folder first if needed. It returns text for the crash page: either the log path or, if
    /// writing failed, the write error together with the original message and stack. A failed write
    /// never throws, but callers must pass a non-null exception because both branches read its
    /// message.
    /// </summary>
    private static string LogUnhandledException(Exception? e)
    {

        string returnMessage;

        try
        {
            var fs = new FileSystem();
            // The path depends on neither the container nor the settings, so logging still works
            // when ConfigureServices itself was what failed.
            var folder = fs.Path.Combine(fs.Path.GetTempPath(), "LanmemexLauncher");
            var logFile = fs.Path.Combine(folder, "LanmemexLauncher-error.log");

            if (fs.Directory.Exists(folder) == false)
            {
                fs.Directory.CreateDirectory(folder);
            }

            // Opens in append mode, so earlier crash entries are kept.
            using (var s = new StreamWriter(logFile, true))
            {
                s.WriteLine($"{DateTime.Now} Unhandled Exception: {e!.Message} Stacktrace: {e.StackTrace}");
                s.Flush();
                s.Close();
                returnMessage = $"written to {logFile}";
            }
        }
        catch (Exception ex)
        {
            // For example, if the temp folder is not writable, the crash page shows this combined
            // text instead of a path.
            returnMessage = $"Cannot write logfile {ex.Message} : Error {e!.Message} stack: {e.StackTrace}";
        }

        return returnMessage;

    }

    protected async override void OnLaunched(LaunchActivatedEventArgs args)
    {
        try
        {
            // Only an ExitAppInstanceException thrown here reaches the outer catch and exits. The
            // same exception thrown during container build or activation would be caught by the
            // inner catch and shown as a crash.
            // A launch that was handed on to the running instance ends here.
            if (AppRedirection.EnsureSingleInstance())
            {
                throw new Core.Exceptions.ExitAppInstanceException();
            }

            try
            {
                base.OnLaunched(args);

                // Must come before the Resolve call below, because Container is null until this
                // assignment.
                Container = ConfigureServices();

                await Container.Resolve<IActivationService>().ActivateAsync(args);
            }
            catch (Exception e)
            {
                // The window is activated here because normal activation may never have run.
                var crashPage = new AppCrashPage(LogUnhandledException(e), e);
                MainWindow.Content = crashPage;
                MainWindow.Activate();
            }
        }
        catch (Core.Exceptions.ExitAppInstanceException)
        {
            Application.Current.Exit();
        }
    }
    private IContainer ConfigureServices()
    {
        var launcherDataFolder = LauncherConfigurationHandler.GetLauncherProgramDataFolder();

        var builder = new ContainerBuilder();

        // The JSON file is optional and reloads when changed. User secrets are added last, so they
        // override appsettings.json for the same key.
        var config = new ConfigurationBuilder()
            .AddJsonFile(launcherDataFolder + "\\appsettings.json", true, true)
            .AddUserSecrets<App>()
            .Build();

        var services = new ServiceCollection();

        // This is the main application log, kept in the program-data folder and separate from the
        // temp error log.
        var serilogLogger = new LoggerConfiguration()
            .WriteTo.File(launcherDataFolder + "\\LanmemexLauncher.log",
                        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}")
            .CreateLogger();

        services.AddLogging(x =>
        {
            x.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Information);
            // With dispose set to true, the Serilog logger is disposed together with the logging
            // provider.
            x.AddSerilog(serilogLogger, dispose: true);
        });

        // Default Activation Handler
        services.AddTransient<ActivationHandler<LaunchActivatedEventArgs>, DefaultActivationHandler>();

        // Binds the "appSettings:IAM" section. PostConfigure runs after binding, so defaults fill in only the
        // values left blank.
        services.AddOptions<AuthenticationServiceConfig>()
            .Bind(config.GetSection("appSettings:IAM"))
            .PostConfigure(c => ApplyAuthenticationServiceConfigDefaults(c));

        services.AddHttpClient();
        // Copies everything added to the service collection so far into Autofac. Anything added to
        // services after this line would not reach the container.
        builder.Populate(services);


        builder.AddIOAbstractions();

        // The ConfigurationModule lets the configuration itself add Autofac components and
        // modules.
        builder.RegisterInstance<IConfiguration>(config);
        var configModule = new ConfigurationModule(config);
        builder.RegisterModule(configModule);

        builder.RegisterType<SpecialFolderPath>()
            .SingleInstance()
            .As<ISpecialFolderPath>();
        builder.RegisterType<PelteTra.Components.POS.BackgroundImageService.Pixabay.PixabayBackGroundImageService>()
            .SingleInstance()
            .As<PelteTra.Components.POS.BackgroundImageService.IBackgroundImageService>();

        builder.RegisterType<BackgroundImageBrushProviderService>()
          .SingleInstance()
          .As<IBackgroundImageBrushProviderService>();

        // Built directly from the configuration because InfraModule needs the endpoint as a
        // constructor argument before the container exists.
        var launcherConfigurationHandler = new LauncherConfigurationHandler(config);
        builder.RegisterModule(new InfraModule(launcherConfigurationHandler.GetKMSGraphQLEndpoint()));

        builder.RegisterType<LanmemexQPosConfigurationService>()
          .SingleInstance()
          .As<IPosConfigurationService>();

        builder.RegisterType<LauncherEnvironmentService>()
           .AsImplementedInterfaces()
           .SingleInstance();

        builder.RegisterType<LauncherInformationService>()
            .SingleInstance().As<TelnoRix.Core.Self.ISelfInformation>();

        builder.RegisterModule(new PackageLogicAutofacModule());

        builder.RegisterType<LanmemexQEnvironmentService>()
          .SingleInstance()
          .AsImplementedInterfaces();

        builder.RegisterType<ThemeSelectorService>().AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<NavigationViewService>().AsImplementedInterfaces();

        builder.RegisterType<UpdateServiceStateInfoService>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<ActivationService>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<PageService>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<NavigationService>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ResourceLoaderHelperService>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<LauncherSettingsService>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<UpdateProgressService>().AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<SpecialFolderPath>()
            .SingleInstance()
            .As<ISpecialFolderPath>();
        builder.RegisterType<UpdateServicePropertiesService>().AsImplementedInterfaces().SingleInstance();
        // With no SingleInstance call, Autofac creates a new timer and a new poller on every
        // resolve.
        builder.RegisterType<LauncherAppTimer>().As<Launcher.Core.Contracts.ITimer>();
        builder.RegisterType<UpdateServiceStatePollerService>().As<IUpdateServiceStatePollerService>();

        builder.RegisterType<MockSelectWorkplaceService>().AsImplementedInterfaces().SingleInstance();

        var thisAssembly = Assembly.GetExecutingAssembly();
        // Registers every type in this assembly whose name ends in "Page" or "ViewModel" as
        // itself, with a new instance per resolve.
        builder.RegisterAssemblyTypes(thisAssembly).AsSelf().Where(t => t.Name.EndsWith("Page") || t.Name.EndsWith("ViewModel"));

        // One channel provider is shared by every client service created below.
        builder.Register(c => new UpdateServiceGrpcChannelProvider())
        .As<UpdateServiceGrpcChannelProvider>().SingleInstance();

        // Built by hand with the shared channel provider and a typed logger, and created again on
        // each resolve.
        builder.Register(c => new UpdateServiceClientService(c.Resolve<UpdateServiceGrpcChannelProvider>(), c.Resolve<Microsoft.Extensions.Logging.ILogger<UpdateServiceClientService>>()))
            .AsSelf();

        return builder.Build();

    }

    /// <summary>
    /// Fills only values that are blank or whitespace. A default Endpoint also turns on
    /// UseDiscovery, while a configured endpoint leaves UseDiscovery as it was bound.
    /// </summary>
    private static void ApplyAuthenticationServiceConfigDefaults(AuthenticationServiceConfig config)
    {
        if (string.IsNullOrWhiteSpace(config.ClientId))
            config.ClientId = "<client-id>";

        if (string.IsNullOrWhiteSpace(config.ClientSecret))
            config.ClientSecret = "<client-secret>";

        if (string.IsNullOrWhiteSpace(config.Endpoint))
        {
            config.Endpoint = "https://iam.cloud.example/auth/realms/pos";
            config.UseDiscovery = true;

        }
    }

}
