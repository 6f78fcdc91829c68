/*
 * Entry point of the Windows service. It starts a bootstrap file logger, refuses to run without
 * administrator rights, then builds and runs a generic host that combines Windows service hosting,
 * Autofac, Serilog and an ASP.NET Core web host configured by Startup. Settings come from the
 * appsettings files next to the executable plus a local file under ProgramData, and those same
 * sources feed Serilog and the web host. The exit code is 0 for a normal stop, 2 for missing admin
 * rights and 1 for any other failure.
 */
using System;
using System.IO.Abstractions;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using TelnoRix.Core;
using TelnoRix.Core.util;
using Serilog;
using Serilog.Extensions.Hosting;
using NodaTime.Extensions;
using TelnoRix.PackageInfoService;

namespace TelnoRix;

public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        // The logger must exist before the admin check, because that check logs its message before
        // it throws.
        InitLogger();

        try
        {
            CheckElevatedMode();

            Log.Information("Starting");
            await CreateHostBuilder(args).Build().RunAsync();
            Log.Information("Stopped");
            return 0;
        }
        catch (ServiceNeedsAdminRightsException e)
        {
            // Logs the service state and version and, with a console to read it from, waits for a
            // key press before the fatal entry and exit code 2.
            HandleAdminRightsException();
            Log.Fatal(e.Message);
            return 2; // exit code: started without admin rights
        }
        catch (Exception ex)
        {
            Log.Fatal(ex, "Host terminated unexpectedly");
            return 1;
        }
        finally
        {
            Log.Information("exit");
            Log.CloseAndFlush();
        }
    }

    private static void HandleAdminRightsException()
    {
        var updateServiceState = GetTelnoRixState();
        var updateServiceVersion = TelnoRixPackageInfo.GetUpdateServicePackageVersionText();
        Log.Information($"Updateservice is {updateServiceState}");
        Log.Information($"Version: {updateServiceVersion}");
        if (!Console.IsInputRedirected)
        {
            Console.WriteLine("Press any key to exit...");
            Console.ReadKey();
        }
    }

    public static IHostBuilder CreateHostBuilder(string[] args)
    {
        // With the variable unset the environment is Production, so appsettings.Production.json
        // becomes the optional override file.
        var aspNetCoreEnvironment = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") ?? "Production";
        Log.Information($"Build the service host {aspNetCoreEnvironment}");

#pragma warning disable CA1416
        var appHostBuilder = Host.CreateDefaultBuilder(args)
            .UseWindowsService()
            .ConfigureAppConfiguration(appConfigBuilder =>
                ConfigureConfigurationBuilder(aspNetCoreEnvironment, appConfigBuilder));
#pragma warning restore CA1416

        // A separate configuration, built from the same file sources, feeds Serilog and the web
        // host. It has none of the host's environment-variable or command-line sources.
        var logConfiguration = ConfigureConfigurationBuilder(aspNetCoreEnvironment).Build();


        Log.Information("Set Serilog");
        // ReadFrom.Services lets sinks or enrichers registered in the container join the pipeline.
        // The two false arguments let this logger replace the bootstrap one rather than preserve
        // it, and keep its events out of other logging providers.
        appHostBuilder.UseSerilog((context, services, configuration) => 
            configuration.ReadFrom.Configuration(logConfiguration).ReadFrom.Services(services),false,false);

        Log.Information("WARNING: after building the application host, logging services log messages following the configuration defined in the appsettings.json serilog parameters");



        appHostBuilder.UseServiceProviderFactory(new AutofacServiceProviderFactory())
            .ConfigureWebHostDefaults(webBuilder =>
            {
                webBuilder.UseStartup<Startup>().UseConfiguration(logConfiguration);
            });

        return appHostBuilder;
    }

    public static IConfigurationBuilder ConfigureConfigurationBuilder(string aspNetCoreEnvironment , IConfigurationBuilder? configurationBuilder = null)
    {
        var currentPath = AppContext.BaseDirectory;
        Log.Information("LogBasePath = " + currentPath);
        var localSettingsFilePath = LocalSettingsFilePath();
        Log.Information("LocalSettingsPath = " + localSettingsFilePath);

        if(configurationBuilder is null)
        {
            configurationBuilder = new ConfigurationBuilder();
        }
        // Later sources override earlier ones: appsettings.json is required, and the environment
        // file and the ProgramData file are optional, so local settings win. The ProgramData path
        // is absolute, so the base path does not apply to it.
        configurationBuilder
            .SetBasePath(currentPath)
            .AddJsonFile("appsettings.json")
            .AddJsonFile($"appsettings.{aspNetCoreEnvironment}.json", true)
            .AddJsonFile(localSettingsFilePath, true)
            .Build();
        return configurationBuilder;
    }

    private static bool CheckElevatedMode()
    {
        // Elevated on Windows (under UAC, a process that is not elevated gets false here even when
        // the user is an administrator), root elsewhere.
        var elevatedMode = Environment.IsPrivilegedProcess;
        if (!elevatedMode)
        {
            // logfile is not known yet.. so we do log here
            var message = "Started without admin rights,the updateservice needs to be run as administrator or with administrator rights";
            Log.Information(message);
            throw new ServiceNeedsAdminRightsException(message);
        }

        return elevatedMode;
    }

    /// <summary>
    /// Dit is de eerste logconfiguratie die in het programma draait.
    /// </summary>
    private static void InitLogger()
    {
        var fileSystem = new FileSystem();
        
        var logPath = LogFileName();
        fileSystem.Directory.CreateDirectory(fileSystem.Path.GetDirectoryName(logPath));

        // CreateBootstrapLogger gives a logger that UseSerilog can later swap for the configured
        // one. Until then, events at Information or above go to the console and the log file, and
        // the sink keeps at most 31 files.
        Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Information()
            .WriteTo.Console()
            .WriteTo.File(logPath, retainedFileCountLimit: 31)
            .CreateBootstrapLogger();
        
        Log.Information($"saving log to {logPath}");
    }

    private static string LogFileName()
    {
        var commonApplicationDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        return $"{commonApplicationDir}\\TelnoRix\\service.log";
    }

    private static string LocalSettingsFilePath()
    {
        var commonApplicationDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        return $"{commonApplicationDir}\\TelnoRix\\appsettings.json";
    }

    internal static string GetTelnoRixState()
    {
        try
        {
            // Creating the controller does not query the service. Reading Status does, and it
            // throws when no service has this name, which the catch turns into text.
            using var sc = new ServiceController("PelteTra Midetra Launcher app & Updateservice");
            switch (sc.Status)
            {
                case ServiceControllerStatus.Running:
                    return "Running";
                case ServiceControllerStatus.Stopped:
                    return "Stopped";
                case ServiceControllerStatus.Paused:
                    return "Paused";
                case ServiceControllerStatus.StopPending:
                    return "Stopping";
                case ServiceControllerStatus.StartPending:
                    return "Starting";
                default:
                    return "Status Changing";
            }
        }
        catch
        {
            return "not found or not installed";
        }
    }
}
