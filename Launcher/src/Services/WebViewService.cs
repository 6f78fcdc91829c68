/*
 * Wraps one WebView2 control for the rest of the app. Initialize must run first, since every
 * navigation member dereferences the stored control. It also hooks navigation completion, so
 * listeners receive only the web error status.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Contracts.Services;

using Microsoft.UI.Xaml.Controls;
using Microsoft.Web.WebView2.Core;
using Windows.Foundation;

namespace Launcher.Services;

public class WebViewService : IWebViewService
{
    private WebView2? _webView;

    public bool CanGoBack => _webView!.CanGoBack;

    public bool CanGoForward => _webView!.CanGoForward;

    public event EventHandler<CoreWebView2WebErrorStatus>? NavigationCompleted;

    public WebViewService()
    {
    }

    /// <summary>
    /// Stores the control and subscribes to it; calling it again would add a second handler and
    /// raise each event twice.
    /// </summary>
    public void Initialize(WebView2 webView)
    {
        _webView = webView;
        _webView.NavigationCompleted += OnWebViewNavigationCompleted;
    }

    public void UnregisterEvents()
    {
        _webView!.NavigationCompleted -= OnWebViewNavigationCompleted;
    }

    private void OnWebViewNavigationCompleted(WebView2 sender, CoreWebView2NavigationCompletedEventArgs args)
        => NavigationCompleted?.Invoke(this, args.WebErrorStatus);

    public void GoBack() => _webView!.GoBack();

    public void GoForward() => _webView!.GoForward();

    public void Reload() => _webView!.Reload();
}
