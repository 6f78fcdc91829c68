/*
 * Backs the main start page with a background brush, a greeting for the current part of the day,
 * and five labelled buttons with their commands. Each of the first four commands builds a
 * hard-coded LauncherEnvironment (customer, dealer with a support phone entry, POS and online
 * administration lists, branch, workplace and version data). It switches the launcher environment
 * service to that environment and returns a SwitchAdministrationCommand aimed at the
 * LauncherViewModel page. The fifth aims at the licence-selection page without an environment.
 * Commands are cached on first read, while the environments are rebuilt and switched to on every
 * read.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Contracts.Services;
using Launcher.Core.Commands;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Helpers;
using Launcher.Core.Models;
using Launcher.Helpers;
using Launcher.Services;
using TelnoRix.Core.interfaces;

namespace Launcher.ViewModels;

public class MainViewModel : ObservableRecipient
{
    /// <summary>
    /// Fetched once in the constructor and returned unchanged by BackGroundImage.
    /// </summary>
    private readonly Microsoft.UI.Xaml.Media.ImageBrush backGroundBrush;
    private readonly INavigationService navigationService;
    private readonly ILauncherEnvironmentService launcherEnvironmentService;
    private readonly ILauncherSettingsService settingsService;
    private readonly ILocalEnvironmentService localEnvironmentService;
    /// <summary>
    /// One cached command per button; each field is filled on the first read of its property and
    /// reused afterwards.
    /// </summary>
    private ICommand? startLauncherEnvironment1Command;
    private ICommand? startLauncherEnvironment2Command;
    private ICommand? startLauncherEnvironment3Command;
    private ICommand? startLauncherEnvironment4Command;
    private ICommand? startLauncherEnvironment5Command;

    public MainViewModel(INavigationService navigationService, ILauncherEnvironmentService launcherEnvironmentService, ILauncherSettingsService settingsService, ILocalEnvironmentService localEnvironmentService, IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        this.navigationService = navigationService;
        this.launcherEnvironmentService = launcherEnvironmentService;

        this.settingsService = settingsService;
        this.localEnvironmentService = localEnvironmentService;
        this.backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
    }

    public Microsoft.UI.Xaml.Media.ImageBrush BackGroundImage
    {
        get => backGroundBrush;
    }

    /// <summary>
    /// Recomputed from the current time on every read, and this class raises no change for it, so
    /// the text only changes when a binding reads it again.
    /// </summary>
    public string StartButtonLabel
    {
        get
        {
            // Night, morning and afternoon each have their own resource; evening and any other
            // value share the GoodDay resource.
            var result = (PartOfDayHelper.GetPartOfDay(DateTime.Now)) switch
            {
                PartOfDay.Night => "GoodNight".GetLocalized(),
                PartOfDay.Morning => "GoodMorning".GetLocalized(),
                PartOfDay.Afternoon => "GoodAfternoon".GetLocalized(),
                PartOfDay.Evening => "GoodDay".GetLocalized(), 
                _ => "GoodDay".GetLocalized()
            }; 
            // Falls back to a fixed greeting when the localized lookup yields null or an empty
            // string.
            return string.IsNullOrEmpty(result) ? "Goedendag" : result;
        }
    }

    /// <summary>
    /// Fixed caption for the first environment button; the interpolated string has no placeholders,
    /// and the other labels follow the same pattern.
    /// </summary>
    public string StartLauncherEnvironment1Label
    {
        get => $"Administratie Daan";
    }

    /// <summary>
    /// Every read builds a fresh environment and switches the service to it before the command is
    /// returned, so merely reading this property changes the current environment.
    /// </summary>
    public ICommand StartLauncherEnvironment1Command
    {
        get
        {
            // Smallest setup of the four: one administration in each list, branch and workplace 1,
            // a target version differing from the current one, and no mandatory update date.
            var launcherEnvironment = new LauncherEnvironment
            {
                Customer = new Customer()
                {
                    Relation = new Relation()
                    {
                        Name = "Daan"
                    },

                    Dealer = new Dealer()
                    {
                        Name = "Kestrel",
                        Relation = new Relation()
                        {
                            PhoneNumbers =  new List<IRelationPhone>()
                            {

                                new RelationPhone()
                                {
                                    PhoneNumber = "012 345 6780",
                                    Purpose = "SUPPORT"
                                }
                            }
                        }
                    }
                },
                PosAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() { new Administration("", 1) { Name = "Test" }, },
                SelectedPosAdministration = new Administration("", 1) { Name = "Test" },
                OnlineAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() { new Administration("", 1) { Name = "Test" }, },
                SelectedOnlineAdministration = new Administration("", 1) { Name = "Test" },
                CurrentBranchNumber = 1,
                CurrentWorkplaceNumber = 1,
                CurrentPosVersion = "52.2.1",
                PosUpdateTargetVersion = "53.0.3",
                DealerImageUri = ""
            };
            // Replaces the separately created selections with the list entries themselves, so each
            // selection is an instance held in its list. Index 0 is the only entry here.
            launcherEnvironment.SelectedPosAdministration = launcherEnvironment.PosAdministrations[0];
            launcherEnvironment.SelectedOnlineAdministration = launcherEnvironment.OnlineAdministrations[0];
            // Runs on every read, whether or not the returned command is ever executed.
            launcherEnvironmentService.SwitchEnvironment(launcherEnvironment);
            // The command is built only on the first read and keeps that read's environment
            // object; later reads switch the service to new objects but still return this same
            // command.
            startLauncherEnvironment1Command ??= new SwitchAdministrationCommand(typeof(LauncherViewModel).FullName ?? "", false, navigationService, launcherEnvironmentService, launcherEnvironment);
            return startLauncherEnvironment1Command;
        }
    }

    public string StartLauncherEnvironment2Label
    {
        get => $"Administratie Sanne";
    }

    /// <summary>
    /// Same pattern as the first command, but each list holds four administrations. The mandatory
    /// update date is four days after the moment of reading, and the online licence is marked
    /// invalid.
    /// </summary>
    public ICommand StartLauncherEnvironment2Command
    {
        get
        {
            var launcherEnvironment = new LauncherEnvironment
            {
                Customer = new Customer()
                {
                    Relation = new Relation()
                    {
                        Name = "Sanne"
                    },

                    Dealer = new Dealer()
                    {
                        Name = "Demo",
                        Relation = new Relation()
                        {
                            PhoneNumbers = new List<IRelationPhone>()
                            {

                                new RelationPhone()
                                {
                                    PhoneNumber = "012 345 6781",
                                    Purpose = "SUPPORT"
                                }
                            }
                        }
                    }
                },
                SelectedPosAdministration = new Administration("", 1) { Name = "Productie" },
                
                PosAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() 
                { 
                    new Administration("", 1) { Name = "Test" }, 
                    new Administration("", 2) { Name = "Acceptatie" }, 
                    new Administration("", 3) { Name = "Pilot" },
                    new Administration("", 4) { Name = "Productie" }
                },

                SelectedOnlineAdministration = new Administration("", 1) { Name = "Productie" },
                OnlineAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>()
                {
                    new Administration("", 1) { Name = "Test" },
                    new Administration("", 2) { Name = "Acceptatie" },
                    new Administration("", 3) { Name = "Pilot" },
                    new Administration("", 4) { Name = "Productie" }
                },
                CurrentBranchNumber = 1,
                CurrentWorkplaceNumber = 1,
                CurrentPosVersion = "52.2.1",
                PosUpdateTargetVersion = "53.0.3",
                DealerImageUri = "",
                PosUpdateTargetMandatoryDate = DateTime.Now.AddDays(4),
                HasValidOnlineLicence = false,
            };
            // Index 2 picks the third entry, Pilot, overriding the Productie instance set in the
            // initializer, which is not in the list.
            launcherEnvironment.SelectedPosAdministration = launcherEnvironment.PosAdministrations[2];
            launcherEnvironment.SelectedOnlineAdministration = launcherEnvironment.OnlineAdministrations[2];
            launcherEnvironmentService.SwitchEnvironment(launcherEnvironment);
            // Cached like the first command, so it keeps the environment from the first read of
            // this property.
            startLauncherEnvironment2Command ??= new SwitchAdministrationCommand(typeof(LauncherViewModel).FullName ?? "", false, navigationService, launcherEnvironmentService, launcherEnvironment);
            return startLauncherEnvironment2Command;
        }
    }

    public string StartLauncherEnvironment3Label
    {
        get => $"Administratie Pieter";
    }

    /// <summary>
    /// Declared nullable, yet the getter always returns a command because ??= fills the field
    /// before it is returned.
    /// </summary>
    public ICommand? StartLauncherEnvironment3Command
    {
        get
        {
            // Four-entry lists with no selection in the initializer, different branch and
            // workplace numbers, a dealer image address, and a target version one build above the
            // current one.
            var launcherEnvironment = new LauncherEnvironment
            {
                Customer = new Customer()
                {
                    Relation = new Relation()
                    {
                        Name = "pieter"
                    },
                    Dealer = new Dealer()
                    {
                        Name = "VORA",
                        Relation = new Relation()
                        {
                            PhoneNumbers = new List<IRelationPhone>()
                            {

                                new RelationPhone()
                                {
                                    PhoneNumber = "012 345 6789",
                                    Purpose = "SUPPORT"
                                }
                            }
                        }
                    }
                },

                PosAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() {
                    new Administration("", 1) { Name = "Test" },
                    new Administration("", 2) { Name = "Acceptatie" },
                    new Administration("", 3) { Name = "Pilot" },
                    new Administration("", 4) { Name = "Productie" }
                },

                OnlineAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() {
                    new Administration("", 1) { Name = "Test" },
                    new Administration("", 2) { Name = "Acceptatie" },
                    new Administration("", 3) { Name = "Pilot" },
                    new Administration("", 4) { Name = "Productie" }
                },

                CurrentBranchNumber = 4211,
                CurrentWorkplaceNumber = 8,
                CurrentPosVersion = "52.0.0",
                PosUpdateTargetVersion = "52.0.1",
                DealerImageUri = "https://www.pos-vendor.example/minimize/png/assets/dealer/img/VORA-logo.png",
                PosUpdateTargetMandatoryDate = DateTime.Now.AddDays(4)
            };
            // Index 3 picks the fourth entry, Productie; both selections are set only here.
            launcherEnvironment.SelectedPosAdministration = launcherEnvironment.PosAdministrations[3];
            launcherEnvironment.SelectedOnlineAdministration = launcherEnvironment.OnlineAdministrations[3];
            launcherEnvironmentService.SwitchEnvironment(launcherEnvironment);
            // Cached like the others; later reads rebuild and switch the environment but return
            // this command.
            startLauncherEnvironment3Command ??= new SwitchAdministrationCommand(typeof(LauncherViewModel).FullName ?? "", false, navigationService, launcherEnvironmentService, launcherEnvironment);
            return startLauncherEnvironment3Command;
        }

    }

    public string StartLauncherEnvironment4Label
    {
        get => $"Administratie Thomas";
    }

    /// <summary>
    /// Like the third setup, but it also turns off remote desktop support and the POS
    /// administrations flag for the environment.
    /// </summary>
    public ICommand StartLauncherEnvironment4Command
    {
        get
        {
            // Branch, workplace and version values match the third setup; the dealer and its image
            // address differ.
            var launcherEnvironment = new LauncherEnvironment
            {
                Customer = new Customer()
                {
                    Relation = new Relation()
                    {
                        Name = "Thomas"
                    },
                    Dealer = new Dealer()
                    {
                        Name = "KESTREL",
                        Relation = new Relation()
                        {
                            PhoneNumbers = new List<IRelationPhone>()
                            {

                                new RelationPhone()
                                {
                                    PhoneNumber = "012 345 6789",
                                    Purpose = "SUPPORT"
                                }
                            }
                        }
                    }
                },
                SelectedPosAdministration = new Administration("", 1) { Name = "Productie" },
                PosAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() {
                    new Administration("", 1) { Name = "Test" },
                    new Administration("", 2) { Name = "Acceptatie" },
                    new Administration("", 3) { Name = "Pilot" },
                    new Administration("", 4) { Name = "Productie" }
                },
                SelectedOnlineAdministration = new Administration("", 1) { Name = "Productie" },
                OnlineAdministrations = new System.Collections.ObjectModel.ObservableCollection<IAdministration>() {
                    new Administration("", 1) { Name = "Test" },
                    new Administration("", 2) { Name = "Acceptatie" },
                    new Administration("", 3) { Name = "Pilot" },
                    new Administration("", 4) { Name = "Productie" }
                },
                CurrentBranchNumber = 4211,
                CurrentWorkplaceNumber = 8,
                CurrentPosVersion = "52.0.0",
                PosUpdateTargetVersion = "52.0.1",
                DealerImageUri = "https://www.pos-vendor.example/minimize/png/assets/dealer/img/Kestrel1_Black.png",
                PosUpdateTargetMandatoryDate = DateTime.Now.AddDays(4),
                HasRemoteDesktopSupport = false,
                HasPosAdministrations = false
            };
            // Index 1 picks Acceptatie, replacing the Productie instance set in the initializer
            // with the list's own entry.
            launcherEnvironment.SelectedPosAdministration = launcherEnvironment.PosAdministrations[1];
            launcherEnvironment.SelectedOnlineAdministration = launcherEnvironment.OnlineAdministrations[1];
            launcherEnvironmentService.SwitchEnvironment(launcherEnvironment);
            // Cached on first read together with that read's environment.
            startLauncherEnvironment4Command ??= new SwitchAdministrationCommand(typeof(LauncherViewModel).FullName ?? "", false, navigationService, launcherEnvironmentService, launcherEnvironment);
            return startLauncherEnvironment4Command;
        }
        
    }

    public string StartLauncherEnvironment5Label
    {
        get => $"Selecteer Werkplek";
    }

    /// <summary>
    /// Builds no environment and switches nothing on read; the cached command aims at the
    /// SelectLicenceViewModel page with a null environment.
    /// </summary>
    public ICommand StartLauncherEnvironment5Command
    {
        get
        {
            startLauncherEnvironment5Command ??= new SwitchAdministrationCommand(typeof(SelectLicenceViewModel).FullName ?? "", false, navigationService, launcherEnvironmentService, null);
            return startLauncherEnvironment5Command;
        }
    }
}
