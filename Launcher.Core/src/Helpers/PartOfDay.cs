/*
 * Parts of the day, with a general Day value listed first.
 */
namespace Launcher.Core.Helpers
{
    public enum PartOfDay
    {
        Day,
        Morning,
        Afternoon,
        Evening,
        Night
    }
}
