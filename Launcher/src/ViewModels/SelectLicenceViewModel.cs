/*
 * Shows the customer licences from the shared workplace selection service and filters them by
 * text. ResetCustomerLicences and Search both rewrite the same CustomerLicences collection in
 * place, keeping service order, and raise PropertyChanged. SelectLicence hands the chosen licence
 * back to the service.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Launcher.ViewModels;

public class SelectLicenceViewModel : ObservableRecipient, INotifyPropertyChanged
{
    private readonly ISelectWorkplaceService service;
    private readonly ImageBrush backGroundBrush;
    private ObservableCollection<ICustomerLicence> customerLicences = new();

    public SelectLicenceViewModel(ISelectWorkplaceService selectWorkplaceService, IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        service = selectWorkplaceService;
        backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
        ResetCustomerLicences();
    }

    public ImageBrush BackGroundImage => backGroundBrush;

    public ObservableCollection<ICustomerLicence> CustomerLicences { get => customerLicences; set => SetProperty(ref customerLicences, value); }

    /// <summary>
    /// Clearing and refilling keeps the collection instance the view is bound to, and the items
    /// stay in service order.
    /// </summary>
    private void ResetCustomerLicences()
    {
        customerLicences.Clear();
        foreach (var item in service.CustomerLicences)
        {
            customerLicences.Add(item);
        }
        OnPropertyChanged(nameof(CustomerLicences));
    }

    public void NavigateBack()
    {
        App.Container.Resolve<INavigationService>().GoBack();
    }

    /// <summary>
    /// For empty text Split returns a single "" and every Contains("") matches, so all licences are
    /// shown.
    /// </summary>
    public void Search(string text)
    {
        string[] searchparts = text.Split(',');

        var result = SearchLicences(searchparts[0], searchparts);

        UpdateUI(result);
    }

    /// <summary>
    /// Clears and refills the same bound collection with the matches in service order.
    /// </summary>
    private void UpdateUI(IEnumerable<ICustomerLicence> searchResult)
    {
        customerLicences.Clear();
        foreach (var item in searchResult)
        {
            customerLicences.Add(item);
        }
        OnPropertyChanged(nameof(CustomerLicences));
    }

    private IEnumerable<ICustomerLicence> SearchLicences(string text, string[] searchparts)
    {
        IEnumerable<ICustomerLicence> result;
        // "Smith, 1234" keeps licences whose name contains "Smith" and whose city, zip code or
        // licence key contains "1234"; a blank second part leads to one-part search on the
        // untrimmed first part.
        if (searchparts.Length > 1 && !string.IsNullOrEmpty(searchparts[1].Trim()))
        {
            var firstPart = searchparts[0].Trim();
            var secondPart = searchparts[1].Trim();
            result = service.CustomerLicences.Where(c => c.CustomerName.Contains(firstPart, StringComparison.OrdinalIgnoreCase) && (c.CustomerCity.Contains(secondPart, StringComparison.OrdinalIgnoreCase) || c.CustomerZipCode.Contains(secondPart, StringComparison.OrdinalIgnoreCase) || c.LicenceKey.Contains(secondPart, StringComparison.OrdinalIgnoreCase)));
        }
        else
        {
            // One-part search matches name, zip code, city or licence key, ignoring case.
            result = service.CustomerLicences.Where(c => c.CustomerName.Contains(text, StringComparison.OrdinalIgnoreCase) || c.CustomerZipCode.Contains(text, StringComparison.OrdinalIgnoreCase) || c.CustomerCity.Contains(text, StringComparison.OrdinalIgnoreCase) || c.LicenceKey.Contains(text, StringComparison.OrdinalIgnoreCase));
        }

        return result;
    }

    public void ResetSearch()
    {
        ResetCustomerLicences();
    }

    public void SelectLicence(ICustomerLicence licence)
    {
        service.SelectLicence(licence);
    }
}
