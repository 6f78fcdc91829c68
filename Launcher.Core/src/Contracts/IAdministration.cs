/*
 * Contract for an administration entry: its ids, name and description, an emptiness flag, the
 * installed and available versions, and a redeclared ToString.
 */
using Launcher.Core.Models;
using System;

namespace Launcher.Core.Contracts
{
    public interface IAdministration
    {
        long CloudEnvironmentId { get; set; }
        Guid? ConfigId { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        bool IsEmpty { get; }
        Version InstalledVersion { get; set; }
        Version AvailableVersion { get; set; }
        string ToString();
    }
}
