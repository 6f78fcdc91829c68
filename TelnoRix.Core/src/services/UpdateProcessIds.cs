/*
 * Five fixed string identifiers for the steps of an update, from its beginning through download,
 * install and database migration to its end.
 */
using Microsoft.Extensions.Logging;
using TelnoRix.Core.util;

namespace TelnoRix.Core.services;

internal static class UpdateProcessIds {
    public const string BeginUpdate = "begin-update";
    public const string DownloadSoftwarePackage = "download-package";
    public const string InstallSoftwarePackage = "install-package";
    public const string DatabaseMigration = "migrate-database";
    public const string EndUpdate = "end-update";
}
