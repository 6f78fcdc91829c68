/*
 * Runs an OpenID Connect login inside the page's embedded WebView each time the page is navigated
 * to. On success it hands the access token to the view model to start the launcher; otherwise it
 * shows the error in the Result text. Tapping the logo asks for confirmation in a dialog and exits
 * the app if confirmed.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;

using Autofac;

using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;

using Launcher.ViewModels;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Windows.ApplicationModel.Resources;

namespace Launcher.Views;

public sealed partial class DealerLoginPage : Page
{
    public ResourceLoader PageResourceLoader = new();
    private readonly OidcClient _oidcClient;

    private DealerLoginViewModel ViewModel { get; }

    public DealerLoginPage()
    {
        InitializeComponent();

        // Falls back to a built-in authority address when the iam_authority app setting is absent.
        var options = SettingsViewModel.GetDefaultOidcKMSClientOptions(ConfigurationManager.AppSettings["iam_authority"] ?? "https://iam.pos-cloud.example/auth/realms/pos");

        // The login UI renders in this page's WebView instead of an external browser.
        options.Browser = new Controls.LoginWebViewBrowser(WebView);
        _oidcClient = new OidcClient(options);

        ViewModel = App.Container.Resolve<DealerLoginViewModel>();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        StartLogin();
        base.OnNavigatedTo(e);
    }

    /// <summary>
    /// async void lets OnNavigatedTo start it without awaiting, so every exception is caught here;
    /// an escaping one would reach no caller.
    /// </summary>
    private async void StartLogin()
    {
        try
        {
            var result = await _oidcClient.LoginAsync(cancellationToken: CancellationToken.None);

            if (result.IsError)
            {
                Result.Text = result.Error;
            }
            else
            {
                // The null-forgiving operator relies on a non-error result always carrying an
                // access token.
                ViewModel.StartLauncher(result.AccessToken!);
            }
        }
        catch (Exception ex)
        {
            Result.Text = "Unexpected Error: " + ex.Message;
        }
    }

    public async Task<ContentDialogResult> ShowAbortWorkplaceSelection()
    {
        var dialog = new ContentDialog
        {
            // XamlRoot must be set in the case of a ContentDialog running in a Desktop app
            XamlRoot = this.XamlRoot,
            Style = App.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = PageResourceLoader.GetString("Abort"),
            PrimaryButtonText = PageResourceLoader.GetString("OK"),
            SecondaryButtonText = "",
            CloseButtonText = PageResourceLoader.GetString("Back"),
            DefaultButton = ContentDialogButton.Primary,
            Content = new ConfirmAbortWorkplaceSelectionDialog()
        };

        return await dialog.ShowAsync();
    }
    #region Eventhandlers
    private async void LanmemexLogoImageTapped(object sender, TappedRoutedEventArgs e)
    {
        // Only the primary (OK) button exits the app; Back or dismissing the dialog does nothing.
        if(await ShowAbortWorkplaceSelection() == ContentDialogResult.Primary) App.Current.Exit();
    }

    #endregion
}
