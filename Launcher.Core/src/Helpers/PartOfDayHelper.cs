/*
 * Maps the hour of a time to a part of day in six-hour bands: 0–5 is Night, 6–11 Morning, 12–17
 * Afternoon and 18–23 Evening. Minutes are ignored, so 17:59 is Afternoon.
 */
using System;

namespace Launcher.Core.Helpers
{
    public static class PartOfDayHelper
    {
        public static PartOfDay GetPartOfDay(DateTime dateTime)
        {
            if (dateTime.Hour >= 0 && dateTime.Hour < 6)
            {
                return PartOfDay.Night;
            }

            if (dateTime.Hour >= 6 && dateTime.Hour < 12)
            {
                return PartOfDay.Morning;
            }

            if (dateTime.Hour >= 12 && dateTime.Hour < 18)
            {
                return PartOfDay.Afternoon;
            }

            if (dateTime.Hour >= 18)
            {
                return PartOfDay.Evening;
            }

            return PartOfDay.Day;
        }
    }
}
