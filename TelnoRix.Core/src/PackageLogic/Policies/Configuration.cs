/*
 * Describes the policy configuration of a package. PackagePolicies names one Implementation for
 * resolving the installed version and one for installation. An Implementation is a class name, and
 * every other JSON property lands in ExtraParams.
 */
namespace TelnoRix.Core.PackageLogic.Policies;

using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using TelnoRix.Core.exceptions;

public class Implementation
{
    public string ClassName { get; set; } = "";

    [JsonExtensionData]
    public IDictionary<string, JsonElement>? ExtraParams { get; set; }

    /// <summary>
    /// Looks the name up in ExtraParams and deserializes its value to T. A missing key, missing
    /// ExtraParams, or a value that deserializes to null throws RuntimeException. A value of an
    /// incompatible JSON type makes Deserialize throw JsonException instead.
    /// </summary>
    public T GetParam<T>(string name)
    {
        if (ExtraParams != null && ExtraParams.TryGetValue(name, out var element))
        {
            var value = element.Deserialize<T>();
            if (value is not null)
            {
                return value;
            }
        }

        throw new RuntimeException("Cnfiguration parameter " + name + " missing or invalid value");
    }
}

public class PackagePolicies
{
    public Implementation InstalledVersionResolver { get; set; } = default!;
    public Implementation Installation { get; set; } = default!;
}
