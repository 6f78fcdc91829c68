/*
 * Connects the launcher page to a view model taken from the app container and to the process-wide
 * POS administration handler singleton. The constructor builds the breadcrumb model and selects
 * the "LanmemexQ" administration. It also sets up the header shadow and subscribes to three
 * sources: handler exceptions, view-model culture changes and bring-into-view requests. User
 * actions from the control combo, the logo and the header combo turn into content dialogs,
 * view-model commands or an app exit. Refresh requests are passed to the handler, and Dispose
 * detaches the handler subscription once, guarded by a flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Autofac;
using Launcher.Controls;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using Launcher.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.Windows.ApplicationModel.Resources;
using PelteTra.Components.POS.PosSetup;
using Windows.UI;

namespace Launcher.Views;

public sealed partial class LauncherPage : Page, IDisposable
{
    /// <summary>
    /// Shared loader for the dialogs this page owns (exit, start update, error); the language and
    /// about dialogs create their own loader.
    /// </summary>
    ResourceLoader PageResourceLoader = new();
    public LauncherViewModel ViewModel { get; }
    /// <summary>
    /// Two entries: a fixed title folder and a second folder whose name starts empty.
    /// </summary>
    private readonly ObservableCollection<Folder> breadCrumbs;
    private readonly UserControl confirmStartUpdateDialogContent;

    public LauncherPage()
    {
        // Assigned before InitializeComponent so the markup's bindings can read ViewModel as soon
        // as the XAML loads.
        ViewModel = App.Container.Resolve<LauncherViewModel>();
        InitializeComponent();

        breadCrumbs = new ObservableCollection<Folder> { 
            new Folder { Name = "PelteTra Launcher" },
            new Folder { Name = "" }};

        // The bar gets a new collection holding the same two Folder objects, so later adds or
        // removes on breadCrumbs do not reach the bar.
        BreadcrumbBar.ItemsSource = new ObservableCollection<Folder>() { breadCrumbs[0], breadCrumbs[1] };

        // Picks the startup administration by its name.
        ViewModel.SetSelectedPosAdministration("LanmemexQ");
        
        // Shadows cast through HeaderButtonShadow appear only on the grids registered here as
        // receivers.
        HeaderButtonShadow.Receivers.Add(HeaderShadowGrid);
        HeaderButtonShadow.Receivers.Add(HeaderGrid);

        // Use Translation to size the shadow
        HeaderShadowRectangle.Translation += new System.Numerics.Vector3(0, 0, 32);

        // Built once here and returned by the ConfirmStartUpdateDialogContent property.
        confirmStartUpdateDialogContent = new ConfirmStartUpdateDialog(ViewModel, PageResourceLoader);
        // The handler is a static singleton, so this subscription keeps the page referenced until
        // Dispose removes it.
        PosAdministrationHandler.Instance.OnPosAdministrationExceptionEvent += Instance_OnPosAdministrationExceptionEvent;
        ViewModel.OnCultureChanged += ViewModel_OnCultureChanged;
        BringIntoViewRequested += LauncherPage_BringIntoViewRequested;

        // Set last, after every subscription, so Dispose detaches only after the constructor has
        // fully run.
        eventsAttached = true;
    }

    private void LauncherPage_BringIntoViewRequested(UIElement sender, BringIntoViewRequestedEventArgs args)
    {
        RefreshUI();
    }

    /// <summary>
    /// The combo works as a menu: it dispatches on the selected item's Type, then resets to index 0
    /// so the same entry can be chosen again. The reset raises this handler once more for item 0.
    /// </summary>
    private void LauncherControlCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (LauncherControlCombo.SelectedItem is ILauncherEvent)
        {
            var item = LauncherControlCombo.SelectedItem as ILauncherEvent;
            switch (item?.Type)
            {
                case LauncherEventType.LanguageDialog:
                    // The dialog methods never read their arguments, so null is passed for the
                    // event args.
                    InvokeSelectLanguageDialog(this, null!);
                    break;
                case LauncherEventType.AboutDialog:
                    InvokeAboutDialog(this, null!);
                    break;
                case LauncherEventType.Invoke:
                    item.Invoke();
                    break;
                case LauncherEventType.CloseApp:
                    DoExit();
                    break;
                default:
                    break;
            }
        }
        LauncherControlCombo.SelectedIndex = 0;
    }

    private async void InvokeSelectLanguageDialog(object sender, RoutedEventArgs e)
    {
        var resourceLoader = new ResourceLoader();
        ContentDialog dialog = new ContentDialog()
        {
            XamlRoot = this.XamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = resourceLoader.GetString("ChooseLanguage"),
            PrimaryButtonText = resourceLoader.GetString("Select"),
            SecondaryButtonText = "",
            CloseButtonText = resourceLoader.GetString("Back"),
            DefaultButton = ContentDialogButton.Primary,
            Content = new SelectLanguageDialog(ViewModel, resourceLoader)
        };

        // Only Primary applies the choice. SelectedCulture supplies a culture name such as
        // "de-DE", and an unknown name makes the CultureInfo constructor throw.
        if (await dialog.ShowAsync() == ContentDialogResult.Primary)
        {
            var culture = new System.Globalization.CultureInfo(((SelectLanguageDialog)dialog.Content).SelectedCulture());
            ViewModel.SetLauncherCulture(culture);
        }
    }

    private async void InvokeAboutDialog(object sender, RoutedEventArgs e)
    {
        var resourceLoader = new ResourceLoader();
        ContentDialog dialog = new ContentDialog()
        {
            XamlRoot = this.XamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = resourceLoader.GetString("About"),
            PrimaryButtonText = "",
            SecondaryButtonText = "",
            CloseButtonText = resourceLoader.GetString("Back"),
            DefaultButton = ContentDialogButton.Close,
            Content = new AboutDialog(ViewModel)
        };

        // Clears any earlier self-update check result before the dialog opens.
        ViewModel.ResetSelfUpdateAvailabilityResult();

        await dialog.ShowAsync();
    }

    /// <summary>
    /// Returns the button result to the caller; the logo handler treats Primary as the confirmation
    /// to exit.
    /// </summary>
    public async Task<ContentDialogResult> ShowExitLauncherDialog()
    {
        var contentDialog = new ContentDialog
        {
            XamlRoot = this.XamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = PageResourceLoader.GetString("AbortLauncher"),
            PrimaryButtonText = PageResourceLoader.GetString("ExitButton"),
            SecondaryButtonText = "",
            CloseButtonText = PageResourceLoader.GetString("Back"),
            DefaultButton = ContentDialogButton.Primary,
            Content = new ConfirmAbortLauncherDialog()
        };

        return await contentDialog.ShowAsync();
    }

    public async Task<ContentDialogResult> ShowStartUpdateDialog()
    {
        var contentDialog = new ContentDialog
        {
            XamlRoot = this.XamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = PageResourceLoader.GetString("StartUpdate"),
            PrimaryButtonText = PageResourceLoader.GetString("OK"),
            SecondaryButtonText = "",
            CloseButtonText = PageResourceLoader.GetString("Back"),
            DefaultButton = ContentDialogButton.Primary,
            Content = new ConfirmStartUpdateDialog(ViewModel, PageResourceLoader)
        };

        return await contentDialog.ShowAsync();
    }

    /// <summary>
    /// Tapping the logo asks for confirmation first; Back or dismissing the dialog keeps the app
    /// running.
    /// </summary>
    private async void LanmemexLogoImageTapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
    {
        ContentDialogResult result = await ShowExitLauncherDialog();
        if (result == ContentDialogResult.Primary)
        {
            DoExit();
        }
    }

    private static void DoExit()
    {
        Microsoft.UI.Xaml.Application.Current.Exit();
    }

    /// <summary>
    /// Passes the new header selection to the view-model command. An item that is not an
    /// IAdministration is passed as null, and nothing runs if the command is unset.
    /// </summary>
    private void LauncherHeaderCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ComboBox senderComboBox)
        {
            ViewModel.PosAdministrationItemChangedCommand?.Execute(senderComboBox.SelectedItem as IAdministration);
        }
    }

    public UserControl ConfirmStartUpdateDialogContent
    {
        get { return confirmStartUpdateDialogContent; }
        set { }
    }

    /// <summary>
    /// Raised by the handler singleton; each exception gets its own error dialog showing that
    /// exception.
    /// </summary>
    private async void Instance_OnPosAdministrationExceptionEvent(Exception exception)
    {
        ContentDialog dialog = new ContentDialog
        {
            XamlRoot = this.XamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = PageResourceLoader.GetString("Error"),
            PrimaryButtonText = "",
            SecondaryButtonText = "",
            CloseButtonText = PageResourceLoader.GetString("OK"),
            DefaultButton = ContentDialogButton.Close,
            Content = new ErrorDialog(ViewModel, exception, PageResourceLoader)
        };

        await dialog.ShowAsync();
    }

    /// <summary>
    /// Fired after SetLauncherCulture from the language dialog.
    /// </summary>
    private void ViewModel_OnCultureChanged()
    {
        // Show the texts in the new culture
        Bindings.Update();
    }

    private bool eventsAttached = false;

    /// <summary>
    /// The flag makes repeated calls no-ops, so the handler is detached at most once.
    /// </summary>
    public void Dispose()
    {
        if (!eventsAttached) return;
        eventsAttached = false;

        PosAdministrationHandler.Instance.OnPosAdministrationExceptionEvent -= Instance_OnPosAdministrationExceptionEvent;
        GotFocus -= LauncherPage_GotFocus;
    }

    /// <summary>
    /// Tapping the environment breadcrumb reloads administration data, the same as a
    /// bring-into-view request.
    /// </summary>
    private void EnvironmentBreadCrumbTapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
    {
        RefreshUI();
    }

    private void LauncherPage_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// Static because it touches only the handler singleton and no page state.
    /// </summary>
    private static void RefreshUI()
    {
        PosAdministrationHandler.Instance.RefreshLanmemexQAdministration();
    }
}
