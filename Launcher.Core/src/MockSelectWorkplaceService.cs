/*
 * Supplies fixed sample data for choosing a customer, branch and workplace. The CustomerLicences
 * getter fills its collection with four sample customers the first time it is read while the
 * collection is empty. Each customer holds its branches, and each branch holds its workplaces.
 * CustomerBranches and CustomerWorkplaces only store whatever collections are assigned to them,
 * and this class never fills them from the chosen licence. All three collections are plain
 * instance fields, so each service instance has its own copy of the sample data.
 */
using System.Collections.ObjectModel;
using Launcher.Core.Contracts;
using Launcher.Core.Models;
using Launcher.Core.Services;

namespace Launcher.Core;

/// <summary>
/// Service to select the customer, branch and workplace
/// </summary>
public class MockSelectWorkplaceService : SelectWorkplaceService
{
    /// <summary>
    /// Backing list for CustomerLicences; it starts empty and is filled by the getter, so reading
    /// the property is what adds the sample data.
    /// </summary>
    private ObservableCollection<ICustomerLicence> licences = new ObservableCollection<ICustomerLicence>();

    /// <summary>
    /// Starts empty and stays empty until a caller assigns CustomerBranches; nothing in this class
    /// derives it from a licence.
    /// </summary>
    private ObservableCollection<ICustomerBranch> branches = new ObservableCollection<ICustomerBranch>();

    /// <summary>
    /// Starts empty and is changed only through the CustomerWorkplaces setter.
    /// </summary>
    private ObservableCollection<ICustomerWorkplace> workplaces = new ObservableCollection<ICustomerWorkplace>();

