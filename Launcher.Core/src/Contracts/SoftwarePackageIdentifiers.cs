/*
 * Package kinds whose Description attributes hold the product identifier strings; Unknown has
 * value zero and no description.
 */
using System.ComponentModel;

namespace Launcher.Core.Contracts
{
    public enum SoftwarePackageIdentifiers
    {
        Unknown = 0,

        [Description("de.lanmemex.kassa.lanmemexQLauncher.ProductIdentifier14CDE8EF-AD79-4D2A-BC28-9DEFA245C0B5")]
        LanmemexQLauncher = 1,

        [Description("de.lanmemex.kassa.lanmemexQ.ProductIdentifierC535041A-DA3A-490F-BFF0-09EC704C3688.13C1D51E-062D-401E-B79E-6CC388E88526")]
        LanmemexQ = 2
    }
}
