/*
 * Lets a view model react when it is navigated to or away from.
 */
namespace Launcher.Contracts.ViewModels;

public interface INavigationAware
{
    void OnNavigatedTo(object parameter);

    void OnNavigatedFrom();
}
