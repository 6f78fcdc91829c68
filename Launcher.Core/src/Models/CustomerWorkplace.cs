/*
 * Models one workplace and derives display data from its type string and activation flag. It
 * provides an icon glyph and a font family chosen by the converted workplace type. It also
 * provides an availability flag for standard workplaces and an availability value from the
 * availability converter. The derived properties have empty setters, so assignments to them are
 * ignored.
 */
using Launcher.Core.Contracts;

namespace Launcher.Core.Models
{
    public class CustomerWorkplace : ICustomerWorkplace
    {
        public int WorkplaceNumber { get; set; } = -1;
        public string WorkplaceName { get; set; } = "";
        public string WorkplaceType { get; set; } = "";
        public string ComputerName { get; set; } = "";

        public bool IsActivated { get; set; } = false;

        public string ActivatedIconFontGlyph
        {
            get
            {
                var workplaceType = WorkplaceTypeConverter.Convert(WorkplaceType);

                // Standard workplaces get one of two glyphs depending on availability. Mobile ones
                // get a single fixed glyph, and any other type gets an empty string.
                switch (workplaceType)
                {
                    case Launcher.Core.Models.WorkplaceType.Standard:
                        return IsActivatedIconForStandardWorkplace();
                    case Launcher.Core.Models.WorkplaceType.Mobile:
                        return IconForMobileWorkplace();
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        private string IsActivatedIconForStandardWorkplace()
        {
            return (IsAvailableForStandardWorkplace) ? "\uF10A" : "\uF100";
        }

        public bool IsAvailableForStandardWorkplace
        {
            get
            {
                // A workplace counts as available only when it is not activated and its type does
                // not contain the mobile marker, compared case-insensitively.
                var isAvailable = IsActivated == false;

                if (WorkplaceType.Contains(WorkplaceTypeConverter.WorkplaceTypeMobile, StringComparison.OrdinalIgnoreCase))
                {
                    isAvailable = false;
                }

                return isAvailable;
            }

            set
            {
            }
        }

        private string IconForMobileWorkplace()
        {
            return "\uF10B";
        }

        public string ActivatedIconFontFamily
        {
            get
            {
                var workplaceType = WorkplaceTypeConverter.Convert(WorkplaceType);

                // The font family follows the same type split as the glyph, with an empty string
                // for unknown types.
                switch (workplaceType)
                {
                    case Launcher.Core.Models.WorkplaceType.Standard:
                        return "LanmemexLauncher";
                    case Launcher.Core.Models.WorkplaceType.Mobile:
                        return "LanmemexOnline";
                    default:
                        return "";
                }
            }
            set
            {

            }
        }

        public AvailabilityType Availability
        {
            get
            {
                // The result comes entirely from the converter, which receives this whole
                // workplace.
                return WorkplaceAvailabilityTypeConverter.Convert(this);
            }
            set
            {
            }
        }
    }
}
