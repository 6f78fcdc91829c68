/*
 * Dealer contract with an id, name, support phone, abbreviation and linked relation.
 */
namespace Launcher.Core.Contracts
{
    public interface IDealer
    {
        int Id { get; set; }
        string Name { get; set; }
        string SupportPhoneNumber { get; set; }
        string Abbreviation { get; set; }
        IRelation Relation { get; set; }
    }
}
