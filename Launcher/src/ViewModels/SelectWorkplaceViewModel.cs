/*
 * Shows the workplaces of the selected branch, derives header texts and a free-workplace count
 * from the shared selection service, and filters the list by name or number. The branch label is
 * loaded from app resources once in the constructor and reused by SelectedBranchDescription.
 * Selecting or unselecting a workplace goes to the service. The parameterless SelectWorkplace
 * commits the choice and navigates on to the LanmemexQ update page.
 */
using System;
using System.Collections.Generic;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Contracts.Services;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Services;
using Microsoft.UI.Xaml.Media;
using Microsoft.Windows.ApplicationModel.Resources;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace Launcher.ViewModels;

public class SelectWorkplaceViewModel : ObservableRecipient, INotifyPropertyChanged
{
    private readonly ISelectWorkplaceService service;
    private readonly ImageBrush backGroundBrush;
    private ObservableCollection<ICustomerWorkplace> customerWorkplaces = new();
    private readonly string branchLabel = "";


    public SelectWorkplaceViewModel(ISelectWorkplaceService selectWorkplaceService, IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        service = selectWorkplaceService;
        backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
        ResetCustomerWorkplaces();
        // Loads the localized "Branch" resource that SelectedBranchDescription builds its text
        // from.
        ResourceLoader resourceLoader = new ResourceLoader();
        branchLabel = resourceLoader.GetString("Branch");
    }

    public ObservableCollection<ICustomerWorkplace> CustomerWorkplaces { get => customerWorkplaces; set => SetProperty(ref customerWorkplaces, value); }
    public ImageBrush BackGroundImage => backGroundBrush;

    public string SelectedLicenceDescription => service.SelectedLicence?.CustomerName ?? "";
    /// <summary>
    /// Gives 0 when no branch is selected.
    /// </summary>
    public int SelectedBranchNumber => service.SelectedBranch?.BranchNumber ?? 0;
    public string SelectedBranchDescription
    {
        get
        {
            // The label is dropped when the branch name repeats it. With branchLabel "Branch" and
            // number 12, the name "Branch Center" gives "Branch 12 Branch Center", which becomes
            // "Branch 12 Center", ignoring case.
            string description = $"{branchLabel} {service.SelectedBranch?.BranchNumber} {service.SelectedBranch?.BranchName ?? ""}";
            string replace = $"{branchLabel} {service.SelectedBranch?.BranchNumber} {branchLabel}";
            return description.Replace(replace, $"{branchLabel} {service.SelectedBranch?.BranchNumber}", StringComparison.OrdinalIgnoreCase);
        }
    }
    public string SelectedBranchName => service.SelectedBranch?.BranchName ?? "";
    public string SelectedBranchAddress => service.SelectedBranch?.BranchAddress ?? "";
    public string SelectedBranchCity => service.SelectedBranch?.BranchCity ?? "";
    public string SelectedWorkplaceDescription => service.SelectedWorkplace?.WorkplaceName ?? "";
    /// <summary>
    /// Counted over all workplaces in the service, regardless of the current search: 5 not
    /// activated, 2 of them with "MOBIEL" in the type, gives "3".
    /// </summary>
    public string FreeWorkplacesCount
    {
        get
        {
            int freeCount = service.CustomerWorkplaces.Where(c => !c.IsActivated).Count();
            int freeMobileCount = service.CustomerWorkplaces.Where(c => !c.IsActivated && c.WorkplaceType.Contains("MOBIEL", StringComparison.OrdinalIgnoreCase)).Count();
            return (freeCount - freeMobileCount).ToString();
        }
    }

    /// <summary>
    /// Counts the displayed collection, so after a Search it reflects only the matches.
    /// </summary>
    public string TotalWorkplacesCount => customerWorkplaces.Count.ToString();

    private void ResetCustomerWorkplaces()
    {
        customerWorkplaces.Clear();
        // Tuple ordering puts false before true, so free workplaces come first and each group is
        // ordered by number: (true,1), (false,7), (false,2) becomes 2, 7, 1.
        this.customerWorkplaces = new ObservableCollection<ICustomerWorkplace>(service.CustomerWorkplaces.OrderBy(c => (c.IsActivated, c.WorkplaceNumber)));
        OnPropertyChanged(nameof(CustomerWorkplaces));
    }

    public void NavigateBack()
    {
        App.Container.Resolve<INavigationService>().GoBack();
    }

    public void Search(string text)
    {
        var searchResult = SearchWorkplaces(text);
        UpdateUI(searchResult);
    }

    private void UpdateUI(IEnumerable<ICustomerWorkplace> searchResult)
    {
        // Clears and refills the bound collection with the matches in service order, without the
        // sorting used on reset.
        customerWorkplaces.Clear();
        foreach (var item in searchResult)
        {
            customerWorkplaces.Add(item);
        }
        OnPropertyChanged(nameof(CustomerWorkplaces));
    }

    private IEnumerable<ICustomerWorkplace> SearchWorkplaces(string text)
    {
        IEnumerable<ICustomerWorkplace> result;
        // "12" matches names containing "12" or WorkplaceNumber 12, while non-numeric text matches
        // names only.
        if (!int.TryParse(text, out int number))
        {
            result = service.CustomerWorkplaces.Where(c => c.WorkplaceName.Contains(text,StringComparison.OrdinalIgnoreCase));
        }
        else
        {
            result = service.CustomerWorkplaces.Where(c => c.WorkplaceName.Contains(text, StringComparison.OrdinalIgnoreCase) || c.WorkplaceNumber == number);
        }

        return result;
    }

    public void ResetSearch()
    {
        ResetCustomerWorkplaces();
    }

    internal void SelectWorkplace(ICustomerWorkplace workplace)
    {
        service.SelectWorkplace(workplace);
    }

    internal void UnselectWorkplace()
    {
        service.UnselectWorkplace();
    }

    /// <summary>
    /// Commits the selection through the service, then navigates using the full type name of
    /// LanmemexQUpdateViewModel as the page key.
    /// </summary>
    internal void SelectWorkplace()
    {
        service.SelectWorkplace();
        var navigationService = App.Container.Resolve<INavigationService>();
        navigationService.NavigateTo(typeof(LanmemexQUpdateViewModel).FullName, null, false);
    }
}
