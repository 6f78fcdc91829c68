/*
 * Holds a customer id and relation. Dealer starts as a new Dealer, so it is not null until
 * reassigned.
 */
using Launcher.Core.Contracts;

namespace Launcher.Core.Models
{
    public class Customer : ICustomer
    {
        public long Id { get; set; }
        public IRelation Relation { get; set; }

        public IDealer Dealer { get; set; } = new Dealer();
    }
}
