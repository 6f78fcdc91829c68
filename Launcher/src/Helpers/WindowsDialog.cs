/*
 * Shows a plain system message box owned by the main window.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.Windows.ApplicationModel.Resources;

using System;
using System.Runtime.InteropServices;

using WinRT;

namespace Launcher.Helpers;

internal static class WindowsDialog
{
    [ComImport]
    [Guid("3E68D4BD-7135-4D10-8018-9FB6D9F33FA1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IInitializeWithWindow
    {
        void Initialize(IntPtr hwnd);
    }

    [ComImport]
    [Guid("EECDBF0E-BAE9-4C86-A68E-9598E1CB57BB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWindowNative
    {
        IntPtr WindowHandle { get; }
    }

    /// <summary>
    /// A MessageDialog in a desktop app has no window of its own, so it is tied to App.MainWindow's
    /// handle through IInitializeWithWindow before ShowAsync; App.MainWindow must already exist.
    /// </summary>
    public static async Task Show(string messageText)
    {
        var dialog = new Windows.UI.Popups.MessageDialog(messageText);
        var initWindow = dialog.As<IInitializeWithWindow>();
        var hwnd = WinRT.Interop.WindowNative.GetWindowHandle(App.MainWindow);
        initWindow.Initialize(hwnd);

        await dialog.ShowAsync();
    }
}
