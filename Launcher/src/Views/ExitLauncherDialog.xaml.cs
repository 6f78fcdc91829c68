/*
 * Page whose only code loads its XAML-defined content; it has no behavior of its own.
 */
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;

namespace Launcher.Views 
{
    public sealed partial class ExitLauncherDialog : Page
    {
        public ExitLauncherDialog()
        {
            InitializeComponent();
        }
    }
}
