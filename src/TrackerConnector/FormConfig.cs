/*
 * Settings dialog for the server address, login, password, browser path and notification options,
 * plus a checkbox that toggles autostart in the registry. Current values come in through the
 * constructor and are read back through read-only properties. DialogResult becomes OK only after
 * the credentials pass a HelloWorld call to the server's connector service. The autostart checkbox
 * writes to the registry on each change, whether or not the dialog is later confirmed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using TrackerConnector.TrackerService;

namespace TrackerConnector
{
    public class FormConfig : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox txtUrl;
        private Label label2;
        private Label label3;
        private TextBox txtLoginName;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox chkAutoStart;
        private CheckBox chkOpenMyIssue;
        private CheckBox chkAlertWhenHaveNotification;
        private CheckBox chkAlertWhenHaveIssue;
        private CheckBox chkAutoPopup;
        private TextBox txtExplorerApp;
        private Label label4;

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
            this.label1 = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLoginName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkAutoStart = new System.Windows.Forms.CheckBox();
            this.chkOpenMyIssue = new System.Windows.Forms.CheckBox();
            this.chkAlertWhenHaveNotification = new System.Windows.Forms.CheckBox();
            this.chkAlertWhenHaveIssue = new System.Windows.Forms.CheckBox();
            this.chkAutoPopup = new System.Windows.Forms.CheckBox();
            this.txtExplorerApp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "CyneLia网址：";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(12, 27);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(372, 21);
            this.txtUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "登录名：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "密码：";
            // 
            // txtLoginName
            // 
            this.txtLoginName.Location = new System.Drawing.Point(12, 66);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new System.Drawing.Size(372, 21);
            this.txtLoginName.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(12, 105);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(372, 21);
            this.txtPassword.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(186, 302);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(309, 302);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Location = new System.Drawing.Point(11, 177);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(96, 16);
            this.chkAutoStart.TabIndex = 8;
            this.chkAutoStart.Text = "开机自动启动";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            this.chkAutoStart.CheckedChanged += new System.EventHandler(this.chkAutoStart_CheckedChanged);
            // 
            // chkOpenMyIssue
            // 
            this.chkOpenMyIssue.AutoSize = true;
            this.chkOpenMyIssue.Location = new System.Drawing.Point(11, 199);
            this.chkOpenMyIssue.Name = "chkOpenMyIssue";
            this.chkOpenMyIssue.Size = new System.Drawing.Size(216, 16);
            this.chkOpenMyIssue.TabIndex = 9;
            this.chkOpenMyIssue.Text = "启动时打开“提交给我的事务”列表";
            this.chkOpenMyIssue.UseVisualStyleBackColor = true;
            // 
            // chkAlertWhenHaveNotification
            // 
            this.chkAlertWhenHaveNotification.AutoSize = true;
            this.chkAlertWhenHaveNotification.Location = new System.Drawing.Point(11, 221);
            this.chkAlertWhenHaveNotification.Name = "chkAlertWhenHaveNotification";
            this.chkAlertWhenHaveNotification.Size = new System.Drawing.Size(216, 16);
            this.chkAlertWhenHaveNotification.TabIndex = 10;
            this.chkAlertWhenHaveNotification.Text = "当有未查看的通知时，闪烁通知图标";
            this.chkAlertWhenHaveNotification.UseVisualStyleBackColor = true;
            this.chkAlertWhenHaveNotification.CheckedChanged += new System.EventHandler(this.chkAlertWhenHaveNotification_CheckedChanged);
            // 
            // chkAlertWhenHaveIssue
            // 
            this.chkAlertWhenHaveIssue.AutoSize = true;
            this.chkAlertWhenHaveIssue.Location = new System.Drawing.Point(11, 244);
            this.chkAlertWhenHaveIssue.Name = "chkAlertWhenHaveIssue";
            this.chkAlertWhenHaveIssue.Size = new System.Drawing.Size(228, 16);
            this.chkAlertWhenHaveIssue.TabIndex = 11;
            this.chkAlertWhenHaveIssue.Text = "当有未处理完的事务时，闪烁通知图标";
            this.chkAlertWhenHaveIssue.UseVisualStyleBackColor = true;
            // 
            // chkAutoPopup
            // 
            this.chkAutoPopup.AutoSize = true;
            this.chkAutoPopup.Location = new System.Drawing.Point(11, 267);
            this.chkAutoPopup.Name = "chkAutoPopup";
            this.chkAutoPopup.Size = new System.Drawing.Size(192, 16);
            this.chkAutoPopup.TabIndex = 12;
            this.chkAutoPopup.Text = "有新通知时，自动弹出通知窗口";
            this.chkAutoPopup.UseVisualStyleBackColor = true;
            // 
            // txtExplorerApp
            // 
            this.txtExplorerApp.Location = new System.Drawing.Point(14, 144);
            this.txtExplorerApp.Name = "txtExplorerApp";
            this.txtExplorerApp.Size = new System.Drawing.Size(372, 21);
            this.txtExplorerApp.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(269, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "浏览器（浏览器程序的完整路径，留空为默认）：";
            // 
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 337);
            this.Controls.Add(this.txtExplorerApp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkAutoPopup);
            this.Controls.Add(this.chkAlertWhenHaveIssue);
            this.Controls.Add(this.chkAlertWhenHaveNotification);
            this.Controls.Add(this.chkOpenMyIssue);
            this.Controls.Add(this.chkAutoStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtLoginName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public FormConfig(string url, string loginname, string password, bool openMyIssues, bool alertWhenHaveIssue, bool alertWhenHaveNotification, bool autoPopup, string explorerApp)
        {
            InitializeComponent();
            txtUrl.Text = url;
            txtLoginName.Text = loginname;
            txtPassword.Text = password;
            // The handler is detached while the checkbox is set from the registry, so showing the
            // current state does not call RunWhenStart and rewrite the Run entry; it is attached
            // again so that later clicks by the user do.
            chkAutoStart.CheckedChanged -= new EventHandler(this.chkAutoStart_CheckedChanged);
            chkAutoStart.Checked = IsAutoStart();
            chkAutoStart.CheckedChanged += new EventHandler(this.chkAutoStart_CheckedChanged);
            chkOpenMyIssue.Checked = openMyIssues;
            chkAlertWhenHaveIssue.Checked = alertWhenHaveIssue;
            chkAlertWhenHaveNotification.Checked = alertWhenHaveNotification;
            chkAutoPopup.Checked = autoPopup;
            txtExplorerApp.Text = explorerApp;
        }

        /// <summary>
        /// Only checks that a value named TrackerConnector exists under the machine-wide Run key,
        /// not what it contains. Any exception counts as false, including a missing key, where
        /// OpenSubKey returns null and the call on it throws.
        /// </summary>
        public bool IsAutoStart()
        {
            try
            {
                RegistryKey localKey = Registry.LocalMachine;
                using (RegistryKey run = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
                {
                    if (run.GetValue("TrackerConnector") != null)
                        return true;
                    else
                        return false;
                }
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// CreateSubKey opens the Run key or creates it if it is absent; Started true stores path
        /// under name so the program is launched at logon, and false removes the value.
        /// </summary>
        public static void RunWhenStart(bool Started, string name, string path)
        {
            try
            {
                RegistryKey localKey = Registry.LocalMachine;
                RegistryKey run = localKey.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                if (Started == true)
                {
                    try
                    {
                        run.SetValue(name, path);
                        run.Close();
                    }
                    catch (Exception e)
                    {
                        // A failure to write the value is shown to the user, and the autostart
                        // state is left as it was.
                        MessageBox.Show(e.Message.ToString(), "TrackerConnector", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    try
                    {
                        // DeleteValue throws when the value does not exist; the empty catch makes
                        // unchecking harmless in that case.
                        run.DeleteValue(name);
                        run.Close();
                    }
                    catch (Exception) { }

                }
            }
            catch (Exception err)
            {
                // Reached when the key itself cannot be opened or created.
                MessageBox.Show("无法保存选项！" + err.Message.ToString(), "TrackerConnector", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtUrl.Text.Trim().EndsWith("/"))
                txtUrl.Text = txtUrl.Text.Trim().TrimEnd('/');

            connector conn;

            // All three fields must be non-blank after trimming; the browser path may stay empty.
            if (string.IsNullOrEmpty(txtUrl.Text.Trim()) || string.IsNullOrEmpty(txtLoginName.Text.Trim()) || string.IsNullOrEmpty(txtPassword.Text.Trim()))
            {
                MessageBox.Show("请输入值！");
                return;
            }

            try
            {
                conn = new connector();
                conn.Url = txtUrl.Text.Trim() + Client.ConnectorFile;

                // The login name and the password are each passed through Enc.EncryptDES with the
                // same key before the call; only the exact reply "YES" is accepted, and any other
                // reply counts as bad credentials.
                string result = conn.HelloWorld(Enc.EncryptDES(txtLoginName.Text.Trim(), "abcdefgh"), Enc.EncryptDES(txtPassword.Text.Trim(), "abcdefgh"));
                if (result != "YES")
                {
                    MessageBox.Show("账号或密码不正确！");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Network or service errors keep the dialog open and show the exception message.
                MessageBox.Show("无法链接服务器，错误：" + ex.Message);
                return;
            }


            // Reached only after the server accepted the credentials.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// These properties return the control text as typed; apart from the slash trimming in
        /// btnOK_Click no trimming is applied, so values can differ by surrounding spaces from what
        /// was checked.
        /// </summary>
        public string URL
        {

            get { return txtUrl.Text; }

        }

        public string LoginName
        {
            get { return txtLoginName.Text; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public bool OpenMyIssues
        {
            get { return chkOpenMyIssue.Checked; }
        }

        public bool AlertWhenHaveIssue
        {
            get { return chkAlertWhenHaveIssue.Checked; }
        }

        public bool AlertWhenHaveNotification
        {
            get { return chkAlertWhenHaveNotification.Checked; }
        }

        public bool AutoPopup
        {
            get { return chkAutoPopup.Checked; }
        }

        public string ExplorerApp
        {
            get { return txtExplorerApp.Text; }
        }

        /// <summary>
        /// Adds or removes the Run entry at once, using the running executable's path.
        /// </summary>
        private void chkAutoStart_CheckedChanged(object sender, EventArgs e)
        {
            RunWhenStart(chkAutoStart.Checked, "TrackerConnector", Application.ExecutablePath);
        }

        private void chkAlertWhenHaveNotification_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
