/*
 * Stand-in for the Autofac.Configuration package's ConfigurationModule (the package is not served here).
 * Registers what a configuration lists: "modules:N:type" (a module type, created with its default
 * constructor) and "components:N:type" with "components:N:services:M:type" (exposed as those services,
 * else as itself) and an optional "components:N:instanceScope" of "single-instance".
 */
using Microsoft.Extensions.Configuration;

namespace Autofac.Configuration;

public class ConfigurationModule : Module
{
    private readonly IConfiguration _configuration;

    public ConfigurationModule(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    protected override void Load(ContainerBuilder builder)
    {
        foreach (var module in _configuration.GetSection("modules").GetChildren())
        {
            builder.RegisterModule((Core.IModule)Activator.CreateInstance(FindType(module["type"]))!);
        }

        foreach (var component in _configuration.GetSection("components").GetChildren())
        {
            var registration = builder.RegisterType(FindType(component["type"]));
            var services = component.GetSection("services").GetChildren().Select(s => FindType(s["type"])).ToArray();
            if (services.Length == 0)
                registration.AsSelf();
            else
                registration.As(services);
            if (string.Equals(component["instanceScope"], "single-instance", StringComparison.OrdinalIgnoreCase))
                registration.SingleInstance();
        }
    }

    private static Type FindType(string? name)
    {
        return Type.GetType(name ?? "", throwOnError: false)
            ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name ?? "")).FirstOrDefault(t => t != null)
            ?? throw new InvalidOperationException($"Type '{name}' named in the configuration was not found.");
    }
}
