/*
 * Wraps a WebView2 control for back, forward and reload, and reports each completed navigation
 * with its web error status.
 */
using System;

using Microsoft.UI.Xaml.Controls;
using Microsoft.Web.WebView2.Core;

namespace Launcher.Contracts.Services;

public interface IWebViewService
{
    event EventHandler<CoreWebView2WebErrorStatus> NavigationCompleted;

    bool CanGoBack
    {
        get;
    }

    bool CanGoForward
    {
        get;
    }

    void Initialize(WebView2 webView);

    void UnregisterEvents();

    void GoBack();

    void GoForward();

    void Reload();
}
