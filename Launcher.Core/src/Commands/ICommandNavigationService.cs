/*
 * Navigation contract that the page commands call with a page key, a parameter and a clear flag.
 */
namespace Launcher.Core.Commands
{
    public interface ICommandNavigationService
    {
        bool NavigateToCommand(string pageKey, object parameter, bool clearNavigation);
    }
}
