/*
 * Defines the launcher's exception hierarchy. A single base type derives from Exception, and its
 * subclasses signal specific failure cases by their type alone. Callers can catch the base type to
 * handle any launcher failure, or catch one subclass to handle one case. Most subclasses take no
 * arguments and keep Exception's default message. Only two of them pass a message through, and two
 * carry extra data in read-only properties.
 */
using System;

namespace Launcher.Core.Exceptions
{
    public class LauncherExceptions : Exception
    {
        public LauncherExceptions()
        { }

        public LauncherExceptions(string message) : base(message) { }
    }

    public class NoPosConfigurationsFoundException : LauncherExceptions
    {
        public NoPosConfigurationsFoundException()
        {
        }
    }

    public class NoAdministrationsFoundException : LauncherExceptions
    {
        public NoAdministrationsFoundException()
        {
        }
    }

    public class NoAdministrationFoundException : LauncherExceptions
    {
        /// <summary>
        /// The id may be null. It is kept in Id for the handler and is not folded into the message.
        /// </summary>
        public NoAdministrationFoundException(Guid? id)
        {
            this.id = id;
        }

        private readonly Guid? id;
        public Guid? Id => id;
    }

    public class UpdateServiceIsDownException : LauncherExceptions
    {
        public UpdateServiceIsDownException()
        {
        }
    }

    public class UpdateServiceEnvironmentNotReadException : LauncherExceptions
    {
        public UpdateServiceEnvironmentNotReadException()
        {
        }
    }

    public class InstallUpdateSoftwarePackageFailedException : LauncherExceptions
    {
        public InstallUpdateSoftwarePackageFailedException(string message) : base(message) { }
    }

    public class ProcessIsRunningException : LauncherExceptions
    {
        /// <summary>
        /// Wraps the given text, so a process name of "app" yields the message
        /// ProcessIsRunningException 'app'.
        /// </summary>
        public ProcessIsRunningException(string message) : base($"ProcessIsRunningException '{message}'") { }
    }

    public class NoInstallationsForEditionFoundException : LauncherExceptions
    {
        public NoInstallationsForEditionFoundException()
        { }
    }

    public class ExitAppInstanceException : LauncherExceptions
    {
        public ExitAppInstanceException()
        { }
    }

    public class UpdatesOnlyOnMasterDbConfigurationSupportedException : LauncherExceptions
    {
        public UpdatesOnlyOnMasterDbConfigurationSupportedException()
        { }
    }

    public class ShowAlertBeforeContinueException : LauncherExceptions
    {
        public string ResourceIdline1 { get; }
        public string ResourceIdline2 { get; }
        public string ResourceIdline3 { get; }
        /// <summary>
        /// The three strings are stored unchanged for whoever catches this exception, and the
        /// exception message itself stays the default one.
        /// </summary>
        public ShowAlertBeforeContinueException(string resourceIdline1, string resourceIdline2, string resourceIdline3)
        {
            ResourceIdline1 = resourceIdline1;
            ResourceIdline2 = resourceIdline2;
            ResourceIdline3 = resourceIdline3;
        }
    }


}
