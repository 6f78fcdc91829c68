/*
 * Groups the chosen database environment with licence holder, branch and workplace details.
 * DatabaseEnvironment is initialised with null!, so whoever creates this object must set it, as
 * PosAdministrationHandler.GetAdministration does.
 */
namespace PelteTra.Components.POS.PosSetup.Models
{
    public class Administration
    {
        public DatabaseEnvironment DatabaseEnvironment { get; set; } = null!;

        public string LicenceHolderName { get; set; } = "";
        public string BranchName { get; set; } = "";
        public int BranchNumber { get; set; } = 0;
        public string WorkplaceNumber { get; set; } = "";
    }
}
