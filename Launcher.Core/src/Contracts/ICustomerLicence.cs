/*
 * Licence contract holding the customer's name and address and a licence key; it exposes branches
 * both as a plain collection and through a method returning an observable collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Launcher.Core.Contracts
{
    public interface ICustomerLicence
    {
        string CustomerName { get; }
        string CustomerAddress { get; }
        string CustomerZipCode { get; }
        string CustomerCity { get; }
        string LicenceKey { get; }
        ICollection<ICustomerBranch> Branches { get; }
        ObservableCollection<ICustomerBranch> GetBranches();
    }
}
