/*
 * Each instance owns one unmanaged block made in its constructor; the struct is passed by
 * reference to the trust check and disposed once afterwards, and copies of it share the same
 * pointer.
 */
using System.Runtime.InteropServices;

namespace GarraNor.Core.Util
{
    /// <summary>
    /// The WINTRUST_DATA that WinVerifyTrust reads: a file check without UI and without revocation checks.
    /// Dispose frees its copy of the WINTRUST_FILE_INFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WINTRUST_DATA : IDisposable
    {
        /// <summary>
        /// Field order must match the native structure exactly, since the layout is sequential and
        /// the native side reads the fields by offset.
        /// </summary>
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public UiChoice dwUIChoice;
        public RevocationCheckFlags fdwRevocationChecks;
        public UnionChoice dwUnionChoice;
        public IntPtr pInfoStruct;
        public StateAction dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public TrustProviderFlags dwProvFlags;
        public UIContext dwUIContext;

        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            // Marshal.SizeOf gives the unmanaged size, which differs between 32 and 64-bit
            // processes because of the IntPtr fields.
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
            pPolicyCallbackData = IntPtr.Zero;
            pSIPClientData = IntPtr.Zero;
            dwUIChoice = UiChoice.NoUI;
            fdwRevocationChecks = RevocationCheckFlags.None;
            dwUnionChoice = UnionChoice.File;
            pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            // false because the block is freshly allocated and holds no earlier structure to free.
            Marshal.StructureToPtr(fileInfo, pInfoStruct, false);
            dwStateAction = StateAction.Ignore;
            hWVTStateData = IntPtr.Zero;
            pwszURLReference = IntPtr.Zero;
            dwProvFlags = TrustProviderFlags.Safer;
            dwUIContext = UIContext.Execute;
        }

        public void Dispose()
        {
            // DestroyStructure frees what StructureToPtr allocated inside the block, such as the
            // file path string, before the block itself is freed.
            Marshal.DestroyStructure(pInfoStruct, typeof(WINTRUST_FILE_INFO));
            Marshal.FreeHGlobal(pInfoStruct);
        }
    }
}
