/*
 * Hosts the app's navigation shell. On construction it hands its frame to the navigation service
 * and its navigation view to the navigation-view service. Once loaded, it registers Alt+Left and
 * the GoBack key as shortcuts that ask the navigation service to go back.
 */
using Autofac;
using Launcher.Contracts.Services;
using Launcher.ViewModels;

using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using Windows.System;

namespace Launcher.Views;

public sealed partial class ShellPage : Page {
    public ShellViewModel ViewModel {
        get;
    }

    private readonly KeyboardAccelerator _altLeftKeyboardAccelerator = BuildKeyboardAccelerator(VirtualKey.Left, VirtualKeyModifiers.Menu);

    private readonly KeyboardAccelerator _backKeyboardAccelerator = BuildKeyboardAccelerator(VirtualKey.GoBack);

    public ShellPage(ShellViewModel viewModel) {
        ViewModel = viewModel;

        // InitializeComponent must run first so that shellFrame and navigationView exist before
        // they are handed to the services.
        InitializeComponent();
        ViewModel.NavigationService.Frame = shellFrame;
        ViewModel.NavigationViewService.Initialize(navigationView);
    }

    private void OnLoaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) {
        // Both accelerators share the same static invoked handler, so either key takes the same
        // back-navigation path.
        KeyboardAccelerators.Add(_altLeftKeyboardAccelerator);
        KeyboardAccelerators.Add(_backKeyboardAccelerator);
    }

    private static KeyboardAccelerator BuildKeyboardAccelerator(VirtualKey key, VirtualKeyModifiers? modifiers = null) {
        var keyboardAccelerator = new KeyboardAccelerator() { Key = key };

        // Modifiers are set only when given, so the GoBack accelerator responds to the bare key.
        if (modifiers.HasValue) {
            keyboardAccelerator.Modifiers = modifiers.Value;
        }

        keyboardAccelerator.Invoked += OnKeyboardAcceleratorInvoked;

        return keyboardAccelerator;
    }

    private static void OnKeyboardAcceleratorInvoked(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args) {
        // The handler is static and has no page instance, so it resolves the navigation service
        // from the container on each press. The press is marked handled only when GoBack returns
        // true.
        var navigationService = App.Container.Resolve<INavigationService>();
        args.Handled = navigationService.GoBack();
    }
}
