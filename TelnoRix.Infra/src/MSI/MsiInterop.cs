/*
 * The Windows Installer (msi.dll) functions, values and callback that MsiInstaller uses. They run only on
 * Windows.
 */
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming
namespace TelnoRix.MSI
{
    /// <summary>
    /// The user interface level of an installation (INSTALLUILEVEL).
    /// </summary>
    internal enum MsiInstallUILevel : uint
    {
        None = 2,
    }

    /// <summary>
    /// The message types that an external UI handler receives, in the top byte of the message type (INSTALLMESSAGE).
    /// </summary>
    internal enum MsiInstallMessage : long
    {
        FatalExit = 0x00000000L,
        Error = 0x01000000L,
        Warning = 0x02000000L,
        User = 0x03000000L,
        Info = 0x04000000L,
        FilesInUse = 0x05000000L,
        ResolveSource = 0x06000000L,
        ActionStart = 0x08000000L,
        ActionData = 0x09000000L,
        Progress = 0x0A000000L,
        CommonData = 0x0B000000L,
        Initialize = 0x0C000000L,
        Terminate = 0x0D000000L,
        ShowDialog = 0x0E000000L,
    }

    /// <summary>
    /// The message types passed to an external UI handler (INSTALLLOGMODE): one bit per message type.
    /// </summary>
    [Flags]
    internal enum MsiInstallLogMode : uint
    {
        None = 0,
        FatalExit = 1 << 0,
        Error = 1 << 1,
        Warning = 1 << 2,
        User = 1 << 3,
        Info = 1 << 4,
        FilesInUse = 1 << 5,
        ResolveSource = 1 << 6,
        OutOfDiskSpace = 1 << 7,
        ActionStart = 1 << 8,
        ActionData = 1 << 9,
        Progress = 1 << 10,
        CommonData = 1 << 11,
        Initialize = 1 << 12,
        Terminate = 1 << 13,
        ShowDialog = 1 << 14,

        /// <summary>
        /// Every message type that MsiInstaller's handler answers.
        /// </summary>
        ExternalUI = FatalExit | Error | Warning | User | Info | FilesInUse | ResolveSource | OutOfDiskSpace |
                     ActionStart | ActionData | Progress | CommonData | Initialize | Terminate | ShowDialog,
    }

    /// <summary>
    /// Results of the installer functions (Win32 error codes).
    /// </summary>
    internal enum MsiError : uint
    {
        Success = 0,
    }

    /// <summary>
    /// The answers of an external UI handler to a message (message box results).
    /// </summary>
    internal enum MsiProgressResult
    {
        IDOK = 1,
    }

    /// <summary>
    /// The external UI handler (INSTALLUI_HANDLERW).
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Unicode)]
    internal delegate int MsiInstallUIHandler(IntPtr context, uint messageType, [MarshalAs(UnmanagedType.LPWStr)] string message);

    internal static class MsiInterop
    {
        private const string MsiDll = "msi.dll";

        [DllImport(MsiDll, ExactSpelling = true)]
        internal static extern MsiInstallUILevel MsiSetInternalUI(MsiInstallUILevel dwUILevel, ref IntPtr phWnd);

        [DllImport(MsiDll, EntryPoint = "MsiSetExternalUIW", ExactSpelling = true, CharSet = CharSet.Unicode)]
        internal static extern MsiInstallUIHandler MsiSetExternalUI(MsiInstallUIHandler puiHandler, MsiInstallLogMode dwMessageFilter, IntPtr pvContext);

        [DllImport(MsiDll, EntryPoint = "MsiInstallProductW", ExactSpelling = true, CharSet = CharSet.Unicode)]
        internal static extern MsiError MsiInstallProduct(string szPackagePath, string szCommandLine);
    }
}
