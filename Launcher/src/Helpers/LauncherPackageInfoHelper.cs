/*
 * Finds the installed launcher package by its display name and reports its version, falling back
 * to the executing assembly's version when no package is found. Package lookups catch failures and
 * return null, so the version helpers start from an empty VersionNumber and replace it only on
 * success. InstalledPackages lists every display name for diagnostics.
 */
using TelnoRix.Core.model;

using Windows.Management.Deployment;

namespace Launcher.Helpers;

internal static class LauncherPackageInfoHelper
{
    internal const string PelteTraPackageDisplayName = "PelteTra Midetra Launcher app & Updateservice";

    internal static TelnoRix.Core.model.VersionNumber GetLauncherAppPackageVersion()
    {
        TelnoRix.Core.model.VersionNumber version = new TelnoRix.Core.model.VersionNumber();

        Windows.ApplicationModel.Package? launcherPackage = TryFindLauncherAppPackage();
        if (launcherPackage != null)
        {
            Windows.ApplicationModel.PackageVersion pv = launcherPackage.Id.Version;
            version = new TelnoRix.Core.model.VersionNumber(new Version(pv.Major, pv.Minor, pv.Build, 0));
        }

        return version;
    }

    internal static TelnoRix.Core.model.VersionNumber GetLauncherAppAssemblyVersion()
    {
        TelnoRix.Core.model.VersionNumber version = new TelnoRix.Core.model.VersionNumber();

        Version? pv = System.Reflection.Assembly.GetExecutingAssembly()?.GetName()?.Version;
        if (pv != null)
        {
            version = new TelnoRix.Core.model.VersionNumber(pv);
        }

        return version;
    }

    /// <summary>
    /// Prefers the package version and otherwise uses the assembly version; either way only three
    /// parts are printed, e.g. "Launcher version 2.3.7" or "Assembly version 2.3.7".
    /// </summary>
    internal static string GetLauncherAppPackageVersionText()
    {
        string verText;
        TelnoRix.Core.model.VersionNumber version = GetLauncherAppPackageVersion();
        if (!version.IsEmpty)
        {
            verText = $"{version.Major}.{version.Minor}.{version.Build}";
            return $"Launcher version {verText}";
        }
        else
        {
            version = GetLauncherAppAssemblyVersion();
            verText = $"{version.Major}.{version.Minor}.{version.Build}";
            return $"Assembly version {verText}";
        }
    }

    /// <summary>
    /// Any exception from the lookup becomes null, so callers only need a null check.
    /// </summary>
    public static Windows.ApplicationModel.Package? TryFindLauncherAppPackage()
    {
        try
        {
            return FindLauncherAppPackage();
        }
        catch
        {
            return null;
        }
    }

/// <summary>
/// Searches the user's packages first and only then the full package list; a package whose
/// DisplayName read throws is skipped, and null means no match.
/// </summary>
public static Windows.ApplicationModel.Package? FindLauncherAppPackage()
{
    var package = default(Windows.ApplicationModel.Package);
    var packageMgr = new PackageManager();

    // The match is exact and case sensitive, since it uses string equality on DisplayName.
    var userPackages = packageMgr.FindPackagesForUser("").ToList();
    package = userPackages.Find(p => p.DisplayName == PelteTraPackageDisplayName);
    if (package == null)
    {
        foreach (var p in packageMgr.FindPackages().ToList())
        {
            try
            {
                if (p.DisplayName == PelteTraPackageDisplayName)
                {
                    package = p;
                    break;
                }
            }
            catch { }
        }
    }
    return package;
}

    /// <summary>
    /// Builds one line such as userpackages:'A','B',systempackages:'C'; TrimEnd removes only the
    /// final comma, so the comma before systempackages remains.
    /// </summary>
    public static string InstalledPackages()
    {
        var packageMgr = new PackageManager();

        var userPackages = packageMgr.FindPackagesForUser("").ToList();
        var packages = packageMgr.FindPackages().ToList();

        var queryResult = new System.Text.StringBuilder();

        queryResult.Append("userpackages:");
        foreach (var p in userPackages)
        {
            queryResult.Append('\'').Append(p.DisplayName).Append("',");
        }
        queryResult.Append("systempackages:");

        foreach (var p in packages)
        {
            try
            {
                queryResult.Append('\'').Append(p.DisplayName).Append("',");
            }
            catch { }
        }
        return queryResult.ToString().TrimEnd(',');
    }

    /// <summary>
    /// Returns the launcher package if one is found, and otherwise the package of the running app.
    /// </summary>
    public static Windows.ApplicationModel.Package GetLauncherAppPackageOrCurrent()
    {
        Windows.ApplicationModel.Package pckg = Windows.ApplicationModel.Package.Current;
        Windows.ApplicationModel.Package? foundPkg = TryFindLauncherAppPackage();
        if (foundPkg != null)
        {
            pckg = foundPkg;
        }
        return pckg;
    }

}
