using System;
using System.Runtime.InteropServices;

namespace CutScreen.API
{
    public class Gdi32
    {
        /// <summary>
        /// Returns the object previously selected. It must be selected back before the new object
        /// is deleted.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(
            IntPtr hdc,         // handle to DC
            IntPtr hgdiobj  // handle to object
           );

        /// <summary>
        /// Only for objects not currently selected into a DC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(
            IntPtr hObject   // handle to graphic object
           );


        [DllImport("gdi32.dll")]
        public static extern bool PatBlt(
            IntPtr hdc,// handle to device context 
            int nXLeft, // x-coord. of upper left corner of rectangle to be filled 
            int nYLeft, // y-coord. of upper left corner of rectangle to be filled 
            int nWidth, // width of rectangle to be filled                 
            int nHeight,     // height of rectangle to be filled                 
            int dwRop        // raster operation code                 
           );


        /// <summary>
        /// Copies pixels from hdcSrc to hdcDest; dwRop is, for example, SRCCOPY for a plain copy.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(
            IntPtr hdcDest, // handle to destination DC    
            int nXDest,  // x-coord of destination upper-left corner    
            int nYDest,  // y-coord of destination upper-left corner     
            int nWidth,  // width of destination rectangle    
            int nHeight, // height of destination rectangle     
            IntPtr hdcSrc, // handle to source DC    
            int nXSrc,   // x-coordinate of source upper-left corner    
            int nYSrc,   // y-coordinate of source upper-left corner    
            int dwRop    // raster operation code    
           );

        /// <summary>
        /// Creates a memory DC that has no drawing surface until a bitmap is selected into it. Free
        /// it with DeleteDC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(
            IntPtr hdc // handle to DC    
            );

        /// <summary>
        /// Pass the screen DC here, not the memory DC. A bitmap compatible with a fresh memory DC
        /// is monochrome.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(
            IntPtr hdc,         // handle to DC    
            int nWidth,      // width of bitmap, in pixels    
            int nHeight      // height of bitmap, in pixels    
         );

        /// <summary>
        /// With "DISPLAY" this gives a DC for the whole display. Free it with DeleteDC, not
        /// ReleaseDC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(
            string lpszDriver,  // driver name    
            string lpszDevice,  // device name    
            string lpszOutput,  // not used; should be NULL    
            IntPtr lpInitData   // optional printer data     
         );

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(
            IntPtr hdc // handle to DC
            );
    }
}
