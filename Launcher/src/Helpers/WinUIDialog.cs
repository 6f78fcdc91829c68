/*
 * Builds localized ContentDialogs with a single close button on one XamlRoot. Error dialogs embed
 * ErrorDialog with the exception, and alerts embed AlertDialog with up to three lines. Every
 * argument is a resource key looked up through the given ResourceLoader, and the shorter overloads
 * choose the title key and supply an exception with an empty message.
 */
using Launcher.Views;

using Microsoft.Extensions.Configuration;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Text;

using Microsoft.Windows.ApplicationModel.Resources;

using IdentityModel.OidcClient.Results;

using Launcher.Views.Dialogs;
using Windows.Foundation;

namespace Launcher.Helpers;

public class WinUIDialog
{
    private readonly ResourceLoader _resourceLoader;
    private readonly XamlRoot _xamlRoot;

    /// <summary>
    /// In WinUI 3 a ContentDialog needs the XamlRoot to know which window to appear in.
    /// </summary>
    public WinUIDialog(XamlRoot xamlRoot, ResourceLoader resourceLoader)
    {
        _xamlRoot = xamlRoot;
        _resourceLoader = resourceLoader;
    }

    /// <summary>
    /// Empty line keys become empty text without a lookup, while the title key is always looked up.
    /// The empty primary and secondary texts hide those buttons, leaving the localized OK as the
    /// only button and the default.
    /// </summary>
    public async Task ShowError(string resourceIdTitle, string resourceIdLine1, string resourceIdLine2, Exception exception)
    {
        var messageLine1 = string.IsNullOrEmpty(resourceIdLine1) ? "" : _resourceLoader.GetString(resourceIdLine1);
        var messageLine2 = string.IsNullOrEmpty(resourceIdLine2) ? "" : _resourceLoader.GetString(resourceIdLine2);
        var dialogTitle = _resourceLoader.GetString(resourceIdTitle);
        var errorDialog = new ContentDialog
        {
            XamlRoot = _xamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = dialogTitle,
            PrimaryButtonText = "",
            SecondaryButtonText = "",
            CloseButtonText = _resourceLoader.GetString("OK"),
            DefaultButton = ContentDialogButton.Close,
            Content = new Launcher.Views.ErrorDialog(messageLine1, messageLine2, exception, _resourceLoader)
        };
        await errorDialog.ShowAsync();
    }

    public async Task ShowError(string resourceIdLine1, string resourceIdLine2, Exception exception)
        =>  await ShowError("Error", resourceIdLine1, resourceIdLine2, exception);

    /// <summary>
    /// Supplies a new Exception with an empty message to the full overload, which requires an
    /// exception argument.
    /// </summary>
    public async Task ShowError(string resourceIdLine1, string resourceIdLine2)
        => await ShowError("Error", resourceIdLine1, resourceIdLine2, new Exception(""));

    public async Task ShowAlertError(string resourceIdLine1, string resourceIdLine2)
        => await ShowError("Alert", resourceIdLine1, resourceIdLine2, new Exception(""));


    /// <summary>
    /// Example: ShowAlert("A", "B") shows the title key Alert with lines A and B and an empty third
    /// line.
    /// </summary>
    public async Task ShowAlert(string resourceIdLine1, string resourceIdLine2)
        => await ShowAlert("Alert", resourceIdLine1, resourceIdLine2);

    public async Task ShowComingSoonAlert(string resourceIdLine1, string resourceIdLine2)
        => await ShowAlert("ComingSoon", resourceIdLine1, resourceIdLine2);

    /// <summary>
    /// Uses the same layout as ShowError, but the third line defaults to empty, so callers with two
    /// lines leave it blank.
    /// </summary>
    public async Task ShowAlert(string resourceIdTitle, string resourceIdLine1, string resourceIdLine2, string resourceIdLine3 = "")
    {
        var messageLine1 = string.IsNullOrEmpty(resourceIdLine1) ? "" : _resourceLoader.GetString(resourceIdLine1);
        var messageLine2 = string.IsNullOrEmpty(resourceIdLine2) ? "" : _resourceLoader.GetString(resourceIdLine2);
        var messageLine3 = string.IsNullOrEmpty(resourceIdLine3) ? "" : _resourceLoader.GetString(resourceIdLine3);
        var dialogTitle = _resourceLoader.GetString(resourceIdTitle);
        var alertDialog = new ContentDialog
        {
            XamlRoot = _xamlRoot,
            Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style,
            Title = dialogTitle,
            PrimaryButtonText = "",
            SecondaryButtonText = "",
            CloseButtonText = _resourceLoader.GetString("OK"),
            DefaultButton = ContentDialogButton.Close,
            Content = new AlertDialog(messageLine1, messageLine2, messageLine3)
        };

        await alertDialog.ShowAsync();
    }
}
