/*
 * An empty interface; implementing it adds no members to a type.
 */
namespace TelnoRix.Core.interfaces
{
    public interface ISoftwarePackages
    {
    }
}
