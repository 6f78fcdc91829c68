/*
 * Navigates the shell's frame to the page registered for a view-model key. A navigation with
 * clearNavigation empties the back stack, and view models that implement INavigationAware are told
 * when they are navigated to or from.
 */
using Launcher.Contracts.Services;
using Launcher.Contracts.ViewModels;
using Launcher.Helpers;

using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;

namespace Launcher.Services;

public class NavigationService : INavigationService
{
    private readonly IPageService _pageService;
    /// <summary>
    /// Lets navigation to the page already shown go ahead when a different parameter is given.
    /// </summary>
    private object? _lastParameterUsed;
    private Frame? _frame;

    public event NavigatedEventHandler? Navigated;

    public NavigationService(IPageService pageService)
    {
        _pageService = pageService;
    }

    public Frame Frame
    {
        get
        {
            // The first read takes the main window's content as the frame. If that content is not
            // a Frame, the frame stays null, no handler is attached and the next read tries again.
            if (_frame == null)
            {
                _frame = App.MainWindow.Content as Frame;
                RegisterFrameEvents();
            }

            return _frame!;
        }
        set
        {
            // Moves the Navigated handler from the old frame to the new one, so OnNavigated is
            // never attached to both.
            UnregisterFrameEvents();
            _frame = value;
            RegisterFrameEvents();
        }
    }

    public bool CanGoBack => Frame != null && Frame.CanGoBack;

    private void RegisterFrameEvents()
    {
        if (_frame != null)
        {
            _frame.Navigated += OnNavigated;
        }
    }

    private void UnregisterFrameEvents()
    {
        if (_frame != null)
        {
            _frame.Navigated -= OnNavigated;
        }
    }

    public bool GoBack()
    {
        if (CanGoBack)
        {
            // Taken before GoBack, because afterwards the frame shows the previous page and its
            // view model.
            var viewModelBeforeNavigation = _frame.GetPageViewModel();
            _frame!.GoBack();
            if (viewModelBeforeNavigation is INavigationAware navigationAware)
            {
                navigationAware.OnNavigatedFrom();
            }

            return true;
        }

        return false;
    }

    public bool NavigateTo(string pageKey, object? parameter = null, bool clearNavigation = false)
    {
        var pageType = _pageService.GetPageType(pageKey);

        // Navigates only when the page type differs, or when a non-null parameter differs from the
        // last one used. Example: on the same page, a null parameter returns false, and a
        // parameter of 5 after 3 navigates.
        if (Frame != null && (_frame!.Content?.GetType() != pageType || (parameter != null && !parameter.Equals(_lastParameterUsed))))
        {
            // The tag carries the clear flag to OnNavigated, which runs once the frame has
            // navigated.
            _frame.Tag = clearNavigation;
            var viewModelBeforeNavigation = _frame.GetPageViewModel();
            var navigated = _frame.Navigate(pageType, parameter);
            if (navigated)
            {
                // The parameter is remembered only after a navigation succeeds.
                _lastParameterUsed = parameter;
                if (viewModelBeforeNavigation is INavigationAware navigationAware)
                {
                    navigationAware.OnNavigatedFrom();
                }
            }

            return navigated;
        }

        return false;
    }

    public bool NavigateToCommand(string pageKey, object parameter, bool clearNavigation)
        => NavigateTo(pageKey, parameter, clearNavigation);

    public void SetListDataItemForNextConnectedAnimation(object item)
    {
    }

    private void OnNavigated(object sender, NavigationEventArgs e)
    {
        if (sender is Frame frame)
        {
            // Only the boolean true clears the stack; false or any other tag keeps it. Clearing
            // after the navigation leaves the new page with no back entries, so CanGoBack becomes
            // false.
            if (frame.Tag is true)
            {
                frame.BackStack.Clear();
            }

            // The view model of the page just shown gets the navigation parameter.
            if (frame.GetPageViewModel() is INavigationAware navigationAware)
            {
                navigationAware.OnNavigatedTo(e.Parameter);
            }

            Navigated?.Invoke(sender, e);
        }
    }
}
