/*
 * Implements a small topmost dialog for picking a window by dragging from its label. A left
 * MouseDown arms picking. MouseMove finds the window under the cursor, outlines it and restores
 * the window outlined before. MouseUp hides the dialog, waits for repaints, captures the picked
 * window into CapturedBitmap and closes with OK. _lastHandle carries the picked window from the
 * moves to the release. A release over this dialog or over no window leaves the dialog open and
 * CapturedBitmap null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CutScreen.HelpClass;

namespace CutScreen.Frm
{
    /// <summary>
    /// 抓取窗口：按住鼠标拖到要抓取的窗口上，松开鼠标即抓取该窗口
    /// </summary>
    public class FromWindowCap : Form
    {
        private IContainer components = null;
        private Label lblTip;

        /// <summary>
        /// 鼠标当前所在的窗口
        /// </summary>
        private IntPtr _lastHandle = IntPtr.Zero;
        /// <summary>
        /// True only between a left-button MouseDown and the next MouseUp. The label holds mouse
        /// capture while the button is down, so moves keep arriving when the cursor is over other
        /// windows.
        /// </summary>
        private bool _isPicking;

        /// <summary>
        /// 抓取的窗口图像，未抓取时为 null
        /// </summary>
        public Bitmap CapturedBitmap { get; private set; }

        public FromWindowCap()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTip = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.Cursor = System.Windows.Forms.Cursors.Cross;
            this.lblTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTip.Location = new System.Drawing.Point(0, 0);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(300, 80);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "在此按住鼠标左键，拖动到要抓取的窗口上，松开鼠标即抓取该窗口。";
            this.lblTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblTip_MouseDown);
            this.lblTip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblTip_MouseMove);
            this.lblTip.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblTip_MouseUp);
            // 
            // FromWindowCap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.Controls.Add(this.lblTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FromWindowCap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "抓取窗口";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private void lblTip_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _isPicking = true;
            }
        }

        /// <summary>
        /// 拖动时描绘鼠标下的窗口，并恢复刚离开的窗口
        /// </summary>
        private void lblTip_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isPicking)
            {
                return;
            }

            IntPtr handle = Window.GetWindowHandleFromCurPosition(Control.MousePosition);
            // FromChildHandle finds a control only for handles in this process. A result whose
            // form is this dialog means the cursor is over the dialog itself.
            Control control = Control.FromChildHandle(handle);
            if (control != null && control.FindForm() == this)
            {
                // 不抓取本窗口
                handle = IntPtr.Zero;
            }

            // Redrawing happens only when the window under the cursor changes, not on every move,
            // which avoids repeated outlining of the same window.
            if (handle != _lastHandle)
            {
                if (_lastHandle != IntPtr.Zero)
                {
                    // Repainting the previous window erases the outline drawn on it.
                    Window.RedrawWindow(_lastHandle);
                }
                Window.DrawWindowRect(handle);
                _lastHandle = handle;
            }
        }

        /// <summary>
        /// 松开鼠标时抓取选中的窗口
        /// </summary>
        private void lblTip_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_isPicking)
            {
                return;
            }
            _isPicking = false;
            // The handle is zero when the button was released over this dialog or before any
            // qualifying move, so nothing is captured.
            if (_lastHandle == IntPtr.Zero)
            {
                return;
            }
            // The outline is removed before capture so it does not appear in the bitmap.
            Window.RedrawWindow(_lastHandle);

            // 隐藏本窗口，等待其他窗口重绘完成
            this.Hide();
            // The first DoEvents processes the hide. The sleep gives other processes time to
            // repaint the uncovered area. The second DoEvents handles the messages that arrived
            // meanwhile.
            Application.DoEvents();
            Thread.Sleep(300);
            Application.DoEvents();

            this.CapturedBitmap = Window.CutWindowBmp(_lastHandle);
            // Close is also called so the form closes whether it was shown modally or not.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
