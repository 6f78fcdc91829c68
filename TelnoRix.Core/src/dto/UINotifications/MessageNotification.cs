/*
 * Timestamped UI notification carrying a text message and a severity string, which defaults to
 * "INFO" when omitted.
 */
namespace TelnoRix.Core.dto.UINotifications
{
    public class MessageNotification : UINotification
    {
        public string Message { get; set; } = string.Empty;
        public string Severity { get; set; } = string.Empty;

        public MessageNotification(string message, string severity = "INFO")
        {
            Message = message;
            Severity = severity;
        }
    }
}
