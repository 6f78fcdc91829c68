/*
 * Lists the branches of the chosen licence for selection and narrows them with a comma-separated
 * search. All data and the current selection live in the shared workplace selection service. This
 * view model only copies branches into CustomerBranches, sorted by available workplaces on reset,
 * and forwards select and unselect calls. Search rewrites that collection in place and raises
 * PropertyChanged so the view refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Contracts.Services;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Services;
using Microsoft.UI.Xaml.Media;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Launcher.ViewModels;

public class SelectBranchViewModel : ObservableRecipient, INotifyPropertyChanged
{
    private readonly ISelectWorkplaceService service;
    private readonly ImageBrush backGroundBrush;
    private ObservableCollection<ICustomerBranch> customerBranches = new();
    public ObservableCollection<ICustomerBranch> CustomerBranches { get => customerBranches; set => SetProperty(ref customerBranches, value); }
    public ImageBrush BackGroundImage => backGroundBrush;

    public SelectBranchViewModel(ISelectWorkplaceService selectWorkplaceService, IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        service = selectWorkplaceService;
        this.backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
        ResetCustomerBranches();
    }

    /// <summary>
    /// Gives an empty string when no licence is selected.
    /// </summary>
    public object SelectedLicenceDescription => service.SelectedLicence?.CustomerName ?? "";

    /// <summary>
    /// Clears the old collection, then swaps in a new one sorted by BranchWorkplacesAvailableCount
    /// descending, so counts 1, 5, 3 show as 5, 3, 1. The field is set directly, so PropertyChanged
    /// is raised by hand.
    /// </summary>
    private void ResetCustomerBranches()
    {
        customerBranches.Clear();
        this.customerBranches = new ObservableCollection<ICustomerBranch>(service.CustomerBranches.OrderByDescending(c => c.BranchWorkplacesAvailableCount));
        OnPropertyChanged(nameof(CustomerBranches));
    }

    public void NavigateBack()
    {
        App.Container.Resolve<INavigationService>().GoBack();
    }

    /// <summary>
    /// Split always yields at least one element, so searchparts[0] exists; empty text gives "",
    /// which every Contains matches, so all branches are listed.
    /// </summary>
    public void Search(string text)
    {
        string[] searchparts = text.Split(',');

        // The one-part path uses searchparts[0] untrimmed, while the two-part path trims both
        // parts.
        var result = SearchBranches(searchparts[0], searchparts);

        UpdateUI(result);
    }

    /// <summary>
    /// Results replace the contents of the bound collection in service order, without the sorting
    /// used on reset.
    /// </summary>
    private void UpdateUI(IEnumerable<ICustomerBranch> searchResult)
    {
        customerBranches.Clear();
        foreach (var item in searchResult)
        {
            customerBranches.Add(item);
        }
        OnPropertyChanged(nameof(CustomerBranches));
    }

    private IEnumerable<ICustomerBranch> SearchBranches(string text, string[] searchparts)
    {
        IEnumerable<ICustomerBranch> result;

        // Two-part search applies only when a non-blank second part exists. "Central, 1011" keeps
        // names containing "Central" whose city or zip code contains "1011", while "Central,"
        // falls back to one-part search.
        if (searchparts.Length > 1 && !string.IsNullOrEmpty(searchparts[1].Trim()))
        {
            var firstPart = searchparts[0].Trim();
            var secondPart = searchparts[1].Trim();
            result = SearchBranchesOnTwoParts(firstPart, secondPart);
        }
        else
        {
            // The service decides whether the text is a branch number entry and parses it; in that
            // case only exact BranchNumber matches are returned.
            if (service.IsSearchPartBranchNumberEntry(text))
            {
                var branchnumberentry = service.GetSearchPartBranchNumberEntry(text);
                result = SearchForBranchNumber(branchnumberentry);
            }
            else
            {
                result = SearchBranchesOnNameAndZipCodeAndCity(text);
            }
        }

        return result;
    }

    /// <summary>
    /// Any one match counts: name, zip code or city containing the text, ignoring case.
    /// </summary>
    private IEnumerable<ICustomerBranch> SearchBranchesOnNameAndZipCodeAndCity(string text)
    {
        return service.CustomerBranches.Where(c => c.BranchName.Contains(text, StringComparison.OrdinalIgnoreCase) || c.BranchZipCode.Contains(text, StringComparison.OrdinalIgnoreCase) || c.BranchCity.Contains(text, StringComparison.OrdinalIgnoreCase));
    }
    private IEnumerable<ICustomerBranch> SearchForBranchNumber(int branchNumberToSearch)
    {
        return service.CustomerBranches.Where(c => c.BranchNumber == branchNumberToSearch);
    }

    private IEnumerable<ICustomerBranch> SearchBranchesOnTwoParts(string firstPart, string secondPart)
    {
        return service.CustomerBranches.Where(c => c.BranchName.Contains(firstPart, StringComparison.OrdinalIgnoreCase) && (c.BranchCity.Contains(secondPart, StringComparison.OrdinalIgnoreCase) || c.BranchZipCode.Contains(secondPart, StringComparison.OrdinalIgnoreCase)));
    }

    public void ResetSearch()
    {
        ResetCustomerBranches();
    }

    internal void SelectBranch(ICustomerBranch branch)
    {
        service.SelectBranch(branch);
    }

    internal void UnselectBranch()
    {
        service.UnselectBranch();
    }
}
