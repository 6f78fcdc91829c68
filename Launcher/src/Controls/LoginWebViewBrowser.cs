/*
 * Adapts a WebView2 control to the OIDC client's browser contract. It clears cookies, opens the
 * start URL and waits on a semaphore until a navigation begins whose address starts with the end
 * URL. That navigation is cancelled, and its full address is returned as a successful response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using IdentityModel.OidcClient.Browser;

using Microsoft.UI.Xaml.Controls;

namespace Launcher.Controls
{
    internal class LoginWebViewBrowser : IBrowser
    {
        private BrowserOptions _options;
        private readonly WebView2 webView;

        public LoginWebViewBrowser(WebView2 webView)
        {
            this.webView = webView;
        }

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken token = default)
        {
            _options = options;

            // The count starts at 0 with a maximum of 1, so the wait below blocks until the
            // navigation handler releases once.
            SemaphoreSlim signal = new(0, 1);
            var browserResult = new BrowserResult()
            {
                ResultType = BrowserResultType.UserCancel,
            };

            // The handler is subscribed before navigating, so the very first redirect cannot be
            // missed.
            webView!.NavigationStarting += WebView_NavigationStarting;

            await webView.EnsureCoreWebView2Async();

            // Clearing all cookies means no earlier sign-in session is sent to the identity
            // server.
            webView.CoreWebView2.CookieManager.DeleteAllCookies();

            webView.CoreWebView2.Navigate(_options.StartUrl);

            void WebView_NavigationStarting(WebView2 s, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs e)
            {
                if (IsBrowserNavigatingToRedirectUri(new Uri(e.Uri)))
                {
                    // The redirect target is never loaded in the view; only its address is needed.
                    e.Cancel = true;
                    browserResult = new BrowserResult()
                    {
                        ResultType = BrowserResultType.Success,
                        Response = new Uri(e.Uri).AbsoluteUri,
                    };
                    signal!.Release();
                }
            }


            try
            {
                await signal.WaitAsync(token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled sign-in returns the user-cancel result set above.
            }
            finally
            {
                webView.NavigationStarting -= WebView_NavigationStarting;
            }

            return browserResult;
        }

        private bool IsBrowserNavigatingToRedirectUri(Uri uri)
        {
            return uri.AbsoluteUri.StartsWith(_options.EndUrl);
        }
    }
}
