/*
 * Maps a workplace to an availability. A workplace usable as a standard workplace is Available.
 * Otherwise its converted type decides: Standard gives Locked, Mobile gives Unavailable, and any
 * other type leaves Unknown.
 */
using Launcher.Core.Contracts;
using System;
using System.Text;

namespace Launcher.Core.Models
{
    public static class WorkplaceAvailabilityTypeConverter
    {
        public static AvailabilityType Convert(ICustomerWorkplace workplace)
        {
            AvailabilityType availability = AvailabilityType.Unknown;
            if (workplace.IsAvailableForStandardWorkplace)
            {
                availability = AvailabilityType.Available;
            }
            else
            {
                WorkplaceType workplaceType = WorkplaceTypeConverter.Convert(workplace.WorkplaceType);
                switch (workplaceType)
                {
                    case WorkplaceType.Standard:
                        availability = AvailabilityType.Locked;
                        break;
                    case WorkplaceType.Mobile:
                        availability = AvailabilityType.Unavailable;
                        break;
                }
            }
            return availability;
        }
    }
}
