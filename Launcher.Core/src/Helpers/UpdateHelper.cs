/*
 * Converts a progress count into a percentage for display, clamping at 100 when progress exceeds
 * the maximum.
 */
namespace Launcher.Core.Helpers
{
    public static class UpdateHelper
    {
        public static double CalculateProgressPercentage(int progress, int maxProgress) 
        {
            double progressPercentage = 0;
            
            // A zero or negative maximum returns 0 and never divides by zero.
            if (maxProgress > 0)
            {
                if (progress > maxProgress)
                {
                    progressPercentage = 100;
                } 
                else
                {
                    // The cast to double keeps the fraction. For example, 25 of 200 gives 0.125 *
                    // 100 = 12.5.
                    progressPercentage = ((double)progress / maxProgress) * 100;
                }
            }

            return progressPercentage;
        }
    }
}
