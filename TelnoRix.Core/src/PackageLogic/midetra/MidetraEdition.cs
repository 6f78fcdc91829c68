/*
 * Edition values: Standard, which is the default zero, and GKS.
 */
namespace TelnoRix.Core.PackageLogic.midetra
{
    public enum MidetraEdition
    {
        Standard,
        GKS
    }
}