    /// <summary>
    /// Get or set the customer licences
    /// </summary>
    public override ObservableCollection<ICustomerLicence> CustomerLicences
    {
        // Filling depends only on Count being zero, not on a one-time flag. If a caller clears the
        // list or assigns an empty one, the next read adds all four sample licences to that
        // collection again, and each Add raises its own CollectionChanged event.
        get
        {
            // Add mockdata if it is not done yet.
            if (licences.Count == 0)
            {
                // First sample customer: four branches with 9, 6, 3 and 9 workplaces (27 in all),
                // of which 6 are activated (2, 2, 2 and 0). Workplace numbers are unique only
                // within a branch, and the Groningen branch jumps from 3 to 10, so code must not
                // assume numbers are consecutive.
                licences.Add(new CustomerLicence
                {
                    CustomerName = "Café De Testtafel", CustomerAddress = "Adres 1", CustomerCity = "Leeuwarden", CustomerZipCode = "1234 AA", LicenceKey = "ABCDE-00000-00000-00000-00000",
                    Branches = new Collection<ICustomerBranch>
                    {
                        new CustomerBranch { BranchNumber = 1, BranchName = "Filiaal Leeuwarden", BranchAddress = "Adres 1", BranchCity = "Leeuwarden", BranchZipCode = "1234 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 4, WorkplaceName = "Werkplek 4", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 5, WorkplaceName = "Werkplek 5", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 6, WorkplaceName = "Werkplek 6", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 7, WorkplaceName = "Werkplek 7", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 8, WorkplaceName = "Werkplek 8", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 9, WorkplaceName = "Werkplek 9", WorkplaceType = "MOBIEL", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 2, BranchName = "Filiaal Dokkum", BranchAddress = "Adres 2", BranchCity = "Dokkum", BranchZipCode = "9101 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 4, WorkplaceName = "Werkplek 4", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 5, WorkplaceName = "Werkplek 5", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 6, WorkplaceName = "Werkplek 6", WorkplaceType = "MOBIEL", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 3, BranchName = "Filiaal Roden", BranchAddress = "Adres 3", BranchCity = "Roden", BranchZipCode = "9302 GB", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 4, BranchName = "Filiaal Groningen", BranchAddress = "Adres 4", BranchCity = "Groningen", BranchZipCode = "9711 EG", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 10, WorkplaceName = "Werkplek 10", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 11, WorkplaceName = "Werkplek 11", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 12, WorkplaceName = "Werkplek 12", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 13, WorkplaceName = "Werkplek 13", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 14, WorkplaceName = "Werkplek 14", WorkplaceType = "MOBIEL", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 15, WorkplaceName = "Werkplek 15", WorkplaceType = "MOBIEL", IsActivated = false },
                        }},
                    }});

                // Second sample customer: the Kollum and Filiaal4 branches set no BranchNumber,
                // and Kollum sets no Workplaces, so those keep whatever CustomerBranch gives them
                // by default. Workplaces total 7 + 1 + 9 = 17 across the branches that set them,
                // with 4 activated. This customer gives the selection screen a branch without
                // listed workplaces and branches without a set number.
                licences.Add(new CustomerLicence
                {
                    CustomerName = "Kraam Voorbeeld", CustomerAddress = "Adres 2", CustomerCity = "Dokkum", CustomerZipCode = "9101 AA", LicenceKey = "EDCBA-00000-00000-00000-00000",
                    Branches = new Collection<ICustomerBranch>
                    {
                        new CustomerBranch { BranchNumber = 1, BranchName = "Filiaal Dokkum", BranchAddress = "Adres 1", BranchCity = "Dokkum", BranchZipCode = "9101 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 4, WorkplaceName = "Werkplek 4", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 5, WorkplaceName = "Werkplek 5", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 6, WorkplaceName = "Werkplek 6", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 7, WorkplaceName = "Werkplek 7", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 2, BranchName = "Filiaal Holwert", BranchAddress = "Adres 2", BranchCity = "Holwert", BranchZipCode = "9145 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchName = "Filiaal Kollum", BranchAddress = "Adres 3", BranchCity = "Kollum", BranchZipCode = "9132 GB"},
                        new CustomerBranch { BranchName = "Filiaal4", BranchAddress = "Adres 4", BranchCity = "De Westereen", BranchZipCode = "9109 EG", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 4, WorkplaceName = "Werkplek 4", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 5, WorkplaceName = "Werkplek 5", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 6, WorkplaceName = "Werkplek 6", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 7, WorkplaceName = "Werkplek 7", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 8, WorkplaceName = "Werkplek 8", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 9, WorkplaceName = "Werkplek 9", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                    }});

                // Third sample customer: four branches of 3 workplaces each. Only the Roden branch
                // has activated workplaces, and all 3 of its workplaces are activated, giving one
                // fully activated branch.
                licences.Add(new CustomerLicence
                {
                    CustomerName = "Herberg Het Voorbeeld", CustomerAddress = "Adres 3", CustomerCity = "Roden", CustomerZipCode = "9302 GB", LicenceKey = "AABBC-00000-00000-00000-00000",
                    Branches = new Collection<ICustomerBranch>
                    {
                        new CustomerBranch { BranchNumber = 1, BranchName = "Filiaal Roden", BranchAddress = "Adres 1", BranchCity = "Roden", BranchZipCode = "9302 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = true },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = true },
                        }},
                        new CustomerBranch { BranchNumber = 2, BranchName = "Filiaal Leek", BranchAddress = "Adres 2", BranchCity = "Leek", BranchZipCode = "9312 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 3, BranchName = "Filiaal3", BranchAddress = "Adres 3", BranchCity = "Norg", BranchZipCode = "9331 GB", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 4, BranchName = "Filiaal Eelde", BranchAddress = "Adres 4", BranchCity = "Eelde", BranchZipCode = "9321 EG", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                    }});

                // Fourth sample customer: 12 workplaces across four branches, and none are
                // activated. It gives a licence where every workplace is still free. WorkplaceType
                // in the sample data is either "Standaard" or "MOBIEL", with that exact casing, so
                // string comparisons on the type must match it.
                licences.Add(new CustomerLicence
                {
                    CustomerName = "Sportpark Catering", CustomerAddress = "Adres 4", CustomerCity = "Groningen", CustomerZipCode = "9711 EG", LicenceKey = "CBBAA-00000-00000-00000-00000",
                    Branches = new Collection<ICustomerBranch>
                    {
                        new CustomerBranch { BranchNumber = 1, BranchName = "Stadion", BranchAddress = "Adres 1", BranchCity = "Groningen", BranchZipCode = "9712 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 2, BranchName = "Entree", BranchAddress = "Adres 2", BranchCity = "Hoogkerk", BranchZipCode = "9145 AA", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 3, BranchName = "Vak K", BranchAddress = "Adres 3", BranchCity = "Bedum", BranchZipCode = "9727 GB", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                        new CustomerBranch { BranchNumber = 4, BranchName = "F-Side", BranchAddress = "Adres 4", BranchCity = "Haren", BranchZipCode = "9609 EG", Workplaces = new Collection<ICustomerWorkplace>
                        {
                            new CustomerWorkplace { WorkplaceNumber = 1, WorkplaceName = "Werkplek 1", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 2, WorkplaceName = "Werkplek 2", WorkplaceType = "Standaard", IsActivated = false },
                            new CustomerWorkplace { WorkplaceNumber = 3, WorkplaceName = "Werkplek 3", WorkplaceType = "Standaard", IsActivated = false },
                        }},
                    }});
            }

            // Returns the same field instance each time, so callers that bind to it see the sample
            // items and any later Adds.
            return licences;
        }

        // Replaces the instance rather than copying items, so a caller still holding the old
        // collection keeps it. Assigning null makes the next get throw a NullReferenceException at
        // the Count check.
        set => licences = value;
    }

    /// <summary>
    /// Unlike CustomerLicences, this property returns its backing collection as is and never adds
    /// sample data.
    /// </summary>
    public override ObservableCollection<ICustomerBranch> CustomerBranches
    {
        get => branches;
        set => branches = value;
    }

    /// <summary>
    /// Only stores and returns the assigned collection; an empty default stays empty until a caller
    /// sets one.
    /// </summary>
    public override ObservableCollection<ICustomerWorkplace> CustomerWorkplaces
    {
        get => workplaces;
        set => workplaces = value;
    }
}
