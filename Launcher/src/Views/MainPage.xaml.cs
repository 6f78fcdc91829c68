/*
 * Code-behind that resolves the main view model and sets up a header drop shadow.
 */
using System.Numerics;
using Autofac;
using Launcher.ViewModels;

namespace Launcher.Views
{
  public sealed partial class MainPage
  {
    public MainViewModel ViewModel { get; }

    public MainPage()
    {
      ViewModel = App.Container.Resolve<MainViewModel>();
      InitializeComponent();

      // Receivers are added after InitializeComponent creates the named elements; lifting the
      // rectangle 32 units on z gives the shadow depth to cast.
      HeaderButtonShadow.Receivers.Add(HeaderShadowGrid);
      HeaderButtonShadow.Receivers.Add(HeaderGrid);
      this.HeaderShadowRectangle.Translation += new Vector3(x: 0, y: 0, z: 32);
    }
  }
}
