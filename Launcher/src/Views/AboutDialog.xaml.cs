/*
 * Shows the launcher's licence, branch, workplace and dealer details, all read from the shared
 * LauncherViewModel, plus version lines that start out with a localized "reading" text. The
 * constructor subscribes to the view model's update-service state event, clears the last
 * self-update check result and starts reading the launcher package info. Each state event makes
 * the view model refresh its state text. DetachEvents, also run by Dispose, removes the
 * subscription, so the view model stops calling into this page.
 */
using Launcher.Core.Models;
using Launcher.Helpers;
using Launcher.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using PelteTra.Components.POS.PosSetup.Models;
using System;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Launcher.Views
{
    public partial class AboutDialog : Page, IDisposable
    {
        public readonly LauncherViewModel ViewModel;

        /// <summary>
        /// Makes DetachEvents remove the handler once only, even when both DetachEvents and Dispose
        /// run.
        /// </summary>
        private bool eventsAttached = false;


      

        private readonly Microsoft.UI.Dispatching.DispatcherQueue _dispatcherQueue = Microsoft.UI.Dispatching.DispatcherQueue.GetForCurrentThread();


        public string UpdaterServiceVersionText { get; set; }
        public string ApplicationNameAndVersionText { get; set; }

        public AboutDialog(LauncherViewModel launcherViewModel)
        {
            this.InitializeComponent();

            ViewModel = launcherViewModel;

            // Both version texts use this one localized string, e.g. "Launcher " plus that text.
            var readingVersion = ResourceExtensions.GetLocalized("ReadingVersion");

            ApplicationNameAndVersionText = "Launcher " + readingVersion;

            var dealerLabel = launcherViewModel.DealerLabel;

            LicenceDescription.Text = launcherViewModel.LicenceDescription;
            BranchDescription.Text = launcherViewModel.BranchDescription;
            BranchAndWorkplaceDescription.Text = launcherViewModel.BranchAndWorkplaceText;
            DealerDescription.Text = dealerLabel + ": " + launcherViewModel.DealerName;

            UpdaterServiceVersionText = "UpdateService " + readingVersion;

            // Set before subscribing, so any later DetachEvents call knows there is a handler to
            // remove.
            eventsAttached = true;

            ViewModel.OnUpdateServiceStateUpdated += LauncherViewModel_OnUpdateServiceStateUpdated;

            launcherViewModel.ResetSelfUpdateAvailabilityResult();

            launcherViewModel.StartReadLauncherPackageInfo();
        }

        public void DetachEvents()
        {
            if (eventsAttached)
            {
                eventsAttached = false;

                ViewModel.OnUpdateServiceStateUpdated -= LauncherViewModel_OnUpdateServiceStateUpdated;
            }
        }

        private void LauncherViewModel_OnUpdateServiceStateUpdated(UpdateServiceStateInfo state)
        {
            ViewModel.RefreshUpdateServiceStateText();
        }

        private void CheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            // One button does two jobs: it installs once a check has set UpdateAvailable, and
            // otherwise runs a new check.
            if (ViewModel.UpdateAvailable)
            {
                ViewModel.StartSelfUpdate();
            }
            else
            {
                ViewModel.CheckIfSelfUpdateIsAvailable();
            }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);

            // Detaching the event is the only cleanup done here.
            DetachEvents();
        }
    }
}
