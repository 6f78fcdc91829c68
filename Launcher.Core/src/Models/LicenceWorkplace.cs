/*
 * Describes one workplace of a license, placed by its license, branch and workplace numbers. It
 * holds the registration code with its change count and limit, plus the Gks, Hand, version,
 * address and last-seen fields. Only WorkplaceType has a default; the other strings start null.
 */
namespace Launcher.Core.Models;

public class LicenceWorkplace
{
    public string LicenseNumber { get; set; }

    public int BranchNumber { get; set; }

    public int WorkplaceNumber { get; set; }

    public string Description { get; set; }

	public string WorkplaceType { get; set; } = string.Empty;
    public string RegistrationCode { get; set; }

    public int RegistrationCodeChangeCount { get; set; }

    public int RegistationCodeChangeLimit { get; set; }

    public string GksProductienummer { get; set; }

    public DateTime? GksProductienummerGeregistreerdOp { get; set; }

    public string HandPosId { get; set; }

    public string HandGsm { get; set; }

    public string Version { get; set; }

    public string IpAddress { get; set; }

    public DateTime? Lastseen { get; set; }

    public bool Licensed { get; set; }

}
