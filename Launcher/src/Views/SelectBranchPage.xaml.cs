/*
 * Shows the branch step of a workplace selection flow, with a grid of customer branches, a
 * breadcrumb bar and a search box. The page gets its SelectBranchViewModel from the Autofac
 * container and hands selection, search and back-navigation to it. After each search or search
 * reset, the grid is rebuilt from the view model's branches, with the branches that have the most
 * available workplaces first. Picking a branch stores it and then navigates to the workplace step.
 * A breadcrumb click, or confirming the dialog opened from the logo, leaves this step.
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
using System.Linq;
using System.Windows.Input;

using Windows.System;

namespace Launcher.Views;

public sealed partial class SelectBranchPage : WorkplaceSelectionPage
{
    private readonly SelectBranchViewModel ViewModel;
    private readonly ObservableCollection<Folder> breadCrumbs;

    public SelectBranchPage()
    {
        ViewModel = App.Container.Resolve<SelectBranchViewModel>();
        this.InitializeComponent();

        breadCrumbs = new ObservableCollection<Folder>
        { 
            new Folder()
            {
                Name = ""
            },
            new Folder()
            {
                Name = PageResourceLoader.GetString("ChooseLicence")
            },
            new Folder()
            {
                Name = PageResourceLoader.GetString("ChooseBranch")
            }
        };

        BreadcrumbBar.ItemsSource = new ObservableCollection<Folder>()
        { breadCrumbs[0], breadCrumbs[1], breadCrumbs[2] };

        BreadcrumbBar.ItemClicked += BreadcrumbBar_ItemClicked;

        OrderGridViewContent();
    }

    /// <summary>
    /// This runs again after every search or reset, so the grid shows the view model's current
    /// branches in descending order of available workplaces.
    /// </summary>
    private void OrderGridViewContent() => ContentGridView.ItemsSource = ViewModel.CustomerBranches.OrderByDescending(b => b.BranchWorkplacesAvailableCount);

    public string SelectBranchTitle => $"{PageResourceLoader.GetString("TitleChooseBranch")} {ViewModel.SelectedLicenceDescription}";

    private void ContentGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Selection can change to nothing, and then no branch is chosen and no navigation happens.
        if (ContentGridView.SelectedItem != null)
        {
            ViewModel.SelectBranch(ContentGridView.SelectedItem as ICustomerBranch);
            // The branch is stored in the view model before navigating to the workplace step.
            App.Container.Resolve<INavigationService>().NavigateToCommand(typeof(SelectWorkplaceViewModel).FullName ?? "", "", false);
        }
    }

    /// <summary>
    /// Every crumb has the same effect: the chosen branch is cleared and one step back is taken.
    /// </summary>
    private void BreadcrumbBar_ItemClicked(BreadcrumbBar sender, BreadcrumbBarItemClickedEventArgs args)
    {
        ViewModel.UnselectBranch();
        ViewModel.NavigateBack();
    }

    async private void LanmemexLogoImageTapped(object sender, TappedRoutedEventArgs e)
    {
        // Only the dialog's primary button aborts the selection. Any other result keeps the user
        // on this page.
        if (await ShowAbortWorkplaceSelection() == ContentDialogResult.Primary)
        {
            ViewModel.ResetSearch();
            NavigateToMain();
        }
    }

    private void Search_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key == VirtualKey.Enter)
            InvokeSearch();
    }

    private void SearchIcon_Tapped(object sender, TappedRoutedEventArgs e) => InvokeSearch();

    public void InvokeSearch()
    {
        string searchRequest = SearchBox.Text;

        // Empty text is ignored here because clearing the box is handled in SearchBox_TextChanged.
        if (!string.IsNullOrEmpty(searchRequest))
        {
            ViewModel.Search(searchRequest);
            OrderGridViewContent();
        }
    }

    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(SearchBox.Text))
        {
            ViewModel.ResetSearch();
            OrderGridViewContent();
        }
    }
}
