/*
 * Launch command for the POS application, built on AppLaunchCommand. Each CanExecute first
 * rebuilds the start info from the current environment's edition and version. If that version is
 * not installed, it falls back to the highest installed version of the edition. Any failure along
 * the way, including having no installation at all, falls back to the default start info.
 * CanExecute then throws an alert exception when the environment is a slave with a configuration
 * conflict, instead of returning false.
 */
using Launcher.Core.Contracts.Services;
using Launcher.Core.Exceptions;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.util;
using System;
using System.Linq;

namespace Launcher.Core.Commands
{
    public class StartPosCommand : AppLaunchCommand
    {
        private readonly IUpdateServiceProperties _serviceProperties;
        private readonly ILauncherEnvironmentService _environment;

        private readonly IMidetraInstallations _midetraInstallations;

        /// <summary>
        /// The initial start info comes from the service properties and is replaced by the first
        /// RefreshProcessStartInfo.
        /// </summary>
        public StartPosCommand(IMidetraInstallations midetraInstallations, ILauncherEnvironmentService environment, IUpdateServiceProperties serviceProperties)
        {
            _environment = environment;
            _serviceProperties = serviceProperties;
            _midetraInstallations = midetraInstallations;
            this.processStartInfo = serviceProperties.LanmemexQStartInfo;
        }

        /// <summary>
        /// The initial start info targets the given version with default(MidetraEdition); the
        /// environment's edition is only used once a refresh runs.
        /// </summary>
        public StartPosCommand(IMidetraInstallations midetraInstallations, ILauncherEnvironmentService environment, IUpdateServiceProperties serviceProperties,
            Version version)
        {
            _environment = environment;
            _serviceProperties = serviceProperties;
            _midetraInstallations = midetraInstallations;
            this.processStartInfo = serviceProperties.LanmemexQStartInfoLauncherVersion(default(MidetraEdition), new TelnoRix.Core.model.VersionNumber(version));
        }

        /// <summary>
        /// Throws ArgumentException when no environment service was supplied. Inside
        /// RefreshProcessStartInfo the catch turns this into the default start info, but the slave
        /// check in CanExecute does not catch it.
        /// </summary>
        private ILauncherEnvironmentService Launcher
        {
            get
            {
                if (_environment == null)
                {
                    throw new ArgumentException("Launcher");
                }
                return _environment;
            }
        }

        /// <summary>
        /// Throws ArgumentException when no installations object was supplied; it is only read
        /// inside the refresh, whose catch absorbs the exception.
        /// </summary>
        private IMidetraInstallations MidetraInstallations
        {
            get
            {
                if (_midetraInstallations == null)
                {
                    throw new ArgumentException("MidetraInstallations");
                }
                return _midetraInstallations;
            }
        }

        public override void RefreshProcessStartInfo()
        {
            try
            {
                var selectedPosEdition = Launcher.Environment.CurrentPosEdition;
                var targetVersionNumber = new TelnoRix.Core.model.VersionNumber(Launcher.Environment.CurrentPosVersion);

                //first check if preferred Q schould be started, if not check to find the highest installed version of Q
                if (!MidetraInstallations.CheckInstalled(selectedPosEdition, targetVersionNumber))
                {
                    targetVersionNumber = GetLatestInstalledVersion(selectedPosEdition);
                }
                // Example: the environment names version 5.2, but only 5.0 and 5.1 are installed
                // for the edition, so the fallback picks 5.1 and the start info targets it.
                this.processStartInfo = _serviceProperties.LanmemexQStartInfoLauncherVersion(selectedPosEdition, targetVersionNumber);
            }
            catch
            {
                // The bare catch covers both ArgumentExceptions,
                // NoInstallationsForEditionFoundException and failures in the version or
                // start-info calls, so a refresh only throws if this default call does.
                this.processStartInfo = _serviceProperties.GetDefaultLanmemexQProcessStartInfo();
            }
        }

        private TelnoRix.Core.model.VersionNumber GetLatestInstalledVersion(MidetraEdition selectedPosEdition)
        {
            // Sorting in ascending order and taking the last entry gives the highest version.
            // LastOrDefault returns null when the edition has no installations, and that case
            // becomes NoInstallationsForEditionFoundException.
            var versions = MidetraInstallations.DetectInstallations(selectedPosEdition).OrderBy(i => i.Version);
            var selectedVersion = versions.LastOrDefault();
            if (selectedVersion != null)
            {
                return selectedVersion.Version;
            }
            throw new NoInstallationsForEditionFoundException();
        }

        public override bool CanExecute(object parameter)
        {
            // The base call runs the refresh before the slave check, so the start info is rebuilt
            // even when the alert is then thrown.
            bool resultCanExecute = base.CanExecute(parameter);
            if (Launcher.Environment.MasterSlaveConfiguration == Models.MasterOrSlaveConfigurationType.Slave &&
                Launcher.Environment.HasSlaveConfigurationConflict)
            {
                throw new Exceptions.ShowAlertBeforeContinueException("SlaveConfigConflictAlertLine1",
                    "SlaveConfigConflictAlertLine2", "SlaveConfigConflictAlertLine3");
            }
            return resultCanExecute;
        }
    }
}
