/*
 * Rejects download URIs that are not HTTPS or whose host lies outside two allowed domains, by
 * throwing ApplicationException.
 */
namespace TelnoRix.Core.util;

public static class Validation
{
    public static void VerifyDownloadHost(Uri downloadLocation)
    {
        if (downloadLocation.Scheme != "https")
            throw new ApplicationException($"Only secure downloads are allowed {downloadLocation}");

        string? host = downloadLocation.Host;
        if (host is null)
            throw new ApplicationException(
                $"Unexpected hostname of downloadLocation is null {downloadLocation}");

        // Both suffixes start with a dot, so only subdomains pass: a.packagehost.example is
        // accepted, while the bare packagehost.example is not.
        if (host.EndsWith(".packagehost.example") || host.EndsWith(".downloadmirror.example"))
            return;

        throw new ApplicationException($"Only downloads from approved domains are acceptable {downloadLocation}");
    }
}
