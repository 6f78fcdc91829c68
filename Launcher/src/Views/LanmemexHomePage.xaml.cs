/*
 * Code-behind for a page whose web view, on gaining focus, shows a dialog with a single OK button
 * and then shuts the whole application down. The view model comes from the Autofac container, and
 * text comes from the page's resource loader.
 */
using Autofac;
using Launcher.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Windows.ApplicationModel.Resources;
using System.Threading.Tasks;

namespace Launcher.Views
{
  public sealed partial class LanmemexHomePage
  {
    public LanmemexHomeViewModel ViewModel { get; }
    public ResourceLoader PageResourceLoader;

    public LanmemexHomePage()
    {
      PageResourceLoader = new ResourceLoader();
      InitializeComponent();
      ViewModel = App.Container.Resolve<LanmemexHomeViewModel>();
      OnlineWebView.GotFocus += OnlineWebView_GotFocus;
    }

    /// <summary>
    /// Exit comes after the await, so the app closes once the dialog is dismissed, whatever result
    /// it returns; async void is used because event handler signatures cannot return a Task.
    /// </summary>
    private async void OnlineWebView_GotFocus(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
      await ShowExitLanmemexQSetup();
      Application.Current.Exit();
    }
    public async Task<ContentDialogResult> ShowExitLanmemexQSetup()
    {

      // The page's XamlRoot places the dialog in this page's window; empty secondary and close
      // texts hide those buttons, leaving only OK.
      var dialog = new ContentDialog
      {
        XamlRoot = XamlRoot,
        Style = Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style,
        Title = PageResourceLoader.GetString("ExitLanmemexQSetup"),
        PrimaryButtonText = PageResourceLoader.GetString("OK"),
        SecondaryButtonText = "",
        CloseButtonText = "",
        DefaultButton = ContentDialogButton.Primary,
        Content = new ExitLauncherDialog()
      };

      return await dialog.ShowAsync();
    }
  }
}
