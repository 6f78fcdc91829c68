/*
 * Resolves the login view model from the container before building the page's markup.
 */
using Autofac;
using Launcher.ViewModels;

namespace Launcher.Views;

public sealed partial class LoginPage
{
  public LoginViewModel ViewModel { get; }

  public LoginPage()
  {
    this.ViewModel = App.Container.Resolve<LoginViewModel>();
    this.InitializeComponent();
  }
}
