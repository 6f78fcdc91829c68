using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming
namespace TelnoRix.MSI
{
    /// <summary>
    /// Message box button, icon and default button flags.
    /// </summary>
    internal enum MessageBoxFlags : uint
    {
        /// <summary>
        /// The message box contains: Ok
        /// </summary>
        Ok = 0x000000,
        /// <summary>
        /// The message box contains: OkCancel
        /// </summary>
        OkCancel = 0x000001,
        /// <summary>
        /// The message box contains: AbortRetryIgnore
        /// </summary>
        AbortRetryIgnore = 0x000002,
        /// <summary>
        /// The message box contains: YesNoCancel
        /// </summary>
        YesNoCancel = 0x000003,
        /// <summary>
        /// The message box contains: YesNo
        /// </summary>
        YesNo = 0x000004,
        /// <summary>
        /// The message box contains: RetryCancel
        /// </summary>
        RetryCancel = 0x000005,
        /// <summary>
        /// The message box contains: CancelTryContinue
        /// </summary>
        CancelTryContinue = 0x000006,
        /// <summary>
        /// Adds a Help button to the message box
        /// </summary>
        Help = 0x004000,

        /// <summary>
        /// The message box contains an error icon.
        /// </summary>
        IconError = 0x000010,
        /// <summary>
        /// The message box contains a question mark icon
        /// </summary>
        IconQuestion = 0x000020,
        /// <summary>
        /// The message box contains an exclamation-point icon
        /// </summary>
        IconWarning = 0x000030,
        /// <summary>
        /// The message box contains an icon consisting of a lowercase letter i in a circle.
        /// </summary>
        IconInformation = 0x000040,

        /// <summary>
        /// The first button is the default button
        /// </summary>
        DefButton1 = 0x000000,
        /// <summary>
        /// The second button is the default button.
        /// </summary>
        DefButton2 = 0x000100,
        /// <summary>
        /// The third button is the default button.
        /// </summary>
        DefButton3 = 0x000200,
    }

    /// <summary>
    /// Results a message box can return.
    /// </summary>
    internal enum MessageBoxResult : uint
    {
        /// <summary>
        /// The message box returns: Abort
        /// </summary>
        Abort = 0x000003,
        /// <summary>
        /// The message box returns: Cancel
        /// </summary>
        Cancel = 0x000002,
        /// <summary>
        /// The message box returns: Continue
        /// </summary>
        Continue = 0x00000b,
        /// <summary>
        /// The message box returns: Ignore
        /// </summary>
        Ignore = 0x000005,
        /// <summary>
        /// The message box returns: No
        /// </summary>
        No = 0x000007,
        /// <summary>
        /// The message box returns: Ok
        /// </summary>
        Ok = 0x000001,
        /// <summary>
        /// The message box returns: Retry
        /// </summary>
        Retry = 0x000004,
        /// <summary>
        /// The message box returns: TryAgain
        /// </summary>
        TryAgain = 0x00000a,
        /// <summary>
        /// The message box returns: Yes
        /// </summary>
        Yes = 0x000006,
    }

    /// <summary>
    /// MSI advertisement options.
    /// </summary>
    internal enum MsiAdvertisementOptions : uint
    {
        /// <summary>
        /// No options.
        /// </summary>
        None = 0,
        /// <summary>
        /// Multiple instance installation.
        /// </summary>
        Instance = 1,
    }

    /// <summary>
    /// MSI assembly kinds.
    /// </summary>
    internal enum MsiAssemblyInfo : uint
    {
        /// <summary>
        /// For a .NET assembly
        /// </summary>
        NetAssembly = 0,
        /// <summary>
        /// Win32 assembly
        /// </summary>
        Win32Assembly = 1,
    }

    /// <summary>
    /// NT file time.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    internal struct FILETIME
    {
        /// <summary>
        /// Specifies the low 32 bits of this filetimestamp
        /// </summary>
        public uint LowDateTime;

        /// <summary>
        /// Specifies the high 32 bits of this filetimestamp
        /// </summary>
        public uint HighDateTime;
    }

    /// <summary>
    /// MSI column info flags.
    /// </summary>
    internal enum MsiColInfoType
    {
        /// <summary>
        /// Column names.
        /// </summary>
        Names = 0,
        /// <summary>
        /// Column types.
        /// </summary>
        Types = 1,
    }
}
