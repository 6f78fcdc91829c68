/*
 * Workplace record: a PosNumber plus branch name, workplace name and type id, all initialized so
 * none is null.
 */
namespace TelnoRix.Core.model
{
    public class WorkplaceDetails
    {
        public PosNumber PosNumber { get; set; } = new PosNumber();
        public string BranchName { get; set; } = "";
        public string WorkplaceName { get; set; } = "";
        public string WorkplaceTypeId { get; set; } = "";
    }
}
