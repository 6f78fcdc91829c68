/*
 * Base notification that stamps GeneratedAt with the current NodaTime instant when each instance
 * is created.
 */
using NodaTime;

namespace TelnoRix.Core.dto.UINotifications;

public class UINotification
{
    public Instant GeneratedAt { get; set; } = SystemClock.Instance.GetCurrentInstant();
}
