/*
 * Registers the Midetra version resolver, the installations helper, the Midetra installer and the
 * install use case with Autofac, each created anew per resolution. The resolver and the installer
 * are also registered as their own types, so they can be resolved by class.
 */
namespace TelnoRix.Core.PackageLogic;

using Autofac;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.util;

public class PackageLogicAutofacModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<MidetraCurrentVersionResolver>()
            .AsSelf()
            .As<IMidetraCurrentVersionResolver>()
            .InstancePerDependency();

        builder.RegisterType<MidetraInstallations>()
            .As<IMidetraInstallations>()
            .InstancePerDependency();

        builder.RegisterType<MidetraInstaller>()
            .AsSelf()
            .InstancePerDependency();
        builder.RegisterType<PackageLogic.InstallPackageUseCase>()
            .As<PackageLogic.interfaces.IInstallPackageUseCase>()
            .InstancePerDependency();
    }
}
