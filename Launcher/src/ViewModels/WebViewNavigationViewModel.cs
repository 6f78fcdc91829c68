/*
 * Base of the view models whose page shows a web view (home, online, release notes, update). The
 * page listens to OnWebViewEvent and moves its own WebView2 back or forward when asked.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Launcher.Core.Models;

namespace Launcher.ViewModels;

public class WebViewNavigationViewModel : ObservableRecipient
{
    public event OnWebViewEventHandler? OnWebViewEvent;
}
