/*
 * Phone number contract for a relation, tagged with a purpose string.
 */
namespace Launcher.Core.Contracts
{
    public interface IRelationPhone
    {
        long Id { get; set; }
        string Purpose { get; set; }
        string PhoneNumber { get; set; }
    }
}
