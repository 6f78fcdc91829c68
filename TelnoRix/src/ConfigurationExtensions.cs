/*
 * Reads the KMS GraphQL endpoint, the update-check interval parts and the Serilog default level
 * from IConfiguration, putting in a default wherever a key is missing or blank.
 */
using Microsoft.Extensions.Configuration;
using System;

namespace TelnoRix;

public static class ConfigurationExtensions
{
    public static Uri GetKMSGraphQLEndpoint(this IConfiguration configuration)
    {
        var graphQLEndpoint = configuration["KMS:graphQLEndpoint"];
        if (string.IsNullOrWhiteSpace(graphQLEndpoint))
        {
            // vul een default in als het niet is meegegeven via appconfig
            graphQLEndpoint = "https://kms.example/graphql";
        }

        // new Uri throws UriFormatException when the configured value is not an absolute URI, so a
        // malformed setting fails while Startup sets up the container.
        return new Uri(graphQLEndpoint);
    }

    public static int GetUpdateCheckIntervalHours(this IConfiguration configuration)
    {
        return configuration.GetValue("Updates:CheckIntervalHours", 0);
    }

    public static int GetUpdateCheckIntervalMinutes(this IConfiguration configuration)
    {
        // Startup adds the three parts together. With no keys set this gives 0 h + 60 min + 0 s,
        // an hour. Minutes must be set to 0 explicitly to turn the scheduled check off.
        return configuration.GetValue("Updates:CheckIntervalMinutes", 60);
    }

    public static int GetUpdateCheckIntervalSeconds(this IConfiguration configuration)
    {
        return configuration.GetValue("Updates:CheckIntervalSeconds", 0);
    }

    public static string GetSerilogSettings(this IConfiguration configuration)
    {
        var loglevel = configuration["Serilog:MinimumLevel:Default"];
        if (string.IsNullOrWhiteSpace(loglevel))
        {
            // vul een default in als het niet is meegegeven via appconfig
            loglevel = "WARNING: loglevel is undefined... are the settings correct?";
        }

        return $"Loglevel = {loglevel}, ";
    }
}
