/*
 * Code-behind for the checkout update page. It builds a three-level breadcrumb, resolves its view
 * model from the app container, and shows an error dialog whenever the POS administration handler
 * reports a software-update install exception. After that dialog closes or fails to show, and
 * after Continue starts the POS, the view model's selected-environment command runs. Dispose
 * detaches the page from the handler singleton, whose event otherwise keeps a reference to the
 * page.
 */
using Autofac;
using Launcher.Core.Models;
using Launcher.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.Windows.ApplicationModel.Resources;
using PelteTra.Components.POS.PosSetup;
using System;
using Windows.Foundation;

namespace Launcher.Views;

public sealed partial class LanmemexQUpdatePage : System.IDisposable
{
    readonly System.Collections.ObjectModel.ObservableCollection<Folder> breadCrumbs;
    public ResourceLoader PageResourceLoader;
    ContentDialog errorContentDialog;

    public LanmemexQUpdateViewModel ViewModel { get; }

    public LanmemexQUpdatePage()
    {
        InitializeComponent();
        PageResourceLoader = new ResourceLoader();

        breadCrumbs = new()
        {
            new Folder() { Name = "" },
            new Folder() { Name = PageResourceLoader.GetString("Checkout") },
            new Folder() { Name = PageResourceLoader.GetString("Update") }
        };

        // A second collection holding the same three Folder objects is bound, so adding or
        // removing items here leaves breadCrumbs unchanged, while property edits on a Folder show
        // in both.
        var items = new System.Collections.ObjectModel.ObservableCollection<Folder>() { breadCrumbs[0], breadCrumbs[1], breadCrumbs[2] };
        BreadcrumbBar.ItemsSource = items;
        BreadcrumbBar.ItemClicked += BreadcrumbBar_ItemClicked;

        ViewModel = App.Container.Resolve<LanmemexQUpdateViewModel>();

        StatusBarButtonShadow.Receivers.Add(StatusBarShadowGrid);
        // Raising the rectangle 32 units along z gives the theme shadow elevation to cast onto the
        // receiver grid registered above.
        StatusBarShadowRectangle.Translation += new System.Numerics.Vector3(0, 0, 32);

        PosAdministrationHandler.Instance.OnInstallSoftwareUpdateExceptionEvent += Instance_OnInstallSoftwareUpdateExceptionEvent;

        // Every time the page or a child gains focus, the view model's UI state is reset.
        GotFocus += LanmemexQUpdatePage_GotFocus;

    }

    private void LanmemexQUpdatePage_GotFocus(object sender, RoutedEventArgs e)
    {
        ViewModel.ResetUI();
    }

    // Event handler for Exceptions in PosAdministrationExceptionEvent
    private async void Instance_OnInstallSoftwareUpdateExceptionEvent(Exception exception)
    {
        try
        {
            // The dialog is created once and reused; later exceptions only swap its Content,
            // keeping the XamlRoot and style from the first call.
            if (errorContentDialog == null)
            {
                errorContentDialog = new ContentDialog()
                {
                    XamlRoot = XamlRoot,
                    Style = App.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style,
                    Title = PageResourceLoader.GetString("Error"),
                    PrimaryButtonText = "",
                    SecondaryButtonText = "",
                    CloseButtonText = PageResourceLoader.GetString("OK"),
                    DefaultButton = ContentDialogButton.Close,
                    Content = new ErrorDialog(ViewModel, exception, PageResourceLoader)
                };
            }
            else
            {
                errorContentDialog.Content = new ErrorDialog(ViewModel, exception, PageResourceLoader);
            }

            // ShowAsync throws if another ContentDialog is already open in this root, which lands
            // in the catch below.
            await errorContentDialog.ShowAsync();

        }
        catch (Exception ex)
        {
            // Logs the original update exception together with the reason the dialog could not be
            // shown.
            App.Container.Resolve<ILogger<LanmemexQUpdatePage>>().LogError(exception, "Update error not shown: {message}", ex.Message);
        }

        // Runs whether or not the dialog was shown.
        ViewModel.GetSelectedLauncherEnvironmentCommand().Execute(null);

    }

    private void BreadcrumbBar_ItemClicked(BreadcrumbBar sender, BreadcrumbBarItemClickedEventArgs args)
    {
    }

    private void LanmemexLogoImageTapped(object sender, TappedRoutedEventArgs e)
    {

    }

    public string UpdateBusyText
    {
        get
        {
            return PageResourceLoader.GetString("CheckoutUpdateBusy");
        }
    }

    private void ContinueClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        ViewModel.StartPOS();

        // Steps run in order: start the POS, refresh administration, then re-run the environment
        // command.
        PosAdministrationHandler.Instance.RefreshLanmemexQAdministration();
        ViewModel.GetSelectedLauncherEnvironmentCommand().Execute(null);
    }

    public void Dispose()
    {
        PosAdministrationHandler.Instance.OnInstallSoftwareUpdateExceptionEvent -= Instance_OnInstallSoftwareUpdateExceptionEvent;
    }
}
