/*
 * Header display choices for a navigation view: always, never or minimal.
 */
using global::Microsoft.UI.Xaml;
using global::Microsoft.UI.Xaml.Controls;

using Launcher.Contracts.ViewModels;

using Microsoft.UI.Xaml.Media;

namespace Launcher.Behaviors;

public enum NavigationViewHeaderMode
{
    Always,
    Never,
    Minimal
}
