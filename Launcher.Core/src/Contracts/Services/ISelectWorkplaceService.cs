/*
 * Contract for selecting a licence, a branch and a workplace. It provides select and unselect
 * calls, the current selections and observable collections of candidates, plus a parameterless
 * SelectWorkplace and Reset. GetSelectedLauncherEnvironment returns a LauncherEnvironment, and two
 * helpers test for and read a branch number in a search string.
 */
using Launcher.Core.Models;
using System.Collections.ObjectModel;

namespace Launcher.Core.Contracts.Services
{
    public interface ISelectWorkplaceService
    {
        ObservableCollection<ICustomerLicence> CustomerLicences { get; }
        ObservableCollection<ICustomerBranch> CustomerBranches { get; }
        ObservableCollection<ICustomerWorkplace> CustomerWorkplaces { get; }

        //selected licence
        void Reset();
        void SelectLicence(ICustomerLicence licence);
        ICustomerLicence SelectedLicence { get; }
        void UnselectLicence();

        //selected branch
        ICustomerBranch SelectedBranch { get; }
        void SelectBranch(ICustomerBranch branch);
        void UnselectBranch();

        //selected workplace
        ICustomerWorkplace SelectedWorkplace { get; }
        void SelectWorkplace(ICustomerWorkplace workplace);
        void UnselectWorkplace();
        void SelectWorkplace();
        LauncherEnvironment GetSelectedLauncherEnvironment();

        bool IsSearchPartBranchNumberEntry(string searchPart);
        int GetSearchPartBranchNumberEntry(string searchPart);
    }
}
