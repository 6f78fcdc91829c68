/*
 * Dialog page whose constructor only loads its XAML-defined content and holds no state.
 */
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Views;

public sealed partial class ConfirmAbortWorkplaceSelectionDialog : Page
{

    public ConfirmAbortWorkplaceSelectionDialog()
    {
        InitializeComponent();
    }
}
