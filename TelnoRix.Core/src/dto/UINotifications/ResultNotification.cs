/*
 * Result notification for a process. A primary constructor passes its parameters into settable
 * properties: the success flag, the result code and message, an instruction text, and the version
 * updated to.
 */
using TelnoRix.Core.model;
namespace TelnoRix.Core.dto.UINotifications
{
    public class ResultNotification(
        string processId,
        bool success,
        string resultCode,
        string resultMessage,
        string instruction,
        VersionNumber updatedToVersion
    ) : UINotification
    {
        public string ProcessId { get; set; } = processId;
        public bool Success { get; set; } = success;
        public string ResultCode { get; set; } = resultCode;
        public string ResultMessage { get; set; } = resultMessage;
        public string Instruction { get; set; } = instruction;
        public VersionNumber UpdatedToVersion { get; set; } = updatedToVersion;
    }
}
