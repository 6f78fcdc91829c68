/*
 * Disposable contract for one launcher environment. It holds the id and the customer, dealer,
 * licence, branch and workplace data, and the current POS user, edition and version. It also holds
 * the master or slave role with a conflict flag, a pending POS update target with a mandatory
 * date, and the POS and online administrations with their selections.
 */
using Launcher.Core.Contracts;
using TelnoRix.Core.PackageLogic.midetra;
using System;

namespace Launcher.Core.Models
{
    public interface ILauncherEnvironment : IDisposable
    {
        Guid Id { get; }
        string RelationName { get; }
        string SelectedPosAdministrationName { get; }
        string SelectedOnlineAdministrationName { get; }
        string LicenceDescription { get; set; }
        string CurrentPosUserId { get; }
        string CurrentOnlineAccessCode { get; }
        int CurrentBranchNumber { get; set; }
        string CurrentBranchName { get; set; }
        int CurrentWorkplaceNumber { get; set; }
        /// <summary>
        /// StartPosCommand parses this into a version number and uses the highest installed version
        /// of the edition when this one is not installed.
        /// </summary>
        string CurrentPosVersion { get; set; }
        MidetraEdition CurrentPosEdition { get; }
        string GKSVersionText { get; }
        /// <summary>
        /// StartPosCommand throws its alert exception when this is Slave and
        /// HasSlaveConfigurationConflict is true.
        /// </summary>
        MasterOrSlaveConfigurationType MasterSlaveConfiguration { get; }
        bool HasSlaveConfigurationConflict { get; }
        string PosUpdateTargetVersion { get; set; }
        DateTime PosUpdateTargetMandatoryDate { get; set; }
        string DealerName { get; }
        string DealerPhone { get; set; }
        string DealerImageUri { get; set; }
        bool UseInAppBrowserPagesEnabled { get; set; }
        bool HasMultiplePosAdministrations { get; set; }
        bool HasMultipleOnlineAdministrations { get; set; }
        System.Collections.ObjectModel.ObservableCollection<IAdministration> PosAdministrations { get; set; }
        System.Collections.ObjectModel.ObservableCollection<IAdministration> OnlineAdministrations { get; set; }
        IAdministration SelectedPosAdministration { get; set; }
        IAdministration SelectedOnlineAdministration { get; set; }
        ICustomer Customer { get; set; }
        bool HasPosAdministrations { get; }
        bool HasValidOnlineLicence { get; }
        bool HasRemoteDesktopSupport { get; set; }

        /// <summary>
        /// Selects the POS administration from a product identifier string.
        /// </summary>
        void SetSelectedPosAdministration(string posProductIdentifier);
    }
}
