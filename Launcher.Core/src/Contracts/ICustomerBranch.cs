/*
 * Branch contract with number, name and address fields, a read-only workplace count next to a
 * settable available count, and a method that returns the workplaces as an observable collection.
 */
using System.Collections.ObjectModel;
namespace Launcher.Core.Contracts
{
    public interface ICustomerBranch
    {
        int BranchNumber { get; }
        string BranchName { get; }
        string BranchAddress { get; }
        string BranchZipCode { get; }
        string BranchCity { get; }
        int BranchWorkplacesCount { get; }
        int BranchWorkplacesAvailableCount { get; set; }
        ObservableCollection<ICustomerWorkplace> GetWorkplaces();
    }
}
