using Autofac;
using Launcher.Core.Contracts;
using Launcher.Core.Models;
using Launcher.ViewModels;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.System;

namespace Launcher.Views
{
    public sealed partial class SelectWorkplacePage : WorkplaceSelectionPage
    {
        private readonly SelectWorkplaceViewModel ViewModel;
        private readonly ObservableCollection<Folder> breadCrumbs;
        public string SelectWorkplaceTitle => string.Format(PageResourceLoader.GetString("TitleChooseWorkplace") ?? "", ViewModel.SelectedBranchNumber, ViewModel.SelectedBranchName, ViewModel.SelectedLicenceDescription, ViewModel.FreeWorkplacesCount, ViewModel.TotalWorkplacesCount).Replace($"{PageResourceLoader.GetString("Branch")} {ViewModel.SelectedBranchNumber} {PageResourceLoader.GetString("Branch")}", $"{PageResourceLoader.GetString("Branch")} {ViewModel.SelectedBranchNumber}", StringComparison.OrdinalIgnoreCase);

        public SelectWorkplacePage()
        {
            ViewModel = App.Container.Resolve<SelectWorkplaceViewModel>();
            InitializeComponent();

            breadCrumbs = new()
            {
                new Folder { Name = "" },
                new Folder { Name = PageResourceLoader.GetString("ChooseLicence") },
                new Folder { Name = PageResourceLoader.GetString("ChooseBranch") },
                new Folder { Name = PageResourceLoader.GetString("ChooseWorkplace") }
            };

            BreadcrumbBar.ItemsSource = new ObservableCollection<Folder> { breadCrumbs[0], breadCrumbs[1], breadCrumbs[2], breadCrumbs[3] };
            BreadcrumbBar.ItemClicked += this.BreadcrumbBar_ItemClicked;
            OrderGridViewContent();
        }

        /// <summary>
        /// Handler including actions for when the selection of GridView is changed.
        /// </summary>
        /// <param name="sender"><see cref="GridView"/></param>
        /// <param name="e"><see cref="SelectionChangedEventArgs"/></param>
        private void ContentGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {   
        }

        /// <summary>
        /// The handler for doing actions with the request.
        /// </summary>
        private void HandleSelectedWorkplace()
        {
            ViewModel.SelectWorkplace();
        }

        /// <summary>
        /// Handles navigation of the BreadcrumbBar.
        /// </summary>
        /// <param name="sender"><see cref="BreadcrumbBar"/></param>
        /// <param name="args"><see cref="BreadcrumbBarItemClickedEventArgs"/></param>
        private void BreadcrumbBar_ItemClicked(BreadcrumbBar sender, BreadcrumbBarItemClickedEventArgs args)
        {
            ViewModel.UnselectWorkplace();
            ViewModel.NavigateBack();
        }

        private async void LanmemexLogoImageTapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            if (await ShowAbortWorkplaceSelection() == ContentDialogResult.Primary)
            {
                ViewModel.ResetSearch();
                NavigateToMain();
            }
        }

        /// <summary>
        /// Fires if a button is pressed in the search field.
        /// </summary>
        /// <param name="sender">The search field</param>
        /// <param name="e">The data of the pressed key</param>
        private void Search_KeyDown(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == VirtualKey.Enter)
            {
                InvokeSearch();
            }
        }

        /// <summary>
        /// Starts the search method if the search icon is tapped.
        /// </summary>
        /// <param name="sender">The search icon</param>
        /// <param name="e">The data of the tap</param>
        private void SearchIcon_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            InvokeSearch();
        }

        /// <summary>
        /// Calls the search method.
        /// </summary>
        public void InvokeSearch()
        {
            string searchValue = SearchBox.Text;
            if (!string.IsNullOrEmpty(searchValue))
            {
                ViewModel.Search(searchValue);
                OrderGridViewContent();
            }
        }

        /// <summary>
        /// Arranges the GridView according to the specified condition.
        /// </summary>
        private void OrderGridViewContent()
            => ContentGridView!.ItemsSource = ViewModel.CustomerWorkplaces.OrderBy(c => (c.IsActivated, c.WorkplaceNumber));

        /// <summary>
        /// Resets the page contents after search.
        /// </summary>
        /// <param name="sender">The text box</param>
        /// <param name="e">The data of the text change</param>
        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(SearchBox.Text))
            {
                ViewModel.ResetSearch();
                OrderGridViewContent();
            }
        }

        private async void ContentGridView_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            if (ContentGridView!.SelectedItem != null)
            {
                ViewModel.SelectWorkplace(ContentGridView!.SelectedItem as ICustomerWorkplace);

                ContentDialogResult requestedSelection = await HandleWorkplaceSelectionConfirmation(ViewModel);

                if (requestedSelection == ContentDialogResult.Primary)
                {
                    HandleSelectedWorkplace();
                }
            }
        }
    }
}
