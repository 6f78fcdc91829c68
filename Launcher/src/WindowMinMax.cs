/*
 * Base window class that enforces a minimum size of 800 by 667 by subclassing its native window
 * procedure. The constructor gets the native handle, wraps WindowSubClass in a delegate and
 * installs it with SetWindowSubclass. From then on, each message the window receives passes
 * through WindowSubClass. It edits the minimum tracking size on WM_GETMINMAXINFO and forwards
 * every other message to DefSubclassProc.
 */
using Microsoft.UI.Xaml;

using System.Drawing;
using System.Runtime.InteropServices;

using WinRT.Interop;

namespace Launcher;

public class WindowMinMax : Window {

    public const int LauncherWindowMinimumWidth = 800;
    public const int LauncherWindowMinimumHeight = 667;

    public const int WM_GETMINMAXINFO = 0x0024;

    [DllImport("Comctl32.dll", SetLastError = true)]
    internal static extern bool SetWindowSubclass(nint hWnd, SUBCLASSPROC pfnSubclass, uint uIdSubclass, uint dwRefData);

    [DllImport("Comctl32.dll", SetLastError = true)]
    internal static extern nint DefSubclassProc(nint hWnd, uint uMsg, nint wParam, nint lParam);

    /// <summary>
    /// The delegate is kept in a field so it stays referenced for as long as native code may call
    /// it. If it were collected, the subclass callback would point at a freed delegate.
    /// </summary>
    private readonly SUBCLASSPROC SubClassDelegate;

    public WindowMinMax() {
        this.hWnd = WindowNative.GetWindowHandle(this);
        SubClassDelegate = new SUBCLASSPROC(WindowSubClass);

        _ = SetWindowSubclass(hWnd, SubClassDelegate, 0, 0);
    }

    private nint WindowSubClass(nint hWnd, uint uMsg, nint wParam, nint lParam, nint uIdSubclass, uint dwRefData) {

        switch (uMsg) {

            case WM_GETMINMAXINFO:

                //https://learn.microsoft.com/en-us/windows/win32/api/winuser/ns-winuser-minmaxinfo
                if(Marshal.PtrToStructure(lParam, typeof(MINMAXINFO)) is MINMAXINFO mmi) {
                    // Only ptMinTrackSize changes. The struct is copied out of lParam, edited, and
                    // written back to the same pointer so the system reads the new limits.
                    mmi.ptMinTrackSize.X = LauncherWindowMinimumWidth;
                    mmi.ptMinTrackSize.Y = LauncherWindowMinimumHeight;

                    Marshal.StructureToPtr(mmi, lParam, false);
                }
                
                // Returns 0 without calling DefSubclassProc, which marks the message as processed.
                return 0;
        }

        return DefSubclassProc(hWnd, uMsg, wParam, lParam);
    }

    /// <summary>
    /// Field order mirrors the native MINMAXINFO layout of five points; reordering the fields would
    /// misplace the values during marshalling.
    /// </summary>
    public struct MINMAXINFO {
        public System.Drawing.Point ptReserved;
        public System.Drawing.Point ptMaxSize;
        public System.Drawing.Point ptMaxPosition;
        public System.Drawing.Point ptMinTrackSize;
        public System.Drawing.Point ptMaxTrackSize;
    };

    public delegate nint SUBCLASSPROC(
        nint hWnd,
        uint uMsg,
        nint wParam,
        nint lParam, 
        nint uIdSubclass,
        uint dwRefData);

    private readonly nint hWnd = nint.Zero;
}
