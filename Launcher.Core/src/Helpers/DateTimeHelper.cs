/*
 * Computes the whole days left until a mandatory update date, rounding halves up, so 2.5 days
 * gives 3; a date at or before the current one gives 0.
 */
using System;

namespace Launcher.Core.Helpers
{
    public class DateTimeHelper
    {
        public static double GetDaysUntilMandatoryUpdate(DateTime updateMandatoryDate, DateTime currentDate)
        {
            var days = 0.0;

            if (updateMandatoryDate > currentDate)
            {
                days = new TimeSpan(updateMandatoryDate.Ticks - currentDate.Ticks).TotalDays;
            }

            return Math.Round(days, 0, MidpointRounding.AwayFromZero);
        }
    }
}
