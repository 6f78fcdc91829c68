/*
 * Holds what the launcher shows about one POS environment: its id, branch and workplace numbers,
 * version and edition text, the administrations to choose from and the dealer's details. Populate
 * fills most of it from a LocalEnvironment and the POS configuration and resets the feature flags
 * to fixed values. DealerImageUri, DealerPhone and PosAdministrations are not touched by Populate,
 * so they are set separately. SetSelectedPosAdministration only picks from PosAdministrations, so
 * that list has to be filled before it is called.
 */
using System.Collections.ObjectModel;
using Launcher.Core.Contracts;
using PelteTra.Components.POS.PosSetup;
using PelteTra.Components.POS.PosSetup.Models;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;

namespace Launcher.Core.Models;

public class LauncherEnvironment : ILauncherEnvironment, IDisposable
{
    public Guid Id { get; set; }
    public string LicenceDescription { get; set; } = "";
    public string CurrentPosUserId { get; set; } = "";
    public string CurrentOnlineAccessCode { get; set; } = "";
    public string CurrentBranchName { get; set; } = "";
    /// <summary>
    /// Empty when the customer has no relation. After Populate it is the local branch name.
    /// </summary>
    public string RelationName => this.Customer.Relation?.Name ?? "";
    public string DealerName => this.Customer.Dealer.Name ?? "";
    public string CurrentPosVersion { get; set; } = "";
    public string GKSVersionText { get; set; } = "";
    public string PosUpdateTargetVersion { get; set; } = "";
    public int CurrentBranchNumber { get; set; }
    public int CurrentWorkplaceNumber { get; set; }
    public string SelectedPosAdministrationName => SelectedPosAdministration.Name;
    /// <summary>
    /// The getter prefers the support phone of the dealer's relation when that is not blank.
    /// Otherwise it returns the value last given to the setter, which is kept apart from Customer.
    /// Populate gives the dealer relation an empty phone number, so after Populate the getter
    /// returns the setter's value, for example the number from the settings.
    /// </summary>
    public string DealerPhone
    {
        get
        {
            if (string.IsNullOrWhiteSpace(this.Customer.Dealer.Relation?.SupportPhoneNumber))
            {
                return SupportPhoneNumber;
            }
            else
            {
                return this.Customer.Dealer.Relation?.SupportPhoneNumber ?? "";
            }
        }
        set
        {
            SupportPhoneNumber = value;
        }
    }

    public ObservableCollection<IAdministration> PosAdministrations { get; set; } = new();
    public ObservableCollection<IAdministration> OnlineAdministrations { get; set; } = new();
    public string SelectedOnlineAdministrationName { get; set; } = "";
    public MidetraEdition CurrentMideTraEdition { get; set; } 
    public MidetraEdition CurrentPosEdition { get; set; }
    /// <summary>
    /// This placeholder, with an empty name and number 0, stays selected until a matching
    /// administration is found.
    /// </summary>
    public IAdministration SelectedPosAdministration { get; set; } = new Administration("", 0);
    public IAdministration SelectedOnlineAdministration { get; set; } = new Administration("", 0);
    public ICustomer Customer { get; set; } = new Customer();
    public string DealerImageUri { get; set; } = "";
    public MasterOrSlaveConfigurationType MasterSlaveConfiguration { get; set; }
    public bool HasSlaveConfigurationConflict { get; set; }
    public bool HasPosAdministrations { get; set; } = true;
    public bool HasValidOnlineLicence { get; set; } = true;
    public bool HasRemoteDesktopSupport { get; set; } = true;
    public DateTime PosUpdateTargetMandatoryDate { get; set; } 
    public bool UseInAppBrowserPagesEnabled { get; set; } = false;
    public bool HasMultiplePosAdministrations { get; set; }
    public bool HasMultipleOnlineAdministrations { get; set; }
    /// <summary>
    /// These three start as null and Populate does not assign them, so they must be set before
    /// anything reads them.
    /// </summary>
    public ICustomerLicence Licence { get; set; } = null!;
    public ICustomerBranch Branch { get; set; } = null!;
    public ICustomerWorkplace Workplace { get; set; } = null!;

    /// <summary>
    /// Holds the DealerPhone setter's value. The getter falls back to it when the dealer relation
    /// has no usable number.
    /// </summary>
    private string SupportPhoneNumber = "";

