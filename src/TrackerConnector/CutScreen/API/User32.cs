using System;
using System.Runtime.InteropServices;

namespace CutScreen.API
{
    public class User32
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Covers the whole window including the title bar and borders, with its origin at the
        /// window's top-left corner. Pair with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(
            IntPtr hWnd // handle to window
            );

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(
            IntPtr hWnd, // handle to window
            IntPtr hDC   // handle to DC
            );

        /// <summary>
        /// Guards against handles whose window has been destroyed since it was picked.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsWindow(
            IntPtr hWnd // handle to window
            );

        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(
            IntPtr hWnd,                // handle to window
            ref Common.RECT lprcUpdate, // update rectangle
            IntPtr hrgnUpdate,          // handle to update region
            int flags                   // array of redraw flags
            );

        /// <summary>
        /// Returns IntPtr.Zero when there is no parent or owner.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(
            IntPtr hWnd // handle to child window
            );

        /// <summary>
        /// Fills lpRect in screen coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(
            IntPtr hWnd,          // handle to window
            ref Common.RECT lpRect // window coordinates
            );

        /// <summary>
        /// Takes the point by value, in screen coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(
            Common.POINT point // point
            );
    }
}
