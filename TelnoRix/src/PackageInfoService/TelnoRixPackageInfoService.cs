/*
 * Resolves package information once, at construction, and then serves it, along with an update
 * availability check made on demand. The constructor reads the package version, looks up the
 * package itself and builds a readable text describing the outcome, substituting an exception
 * description if the lookup throws. The update check first asks the platform about the current app
 * package, and if that fails or is inconclusive, asks about the package found at construction. It
 * then turns the result into a message and a status.
 */
namespace TelnoRix.PackageInfoService
{
  public class TelnoRixPackageInfoService : ITelnoRixPackageInformation
  {
    public TelnoRixPackageInfoService()
    {
      // Outside the try because this helper already turns lookup errors into an empty version; it
      // runs its own package search, separate from the one that sets Package.
      Version = TelnoRixPackageInfo.GetUpdateServicePackageVersion();

      try
      {
        // Has to run before ResolveVersionResult, which reads Package to distinguish "found but
        // bad version" from "not found"; if the lookup throws, Package stays null.
        Package = ResolveInstalledPackageInfo();
        VersionResolveResult = ResolveVersionResult();
      }
      catch (Exception e)
      {
        VersionResolveResult = $"exception when lookingup package" +
          $" '{TelnoRixPackageInfo.PelteTraPackageDisplayName}' " +
          $" {e.Message}";
      }
    }

    private string ResolveVersionResult()
    {
      string result;

      // Three outcomes: version present gives "OK", version empty with a package found means an
      // invalid version, and no package appends the names of all installed packages for diagnosis.
      if (Version.IsEmpty)
      {
        if (Package != null)
        {
          result = $"'{TelnoRixPackageInfo.PelteTraPackageDisplayName}' " +
            $" found but version is invalid";
        }
        else
        {
          var packages = TelnoRixPackageInfo.InstalledPackages();
          result = $"'{TelnoRixPackageInfo.PelteTraPackageDisplayName}' " +
            $" not found in local packages (available: {packages})";
        }
      }
      else
      {
        result = "OK";
      }

      return result;
    }

    private static global::Windows.ApplicationModel.Package? ResolveInstalledPackageInfo() => TelnoRixPackageInfo.FindUpdateServicePackage();
    public global::Windows.ApplicationModel.Package? Package { get; }
    public TelnoRix.Core.model.VersionNumber Version { get; }
    public string VersionResolveResult { get; }

    public async Task<TelnoRixAvailabilityResult> GetUpdateAvailabilityResult()
    {
      var resultMessage = string.Empty;
      // Error is the default, and it is returned unchanged when Package is null.
      var status = global::Windows.ApplicationModel.PackageUpdateAvailability.Error;

      if (Package != null)
      {
        global::Windows.ApplicationModel.PackageUpdateAvailabilityResult? result = null;
        string source = "current";

        try
        {
          //first try to retrieve updates for the current package, not always works
          var packageManager = new global::Windows.Management.Deployment.PackageManager();
          // Package.Current throws when the process has no package identity; the catch below then
          // records the error and the fallback runs.
          var package = packageManager.FindPackageForUser(string.Empty, global::Windows.ApplicationModel.Package.Current.Id.FullName);
          result = await package.CheckUpdateAvailabilityAsync();
          status = result.Availability;
        }
        catch (Exception e)
        {
          // Replaces the "current" label with the error text; the fallback appends its own label,
          // giving for example "[error: ... ]packagequery".
          source = $"[error: {e.Message} ]";
          status = global::Windows.ApplicationModel.PackageUpdateAvailability.Error;
        }

        if (status == global::Windows.ApplicationModel.PackageUpdateAvailability.Error
          || status == global::Windows.ApplicationModel.PackageUpdateAvailability.Unknown)
        {
          // if that does not work try the queried package
          source += "packagequery";
          try
          {
            // Uses the package found at construction as a second source; on failure, result keeps
            // whatever the first attempt produced.
            result = await Package.CheckUpdateAvailabilityAsync();
          }
          catch (Exception e)
          {
            source += $"[error: {e.Message} ]";
          }
        }

        // Recomputed from result: if the first attempt gave Unknown and the fallback threw, the
        // status stays Unknown, and if both attempts threw, result is null and the status becomes
        // Error.
        status = result?.Availability ?? global::Windows.ApplicationModel.PackageUpdateAvailability.Error;
        switch (status)
        {
          case global::Windows.ApplicationModel.PackageUpdateAvailability.Error:
          case global::Windows.ApplicationModel.PackageUpdateAvailability.Unknown:
            resultMessage = $"No info about updates found " +
              $"(package={source} status = {status}, " +
              $"error = {result?.ExtendedError?.ToString()??"unknown"})";
            break;

          case global::Windows.ApplicationModel.PackageUpdateAvailability.NoUpdates:
            resultMessage = "You are up todate";
            break;
          case global::Windows.ApplicationModel.PackageUpdateAvailability.Required:
          // Required and Available share one message, but the status returned with it still tells
          // them apart.
          case global::Windows.ApplicationModel.PackageUpdateAvailability.Available:
            resultMessage = "New update available";
            break;
        }
      }
      else
      {
        resultMessage = "Package info missing, could not start looking for updates";
      }

      // The message is returned together with the raw status, so callers can branch on the status
      // without parsing the text.
      return new TelnoRixAvailabilityResult(resultMessage, status);
    }
  }
}
