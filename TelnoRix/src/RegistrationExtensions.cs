/*
 * Registers one shared System.IO.Abstractions FileSystem as a singleton and exposes its Directory,
 * File and Path as singletons too, so all consumers share that one instance.
 */
using System.IO.Abstractions;
using Autofac;

namespace TelnoRix;

public static class RegistrationExtensions
{
    public static void AddIOAbstractions(this ContainerBuilder builder)
    {
        builder.RegisterType<FileSystem>().SingleInstance().AsImplementedInterfaces();
        builder.Register(c => c.Resolve<IFileSystem>().Directory).SingleInstance().As<IDirectory>();
        builder.Register(c => c.Resolve<IFileSystem>().File).SingleInstance().As<IFile>();
        builder.Register(c => c.Resolve<IFileSystem>().Path).SingleInstance().As<IPath>();
    }
}
