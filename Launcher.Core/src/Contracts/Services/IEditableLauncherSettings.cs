/*
 * Editable settings contract with change and validation-error notification, four text fields, a
 * validity flag and a Repair method.
 */
using System.ComponentModel;

namespace Launcher.Core.Contracts.Services
{
    public interface IEditableLauncherSettings : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        string RemoteAssistanceProcessPath { get; set; }
        string DealerSupportPhoneNumber { get; set; }
        string DealerImageUri { get; set; }
        string DealerImageUriText { get; set; }
        bool HasValidData { get; }
        void Repair();
    }
}
