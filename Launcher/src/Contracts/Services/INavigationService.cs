/*
 * Frame-based page navigation with back history, a Navigated event and connected-animation
 * support.
 */
using Launcher.Core.Commands;
using Launcher.Services;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;

namespace Launcher.Contracts.Services;

public interface INavigationService : ICommandNavigationService
{
    event NavigatedEventHandler Navigated;

    bool CanGoBack
    {
        get;
    }

    Microsoft.UI.Xaml.Controls.Frame Frame
    {
        get;
        set;
    }

    /// <summary>
    /// The activation handler passes a view model's full type name as pageKey, plus the launch
    /// arguments as the parameter.
    /// </summary>
    bool NavigateTo(string pageKey, object parameter = null, bool clearNavigation = false);

    bool GoBack();

    void SetListDataItemForNextConnectedAnimation(object item);
}
