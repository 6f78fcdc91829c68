/*
 * Code-behind that resolves its view model from the container and turns the view model's web view
 * events into navigation on the page's web view.
 */
using Autofac;
using Launcher.Core.Models;
using Launcher.ViewModels;

namespace Launcher.Views;

public sealed partial class LanmemexOnlinePage
{
  public LanmemexOnlineViewModel ViewModel { get; }
  public LanmemexOnlinePage()
  {
    InitializeComponent();
    ViewModel = App.Container.Resolve<LanmemexOnlineViewModel>();
    ViewModel.OnWebViewEvent += ViewModel_OnWebViewEvent;
  }
  private void ViewModel_OnWebViewEvent(WebViewEvent webViewEvent)
  {
    // Only GoBack is handled; any other event value falls through the switch and does nothing.
    switch (webViewEvent)
    {
      case WebViewEvent.GoBack:
        OnlineWebView.GoBack();
        break;
    }
  }
}
