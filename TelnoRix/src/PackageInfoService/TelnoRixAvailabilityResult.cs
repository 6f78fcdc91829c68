/*
 * Immutable pair of a message and a Windows PackageUpdateAvailability. Startup logs Result as an
 * error when Availability is Error.
 */
using Windows.ApplicationModel;
namespace TelnoRix.PackageInfoService;

public class TelnoRixAvailabilityResult
{
    public TelnoRixAvailabilityResult(string result, PackageUpdateAvailability availability)
    {
        Result = result;
        Availability = availability;
    }

    public string Result { get; }
    public PackageUpdateAvailability Availability { get; }
}
