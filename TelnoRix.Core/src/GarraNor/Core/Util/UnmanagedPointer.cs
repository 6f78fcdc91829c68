/*
 * Wraps one unmanaged allocation so that a using block frees it, with FreeHGlobal or FreeCoTaskMem
 * according to the AllocMethod given at construction.
 */
using System.Runtime.InteropServices;

namespace GarraNor.Core.Util
{
    /// <summary>
    /// Owns a block of unmanaged memory and frees it with the method it was allocated with.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr pointer;
        private readonly AllocMethod method;

        public UnmanagedPointer(IntPtr pointer, AllocMethod method)
        {
            this.pointer = pointer;
            this.method = method;
        }

        /// <summary>
        /// After Dispose this yields IntPtr.Zero.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer unmanagedPointer) => unmanagedPointer.pointer;

        /// <summary>
        /// Repeat calls do nothing, since the pointer is zeroed after freeing; any method other
        /// than HGlobal is freed as CoTaskMem.
        /// </summary>
        public void Dispose()
        {
            if (pointer == IntPtr.Zero)
            {
                return;
            }
            if (method == AllocMethod.HGlobal)
            {
                Marshal.FreeHGlobal(pointer);
            }
            else
            {
                Marshal.FreeCoTaskMem(pointer);
            }
            pointer = IntPtr.Zero;
        }
    }
}
