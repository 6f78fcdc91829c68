/*
 * Finds the Windows app package with a fixed display name and derives version numbers and
 * diagnostic text from it. The search looks in the current user's packages first, then in all
 * packages, skipping entries whose display name cannot be read. The version helpers return an
 * empty VersionNumber when nothing is found, and the text helper falls back to the executing
 * assembly's version. On non-Windows systems the package search returns null and the package
 * listing returns an empty string.
 */
using TelnoRix.Core.model;
using Windows.Management.Deployment;

namespace TelnoRix.PackageInfoService
{
  internal static class TelnoRixPackageInfo
  {
    /// <summary>
    /// Matched by exact, case-sensitive string equality against each package's DisplayName.
    /// </summary>
    internal const string PelteTraPackageDisplayName = "PelteTra Midetra Launcher app & Updateservice";

    /// <summary>
    /// trying to retrieve the package current updateservice version,
    /// empty when the package could not be found.
    /// </summary>
    internal static VersionNumber GetUpdateServicePackageVersion()
    {
      var currentVersion = new VersionNumber();
      var package = TryFindUpdateServicePackage();

      if (package != null)
      {
        var version = package.Id.Version;
        currentVersion = new VersionNumber(new Version(version.Major, version.Minor, version.Build, 0));
      }
      return currentVersion;
    }

    internal static VersionNumber GetUpdateServiceAssemblyVersion()
    {
      var currentVersion = new VersionNumber();

      // The null-conditionals leave currentVersion empty if no assembly name or version is
      // available.
      var assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly()?.GetName()?.Version;

      if (assemblyVersion != null)
      {
        currentVersion = new VersionNumber(assemblyVersion);
      }
      return currentVersion;
    }

    internal static string GetUpdateServicePackageVersionText()
    {
      var packageVersion = GetUpdateServicePackageVersion();

      if (!packageVersion.IsEmpty)
      {
        // Only three parts are shown: package 2.3.5 gives "Package version 2.3.5".
        var packageVersionText = $"{packageVersion.Major}.{packageVersion.Minor}.{packageVersion.Build}";
        return "Package version " + packageVersionText;
      }
      // Reached when the package was not found or its version is empty.
      var assemblyVersion = GetUpdateServiceAssemblyVersion();
      var assemblyVersionText = $"{assemblyVersion.Major}.{assemblyVersion.Minor}.{assemblyVersion.Build}";
      return "Assembly version " + assemblyVersionText;
    }

    private static global::Windows.ApplicationModel.Package? TryFindUpdateServicePackage()
    {
      try
      {
        return FindUpdateServicePackage();
      }
      catch
      {
        // Any exception thrown by the search is reported as "not found".
        return null;
      }


    }

    /// <summary>
    /// not found by everyone !!
    /// </summary>
    public static global::Windows.ApplicationModel.Package? FindUpdateServicePackage()
    {
      global::Windows.ApplicationModel.Package? updateServicePackage;
      if (!OperatingSystem.IsWindows())
      {
        return null;
      }

      var packageManager = new global::Windows.Management.Deployment.PackageManager();
      // An empty user id selects the current user's packages.
      var packages = packageManager.FindPackagesForUser(string.Empty).ToList();
      updateServicePackage = packages.Find(p => p.DisplayName == PelteTraPackageDisplayName);

      //try to find package for all users
      if (updateServicePackage == null)
      {
        // Lists packages for all users; reading DisplayName can throw for some of these entries,
        // so each one is tried separately and skipped on failure.
        packages = packageManager.FindPackages().ToList();

        foreach (var package in packages)
        {
          try
          {
            if (package.DisplayName == PelteTraPackageDisplayName)
            {
              updateServicePackage = package;
              // The first matching package wins.
              break;
            }
          }
          catch
          {
            //inaccessible packages
          }
        }
      }

      return updateServicePackage;
    }

    /// <summary>
    /// Builds a diagnostic list such as "userpackages:'A','B',systempackages:'C'"; only the system
    /// package names are guarded, so an unreadable user package name throws to the caller.
    /// </summary>
    public static string InstalledPackages()
    {
      if (!OperatingSystem.IsWindows())
      {
        return string.Empty;
      }
      var packageManager = new PackageManager();
      var packages = packageManager.FindPackagesForUser(string.Empty).ToList();
      var systemPackages = packageManager.FindPackages().ToList();
      var sb = new System.Text.StringBuilder();
      sb.Append("userpackages:");

      foreach (var package in packages)
      {
        sb.Append('\'').Append(package.DisplayName).Append("',");
      }

      sb.Append("systempackages:");
      foreach (var package in systemPackages)
      {
        try
        {
          sb.Append('\'').Append(package.DisplayName).Append("',");
        }
        catch (Exception)
        { }
      }

      // Removes the comma after the last name; with no packages at all the result is
      // "userpackages:systempackages:".
      return sb.ToString().TrimEnd(',');
    }
  }
}
