using System;

namespace Launcher.Core.Contracts
{
    /// <summary>
    /// Results from a LauncherMenuItem with a LauncherEvent as Command
    /// </summary>
    public interface ILauncherEvent
    {
        /// <summary>
        /// Description comming from LauncherMenuItem
        /// </summary>
        string Description { get; set; }


        /// <summary>
        /// LauncherEventType parsed
        /// </summary>
        LauncherEventType Type { get;}

        /// <summary>
        /// strings parsed from the LauncherMenuItem Command with ';' as seperator
        /// </summary>
        string StringProperties { get; }

        /// <summary>
        /// default toString
        /// </summary>
        string ToString();

        /// <summary>
        /// sets the ILauncherEvent handler NavigateToLauncherEvent from the program
        /// </summary>
        void Invoke();
    }
}
