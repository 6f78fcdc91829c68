/*
 * Contract for launcher settings. It offers editable dealer and remote-assistance values with
 * change and error notification, and read-only licence, dealer, branch and workplace data. It also
 * exposes the remote-assistance start info, several URLs, Pixabay query settings and two feature
 * flags. Edits go through GetEditableLauncherSettings and SaveAsync. Each validation method takes
 * one raw input and returns its findings as a list of strings.
 */
using Launcher.Core.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Launcher.Core.Contracts.Services
{
    public interface ILauncherSettingsService: INotifyPropertyChanged, INotifyDataErrorInfo
    {
        string RemoteAssistanceProcessPath { get; set; }
        string DealerSupportPhoneNumber { get; set; }
        string DealerImageUri { get; set; }
        string DealerImageUriText { get; set; }
        ICustomerLicence Licence { get; }
        IDealer Dealer { get; }
        ICustomerBranch Branch { get; }
        ICustomerWorkplace Workplace { get; }
        /// <summary>
        /// StartTeamViewerCommand reads this start info once, when it is constructed.
        /// </summary>
        ProcessStartInfo RemoteAssistanceProcess { get; }
        string LanmemexHomeUrl { get; }
        string LanmemexOnlineUrl { get; }
        string LanmemexQReleasenotesUrl { get; }
        string NewsUrl { get; }
        string PixabayUrl { get; }
        string PixabayApiKey { get; }
        string PixabayExcludedTags { get; }
        string PixabayCategory { get; }
        string PixabayQuery { get; }
        string PixabayMinWidth { get; }
        string PixabayPageSize { get; }
        void SaveAsync(IEditableLauncherSettings settings);
        IEditableLauncherSettings GetEditableLauncherSettings();
        string GetDefaultRemoteAssistanceProcessFilePath();
        List<string> DoRemoteAssistanceProcessPathValidation(string remoteAssistanceProcessPath);
        List<string> DoDealerSupportPhoneNumberValidation(string phoneNumber);
        List<string> DoDealerUriInputValidation(string uriInput);
        bool HasValidData { get; }
        bool UpdatesFeatureEnabled { get; }
        bool LanmemexQSetupFeatureEnabled { get; }
    }
}
