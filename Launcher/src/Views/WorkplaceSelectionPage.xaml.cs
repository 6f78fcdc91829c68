/*
 * Code-behind for the workplace selection page: it builds and shows two confirmation dialogs and
 * offers a static way back to the service partner login. Both dialogs follow one pattern: a
 * ContentDialog rooted in this page's XamlRoot and styled from the app resource
 * DefaultContentDialogStyle. Its title and button labels come from the page's ResourceLoader, and
 * the primary button is the default. Callers await the returned ContentDialogResult to learn which
 * button was pressed.
 */
using Autofac;
using Launcher.ViewModels;
using Launcher.Views.Dialogs;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace Launcher.Views;

public partial class WorkplaceSelectionPage : Page
{
    public Microsoft.Windows.ApplicationModel.Resources.ResourceLoader PageResourceLoader;
    public WorkplaceSelectionPage()
    {
        PageResourceLoader = new Microsoft.Windows.ApplicationModel.Resources.ResourceLoader();
    }

    public async Task<ContentDialogResult> ShowAbortWorkplaceSelection()
    {
        var dialog = new ContentDialog();
        // In WinUI 3 a ContentDialog needs a XamlRoot before ShowAsync, or it has no window to
        // open in.
        dialog.XamlRoot = this.XamlRoot;
        dialog.Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style;
        dialog.Title = PageResourceLoader.GetString("Abort");
        dialog.PrimaryButtonText = PageResourceLoader.GetString("OK");
        // An empty secondary text hides that button, leaving only the primary and close buttons.
        dialog.SecondaryButtonText = "";
        dialog.CloseButtonText = PageResourceLoader.GetString("Back");
        dialog.DefaultButton = ContentDialogButton.Primary;
        dialog.Content = new ConfirmAbortWorkplaceSelectionDialog();
        return await dialog.ShowAsync();
    }
    public static void NavigateToMain()
    {
        // The method is static, so the navigation service is resolved from the Autofac container.
        // A null full name falls back to an empty string.
        App.Container.Resolve<Contracts.Services.INavigationService>().NavigateToCommand(typeof(ServicePartnerLoginViewModel).FullName ?? "", "", false);
    }

    public async Task<ContentDialogResult> HandleWorkplaceSelectionConfirmation(SelectWorkplaceViewModel viewModel)
    {
        var dialog = new ContentDialog();
        dialog.XamlRoot = this.XamlRoot;
        dialog.Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style;
        dialog.Title = PageResourceLoader.GetString("WorkplaceConfirmation");
        dialog.PrimaryButtonText = PageResourceLoader.GetString("Confirm");
        dialog.SecondaryButtonText = "";
        dialog.CloseButtonText = PageResourceLoader.GetString("Back");
        dialog.DefaultButton = ContentDialogButton.Primary;
        // The content gets the view model and this page's resource loader.
        dialog.Content = new ConfirmWorkplaceSelectionDialog(viewModel, PageResourceLoader);
        return await dialog.ShowAsync();
    }
}
