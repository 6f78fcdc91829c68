/*
 * Declares a contract for posting UI notifications and for adding or removing channel-writer
 * subscribers.
 */
using System.Threading.Channels;
using TelnoRix.Core.dto.UINotifications;

namespace TelnoRix.Core.interfaces;

public interface IUINotificationService {
    void Notify(UINotification notification);

    void Subscribe(ChannelWriter<UINotification> writer);
    void Unsubscribe(ChannelWriter<UINotification> writer);
}
