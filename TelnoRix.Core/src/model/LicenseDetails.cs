/*
 * License number, company name and residence, each defaulting to an empty string.
 */
namespace TelnoRix.Core.model;

public class LicenseDetails
{
    public string LicenseNumber { get; set; } = "";
    public string CompanyName { get; set; } = "";
    public string Residence { get; set; } = "";
}
