/*
 * Branch and workplace numbers plus the branch name. The workplace number is an int here, while
 * Administration stores it as a string.
 */
namespace PelteTra.Components.POS.PosSetup.Models
{
    public class WorkplaceDetails
    {
        public string BranchName { get; set; } = "";
        public int BranchNumber { get; set; }
        public int WorkplaceNumber { get; set; }
    }
}
