/*
 * Customer contract that links a numeric id to a relation and a dealer.
 */
namespace Launcher.Core.Contracts
{
    public interface ICustomer
    {
        long Id { get; set; }
        IRelation Relation { get; set; }
        IDealer Dealer { get; set; }
    }
}
