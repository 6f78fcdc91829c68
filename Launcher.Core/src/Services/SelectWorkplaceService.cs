/*
 * Holds the licence, branch and workplace a user picks in a three-level drill-down, while
 * subclasses supply the observable lists shown at each level. Selecting a licence replaces
 * CustomerBranches with that licence's branches and selecting a branch replaces CustomerWorkplaces
 * with its workplaces, so views bound to those lists follow the choice; lower-level selections are
 * not cleared by this. It also recognises search text such as "F12" as a branch-number search, and
 * builds a LauncherEnvironment from the current selection combined with fixed dealer,
 * administration and version values.
 */
using System.Collections.ObjectModel;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;

namespace Launcher.Core.Services;

public abstract class SelectWorkplaceService : ISelectWorkplaceService
{
    /// <summary>
    /// Leading character, matched case-insensitively, that marks a search part as a branch number.
    /// </summary>
    public const char BranchSearchIdentifier = 'F';
    public abstract ObservableCollection<ICustomerLicence> CustomerLicences { get; set; }
    public abstract ObservableCollection<ICustomerBranch> CustomerBranches { get; set; }
    public abstract ObservableCollection<ICustomerWorkplace> CustomerWorkplaces { get; set; }
    private ICustomerLicence? selectedLicence;
    private ICustomerBranch? selectedBranch;
    private ICustomerWorkplace? selectedWorkplace;

    /// <summary>
    /// Clears only the three selections; the branch and workplace collections keep their last
    /// contents.
    /// </summary>
    public void Reset()
    {
        UnselectWorkplace();
        UnselectBranch();
        UnselectLicence();
    }

    public void UnselectWorkplace()
    {
        selectedWorkplace = null;
    }

    public void UnselectBranch()
    {
        selectedBranch = null;
    }

    public void UnselectLicence()
    {
        selectedLicence = null;
    }

    public void SelectLicence(ICustomerLicence licence)
    {
        selectedLicence = licence;
        // Assigned through the abstract setter, so the subclass decides how the new list is stored
        // or announced.
        this.CustomerBranches = licence.GetBranches();
    }

    public ICustomerLicence? SelectedLicence => selectedLicence;

    public void SelectBranch(ICustomerBranch branch)
    {
        selectedBranch = branch;
        this.CustomerWorkplaces = branch.GetWorkplaces();
    }

    public ICustomerBranch? SelectedBranch => selectedBranch;

    public void SelectWorkplace(ICustomerWorkplace workplace)
    {
        selectedWorkplace = workplace;
    }

    public void SelectWorkplace()
    {
    }

    public ICustomerWorkplace? SelectedWorkplace => selectedWorkplace;

    /// <summary>
    /// Needs at least two characters, a first character of F or f, and a remainder that
    /// int.TryParse accepts; "f25" gives true, "F" and "Fx1" give false, and "F-3" gives true
    /// because a sign is allowed. A null argument throws on Length.
    /// </summary>
    public bool IsSearchPartBranchNumberEntry(string searchPart)
    {
        var hit = false;

        if (searchPart.Length > 1)
        {
            // The first character becomes a one-character string so Contains can take a
            // case-insensitive comparison.
            if (searchPart[0].ToString().Contains(BranchSearchIdentifier, StringComparison.OrdinalIgnoreCase))
            {
                hit = TryParseBranchNumberFromSearchPart(searchPart, out _);
            }
        }

        return hit;
    }

    /// <summary>
    /// Returns the parsed number, or -1 when the text is not a branch search; "F7" gives 7, and
    /// "F-1" also gives -1.
    /// </summary>
    public int GetSearchPartBranchNumberEntry(string searchPart)
    {
        var retval = -1;

        if (IsSearchPartBranchNumberEntry(searchPart))
        {
            TryParseBranchNumberFromSearchPart(searchPart, out retval);
        }

        return retval;
    }

    private static bool TryParseBranchNumberFromSearchPart(string searchPart, out int branchNumberToSearch)
    {
        // Skips the identifier character; callers have already ensured Length > 1, so the
        // substring is never empty.
        return int.TryParse(searchPart.Substring(1, searchPart.Length - 1),
            out branchNumberToSearch);
    }

    /// <summary>
    /// Customer, licence, branch and workplace fields come from the current selections, falling
    /// back to empty text or 0 for an unselected level; dealer, administrations, versions, dates
    /// and the licence flag are fixed values.
    /// </summary>
    public LauncherEnvironment GetSelectedLauncherEnvironment()
    {
        var retval = new LauncherEnvironment
        {
            Customer = new Customer
            {
                Relation = new Relation { Name = this.selectedBranch?.BranchName ?? string.Empty },
                Dealer = new Dealer
                {
                    Name = "Example Dealer",
                    Relation = new Relation
                    {
                        PhoneNumbers = new List<IRelationPhone>
                        {
                            new RelationPhone
                            {
                                PhoneNumber = "012 345 6789", Purpose = "SUPPORT"
                            }
                        }
                    }
                }
            },
            PosAdministrations = new ObservableCollection<IAdministration>
            {
                new Administration("", 1) { Name = "Test" },
                new Administration("", 2) { Name = "Acceptatie" },
                new Administration("", 3) { Name = "Pilot" },
                new Administration("", 4) { Name = "Productie" }
            },
            OnlineAdministrations = new ObservableCollection<IAdministration>
            {
                new Administration("", 1) { Name = "Test" },
                new Administration("", 2) { Name = "Acceptatie" },
                new Administration("", 3) { Name = "Pilot" },
                new Administration("", 4) { Name = "Productie" }
            },
            LicenceDescription = selectedLicence?.CustomerName ?? "",
            CurrentBranchNumber = this.selectedBranch?.BranchNumber ?? 0,
            CurrentBranchName = this.selectedBranch?.BranchName ?? "",
            CurrentWorkplaceNumber = this.selectedWorkplace?.WorkplaceNumber ?? 0,
            CurrentPosVersion = "52.2.1",
            PosUpdateTargetVersion = "53.0.3",
            DealerImageUri = "",
            PosUpdateTargetMandatoryDate = DateTime.Now.AddDays(4),
            HasValidOnlineLicence = true
        };

        // Index 2 is the third entry, "Pilot" with number 3, in both lists.
        retval.SelectedPosAdministration = retval.PosAdministrations[2];
        retval.SelectedOnlineAdministration = retval.OnlineAdministrations[2];

        return retval;
    }
}
