/*
 * Maps workplace type text to WorkplaceType, ignoring case.
 */
using System;

namespace Launcher.Core.Models
{
    public static class WorkplaceTypeConverter
    {
        public const string WorkplaceTypeStandard = "STANDAARD";
        public const string WorkplaceTypeMobile = "MOBIEL";

        public static WorkplaceType Convert(string WorkplaceTypeString)
        {
            WorkplaceType type = WorkplaceType.Unknown;
            if (!string.IsNullOrEmpty(WorkplaceTypeString))
            {
                // Upper-casing matches the input against the upper-case constants, so "Mobiel"
                // becomes Mobile; null, empty or any other text stays Unknown.
                switch (WorkplaceTypeString.ToUpper())
                {
                    case WorkplaceTypeStandard:
                        type = WorkplaceType.Standard;
                        break;
                    case WorkplaceTypeMobile:
                        type = WorkplaceType.Mobile;
                        break;
                }
            }
            return type;
        }
    }
}
