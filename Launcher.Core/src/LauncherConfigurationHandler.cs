/*
 * Reads launcher settings from the "appSettings" configuration section and falls back to built-in
 * production or staging values when a key is blank. DefaultToStagingEnvironmentEnabled chooses
 * between the two sets. Static helpers build paths under the machine-wide program-data folder and
 * the per-user local app-data folder, and write or check the downloaded background image there.
 */
using System.Diagnostics;

using System.IO.Abstractions;

using Microsoft.Extensions.Configuration;

using PelteTra.Components.POS.Helpers;

namespace Launcher;
public class LauncherConfigurationHandler
{
    private readonly IConfiguration _config;

    public LauncherConfigurationHandler(IConfiguration config)
    {
        _config = config;
    }

    /// <summary>
    /// Creating the Uri throws if a configured value is not an absolute URI. The built-in defaults
    /// are used only when the setting is blank.
    /// </summary>
    public Uri GetKMSGraphQLEndpoint()
    {
        var graphQlEndpoint = GetSetting("KMS:graphQLEndpoint");

        if (string.IsNullOrWhiteSpace(graphQlEndpoint))
        {
            if (DefaultToStagingEnvironmentEnabled())
            {
                graphQlEndpoint = "https://staging-kms.cloud.example/graphql";
            }
            else
            {
                graphQlEndpoint = "https://kms.cloud.example/graphql";
            }
        }

        return new Uri(graphQlEndpoint);
    }

    public string GetSetting(string setting)
    {
        // Keys are colon paths, so "KMS:graphQLEndpoint" reads appSettings:KMS:graphQLEndpoint. A
        // missing key gives null, which every caller treats the same as blank.
        return _config.GetSection("appSettings")[setting];
    }

    public string GetIamClientId()
    {
        string clientId = GetSetting("IAM:clientId");
        if (string.IsNullOrWhiteSpace(clientId))
        {
            if (DefaultToStagingEnvironmentEnabled())
            {
                clientId = "<staging-client-id>";
            }
            else
            {
                clientId = "<client-id>";
            }
        }

        return clientId;
    }

    public string GetIamClientSecret()
    {
        string clientSecret = GetSetting("IAM:clientSecret");
        if (string.IsNullOrWhiteSpace(clientSecret))
        {
            if (DefaultToStagingEnvironmentEnabled())
            {
                clientSecret = "<staging-encrypted-client-secret>";
            }
            else
            {
                clientSecret = "<encrypted-client-secret>";
            }
        }

        // Both the configured and the default values go through LauncherCrypto.Decrypt, so a
        // configured secret must also be stored in its encrypted form.
        return LauncherCrypto.Decrypt(clientSecret);
    }
    public string GetIamEndpoint()
    {
        string endpoint = GetSetting("IAM:endpoint");
        if (string.IsNullOrWhiteSpace(endpoint))
        {
            if (DefaultToStagingEnvironmentEnabled())
            {
                endpoint = "https://staging-iam.cloud.example/auth/realms/pos/protocol/openid-connect/token";
            }
            else
            {
                endpoint = "https://iam.cloud.example/auth/realms/pos/protocol/openid-connect/token";
            }

        }

        return endpoint;

    }

    internal string GetIamAuthority()
    {

        string authority = GetSetting("IAM:authority");
        if (string.IsNullOrWhiteSpace(authority))
        {
            if (DefaultToStagingEnvironmentEnabled())
            {
                authority = "https://staging-iam.cloud.example/auth/realms/development";
            }
            else
            {
                authority = "https://iam.cloud.example/auth/realms/pos";
            }
        }

        return authority;
    }

    /// <summary>
    /// An attached debugger selects staging only when DefaultEnvironment is blank; a non-blank
    /// value decides on its own. For example, with a debugger and "production" the result is false,
    /// without a debugger and "s" it is true, and with a debugger and no setting it is true.
    /// </summary>
    internal bool DefaultToStagingEnvironmentEnabled()
    {
        bool enabled = false;
        if (Debugger.IsAttached)
        {
            enabled = true;
        }

        var environmentString = GetSetting("DefaultEnvironment");
        if (!string.IsNullOrWhiteSpace(environmentString))
        {
            enabled = false;
            if (environmentString.Equals("S", StringComparison.OrdinalIgnoreCase) ||
               environmentString.Equals("staging", StringComparison.OrdinalIgnoreCase))
            {
                enabled = true;
            }
        }

        return enabled;
    }

    public bool LanmemexQSetupSupportEnabled
    {
        get
        {
            // A missing or unparsable value such as "yes" leaves enabled false. Parsing ignores
            // case, so "True" gives true.
            bool.TryParse(GetSetting("LanmemexQSetupEnabled"), out var enabled);
            return enabled;
        }
    }

    /// <summary>
    /// Invalid base64 throws before anything is written. A valid image overwrites any earlier file
    /// at the same path.
    /// </summary>
    public static string WriteBackgroundImage(IFileSystem fileSystem, string backgroundImageBase64)
    {
        byte[] bytes = Convert.FromBase64String(backgroundImageBase64);
        string destinationPath = GetDownloadedBackgroundImagePath();
        fileSystem.File.WriteAllBytes(destinationPath, bytes);
        return destinationPath;
    }

    public static string GetLauncherProgramDataFolder()
    {
        var programdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        // This is the folder that holds appsettings.json, the main log and the background image.
        return programdata + "\\LanmemexLauncher";
    }
    public static string GetLauncherLocalAppDataFolder()
    {
        var localappdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        return localappdata + "\\LanmemexLauncher";
    }


    internal static bool HasDownloadedBackgroundImage(IFileSystem fileSystem)
    {
        string imagePath = GetDownloadedBackgroundImagePath();
        return fileSystem.File.Exists(imagePath);
    }

    internal static string GetDownloadedBackgroundImagePath()
    {
        return GetLauncherProgramDataFolder() + "\\" + "bgimg.png";
    }
}
