/*
 * Exposes the installer's user-facing status messages as properties, each of which looks up a
 * fixed resource key through the injected string localizer.
 */
using Microsoft.Extensions.Localization;

namespace TelnoRix.Core.services;
public sealed class LocalizedMessagesService
{
    /// <summary>
    /// The null! initializer only satisfies nullable analysis; the constructor always assigns the
    /// field.
    /// </summary>
    private readonly IStringLocalizer<LocalizedMessagesService> _localizer = null!;

    public LocalizedMessagesService(IStringLocalizer<LocalizedMessagesService> localizer) => _localizer = localizer;

    public string InstallingMessage => GetMessage("Installing");
    public string InstallingCompletedMessage => GetMessage("InstallingCompleted");
    public string DownloadingMessage => GetMessage("Downloading");
    public string DownloadCompletedMessage => GetMessage("DownloadCompleted");
    public string MigratingDatabaseMessage => GetMessage("MigratingDatabase");
    public string MigratingDatabaseSuccessMessage => GetMessage("DatabaseMigrationResultSuccess");
    public string MigratingDatabaseFailedMessage => GetMessage("DatabaseMigrationResultFailed");
    public string InstallationFailedMessage => GetMessage("InstallationFailed");
    public string InstallationSuccessMessage => GetMessage("InstallationSuccess");
    public string InstallationFailedInstructionMessage => GetMessage("InstallationFailedInstruction");
    public string StartUpdateMessage => GetMessage("StartUpdate");
    private string GetMessage(string messageId)
    {
        // The indexer returns a LocalizedString, which converts to its Value text. When no
        // resource is found, that Value is normally the key itself, so a missing Installing entry
        // shows the text Installing.
        var localizedMessage = _localizer[messageId];
        return localizedMessage ?? messageId;
    }
}
