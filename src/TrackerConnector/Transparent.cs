/*
 * Full-screen, borderless, topmost form that shows a frozen screenshot of the primary screen and
 * lets the user draw a selection rectangle over it, then resize it with eight green handles. The
 * mouse handlers share state: MouseDown sets the anchor, MouseMove calls ModifyRectangle while
 * dragging or SetCursorShape while hovering, and MouseUp commits moveRect into originalRect. The
 * flag field, set by SetCursorShape, picks which edge or corner ModifyRectangle moves. A left
 * double-click copies the selection into CutBitmap and closes with OK. Escape closes the form, and
 * a right-click closes with OK without a new capture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CutScreen.HelpClass;

namespace TrackerConnector
{
    /// <summary>
    /// 透明窗口,实现了可以针对这个窗口进行多次截图
    /// </summary>
    public class Transparent: Form
    {
        #region Constant Member Variables

        /// <summary>
        /// Side length of each handle. The offset of 3 used to place and hit-test the handles is
        /// half of this value, so changing it also requires changing those offsets to keep the
        /// handles centred.
        /// </summary>
        public const int SMALLRECTANGLE_SIZE = 6;

        #endregion
        #region Property
        /// <summary>
        /// 截取的图像
        /// </summary>
        public Bitmap CutBitmap { get { return cutBmp; } }

        #endregion

        #region Constructor
        /// <summary>
        /// The constructor is private so instances come from GetInstance. The screenshot is taken
        /// here, before the form is shown, so the form itself does not appear in it.
        /// </summary>
        private Transparent()
        {
            InitializeComponent();
            InitialBackGroundImage();
            Cursor = Cursors.Cross;
        }
        /// <summary>
        /// Builds a new instance, and so takes a new screenshot, only when none exists or the last
        /// one was disposed; a reused instance keeps its old background and selection.
        /// </summary>
        public static Transparent GetInstance()
        {
            if (transForm == null || transForm.IsDisposed)
            {
                transForm = new Transparent();
            }
            return transForm;
        }
        #endregion

        #region Private Member Variables
        /// <summary>
        /// 私有变量
        /// </summary>
        private bool isMouseUp = true;
        /// <summary>
        /// 当前窗体截取的图像
        /// </summary>
        private Bitmap cutBmp;
        /// <summary>
        /// Set on the first left press and never cleared in this class, so later presses do not
        /// move the anchor.
        /// </summary>
        private bool isMouseDown;
        /// <summary>
        /// The handle being dragged: 0 for none and 1 to 8 matching the indices from
        /// GetSpecificPoints; set by SetCursorShape only while no button is down.
        /// </summary>
        private int flag;
        private static Transparent transForm;
        private IContainer components;
        /// <summary>
        /// 对原始矩形图形的保存
        /// </summary>
        private Rectangle originalRect = new Rectangle();
        /// <summary>
        /// 对原始矩形图形的保存
        /// </summary>
        private Rectangle moveRect = new Rectangle();
        #endregion

        #region Public Method
        /// <summary>
        /// 窗体加载时初始化背景图片
        /// </summary>
        public void InitialBackGroundImage()
        {
            // Captures the whole primary screen from the desktop DC at this moment. It becomes the
            // background, so later captures from this form read these frozen pixels, not the live
            // desktop.
            System.Drawing.Bitmap FormBitmap = Window.GetBitmapFromScreen(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, CutScreen.API.User32.GetDesktopWindow(), 0, 0);
            this.BackgroundImage = FormBitmap;
        }
        /// <summary>
        /// 根据某一个点和鼠标点击的位置创建一个矩形
        /// </summary>
        /// <param name="fixPoint">固定点</param>
        /// <param name="mouseLocation">鼠标的位置</param>
        /// <returns>生成的矩形</returns>
        private Rectangle GetNormalizeRectangle(Point fixPoint, Point mouseLocation)
        {
            // Swapping coordinates keeps width and height non-negative whichever side of the fixed
            // point the mouse is on; fixed (50,40) with mouse (20,10) gives a rectangle at (20,10)
            // of size 30×30.
            int fX = fixPoint.X;
            int fY = fixPoint.Y;
            int mX = mouseLocation.X;
            int mY = mouseLocation.Y;
            int temp;
            if (fX > mX)
            {
                temp = fX;
                fX = mX;
                mX = temp;
            }
            if (fY > mY)
            {
                temp = fY;
                fY = mY;
                mY = temp;
            }
            Rectangle rect = new Rectangle(fX, fY, mX - fX, mY - fY);
            return rect;
        }
        /// <summary>
        /// 获得矩形的一些特殊点,包括四个边的中点和四个顶点及原点，第一个点为原点
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Point[] GetSpecificPoints(Rectangle rect)
        {
            // Handles sit at the corners and edge midpoints; for rectangle (10,20,100,50), midX =
            // (10+110)/2 = 60 and midY = (20+70)/2 = 45. Index 0 holds (0,0) only, and every loop
            // over the array in this class starts at 1.
            int midX = (rect.Left + rect.Right) / 2;
            int midY = (rect.Top + rect.Bottom) / 2;
            Point originalPoint = new Point(0, 0);
            Point leftTop = new Point(rect.Left, rect.Top);
            Point midTop = new Point(midX, rect.Top);
            Point rightTop = new Point(rect.Right, rect.Top);
            Point leftMid = new Point(rect.Left, midY);
            Point rightMid = new Point(rect.Right, midY);
            Point leftBottom = new Point(rect.Left, rect.Bottom);
            Point midBottom = new Point(midX, rect.Bottom);
            Point rightBottom = new Point(rect.Right, rect.Bottom);
            Point[] points = new Point[9];
            points[0] = originalPoint;
            points[1] = leftTop;
            points[2] = midTop;
            points[3] = rightTop;
            points[4] = leftMid;
            points[5] = rightMid;
            points[6] = leftBottom;
            points[7] = midBottom;
            points[8] = rightBottom;
            return points;
        }
        /// <summary>
        /// 根据不同的情况重新生成矩形
        /// </summary>
        /// <param name="mousePosition"></param>
        public void ModifyRectangle(Point mousePosition)
        {
            // Each handle case keeps the side or corner opposite the grabbed handle fixed and lets
            // the mouse move the rest; flag 0 stretches a fresh rectangle from originalRect's
            // top-left to the mouse.
            switch (flag)
            {
                case 0:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.X, originalRect.Y),
                        mousePosition);
                    break;
                // Top-left handle: the bottom-right corner stays put.
                case 1:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Right, originalRect.Bottom),
                        mousePosition);
                    break;
                // Top-middle handle: x is pinned to the original left and right, so only the
                // mouse's y is used.
                case 2:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Left, originalRect.Bottom),
                        new Point(originalRect.Right, mousePosition.Y));
                    break;
                case 3:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Left, originalRect.Bottom),
                        mousePosition);
                    break;
                // Left-middle handle: y is pinned to the original top and bottom, so only the
                // mouse's x is used.
                case 4:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Right, originalRect.Top),
                        new Point(mousePosition.X, originalRect.Bottom));
                    break;
                case 5:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Left, moveRect.Top),
                        new Point(mousePosition.X, originalRect.Bottom));
                    break;
                case 6:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Right, originalRect.Top),
                        mousePosition);
                    break;
                // Bottom-middle handle: anchored on the top edge with x pinned to the original
                // span, so only the mouse's y is used.
                case 7:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Right, originalRect.Top),
                        new Point(originalRect.Left, mousePosition.Y));
                    break;
                case 8:
                    moveRect = GetNormalizeRectangle(
                        new Point(originalRect.Left, originalRect.Top),
                        mousePosition);
                    break;
            }
        }
        /// <summary>
        /// 根据不同的情况设置光标的形状
        /// </summary>
        /// <param name="points">一系列特殊点,第一个点为矩形的左上角顶点</param>
        /// <param name="mousePosition">鼠标的当前位置</param>
        public void SetCursorShape(Point[] points, Point mousePosition)
        {
            // Each handle is hit-tested with a 6×6 box centred on it. The first box that contains
            // the mouse sets the cursor and flag and returns; outside all boxes the cross cursor
            // and flag 0 are restored.
            Rectangle smallRect = new Rectangle();
            smallRect.Width = smallRect.Height = SMALLRECTANGLE_SIZE;
            for (int i = 1; i < points.Length; i++)
            {
                smallRect.Location = new Point(points[i].X - 3, points[i].Y - 3);
                if (smallRect.Contains(mousePosition))
                {
                    switch (i)
                    {
                        case 1:
                            Cursor = Cursors.SizeNWSE;
                            flag = 1;
                            return;
                        case 2:
                            Cursor = Cursors.SizeNS;
                            flag = 2;
                            return;
                        case 3:
                            Cursor = Cursors.SizeNESW;
                            flag = 3;
                            return;
                        case 4:
                            Cursor = Cursors.SizeWE;
                            flag = 4;
                            return;
                        case 5:
                            Cursor = Cursors.SizeWE;
                            flag = 5;
                            return;
                        case 6:
                            Cursor = Cursors.SizeNESW;
                            flag = 6;
                            return;
                        case 7:
                            Cursor = Cursors.SizeNS;
                            flag = 7;
                            return;
                        case 8:
                            Cursor = Cursors.SizeNWSE;
                            flag = 8;
                            return;
                    }
                }
            }
            Cursor = Cursors.Cross;
            flag = 0;
        }
        /// <summary>
        /// 在矩形图形周边绘制八个小矩形
        /// </summary>
        /// <param name="g">绘图图形</param>
        /// <param name="rect">当前矩形</param>
        /// <param name="points">矩形的一些特殊点</param>
        public void DrawSmallRectangle(Graphics g, Rectangle rect, Point[] points)
        {
            // Draws the same 6×6 boxes that SetCursorShape hit-tests, so what is seen matches what
            // can be grabbed.
            Rectangle smallRect = new Rectangle();
            smallRect.Width = smallRect.Height = SMALLRECTANGLE_SIZE;
            for (int i = 1; i < points.Length; i++)
            {
                smallRect.Location = new Point(points[i].X - 3, points[i].Y - 3);
                g.FillRectangle(Brushes.Green, smallRect);
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// 实现了对矩形图形的拖拽,大小改变操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Transparent_MouseDown(object sender, MouseEventArgs e)
        {
            //判断是否是左键按下
            if (e.Button == MouseButtons.Left)
            {
                // Only the first left press places both rectangles at the press point, because
                // isMouseDown stays true afterwards.
                if (!isMouseDown)
                {
                    originalRect.Location = e.Location;
                    moveRect.Location = e.Location;
                    isMouseDown = true;
                    isMouseUp = false;
                }
            }
        }
        /// <summary>
        /// 在鼠标的移动过程中实现了大小的不停变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Transparent_MouseMove(object sender, MouseEventArgs e)
        {
            //判断是否是左键按下
            if (e.Button == MouseButtons.Left)
            {
                // Refresh repaints the background image and so erases the previous outline. The
                // new outline is drawn through CreateGraphics and is not kept, so any repaint
                // removes it.
                Refresh();
                using (Graphics g = CreateGraphics())
                {
                    // With no handle grabbed, the rectangle changes only during the drag that
                    // MouseDown started. isMouseUp stays true after the first release, so from
                    // then on only handle drags reshape the selection.
                    if (flag == 0)
                    {
                        if (isMouseDown && !isMouseUp)
                        {
                            ModifyRectangle(e.Location);
                        }
                    }
                    else
                    {
                        ModifyRectangle(e.Location);
                    }
                    Point[] points = GetSpecificPoints(moveRect);
                    g.DrawRectangle(Pens.Green, moveRect);
                    DrawSmallRectangle(g, moveRect, points);
                }
            }
            else if (e.Button == MouseButtons.None)
            {
                // With no button down, hovering picks the handle and cursor for the next drag.
                Point[] points = GetSpecificPoints(moveRect);
                SetCursorShape(points, e.Location);
            }
        }
        private void Transparent_MouseUp(object sender, MouseEventArgs e)
        {
            //判断是否是左键按下
            if (e.Button == MouseButtons.Left)
            {
                // Committing moveRect makes it the anchor that ModifyRectangle resizes from on the
                // next drag.
                originalRect = moveRect;
                isMouseUp = true;
            }
        }
        /// <summary>
        /// 按下ESC键关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Transparent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        /// <summary>
        /// 如果按下右键则关闭,并产生一个OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Transparent_MouseClick(object sender, MouseEventArgs e)
        {
            // Closes with OK without capturing, so CutBitmap holds whatever an earlier
            // double-click stored, or null.
            if (e.Button == MouseButtons.Right)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        /// <summary>
        /// 实现了双击进行确定截取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Transparent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Refresh and DoEvents repaint the plain background first so the green outline and
                // handles are not in the capture.
                Refresh();
                Application.DoEvents();
                // Reads from this form's own window DC. With no border, the window and client
                // origins coincide, so moveRect's client coordinates index the frozen screenshot
                // directly.
                cutBmp = Window.GetBitmapFromScreen(0, 0, moveRect.Width, moveRect.Height, Handle,
                    moveRect.Left, moveRect.Top);
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 395);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Transparent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Transparent_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Transparent_MouseClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Transparent_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Transparent_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Transparent_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Transparent_MouseDown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
