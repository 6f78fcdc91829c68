/*
 * Workplace contract in which every property is settable: number, type text, workplace and
 * computer names, activation flags, an icon glyph and font family, and an AvailabilityType value.
 */
using Launcher.Core.Models;
namespace Launcher.Core.Contracts
{
    public interface ICustomerWorkplace
    {
        int WorkplaceNumber { get; set; }
        string WorkplaceType { get; set; }
        string WorkplaceName { get; set; }
        string ComputerName { get; set; }
        bool IsActivated { get; set; }
        bool IsAvailableForStandardWorkplace { get; set; }
        string ActivatedIconFontGlyph { get; set; }
        string ActivatedIconFontFamily { get; set; }
        AvailabilityType Availability { get; set; }
    }
}
