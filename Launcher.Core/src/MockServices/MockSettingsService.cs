/*
 * Provides fixed launcher settings for running without real configuration. URLs and feature flags
 * are constants and the image-search settings are empty. Licence, dealer, branch and workplace
 * come back as freshly built default objects. Most setters discard their value. The two dealer
 * image properties keep theirs, but only in memory, because SaveAsync writes nothing.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using Launcher.Core.Services;

namespace Launcher.Core.MockServices
{
    public class MockSettingsService : BaseSettingsService
    {
        private string dealerImageUri = "";
        private string dealerImageUriText = "";

        public MockSettingsService(IFileSystem fileSystem, IResourceLoaderService resourceLoaderService) : base(fileSystem, resourceLoaderService)
        {
        }

        /// <summary>
        /// Each read creates a new object, so changes made to a returned licence, dealer, branch or
        /// workplace are lost on the next read.
        /// </summary>
        public override ICustomerLicence Licence => new CustomerLicence();

        public override IDealer Dealer => new Dealer();

        public override ICustomerBranch Branch => new CustomerBranch();

        public override ICustomerWorkplace Workplace => new CustomerWorkplace();

        public override ProcessStartInfo RemoteAssistanceProcess => remoteAssistanceProcessStartInfo;

        public override string LanmemexHomeUrl => "http://shop-vendor.example";

        public override string LanmemexOnlineUrl => "http://online-vendor.example";

        public override string LanmemexQReleasenotesUrl => "http://dealer.shop-vendor.example/midetra/releasenotes/releases";

        public override string RemoteAssistanceProcessPath
        {
            // The path is recomputed from the file system on every read and the setter ignores
            // assignments, so it cannot be overridden.
            get => DefaultLauncherSettings.GetDefaultRemoteAssistanceProcessFilePath(_fileSystem);
            set
            {
                //do nothing
            }
        }

        public override string DealerSupportPhoneNumber
        {
            get => string.Empty;
            set
            {
                //do nothing
            }
        }

        public override string NewsUrl => @"https://www.shop-vendor.example/nieuws";

        /// <summary>
        /// Holds the value for the life of this instance only; nothing persists it.
        /// </summary>
        public override string DealerImageUri
        {
            get => dealerImageUri;
            set
            {
                dealerImageUri = value;
            }
        }

        public override string DealerImageUriText
        {
            get => dealerImageUriText;
            set
            {
                dealerImageUriText = value;
            }
        }

        public override string PixabayUrl { get; } = "";
        public override string PixabayApiKey { get; } = "";
        public override string PixabayExcludedTags { get; } = "";
        public override string PixabayMinWidth { get; } = "";
        public override string PixabayCategory { get; } = "";
        public override string PixabayQuery { get; } = "";
        public override string PixabayPageSize { get; } = "";

        /// <summary>
        /// These flags are strings, not booleans: setup is off and updates are on.
        /// </summary>
        public override string LanmemexQSetupEnabled => "false";
        public override string UpdatesEnabled => "true";

        /// <summary>
        /// Discards the passed settings, so edits made through an editable settings object do not
        /// reach these properties.
        /// </summary>
        public override void SaveAsync(IEditableLauncherSettings settings)
        {
            //do nothing, settings are hardcoded
        }
    }
}
