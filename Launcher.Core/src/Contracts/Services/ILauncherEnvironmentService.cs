/*
 * Contract for the service that holds the current launcher environment. It covers switching by
 * object or by id (the id overload returns success as a bool), POS configuration checks, loading
 * the last used or first environment, reloading, setting the culture, and events for culture and
 * environment changes.
 */
using Launcher.Core.Models;
using TelnoRix.Core.model;
using System;
using System.Globalization;
using System.Threading.Tasks;
using UpdateServiceFrontEndProtocol;

namespace Launcher.Core.Contracts.Services
{
    public interface ILauncherEnvironmentService
    {
        ILauncherEnvironment Environment { get; set; }
        void SwitchEnvironment(ILauncherEnvironment environment);
        bool SwitchEnvironment(Guid id);
        bool HasValidPOSConfiguration();
        bool RequiresPOSInstallation();
        Task LoadLastUsedOrFirstEnvironment();
        Task<LocalEnvironment> LoadLastUsedOrFirstEnvironment(UpdateServiceClientService updateServiceClient);
        void ReloadEnvironment();
        void SetCurrentCulture(CultureInfo culture);
        event OnCultureChangedEventHandler OnCultureChanged;
        event OnEnvironmentChangedEventHandler OnEnvironmentChanged;
    }

    public delegate void OnCultureChangedEventHandler();
    public delegate void OnEnvironmentChangedEventHandler();
}
