using System.Runtime.InteropServices;

namespace GarraNor.Core.Util
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal partial struct WINTRUST_FILE_INFO
    {
        private void Dispose(bool disposing)
        {
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(pgKnownSubject);
                pgKnownSubject = IntPtr.Zero;
            }
        }
    }
}
