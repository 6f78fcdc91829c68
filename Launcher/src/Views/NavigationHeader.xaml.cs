/*
 * WinUI header control code-behind that loads its XAML layout and exposes a shell view model.
 */
using Launcher.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Views;

public sealed partial class NavigationHeader : UserControl
{
    public ShellViewModel ViewModel
    {
        get;
    }

    public NavigationHeader()
    {
        // Builds the XAML-defined content; named elements are unavailable before this call.
        InitializeComponent();
    }

}
