/*
 * Installs the software package with the given id into the environment with the given id.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.model;

namespace TelnoRix.Core.PackageLogic.interfaces;

public interface IInstallPackageUseCase
{
    Task InstallPackage(long environmentId, int softwarePackageId);
}