    public void Populate(PosConfiguration posConfiguration, LocalEnvironment localEnvironment)
    {
        Id = localEnvironment.Administration.Id;
        CurrentBranchName = localEnvironment.Administration.Name;
        // Without a licence number the version text stays empty, even though a version is present.
        if (string.IsNullOrEmpty(localEnvironment.LocalLicenseDetails.LicenseNumber))
        {
            CurrentPosVersion = "";
        }
        else
        {
            // Only the Major, Minor and Build parts are joined with dots, for example 5, 2 and
            // 1234 give "5.2.1234".
            CurrentPosVersion = $"{localEnvironment.MidetraVersion.Major}.{localEnvironment.MidetraVersion.Minor}.{localEnvironment.MidetraVersion.Build}";
        }
        this.CurrentPosEdition = localEnvironment.Edition;
        if (localEnvironment.Edition == MidetraEdition.GKS)
        {
            GKSVersionText = "GKS";
        }
        else
        {
            GKSVersionText = "";
        }
        MasterSlaveConfiguration = GetMasterSlaveConfiguration(localEnvironment);
        HasSlaveConfigurationConflict = localEnvironment.HasSlaveConfigurationConflict;
        // Without a cloud environment the access code is empty. The same value is also used as the
        // POS user id.
        string currentOnlineAccessCode = localEnvironment.CloudEnvironment?.OnlineAccessCode ?? "";
        CurrentOnlineAccessCode = currentOnlineAccessCode;
        CurrentPosUserId = currentOnlineAccessCode;

        CurrentBranchNumber = localEnvironment.LocalWorkplaceDetails.PosNumber.Branch;
        CurrentWorkplaceNumber = localEnvironment.LocalWorkplaceDetails.PosNumber.Pos;
        CurrentMideTraEdition = localEnvironment.Edition;
        // Replacing Customer leaves the dealer name and the dealer phone empty, so DealerName
        // becomes "" and DealerPhone falls back to the setter's value. RelationName now carries
        // the workplace's branch name.
        Customer = new Customer()
        {
            Dealer = new Dealer() { Name ="", Relation = new Relation() { SupportPhoneNumber = "" } },
            Relation = new Relation() { Name = localEnvironment.LocalWorkplaceDetails.BranchName }
        };
        HasMultipleOnlineAdministrations = false;
        // Online administrations always count as single here. POS administrations count as
        // multiple only when there is more than one database environment.
        HasMultiplePosAdministrations = posConfiguration.AvailableDatabaseEnvironments.DatabaseEnvironments.Count > 1;
        HasRemoteDesktopSupport = true;
        HasPosAdministrations = true;
        HasValidOnlineLicence = true;
        LicenceDescription = localEnvironment.LocalLicenseDetails.CompanyName;
    }

    private static MasterOrSlaveConfigurationType GetMasterSlaveConfiguration(LocalEnvironment localEnvironment)
    {
        // Any POS type other than MidetraSlave is treated as Master.
        return localEnvironment.PosType == PosType.MidetraSlave ? MasterOrSlaveConfigurationType.Slave : MasterOrSlaveConfigurationType.Master;
    }
    public void Dispose()
    {
    }

    /// <summary>
    /// Takes the first or last used database environment of the product's database file
    /// configuration and selects the administration whose ConfigId matches its id. When that id is
    /// null or no administration matches, the selection stays as it was.
    /// </summary>
    public void SetSelectedPosAdministration(string posProductIdentifier)
    {
        DatabaseFileConfiguration databaseFileConfiguration = new DatabaseFileConfiguration(posProductIdentifier);
        DatabaseEnvironment firstOrLastUsedDatabaseEnvironment = databaseFileConfiguration.GetFirstOrLastUsedDatabaseEnvironment();
        Guid? selectedPosDatabaseId = firstOrLastUsedDatabaseEnvironment.DatabaseConfiguration.Id;
        if(selectedPosDatabaseId!=null)
        {
            IAdministration? administration = PosAdministrations
                .Where(a => a.ConfigId == selectedPosDatabaseId)
                .FirstOrDefault();
            if(administration!=null)
            {
                this.SelectedPosAdministration = administration;
            }
        }
    }
}
