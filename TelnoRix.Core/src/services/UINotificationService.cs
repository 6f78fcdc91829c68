/*
 * Sends each UI notification to every channel writer currently subscribed. A single lock on the
 * subscriber list guards notify, subscribe and unsubscribe against one another.
 */
using System.Collections.Generic;
using System.Threading.Channels;
using TelnoRix.Core.dto.UINotifications;
using TelnoRix.Core.interfaces;

namespace TelnoRix.Core.services;
public class UINotificationService : IUINotificationService
{
    private readonly List<ChannelWriter<UINotification>> subscribers = new List<ChannelWriter<UINotification>>();
    public void Notify(UINotification notification)
    {
        lock (subscribers)
        {
            foreach (var subscriber in subscribers)
            {
                // TryWrite never waits, so a full or completed channel simply misses this
                // notification.
                subscriber.TryWrite(notification);
            }
        }
    }
    public void Subscribe(ChannelWriter<UINotification> writer)
    {
        lock (subscribers)
        {
            subscribers.Add(writer);
        }
    }

    public void Unsubscribe(ChannelWriter<UINotification> writer)
    {
        lock (subscribers)
        {
            subscribers.Remove(writer);
        }
    }
}
