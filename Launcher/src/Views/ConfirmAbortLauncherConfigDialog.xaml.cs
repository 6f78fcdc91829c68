/*
 * An empty page that only loads its XAML, used to confirm aborting the launcher configuration.
 */
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Views;

public sealed partial class ConfirmAbortLauncherConfigDialog : Page
{
    public ConfirmAbortLauncherConfigDialog()
    {
        this.InitializeComponent();
    }
}
