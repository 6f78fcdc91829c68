/*
 * Builds the list of register software updates available for one local environment. Check clears
 * the environment's AvailableUpdates and lists the packages in that environment's cloud
 * repository. For each managed package it compares the installed version with the latest version
 * on the environment's update channel. The installed version comes from a resolver class named in
 * the package policy. A strictly newer version that has a download location is added as an
 * AvailableUpdate. The environment is held in a field between calls, so an instance serves one
 * Check at a time.
 */
using Autofac;
using TelnoRix.Core.dto;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.util;
using System;
using System.Threading.Tasks;

namespace TelnoRix.Core
{
    public class CheckForEnvironmentUpdatesUseCase : ICheckForEnvironmentUpdatesUseCase
    {
        private readonly ICloudEnvironmentRepositoryFactory environmentRepositoryFactory;
        private readonly IComponentContext context;

        LocalEnvironment? _environment;
        /// <summary>
        /// Reading this before Check has assigned it throws, so the private helpers are only usable
        /// from inside Check.
        /// </summary>
        LocalEnvironment environment { get => _environment ?? throw new ArgumentNullException("environment"); set => _environment = value; }

        public CheckForEnvironmentUpdatesUseCase(ICloudEnvironmentRepositoryFactory environmentRepositoryFactory, IComponentContext context)
        {
            this.environmentRepositoryFactory = environmentRepositoryFactory;
            this.context = context;
        }

        public async Task Check(LocalEnvironment environment)
        {
            this.environment = environment; // set so we don't have to pass LocalEnvironment around
            // Cleared first so the list reflects only this run, including runs that return early
            // or find nothing.
            environment.AvailableUpdates.Clear();

            // GKS environments end with an empty update list and never contact the repository.
            if (environment.Edition == MidetraEdition.GKS)
            {
                return;
            }

            // Get available version from package repository
            var envRepo = environmentRepositoryFactory.Create(environment.Credentials);
            var packages = await envRepo.GetPackages();
            foreach (var package in packages)
            {
                if (IsManagedPackage(package))
                {
                    var installedVersion = await CheckInstalledVersionAsync(package);
                    var availableVersion = await CheckForMidetraUpdate(envRepo, environment);
                    // A null result or a missing download location adds nothing. For example,
                    // installed 1.2 and available 1.3 adds an entry, while 1.3 against 1.3 does
                    // not.
                    if (availableVersion?.DownloadLocation is not null && availableVersion.Version > installedVersion)
                    {
                        var au = new AvailableUpdate(package, availableVersion.DownloadLocation);
                        au.InstalledVersion = installedVersion;
                        au.AvailableVersion = availableVersion.Version;
                        environment.AvailableUpdates.Add(au);
                    }
                }
            }
        }

        private async Task<VersionNumber> CheckInstalledVersionAsync(SoftwarePackage package)
        {
            if (package.Policies.InstalledVersionResolver is null)
            {
                throw new RuntimeException("The implementation for the InstalledVersionResolver has not been configured");
            }
            // The resolver class is created by name through the container, with any extra
            // constructor values taken from the policy.
            var versionResolver = context.GetImplementationInstance<PackageLogic.interfaces.ICurrentVersionResolver>(package.Policies.InstalledVersionResolver);

            return await versionResolver.ResolveAsync(environment, package);
        }

        private bool IsManagedPackage(SoftwarePackage package)
        {
            // Only the register package of the Midetra POS product line qualifies, and only in the
            // Standard or GKS edition.
            if (package.PackageType == SoftwarePackageType.PelteTra && package.ProductLine == SoftwareProductLine.MidetraPos)
            {
                // All cloud environments we currently control use the same package for KASSA Launcher
                // So no further checks at the moment.
                return environment.Edition == MidetraEdition.Standard || environment.Edition == MidetraEdition.GKS;
            }
            return false;
        }


        /// <summary>
        /// Looks the register package up again by type and product line instead of using the loop's
        /// package. It then reads the channel configured for the launcher's deployment environment
        /// and asks the repository for the latest version on that channel.
        /// </summary>
        private async Task<LatestPackageVersion?> CheckForMidetraUpdate(ICloudEnvironmentRepository environmentRepo, LocalEnvironment environment)
        {
            var MidetraPosPackage = await environmentRepo.GetPackage(
                SoftwarePackageType.PelteTra,
                SoftwareProductLine.MidetraPos
                );

            // There is no separate launcher package, so we use MidetraPosPackage to get
            // DownloadLocation information
            int channel = await environmentRepo.GetUpdateChannel(MidetraPosPackage, environment.LauncherMaintained.DeploymentEnv);
            return await environmentRepo.GetLatestPackageVersionAsync(MidetraPosPackage.Id, channel);
        }
    }
}
