/*
 * Describes a software package: display fields, PackagePolicies, a package type and a product
 * line. The two enums classify packages. The defaults make a new package ThirdParty with its
 * product line NotSpecified, and give it its own fresh PackagePolicies instance.
 */
using TelnoRix.Core.PackageLogic.Policies;

namespace TelnoRix.Core.dto
{
    public enum SoftwarePackageType
    {
        PelteTra,
        ThirdParty
    }

    public enum SoftwareProductLine
    {
        NotSpecified,
        MidetraPos
    }

    public class SoftwarePackage
    {
        public int Id { get; set; }
        public string Name { get; set; } = String.Empty;
        public string Description { get; set; } = String.Empty;
        public string Logo { get; set; } = String.Empty;
        public string Publisher { get; set; } = String.Empty;
        public PackagePolicies Policies { get; set; } = new PackagePolicies();
        public SoftwarePackageType PackageType { get; set; } = SoftwarePackageType.ThirdParty;
        public SoftwareProductLine ProductLine { get; set; } = SoftwareProductLine.NotSpecified;
    }
}
