/*
 * Persisted record of a self-update: which versions are involved, whether an update is running,
 * and when it started.
 */
using System;
using TelnoRix.Core.model;

namespace TelnoRix.Core.Self;
public class SelfUpdateState
{
    public VersionNumber FromVersion { get; set; }
    public VersionNumber ToVersion { get; set; }
    public bool IsUpdating { get; set; } = false;
    public DateTime? Started { get; set; }
}
