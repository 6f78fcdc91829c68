/*
 * Configures the ASP.NET Core app that the host runs: gRPC with an exception interceptor and
 * reflection, request localization, IAM options with defaults, HTTP clients, and then Autofac
 * modules, name-scanned services and use cases, and singletons. Configure maps the frontend gRPC
 * service and hooks OnApplicationStarted, which runs once the server listens. That callback checks
 * for a newer update-service package, saves the listening port for the UI, runs the update-state
 * use case and, if the configured interval is above zero, schedules the recurring update check.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using TelnoRix.Core;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.PackageLogic;
using TelnoRix.Core.PackageLogic.interfaces;
using TelnoRix.Core.Self;
using TelnoRix.Core.services;
using TelnoRix.Core.util;
using TelnoRix.FrontEndService;
using TelnoRix.Infra;
using TelnoRix.PackageInfoService;
using TelnoRix.UpdateServiceFrontendProtocol;

using FenlaTor;
using Microsoft.AspNetCore;
using Microsoft.Extensions.Logging;
using Autofac.Extensions.DependencyInjection;
using NodaTime;
using System.Linq;
using System.Globalization;
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Windows.ApplicationModel;

namespace TelnoRix;

public class Startup
{
    private readonly IConfiguration configuration;

    public Startup(IConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public void ConfigureServices(IServiceCollection services)
    {
        // The interceptor is added globally, so every call to every mapped gRPC service passes
        // through it.
        services.AddGrpc(options => { options.Interceptors.Add<ExceptionInterceptor>(); });
        services.AddGrpcReflection();

        services.AddLocalization();
        services.AddTransient<LocalizedMessagesService>();

        // Values bind from the IAM section first. PostConfigure runs after binding, so the
        // defaults only fill fields that were left empty.
        services.AddOptions<AuthenticationServiceConfig>()
            .Bind(configuration.GetSection("IAM"))
            .PostConfigure(ApplyAuthenticationServiceConfigDefaults);

        services.AddHttpClient();

        services.Configure<RequestLocalizationOptions>(options =>
        {
            var supportedCultures = new List<CultureInfo>
            {
                new CultureInfo("en-US"),
                new CultureInfo("nl-NL"),
                new CultureInfo("de-DE"),
                new CultureInfo("nl-BE")
            };          
            options.DefaultRequestCulture = new RequestCulture(culture: "nl-NL", uiCulture: "nl-NL");
            options.SupportedCultures=supportedCultures;
            options.SupportedUICultures = supportedCultures;
            // Inserting at index 0 makes a culture given in the query string win over the cookie
            // and Accept-Language providers.
            options.RequestCultureProviders.Insert(0, new QueryStringRequestCultureProvider());
        });
    }

#pragma warning disable CA1822
    /// <summary>
    /// Autofac calls this after ConfigureServices, through the AutofacServiceProviderFactory set in
    /// Program.
    /// </summary>
    public void ConfigureContainer(ContainerBuilder builder)
    {
        builder.RegisterModule(new InfraModule(configuration.GetKMSGraphQLEndpoint()));
        builder.RegisterModule(new PackageLogicAutofacModule());


        // Every type in OurConvert's assembly whose name ends in Service or UseCase is registered
        // per dependency under all its interfaces. When an explicit registration below covers the
        // same interface, Autofac's last-registration-wins rule makes the explicit one the
        // default.
        builder.RegisterAssemblyTypes(typeof(OurConvert).Assembly)
            .Where(t => t.Name.EndsWith("Service"))
            .AsImplementedInterfaces()
            .InstancePerDependency();

        builder.RegisterAssemblyTypes(typeof(OurConvert).Assembly)
            .Where(t => t.Name.EndsWith("UseCase"))
            .AsImplementedInterfaces()
            .InstancePerDependency();

        builder.RegisterType<UINotificationService>().SingleInstance().As<IUINotificationService>();

        builder.RegisterType<SelfInformationService>().SingleInstance().AsImplementedInterfaces();
        builder.RegisterType<TelnoRixPackageInfoService>().SingleInstance().AsImplementedInterfaces();
        builder.RegisterType<TempDirectoryManager>().SingleInstance().AsImplementedInterfaces();
        builder.RegisterType<SelfUpdateStateFile>().SingleInstance().AsImplementedInterfaces();
        builder.RegisterType<SpecialFolderPath>().SingleInstance().As<ISpecialFolderPath>();

        builder.AddIOAbstractions();

        // AsSelf is needed because ScheduleUpdateCheckJob resolves UpdateCheckJob by its concrete
        // type.
        builder.RegisterType<UpdateCheckJob>().InstancePerDependency().AsSelf();
        builder.RegisterType<Core.JobScheduler.PeriodicJobScheduler>().SingleInstance().As<Core.JobScheduler.IJobScheduler>();

        builder.RegisterType<SetCultureUseCase>().SingleInstance().As<ISetCultureUseCase>();
    }
#pragma warning restore CA1822

    public void Configure(IApplicationBuilder app, IHostApplicationLifetime lifetime, IWebHostEnvironment env)
    {
        var logger = GetLogger(app);

        try
        {
            logger.LogInformation("register application startpoint");
            // The callback runs after the server has started, when IServerAddressesFeature holds
            // the bound addresses needed for the port file. Nothing awaits its task, so a failure
            // is logged here.
            lifetime.ApplicationStarted.Register(() => { OnApplicationStarted(app).ContinueWith(
                t => logger.LogCritical(t.Exception?.InnerException, "Start application failure"), TaskContinuationOptions.OnlyOnFaulted); });
            if (env.IsDevelopment())
            {
                logger.LogInformation("set developers exception page");
                app.UseDeveloperExceptionPage();
            }


            logger.LogInformation("set routing");
            app.UseRouting();

            logger.LogInformation("map gRPC service");
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapGrpcService<FrontendServer>();

                endpoints.MapGrpcReflectionService();

                endpoints.MapGet("/", async context =>
                {
                    await context.Response.WriteAsync(
                        "Communication with gRPC endpoints must be made through a gRPC client. To learn how to create a client, visit: https://go.microsoft.com/fwlink/?linkid=2086909");
                });
            });
        }
        catch (Exception e)
        {
            // Failures here are logged and not rethrown, so the host keeps starting with whatever
            // pipeline was set up before the exception.
            logger.LogCritical(e, "Configure service failure");
        }
    }

    private static ILogger<LocalEnvironmentService> GetLogger(IApplicationBuilder app)
    {
        // Log entries from Startup use LocalEnvironmentService's category name.
        return app.ApplicationServices.GetRequiredService<ILogger<LocalEnvironmentService>>();
    }

    private static async Task OnApplicationStarted(IApplicationBuilder app)
    {
        // The availability check runs first, so its result is logged before the port is saved or
        // any job is scheduled.
        var updateServiceUpdateInfo = await CheckForAvailableUpdateServiceUpdates(app);
        LogUpdateServiceAvailabilityResult(app, updateServiceUpdateInfo);

        var logger = GetLogger(app);

        logger.LogInformation("Start application...");
        SaveListenerPort(app.ServerFeatures);

        var useCase = app.ApplicationServices.GetRequiredService<ICheckUpdateStateUseCase>();
        useCase.Handle();

        logger.LogInformation("Application started, listening for messages.....");

        var checkInterval = GetUpdateCheckIntervalDuration(app.ApplicationServices);
        // Example: Hours 0, Minutes 0 and Seconds 30 give 30 seconds, so the job is scheduled. All
        // three at 0 give a zero duration, so nothing is scheduled.
        if (checkInterval.TotalTicks > 0)
        {
            ScheduleUpdateCheckJob(app.ApplicationServices);
            logger.LogInformation("Updatecheck job scheduled after every {t} timeinterval",
                checkInterval.ToTimeSpan().ToString());
        }
        else
        {
            logger.LogInformation("Did not schedule updatecheckjob (timeinterval = 0)");
        }
    }

    private static void LogUpdateServiceAvailabilityResult(IApplicationBuilder app, TelnoRixAvailabilityResult updateServiceUpdateInfo)
    {
        // An Error availability is logged at error level; every other value is logged as
        // information.
        if (updateServiceUpdateInfo.Availability == PackageUpdateAvailability.Error)
        {
            GetLogger(app).LogError(updateServiceUpdateInfo.Result);
        }
        else
        {
            GetLogger(app).LogInformation(updateServiceUpdateInfo.Result);
        }
    }

    private static async Task<TelnoRixAvailabilityResult> CheckForAvailableUpdateServiceUpdates(IApplicationBuilder app)
    {
        var telnoRixPackageInfo = app.ApplicationServices.GetRequiredService<ITelnoRixPackageInformation>();
        return await telnoRixPackageInfo.GetUpdateAvailabilityResult();
    }

    private static void ScheduleUpdateCheckJob(IServiceProvider applicationServices)
    {
        var jobScheduler = applicationServices.GetRequiredService<TelnoRix.Core.JobScheduler.IJobScheduler>();
        var job = applicationServices.GetRequiredService<UpdateCheckJob>();
        // The interval is computed again here and checked on its own, so calling this method with
        // a zero interval adds no job.
        var checkInterval = GetUpdateCheckIntervalDuration(applicationServices);
        if (checkInterval.TotalTicks > 0)
        {
            jobScheduler.AddJob(job, checkInterval);
        }
    }

    private static Duration GetUpdateCheckIntervalDuration(IServiceProvider applicationServices)
    {
        var configuration = applicationServices.GetRequiredService<IConfiguration>();
        var hours = configuration.GetUpdateCheckIntervalHours();
        var minutes = configuration.GetUpdateCheckIntervalMinutes();
        var seconds = configuration.GetUpdateCheckIntervalSeconds();
        // The parts are summed, so Hours 1 with the default Minutes 60 gives two hours.
        return Duration.FromHours(hours) + Duration.FromMinutes(minutes) + Duration.FromSeconds(seconds);
    }

    private static void SaveListenerPort(IFeatureCollection features)
    {
        var addressFeature = features.Get<IServerAddressesFeature>();
        if (addressFeature == null)
        {

            throw new Exception("Could not get IServerAddressesFeature to determine listening port number which we want to save for the UI");
        }
        else
        {
            var listeningAddress = addressFeature.Addresses.First();
            var port = int.Parse(listeningAddress.Split(':').Last());
            UpdateServiceFrontendConfigManager.WritePortConfiguration(port);
        }
    }

    private static void ApplyAuthenticationServiceConfigDefaults(AuthenticationServiceConfig config)
    {
        if (string.IsNullOrWhiteSpace(config.ClientId))
        {
            config.ClientId = "YOUR_CLIENT_ID";
        }
        if (string.IsNullOrWhiteSpace(config.ClientSecret))
        {
            config.ClientSecret = "YOUR_CLIENT_SECRET";
        }
        if (string.IsNullOrWhiteSpace(config.Endpoint))
        {
            config.Endpoint = "https://iam.example/auth/realms/pos";
            // Discovery is switched on only together with the default endpoint; a configured
            // endpoint keeps whatever UseDiscovery value was bound.
            config.UseDiscovery = true;
        }
    }
}
