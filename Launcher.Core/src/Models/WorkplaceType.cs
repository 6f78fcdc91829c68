/*
 * Workplace kinds, with Unknown for type text that is missing or not recognised.
 */
namespace Launcher.Core.Models
{
    public enum WorkplaceType
    {
        Unknown,
        Standard,
        Mobile
    }
}
