/*
 * Wraps IUINotificationService.Notify in helpers that build message, progress, result and
 * update-available notifications. The progress helpers place a software package update on a fixed
 * four-step scale: downloading is step 1, installing step 2, database migration step 3 and
 * finished step 4, each with progress out of 100. Callers pass only the process id, message and
 * percentage, so the step numbers stay consistent across one update.
 */
using TelnoRix.Core.dto.UINotifications;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;

namespace TelnoRix.Core.util;

public static class UINotificationExtensions
{
    public static void SendNotification(this IUINotificationService notificationService, string message)
    {
        // Plain messages are always sent with level "INFO".
        notificationService.Notify(new MessageNotification(message, "INFO"));
    }

    /// <summary>
    /// Private, so outside code can report progress only through the step-specific helpers below.
    /// </summary>
    private static void SendProgressNotification(this IUINotificationService notificationService, string processId, string message, int step, int maxStep, int progress, int maxProgress)
    {
        notificationService.Notify(new ProgressNotification(processId, message, step, maxStep, progress, maxProgress));
    }

    public static void SendResultNotification(this IUINotificationService notificationService, string processId, bool success, string resultCode, string resultMessage, string instruction, VersionNumber updatedToVersion)
    {
        // Passes every argument straight into the ResultNotification, including the version the
        // update reached.
        notificationService.Notify(new ResultNotification(processId, success, resultCode, resultMessage, instruction, updatedToVersion));
    }

    /// <summary>
    /// Shares step 1 with the download helper, so the two cannot be told apart by step number
    /// alone.
    /// </summary>
    public static void SendBeginSoftwarePackageUpdateNotification(this IUINotificationService notificationService, string processId, string message, int progress)
    {
        notificationService.SendProgressNotification(processId, message, 1, 4, progress, 100);
    }
    
    public static void SendDownloadingSoftwarePackageNotification(this IUINotificationService notificationService, string processId, string message, int progress)
    {
        notificationService.SendProgressNotification(processId, message, 1, 4, progress, 100);
    }

    public static void SendInstallingSoftwarePackageNotification(this IUINotificationService notificationService, string processId, string message, int progress)
    {
        notificationService.SendProgressNotification(processId, message, 2, 4, progress, 100);
    }

    public static void SendMigratingDatabaseNotification(this IUINotificationService notificationService, string processId, string message, int progress)
    {
        notificationService.SendProgressNotification(processId, message, 3, 4, progress, 100);
    }

    public static void SendFinishedUpdateNotification(this IUINotificationService notificationService, string processId, string message)
    {
        // Forces progress to 100 of 100 at step 4, whatever percentage was last sent.
        notificationService.SendProgressNotification(processId, message, 4, 4, 100, 100);
    }

    public static void SendUpdateAvailableNotification(this IUINotificationService notificationService, int environmentId, Guid administrationId, List<AvailableUpdate> availableUpdates)
    {
        notificationService.Notify(new PackageUpdateAvailableNotification(environmentId, administrationId, availableUpdates));
    }
}
