/*
 * Delegate for handlers that receive a web view back or forward event.
 */
namespace Launcher.Core.Models
{
    public delegate void OnWebViewEventHandler(WebViewEvent webViewEvent);
}
