/*
 * Wraps Win32 window and GDI calls to repaint a window and its parent, outline a window in place,
 * find the window under a screen point and copy screen pixels into a managed Bitmap.
 * GetBitmapFromScreen does the shared copy step. CutWindowBmp feeds it a window's screen rectangle
 * while reading pixels from the desktop DC. All methods are static and keep no state, and each DC
 * or GDI object they acquire is released before they return.
 */
using System;
using CutScreen.API;
using System.Windows.Forms;
using System.Drawing;

namespace CutScreen.HelpClass
{
    public class Window
    {
        /// <summary>
        /// 重绘桌面窗口
        /// </summary>
        //dwFlags
        //值 含义
        //RDW_ERASE
        //使窗体无效，并使无效区背景产生重绘消息
        //（wParam设为TRUE）。这个标志可以和RDW_INVALIDATE或RDW_INTERNALPAINT标志结合使用。
        //如果不使用这个RDW_ERASE标志，不产生WM_ERASEBACKGROUND消息。
        //RDW_FRAME
        //使窗体上指定的任何无效非客户区域无效（必须还要指定RDW_INVALIDATE）。
        //RDW_INTERNALPAINT
        //使窗体重绘而导致产生WM_PAINT消息。函数插入一条WM_PAINT消息到内部消息队列，
        //但是这条消息并不弹出，因此窗体的无效区域不包含更新区。当这个队列中不存在其他WM_PAINT消息时
        //（相反，一个应用程序调用GetMessage函数，容许系统连续产生WM_PAINT消息，
        //并把这些消息引导到它自己的INTERNALPAINT消息中，如此循环）。RDW_INTERNALPAINT标志用于产生连带的WM_PAINT消息。
        //RDW_INVALIDATE
        //使窗体无效，无论是由lprcUpdate或hrgnUpdate指定的区域，或者是当这两个参数为NULL（那时，整个客户端区域无效）。
        //典型的，区域是添加到无效区的更新域中。当这两个参数为NULL并且当窗体无效区已经是空的时，这个标志导致
        //整个客户区域被添加到无效区。
        //RDW_NOERASE
        //使窗体上所有无效区域（由RDW_ERASE设置的标志或设置的表示这个窗体本身或它的任何子窗体的标志）
        //无效的背景不要产生重绘消息（这个标志可以被RDW_ERASE覆盖）。
        //RDW_NOFRAME
        //使非客户区无效的效果被取消。RDW_NOFRAME必须和RDW_INVALIDATE结合使用。RDW_NOINTERNALPAINT
        //避免产生内部产生的WM_PAINT消息。当由一个应用程序调用GetMessage并且禁止产生WM_PAINT消息时，
        //INTERNALPAINT消息就产生了，或者是当任何窗口区域都是无效的（但是并不一定它自己造成这个消息）。
        //这个标志防止可能造成WM_PAINT消息产生但并不是由RDW_INTERNALPAINT标志造成的。
        //RDW_VALIDATE
        //使指定的区域有效。这个标志防止WM_PAINT消息被产生，这个消息代表着指定的窗体和区域，包括子窗体。
        //当RDW_UPDATENOW 或RDW_ERASENOW被指定时，这个标志不产生影响
        //RDW_ERASENOW
        //造成窗体发生重绘，如果窗体上指定的区域是无效的则产生WM_ERASEBACKGROUND和WM_PAINT消息。
        //除非RDW_NOERASE的设置是明确表示的，否则WM_ERASEBACKGROUND消息被产生，当消息窗体的状态发生变化时，
        //为了使窗体处于支持状态，这个函数将进行必要的WM_PAINT和WM_ERASEBACKGROUND信息。
        //这个功能和多任务工作情况无关。
        //RDW_UPDATENOW
        //造成窗体发生重绘，如果窗体上指定的区域是无效的则产生WM_PAINT消息
        //
        //RDW_ALLCHILDREN
        //当函数的hrgnUpdate参数是NULL并且RDW_INVALIDATE参数被设置时，
        //如果窗体是层叠的，那么就产生WM_NCPAINT和WM_ERASEBACKGROUND消息。
        //RDW_NOCHILDREN
        //禁止系统产生WM_PAINT和WM_NCPAINT消息。
        public static bool RedrawWindow(IntPtr handle)
        {
            // The invalid area reaches 100 pixels past the primary screen on every side; for
            // primary bounds 0,0,1920,1080 it spans (-100,-100) to (2020,1180).
            Common.RECT rect;
            rect.Left = -100;
            rect.Top = -100;
            rect.Right = Screen.PrimaryScreen.Bounds.Right + 100;
            rect.Bottom = Screen.PrimaryScreen.Bounds.Bottom + 100;

            // Together these flags invalidate the area, including frames and child windows, and
            // make the erase and paint happen during the call instead of waiting for the message
            // loop.
            int flags = Common.RDW_INTERNALPAINT | Common.RDW_INVALIDATE | Common.RDW_ERASENOW
                | Common.RDW_UPDATENOW | Common.RDW_ERASE | Common.RDW_FRAME | Common.RDW_ALLCHILDREN;
            if (User32.IsWindow(handle))
            {
                User32.RedrawWindow(handle, ref rect, IntPtr.Zero, flags);
                // The parent gets the same repaint so anything drawn on it around the child is
                // cleared as well; when GetParent returns zero the second repaint is skipped.
                IntPtr hr = User32.GetParent(handle);
                if (hr != IntPtr.Zero)
                {
                    User32.RedrawWindow(hr, ref rect, IntPtr.Zero, flags);
                }
                // True only means the handle was a window; the results of the RedrawWindow calls
                // are not checked.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 描绘窗口的矩形
        /// </summary>
        /// <param name="handle">窗口函柄</param>
        /// <returns></returns>
        public static bool DrawWindowRect(IntPtr handle)
        {
            if (handle != IntPtr.Zero && User32.IsWindow(handle))
            {
                Common.RECT rect = new Common.RECT();
                // GetWindowRect gives screen coordinates, but the window DC's origin is the
                // window's own top-left corner, so drawing uses only the width (Right - Left) and
                // height (Bottom - Top).
                User32.GetWindowRect(handle, ref rect);
                IntPtr hDc = User32.GetWindowDC(handle);

                Graphics g = Graphics.FromHdc(hDc);
                Pen p = new Pen(Color.Red, 6);

                g.DrawLine(p, 0, 0, rect.Right - rect.Left, 0);
                g.DrawLine(p, rect.Right - rect.Left, 0, rect.Right - rect.Left, rect.Bottom - rect.Top);
                g.DrawLine(p, rect.Right - rect.Left, rect.Bottom - rect.Top, 0, rect.Bottom - rect.Top);
                g.DrawLine(p, 0, rect.Bottom - rect.Top, 0, 0);

                p.Dispose();
                // Alpha 50 of 255 makes the fill a faint tint over the window's current pixels
                // rather than an opaque cover.
                Brush b = new SolidBrush(Color.FromArgb(50, 90, 200, 30));
                Rectangle r = new Rectangle(0, 0, rect.Right - rect.Left, rect.Bottom - rect.Top);
                g.FillRectangle(b, r);
                b.Dispose();
                g.Dispose();

                // The DC from GetWindowDC is given back only after the Graphics built on it has
                // been disposed.
                User32.ReleaseDC(handle, hDc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 从当前点获取窗体句柄
        /// </summary>
        /// <param name="curPoint"></param>
        /// <returns></returns>
        public static IntPtr GetWindowHandleFromCurPosition(Point curPoint)
        {
            // WindowFromPoint takes the Win32 POINT struct, so the managed point is copied field
            // by field; the point is in screen coordinates and the handle found can be a child
            // control.
            Common.POINT point;
            point.x = curPoint.X;
            point.y = curPoint.Y ;
            IntPtr windowHandle = User32.WindowFromPoint(point);
            return windowHandle;
        }
        /// <summary>
        /// 从句柄中得到窗口图像
        /// </summary>
        /// <param name="destStartX"></param>
        /// <param name="destStartY"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="sourceHandle">窗体句柄</param>
        /// <param name="srcStartX"></param>
        /// <param name="srcStartY"></param>
        /// <returns></returns>
        public static Bitmap GetBitmapFromScreen(int destStartX, int destStartY, int width, int height
           , IntPtr sourceHandle, int srcStartX, int srcStartY)
        {
            // Pixels are read from the source window's DC, while the target bitmap is created
            // compatible with the whole display so its pixel format matches the screen.
            IntPtr hDc = User32.GetWindowDC(sourceHandle);
            IntPtr dtc = Gdi32.CreateDC("DISPLAY", null, null, IntPtr.Zero);//创建DC
            IntPtr memdtc = Gdi32.CreateCompatibleDC(dtc);//创建一个与指定设备兼容的内存设备上下文环境（DC）
            IntPtr hBmp = Gdi32.CreateCompatibleBitmap(dtc, width, height);
            // BitBlt can only write into the bitmap while it is selected into the memory DC; the
            // previous object is kept so it can be put back.
            IntPtr oldBmp = Gdi32.SelectObject(memdtc, hBmp);
            // Copies width×height pixels from (srcStartX, srcStartY) in the source to (destStartX,
            // destStartY) in the bitmap; with a destination offset of 10,10 on a 100×100 bitmap
            // only a 90×90 part lands inside, and the uncovered strip is not written.
            Gdi32.BitBlt(memdtc, destStartX, destStartY, width, height, hDc, srcStartX, srcStartY, Common.SRCCOPY);
            // Restoring the original object deselects the bitmap before it is converted and
            // deleted.
            Gdi32.SelectObject(memdtc, oldBmp);
            // FromHbitmap makes a managed copy, which is why the GDI bitmap and both DCs can be
            // freed right after; the caller owns the returned Bitmap.
            Bitmap bmp = Image.FromHbitmap(hBmp);
            Gdi32.DeleteObject(hBmp);
            Gdi32.DeleteDC(memdtc);
            Gdi32.DeleteDC(dtc);
            User32.ReleaseDC(sourceHandle, hDc);
            return bmp;
        }

        /// <summary>
        /// 由窗体句柄获得窗体图像
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public static Bitmap CutWindowBmp(IntPtr handle)
        {
            // A zero or stale handle yields null instead of a bitmap, so callers must check the
            // result.
            if (handle != IntPtr.Zero && User32.IsWindow(handle))
            {
                Common.RECT rect = new Common.RECT();
                // The window's screen rectangle gives both the capture size and the source origin;
                // for (100,50)-(500,350) the result is 400×300 pixels read at (100,50).
                User32.GetWindowRect(handle, ref rect);
                int width = rect.Right - rect.Left;
                int height = rect.Bottom - rect.Top;
                // Sleep(0) gives up the rest of the current time slice so other threads can run
                // before the copy.
                System.Threading.Thread.Sleep(0);
                // Reading from the desktop DC captures whatever is visible at that rectangle,
                // including anything that overlaps the window.
                Bitmap bmp = Window.GetBitmapFromScreen(0, 0, width, height, User32.GetDesktopWindow(), rect.Left, rect.Top);
                return bmp;
            }
            else
            {
                return null;
            }

        }
    }
}
