/*
 * Workplace availability states; the last two names alias Unavailable and Locked.
 */
namespace Launcher.Core.Models
{
    public enum AvailabilityType
    {
        Unknown,
        Available,
        Locked,
        Unavailable,
        NotAvailable = Unavailable,
        NotAvailableDueToBookingStatus = Locked
    }
}
