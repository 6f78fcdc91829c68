/*
 * Shows a crash screen for an unhandled exception and its log path, and exits the app from its
 * close button.
 */
using System;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Views;

public sealed partial class AppCrashPage : Page
{
    private readonly string _logPath;
    private readonly Exception _exception;
    private string? exceptionText;

    public AppCrashPage(string logPath, Exception exception)
    {
        this.InitializeComponent();
        _logPath = logPath;
        _exception = exception;
    }

    public string LogPath
    {
        get { return _logPath; }
    }

    public string ExceptionText
    {
        // Built on first read and then cached, so the timestamp is when the text was first
        // requested, not when the exception happened.
        get { return exceptionText ??= $"{DateTime.Now} Unhandled Exception: {_exception.Message} Stacktrace: {_exception.StackTrace}"; }
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        App.Current.Exit();
    }
}
