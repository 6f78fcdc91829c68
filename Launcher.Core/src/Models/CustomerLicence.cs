/*
 * Holds the licence holder's details, the licence key and a set of branches; the string fields
 * default to empty rather than null.
 */
using Launcher.Core.Contracts;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Launcher.Core.Models
{
    public class CustomerLicence : ICustomerLicence
    {
        public string CustomerName { get; set; } = "";
        public string CustomerAddress { get; set; } = "";
        public string CustomerZipCode { get; set; } = "";
        public string CustomerCity { get; set; } = "";

        public string LicenceKey { get; set; } = "";

        public ICollection<ICustomerBranch> Branches { get; set; } = new HashSet<ICustomerBranch>();

        public ObservableCollection<ICustomerBranch> GetBranches()
        {
            // Builds a new collection from Branches on each call, so edits to it do not reach the
            // set.
            return new ObservableCollection<ICustomerBranch>(Branches);
        }
    }
}
