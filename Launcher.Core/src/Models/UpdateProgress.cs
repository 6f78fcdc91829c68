/*
 * Snapshot of update progress: percentage, step number, step description, details and ads text,
 * all set by the constructor; only UpdateDetails can change afterwards.
 */
namespace Launcher.Core.Models
{
    public class UpdateProgress
    {
        public UpdateProgress(double Percentage, int Step, string StepDescription, string UpdateDetails, string UpdateAds)
        {
            percentage = Percentage;
            step = Step;
            stepDescription = StepDescription;
            updateDetails = UpdateDetails;
            updateAds = UpdateAds;
        }

        private readonly double percentage;
        public double Percentage => percentage;

        private readonly int step;
        public int Step => step;

        /// <summary>
        /// The constructor overwrites these empty-string initializers, so a null argument still
        /// yields null.
        /// </summary>
        private readonly string stepDescription = "";
        public string StepDescription => stepDescription;

        private string updateDetails = "";
        public string UpdateDetails { get => updateDetails; set => updateDetails = value; }

        private readonly string updateAds = "";
        public string UpdateAds => updateAds;
    }
}
