/*
 * Declares no members, so it requires nothing of implementing types.
 */
namespace TelnoRix.Core.interfaces
{
    public interface ISoftwarePackageType
    {
    }
}
