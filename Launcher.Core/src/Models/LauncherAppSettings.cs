/*
 * Wraps a LauncherSettings instance in one appSettings property, which is null until assigned.
 */
namespace Launcher.Core.Models;

public class LauncherAppSettings
{
    public LauncherSettings appSettings { get; set; }
}
