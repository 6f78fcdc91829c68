/*
 * Navigation events a web view can receive: back and forward.
 */
namespace Launcher.Core.Models
{
    public enum WebViewEvent
    {
        GoBack,
        GoForward
    }
}
