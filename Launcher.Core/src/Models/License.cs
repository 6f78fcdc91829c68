/*
 * License header with a customer number, creation time and description. Branches and LicenceModule
 * start as empty lists rather than null.
 */
namespace Launcher.Core.Models;

public class License
{
    public string LicenseNumber { get; set; }

    public long CustomerNumber { get; set; }

    public DateTime CreatedTimestamp { get; set; }

    public string Description { get; set; }

    public virtual ICollection<LicenceBranch> Branches { get; set; } = new List<LicenceBranch>();

    public virtual ICollection<LicenceModule> LicenceModule { get; set; } = new List<LicenceModule>();
}
