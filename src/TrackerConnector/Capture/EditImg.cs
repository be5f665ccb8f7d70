/*
 * Shows a captured bitmap at full size in a scrolling panel, lets the user draw red freehand lines
 * on it with the left mouse button, and uploads the marked image as a PNG attachment to the item
 * whose code is typed in. Drawing writes straight into the bitmap passed to the constructor, which
 * the PictureBox also displays, so the caller's bitmap is changed and the upload sends what is on
 * screen. Uploading first asks the server whether it is allowed and only then sends the file, both
 * calls taking the login name and password after DES encryption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace TrackerConnector.Capture
{
    /// <summary>
    /// 编辑抓取的图片，并作为附件上传到事务
    /// </summary>
    public class EditImg : Form
    {
        private IContainer components = null;
        private Panel panelImage;
        private PictureBox pictureBox1;
        private Panel panelUpload;
        private Label label1;
        private TextBox txtProblemCode;
        private Label label2;
        private TextBox txtDescription;
        private Button btnUpload;
        private Button btnClose;

        /// <summary>
        /// Shared by the PictureBox and the drawing code; not copied, so the caller's bitmap
        /// receives the marks.
        /// </summary>
        private Bitmap _bitmap;
        private Config _config;
        /// <summary>
        /// Start of the next line segment; set on every mouse press and moved to the end of each
        /// drawn segment.
        /// </summary>
        private Point _lastPoint;

        public EditImg(Bitmap bitmap, Config config)
        {
            InitializeComponent();
            _bitmap = bitmap;
            _config = config;
            pictureBox1.Image = _bitmap;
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
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelUpload = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProblemCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelImage
            // 
            this.panelImage.AutoScroll = true;
            this.panelImage.Controls.Add(this.pictureBox1);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 0);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(640, 420);
            this.panelImage.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // panelUpload
            // 
            this.panelUpload.Controls.Add(this.label1);
            this.panelUpload.Controls.Add(this.txtProblemCode);
            this.panelUpload.Controls.Add(this.label2);
            this.panelUpload.Controls.Add(this.txtDescription);
            this.panelUpload.Controls.Add(this.btnUpload);
            this.panelUpload.Controls.Add(this.btnClose);
            this.panelUpload.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelUpload.Location = new System.Drawing.Point(0, 420);
            this.panelUpload.Name = "panelUpload";
            this.panelUpload.Size = new System.Drawing.Size(640, 60);
            this.panelUpload.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "事务编码：";
            // 
            // txtProblemCode
            // 
            this.txtProblemCode.Location = new System.Drawing.Point(12, 27);
            this.txtProblemCode.Name = "txtProblemCode";
            this.txtProblemCode.Size = new System.Drawing.Size(100, 21);
            this.txtProblemCode.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(124, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "说明：";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(124, 27);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(330, 21);
            this.txtDescription.TabIndex = 3;
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(466, 26);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 4;
            this.btnUpload.Text = "上传";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(553, 26);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // EditImg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelUpload);
            this.Name = "EditImg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑并上传图片";
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelUpload.ResumeLayout(false);
            this.panelUpload.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 按下左键开始在图片上标记
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Recorded for any button, but only a left-button drag draws from it.
            _lastPoint = e.Location;
        }

        /// <summary>
        /// 按住左键拖动时用红笔标记
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // AutoSize mode places the picture unscaled at the box's top-left, so mouse
            // coordinates are bitmap pixel coordinates.
            if (e.Button == MouseButtons.Left)
            {
                using (Graphics g = Graphics.FromImage(_bitmap))
                using (Pen pen = new Pen(Color.Red, 3))
                {
                    g.DrawLine(pen, _lastPoint, e.Location);
                }
                _lastPoint = e.Location;
                // The PictureBox does not know its image changed; without this the new line stays
                // invisible until the next repaint.
                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// 将标记后的图片作为附件上传到事务
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            string problemCode = txtProblemCode.Text.Trim();
            if (string.IsNullOrEmpty(problemCode))
            {
                MessageBox.Show("请输入事务编码！");
                return;
            }

            try
            {
                ApiWrapper api = new ApiWrapper(_config.URL, _config.LoginName, _config.Password);
                // Both credentials go through the same key before every call; a key shorter than 8
                // characters would throw inside EncryptDES.
                string loginName = Enc.EncryptDES(_config.LoginName, "abcdefgh");
                string password = Enc.EncryptDES(_config.Password, "abcdefgh");
                string result = api.CanUploadFile(loginName, password, problemCode);
                // Only the exact reply YES allows the upload; any other reply skips it and is
                // shown below as the reason.
                if (result == "YES")
                {
                    MemoryStream stream = new MemoryStream();
                    _bitmap.Save(stream, ImageFormat.Png);
                    // The name is the current local time as 14 digits plus .png; the description
                    // is sent untrimmed.
                    result = api.UploadFile(loginName, password, problemCode,
                        DateTime.Now.ToString("yyyyMMddHHmmss") + ".png", txtDescription.Text, stream.ToArray());
                }
                // Covers a refusal from either call, and the form stays open so the user can
                // retry.
                if (result != "YES")
                {
                    MessageBox.Show("无法上传：" + result);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a network or encryption failure, lands here and leaves
                // the form open.
                MessageBox.Show("无法链接服务器，错误：" + ex.Message);
                return;
            }

            MessageBox.Show("上传成功！");
            // OK tells a caller using ShowDialog that the upload succeeded; closing with the
            // button gives Cancel instead.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
