using Launcher.Core.Contracts;
namespace Launcher.Core.Models
{
    public class LauncherEnvironment
    {
        public ICustomerLicence Licence { get; set; } = null!;
        public ICustomerBranch Branch { get; set; } = null!;
        public ICustomerWorkplace Workplace { get; set; } = null!;
    }
}
