/*
 * Integer-backed revocation check setting: None is zero and WholeChain is one.
 */
namespace GarraNor.Core.Util
{
    internal enum RevocationCheckFlags : int
    {
        None = 0,
        WholeChain = 1,
    }
}
