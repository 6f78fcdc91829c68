/*
 * A plain settings container. Every string property except DefaultEnvironment starts empty, so a
 * missing value reads as "" rather than null. Flags and numbers such as UpdatesEnabled and
 * PixabayPageSize are held as text, and the reader must parse them. The KMS and IAM groups are
 * nested objects created together with the settings, so they are not null unless replaced.
 */
using System.Diagnostics;

namespace Launcher.Core.Models;

public class LauncherSettings
{
	public string RemoteAssistanceProcessPath { get; set; } = "";
	public string NewsUrl { get; set; } = "";
	public string LanmemexHomeUrl { get; set; } = "";
	public string LanmemexOnlineUrl { get; set; } = "";
    public string LanmemexQReleasenotesUrl { get; set; } = "";
    public string DealerImageUri { get; set; } = "";
	public string DealerSupportPhoneNumber { get; set; } = "";

    public string BoltDealerImageUri { get; set; } = "";
    public string AltatorDealerImageUri { get; set; } = "";
    public string BosDealerImageUri { get; set; } = "";
    public string EversDealerImageUri { get; set; } = "";
    public string DorlaroDealerImageUri { get; set; } = "";
    public string IxlenoDealerImageUri { get; set; } = "";
    public string QuasaroDealerImageUri { get; set; } = "";
    public string BelsaRelDealerImageUri { get; set; } = "";
    public string StnDealerImageUri { get; set; } = "";
    public string WekaDealerImageUri { get; set; } = "";
    /// <summary>
    /// Chosen per instance at construction: "S" if a debugger is attached at that moment, otherwise
    /// "P".
    /// </summary>
    public string DefaultEnvironment { get; set; } = Debugger.IsAttached ? "S" : "P";
    public string UpdatesEnabled { get; set; } = "";
    public string LanmemexQSetupEnabled { get; set; } = "";
    public string PixabayUrl { get; set; } = "";
    public string PixabayApiKey { get; set; } = "";
    public string PixabayExcludedTags { get; set; } = "";
    public string PixabayMinWidth { get; set; } = "";
    public string PixabayCategory { get; set; } = "";
    public string PixabayQuery { get; set; } = "";
    public string PixabayPageSize { get; set; } = "";
    public LauncherSettingsKMS KMS { get; set; } = new LauncherSettingsKMS();
    public LauncherSettingsIAM IAM { get; set; } = new LauncherSettingsIAM();
   

}

/// <summary>
/// Groups the IAM clientId, clientSecret and endpoint, each defaulting to an empty string.
/// </summary>
public class LauncherSettingsIAM
{
    public string clientId { get; set; } = "";
    public string clientSecret { get; set; } = "";
    public string endpoint { get; set; } = "";
}

/// <summary>
/// Holds only the KMS GraphQL endpoint.
/// </summary>
public class LauncherSettingsKMS
{
    public string graphQLEndpoint { get; set; } = "";
}
