/*
 * Tests screen capture against a borderless form at screen position (100,100), sized 200x120 and
 * filled with one colour. The constructor shows the form, waits until its handle is a live window,
 * then pumps events for about 400 ms so it is painted. The tests check the full-screen grab, the
 * single-window grab, region selection in Transparent with its cancel paths, and red marking in
 * EditImg. Each test gets a new form, disposed afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CutScreen.API;
using CutScreen.HelpClass;
using TrackerConnector.Capture;
using Xunit;

namespace TrackerConnector.Tests
{
    /// <summary>
    /// 截屏：经 Win32 替身从 X 显示取图
    /// </summary>
    public class CaptureTests : IDisposable
    {
        /// <summary>
        /// A distinctive colour, so pixels can be told apart from the desktop around the form.
        /// </summary>
        private static readonly Color Paint = Color.FromArgb(20, 200, 40);
        private readonly Form _target = new Form();

        public CaptureTests()
        {
            _target.FormBorderStyle = FormBorderStyle.None;
            _target.StartPosition = FormStartPosition.Manual;
            // The form covers screen x 100..299 and y 100..219 inclusive.
            _target.Bounds = new Rectangle(100, 100, 200, 120);
            _target.BackColor = Paint;
            _target.Show();
            Ui.PumpUntil(() => User32.IsWindow(_target.Handle));
            // Twenty rounds of 20 ms give the form about 400 ms to paint.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            _target.Dispose();
        }

        [Fact]
        public void FullScreenHoldsAShownFormAtItsPlace()
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            Bitmap bmp = Window.GetBitmapFromScreen(0, 0, screen.Width, screen.Height, User32.GetDesktopWindow(), 0, 0);

            Assert.Equal(screen.Size, bmp.Size);
            // (110,110) lies inside the form and (290,210) lies just inside its bottom-right
            // corner at (299,219). (310,230) lies outside it.
            Assert.Equal(Paint.ToArgb(), bmp.GetPixel(110, 110).ToArgb());
            Assert.Equal(Paint.ToArgb(), bmp.GetPixel(290, 210).ToArgb());
            Assert.NotEqual(Paint.ToArgb(), bmp.GetPixel(310, 230).ToArgb());
        }

        [Fact]
        public void WindowCaptureHasThatWindowsPictureAndSize()
        {
            Bitmap bmp = Window.CutWindowBmp(_target.Handle);

            // With no border, the capture size equals the client size, 200x120, and (100,60) is
            // its centre.
            Assert.Equal(_target.ClientSize, bmp.Size);
            Assert.Equal(Paint.ToArgb(), bmp.GetPixel(100, 60).ToArgb());
            // A zero handle yields null instead of a bitmap.
            Assert.Null(Window.CutWindowBmp(IntPtr.Zero));
        }

        [Fact]
        public void RegionDraggedAndDoubleClickedIsCaptured()
        {
            using (Transparent region = Transparent.GetInstance())
            {
                region.Show();
                Application.DoEvents();
                // The drag from (150,130) to (250,190) gives a 100x60 box, and the double-click at
                // (200,160) inside it confirms the selection. The test expects these coordinates
                // to match the screen, so the whole box lies on the green form.
                Ui.Call(region, "Transparent_MouseDown", region, new MouseEventArgs(MouseButtons.Left, 1, 150, 130, 0));
                Ui.Call(region, "Transparent_MouseMove", region, new MouseEventArgs(MouseButtons.Left, 0, 250, 190, 0));
                Ui.Call(region, "Transparent_MouseUp", region, new MouseEventArgs(MouseButtons.Left, 1, 250, 190, 0));
                Ui.Call(region, "Transparent_MouseDoubleClick", region, new MouseEventArgs(MouseButtons.Left, 2, 200, 160, 0));

                Assert.Equal(DialogResult.OK, region.DialogResult);
                Assert.Equal(new Size(100, 60), region.CutBitmap.Size);
                Assert.Equal(Paint.ToArgb(), region.CutBitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Paint.ToArgb(), region.CutBitmap.GetPixel(99, 59).ToArgb());
            }
        }

        [Fact]
        public void RegionClosedByEscapeOrRightClickGivesNothing()
        {
            using (Transparent region = Transparent.GetInstance())
            {
                region.Show();
                // Escape, and later a right click, each close the region with no bitmap.
                Ui.Call(region, "Transparent_KeyDown", region, new KeyEventArgs(Keys.Escape));
                Assert.Null(region.CutBitmap);
            }
            using (Transparent region = Transparent.GetInstance())
            {
                region.Show();
                Ui.Call(region, "Transparent_MouseClick", region, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
                Assert.Null(region.CutBitmap);
            }
        }

        [Fact]
        public void DraggingOnTheCaptureMarksItInRed()
        {
            // A new Bitmap starts with every pixel at ARGB 0, which is why the untouched row
            // compares equal to 0.
            Bitmap bmp = new Bitmap(50, 50);
            using (EditImg editImg = new EditImg(bmp, new Config()))
            {
                PictureBox pictureBox = Ui.Field<PictureBox>(editImg, "pictureBox1");
                Ui.Call(editImg, "pictureBox1_MouseDown", pictureBox, new MouseEventArgs(MouseButtons.Left, 1, 5, 25, 0));
                Ui.Call(editImg, "pictureBox1_MouseMove", pictureBox, new MouseEventArgs(MouseButtons.Left, 0, 45, 25, 0));
            }
            // The drag along y=25 from x=5 to x=45 passes through (25,25), while row 5 stays
            // untouched. The checks run after EditImg is disposed, so the marks must land in the
            // bitmap passed in.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25, 25).ToArgb());
            Assert.Equal(0, bmp.GetPixel(25, 5).ToArgb());
        }
    }
}
