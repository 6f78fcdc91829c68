/*
 * Page code-behind that loads its XAML layout, then resolves its view model from the app-wide
 * Autofac container.
 */
using Autofac;
using Launcher.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Views;

public sealed partial class NotificationPage : Page
{
    public NotificationViewModel ViewModel { get; }
    
    public NotificationPage()
    {
        InitializeComponent();
        ViewModel = App.Container.Resolve<NotificationViewModel>();
    }
}
