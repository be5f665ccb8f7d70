/*
 * Declares Win32 interop types and constants for user32 and GDI calls. The structs use sequential
 * layout so their four or two ints map field by field onto the native RECT and POINT. The RDW_
 * values are bit flags for RedrawWindow and are combined with bitwise OR. SRCCOPY is the raster
 * operation that copies source pixels unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace CutScreen.API
{
    public class Common
    {
        /// <summary>
        /// Right and Bottom are edge coordinates, not width and height. Width is Right minus Left.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        // RedrawWindow 的标志
        public const int RDW_INVALIDATE = 0x0001;
        public const int RDW_INTERNALPAINT = 0x0002;
        public const int RDW_ERASE = 0x0004;
        public const int RDW_FRAME = 0x0400;
        public const int RDW_ALLCHILDREN = 0x0080;
        public const int RDW_UPDATENOW = 0x0100;
        public const int RDW_ERASENOW = 0x0200;

        // BitBlt 的光栅操作码
        public const int SRCCOPY = 0x00CC0020;
    }
}
