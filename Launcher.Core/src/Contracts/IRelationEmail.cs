/*
 * Email address contract for a relation, tagged with a purpose string.
 */
namespace Launcher.Core.Contracts
{
    public interface IRelationEmail
    {
        long Id { get; set; }
        string Purpose { get; set; }
        string EmailAddress { get; set; }
    }
}
