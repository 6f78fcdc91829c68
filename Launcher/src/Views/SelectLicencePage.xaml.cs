/*
 * Lets the user pick a customer licence. Selecting a grid item hands it to the view model and
 * moves on to branch selection. Pressing Enter in the search box or tapping the search icon runs a
 * view-model search, and clearing the box resets that search. Tapping the logo asks for
 * confirmation before resetting the search and returning to the main page. The constructor builds
 * a two-entry breadcrumb trail.
 */
using Autofac;

using Launcher.Contracts.Services;
using Launcher.Core.Contracts;
using Launcher.Core.Models;
using Launcher.ViewModels;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using System;
using System.Collections.ObjectModel;

using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;

using WinRT;

namespace Launcher.Views;

public partial class SelectLicencePage : WorkplaceSelectionPage
{
    private readonly SelectLicenceViewModel ViewModel;

    private readonly ObservableCollection<Folder> breadCrumbs;

    public SelectLicencePage()
    {
        ViewModel = App.Container.Resolve<SelectLicenceViewModel>();
        this.InitializeComponent();

        breadCrumbs = new ObservableCollection<Folder>
        {
            new Folder { Name = "" },
            new Folder { Name = PageResourceLoader.GetString("ChooseLicence") },
        };
        // The bar gets a new collection holding the same two Folder objects, so later additions to
        // or removals from breadCrumbs do not show in the bar.
        BreadcrumbBar.ItemsSource = new ObservableCollection<Folder> { breadCrumbs[0], breadCrumbs[1] };
        BreadcrumbBar.ItemClicked += BreadcrumbBar_ItemClicked;
    }

    private void ContentGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (ContentGridView.SelectedItem is ICustomerLicence customerInfo)
        {
            ViewModel.SelectLicence(customerInfo);
            // The navigation key is the view model type's full name, with an empty string passed
            // if FullName is null.
            App.Container.Resolve<INavigationService>().NavigateToCommand(typeof(SelectBranchViewModel).FullName ?? "", "", false);
        }
    }

    private void BreadcrumbBar_ItemClicked(BreadcrumbBar sender, BreadcrumbBarItemClickedEventArgs args)
    {
    }

    private async void LanmemexLogoImageTapped(object sender, TappedRoutedEventArgs e)
    {
        // Only the Primary dialog button aborts, and any other result leaves the page as it is.
        if (await ShowAbortWorkplaceSelection() == ContentDialogResult.Primary)
        {
            ViewModel.ResetSearch();
            NavigateToMain();
        }
    }

    #region Search Function

    private void Search_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key == VirtualKey.Enter)
        {
            InvokeSearch();
        }
    }

    private void SearchIcon_Tapped(object sender, TappedRoutedEventArgs e)
    {
        InvokeSearch();
    }

    public void InvokeSearch()
    {
        var searchString = SearchBox.Text;
        // Empty text is ignored here, because clearing the box is handled by
        // SearchBox_TextChanged, which resets the search instead.
        if (!string.IsNullOrEmpty(searchString))
        {
            ViewModel.Search(searchString);
        }
    }

    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(SearchBox.Text))
        {
            ViewModel.ResetSearch();
        }
    }

    #endregion Search Function
}
