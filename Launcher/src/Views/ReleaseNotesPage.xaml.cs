/*
 * A page whose view model, resolved from the app container, makes its release notes web view go
 * back by raising a go-back event.
 */
using Autofac;
using Microsoft.UI.Xaml.Controls;
using Launcher.Core.Models;
using Launcher.ViewModels;

namespace Launcher.Views;

public sealed partial class ReleaseNotesPage : Page
{
    public ReleaseNotesViewModel ViewModel { get; }

    public ReleaseNotesPage()
    {
        InitializeComponent();
        ViewModel = App.Container.Resolve<ReleaseNotesViewModel>();
        ViewModel.OnWebViewEvent += ViewModel_OnWebViewEvent;
    }

    private void ViewModel_OnWebViewEvent(WebViewEvent webViewEvent)
    {
        // Any other event value is ignored here.
        if (webViewEvent == WebViewEvent.GoBack)
        {
            ReleaseNotesWebView.GoBack();
        }
    }
}
