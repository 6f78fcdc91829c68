/*
 * An empty page that only loads its XAML, used to confirm aborting the launcher.
 */
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Views;

public sealed partial class ConfirmAbortLauncherDialog : Page
{
    public ConfirmAbortLauncherDialog()
    {
        this.InitializeComponent();
    }
}
