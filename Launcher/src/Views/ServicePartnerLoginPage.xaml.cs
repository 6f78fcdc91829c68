/*
 * Runs an OpenID Connect sign-in inside the page's embedded web view and passes the resulting
 * access token to the view model to start installation. The constructor builds the OIDC client
 * from the configured authority and resolves its services from the app's Autofac container.
 * Navigating to the page starts the login, and any failure text appears in the Result text block.
 * Tapping the logo asks for confirmation, and confirming exits the application.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using Launcher.ViewModels;
using Launcher.Controls;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.Windows.ApplicationModel.Resources;
using System;
using System.Threading.Tasks;
using Autofac;

namespace Launcher.Views
{
    public sealed partial class ServicePartnerLoginPage : Page
    {
        public ResourceLoader PageResourceLoader = new ResourceLoader();
        public ServicePartnerLoginViewModel ViewModel { get; }
        /// <summary>
        /// The client is built once per page instance, and each navigation to the page calls
        /// LoginAsync on it again.
        /// </summary>
        private readonly OidcClient _oidcClient;

        public ServicePartnerLoginPage()
        {
            // This must run before the options are built, because the login browser wraps the
            // WebView element created here.
            InitializeComponent();
            var configuration = App.Container.Resolve<IConfiguration>();
            var logger = App.Container.Resolve<ILogger<ServicePartnerLoginPage>>();
            var handler = new LauncherConfigurationHandler(configuration);
            var iamAuthority = handler.GetIamAuthority();

            var options = new OidcClientOptions
            {
                Authority = iamAuthority,
                ClientId = "dealer_support",
                Scope = "openid kms",
                RedirectUri = "http://localhost/winforms.client",
                Browser = new LoginWebViewBrowser(WebView)
            };

            _oidcClient = new OidcClient(options);

            ViewModel = App.Container.Resolve<ServicePartnerLoginViewModel>();
        }

        protected override void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            StartLogin();
            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// Because this is async void, exceptions cannot reach OnNavigatedTo, so the catch block is
        /// where every failure gets shown.
        /// </summary>
        private async void StartLogin()
        {
            try
            {
                var loginResult = await _oidcClient.LoginAsync();

                // An error result stops here without calling StartInstallation and leaves the
                // error text on the page.
                if (loginResult.IsError)
                {
                    Result.Text = loginResult.Error;
                    return;
                }

                ViewModel.StartInstallation(loginResult.AccessToken);
            }
            catch (Exception ex)
            {
                Result.Text = "Unexpected Error: " + ex.Message;
            }
        }

        public async Task<ContentDialogResult> ShowAbortLanmemexQConfiguration()
        {
            var dialog = new ContentDialog
            {
                XamlRoot = this.XamlRoot,
                Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
                Title = PageResourceLoader.GetString("AbortLanmemexQConfiguration"),
                PrimaryButtonText = PageResourceLoader.GetString("OK"),
                SecondaryButtonText = "",
                CloseButtonText = PageResourceLoader.GetString("Back"),
                DefaultButton = ContentDialogButton.Primary,
                Content = new ConfirmAbortLauncherConfigDialog()
            };

            // ShowAsync returns Primary for OK and None for Back or any other dismissal.
            return await dialog.ShowAsync();
        }

        private async void LanmemexLogoImageTapped(object sender, TappedRoutedEventArgs e)
        {
            // Only the OK button exits the app; Back leaves the login page as it was.
            if(await ShowAbortLanmemexQConfiguration() == ContentDialogResult.Primary)
            {
                Application.Current.Exit();
            }
        }
    }
}
