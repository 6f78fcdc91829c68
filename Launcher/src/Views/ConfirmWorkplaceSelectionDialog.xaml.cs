/*
 * Dialog page that loads its XAML content and keeps the given workplace-selection view model and
 * resource loader.
 */
using CommunityToolkit.Mvvm.Input;
using Launcher.ViewModels;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Windows.ApplicationModel.Resources;

namespace Launcher.Views;

public sealed partial class ConfirmWorkplaceSelectionDialog : Page
{
    private SelectWorkplaceViewModel ViewModel;
    private ResourceLoader ResourceLoader;

    public ConfirmWorkplaceSelectionDialog(
        SelectWorkplaceViewModel viewModel,
        ResourceLoader resourceLoader)
    {
        // Assigned before InitializeComponent, unlike the view model, so it is already set while
        // the content loads.
        ResourceLoader = resourceLoader;
        InitializeComponent();
        ViewModel = viewModel;
    }
}
