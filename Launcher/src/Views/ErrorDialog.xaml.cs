/*
 * Fills an error page's text blocks from an exception: a headline, a second line, a user-facing
 * message, a details header, the full exception text and a closing hint. The three constructors
 * differ only in the headline, second line and hint. Each one gets the user-facing message from
 * GetErrorMessage, and only the launcher constructor builds an error code through GetErrorCode.
 */
using System;
using PelteTra.Components.POS.Contracts;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Windows.ApplicationModel.Resources;
using Launcher.ViewModels;

namespace Launcher.Views
{
    public sealed partial class ErrorDialog : Page
    {
        public ErrorDialog(LauncherViewModel launcherViewModel, Exception exception, ResourceLoader resourceLoader)
        {
            InitializeComponent();
            ErrorMessage1.Text = resourceLoader.GetString("SomethingWentWrong");
            // The second line joins a localized label, a space and a code such as "L12 / 7-3".
            ErrorMessage2.Text = resourceLoader.GetString("ErrorCodeText") + " " + GetErrorCode(exception, launcherViewModel);
            ErrorDetails1.Text = GetErrorMessage(exception, resourceLoader);
            ErrorDetailsHeader.Text = resourceLoader.GetString("ErrorDetails");
            // The full ToString output, with type and stack trace, goes into the details area,
            // while ErrorDetails1 holds the short message.
            ErrorDetails2.Text = exception.ToString();
            ErrorContinue.Text = resourceLoader.GetString("TryAgainLater");
        }

        public ErrorDialog(LanmemexQUpdateViewModel installSoftwarePackageUpdateViewModel, Exception exception, ResourceLoader resourceLoader)
        {
            InitializeComponent();
            ErrorMessage1.Text = resourceLoader.GetString("SomethingWentWrong");
            ErrorMessage2.Text = resourceLoader.GetString("ErrorWhileUpdating");
            ErrorDetails1.Text = GetErrorMessage(exception, resourceLoader);
            ErrorDetailsHeader.Text = resourceLoader.GetString("ErrorDetails");
            ErrorDetails2.Text = exception.ToString();
            ErrorContinue.Text = resourceLoader.GetString("TryAgainLater");
        }

        /// <summary>
        /// The caller supplies both headline lines. The closing hint is left empty.
        /// </summary>
        public ErrorDialog(string errorMessage1, string errorMessage2, Exception exception, ResourceLoader resourceLoader)
        {
            InitializeComponent();
            ErrorMessage1.Text = errorMessage1;
            ErrorMessage2.Text = errorMessage2;
            ErrorDetails1.Text = GetErrorMessage(exception, resourceLoader);
            ErrorDetailsHeader.Text = resourceLoader.GetString("ErrorDetails");
            ErrorDetails2.Text = exception.ToString();
            ErrorContinue.Text = "";
        }

        private Visibility ErrorDetailsVisible = Visibility.Collapsed;

        /// <summary>
        /// Uses "0" as the code unless the exception implements IExceptionWithResourceCode. The
        /// result adds the POS user id and the static version code; for example, code "12", user id
        /// "7" and version "3" give "L12 / 7-3".
        /// </summary>
        private string GetErrorCode(Exception exception, LauncherViewModel launcherViewModel)
        {
            var ErrorCode = "0";
            if (exception is IExceptionWithResourceCode exceptionWithResourceCode)
            {
                ErrorCode = exceptionWithResourceCode.ErrorCode;
            }
            return $"L{ErrorCode} / {launcherViewModel.PosUserId}-{LauncherViewModel.VersionCode}";
        }

        /// <summary>
        /// Returns the exception's own Message unless the exception implements
        /// IExceptionWithResourceCode and reports HasResourceCode. In that case the message is
        /// replaced by the localized string looked up by ResourceCode.
        /// </summary>
        public string GetErrorMessage(Exception exception, ResourceLoader resourceLoader)
        {
            var ErrorMessage = exception.Message;
            if (exception is IExceptionWithResourceCode exceptionWithResourceCode)
            {
                if (exceptionWithResourceCode.HasResourceCode)
                {
                    ErrorMessage = resourceLoader.GetString(exceptionWithResourceCode.ResourceCode);
                }
            }
            return ErrorMessage;
        }
        
    }
}
