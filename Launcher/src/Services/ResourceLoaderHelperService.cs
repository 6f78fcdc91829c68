/*
 * Looks up localized strings and turns a failed lookup into a logged error plus an empty string,
 * so callers never see the exception.
 */
using Launcher.Core.Contracts.Services;
using Launcher.Core.Exceptions;
using Microsoft.Extensions.Logging;
using Microsoft.Windows.ApplicationModel.Resources;

namespace Launcher.Services;

public class ResourceLoaderHelperService : IResourceLoaderService
{
    private readonly ResourceLoader resourceLoader;

    private readonly ILogger logger;
    public ResourceLoaderHelperService(ILogger<ResourceLoaderHelperService> logger)
    {
        resourceLoader = new ResourceLoader();
        this.logger = logger;
    }

    public string GetString(string key)
    {
        string result;
        try
        {
            result = resourceLoader.GetString(key);
        }
        catch 
        {
            // The doubled braces make the message template {key}, which is filled from the key
            // argument as a structured log value.
            logger.LogError($"Missing string resource key: {{key}}", key);
            result = "";
        }
        return result;
    }
}
