/*
 * Runs a tray-resident desktop helper for a web issue tracker. On load it reads the saved
 * settings, or shows the settings dialog; it then gives the URL, login name and password to a
 * Client, subscribes to the client's status, notification and pending-issue events, and starts it.
 * Those events can arrive off the UI thread, so each handler re-invokes itself on the form before
 * touching controls. Issues marked read live only in the _doNotNotifyIssues map, keyed by problem
 * ID, and notifications marked read live in their NotifyItem.IsNewArrival flag. A one-second timer
 * reads both to animate the tray icon, while opening an issue launches the browser through
 * Config.OpenUrl and clears both kinds of unread state for that problem.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using Microsoft.Win32;

using CutScreen.HelpClass;
using CutScreen.Frm;
using System.Runtime.InteropServices;
using TrackerConnector.Capture;
using TrackerConnector.Properties;
using System.IO;
using CutScreen.API;

namespace TrackerConnector
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Win32 FlashWindow from user32; with bInvert true it toggles the caption and taskbar
        /// button once to draw attention without stealing focus.
        /// </summary>
        [DllImport("user32.dll")]  
        public static extern bool FlashWindow(IntPtr   hWnd, bool bInvert);

        /// <summary>
        /// Holds the URL, credentials and alert switches; Load and Save persist it, and
        /// ChangeConfig copies the dialog's values into it.
        /// </summary>
        private Config _config = new Config();      // 本软件的配置类
        /// <summary>
        /// Created in FormMain_Load rather than the constructor, so every handler that calls it,
        /// including the timer tick, relies on Load having run.
        /// </summary>
        private Client _client;
        private DataSet _pendingIssueSet;
        /// <summary>
        /// Maps a problem ID to the LastTime it had when marked read; a refresh with a different
        /// LastTime drops the entry, so a later server update makes the issue unread again.
        /// </summary>
        private IDictionary<int, System.DateTime> _doNotNotifyIssues = new Dictionary<int, System.DateTime>();

        // 截屏相关
        private Transparent frmTrans = null;

        /// <summary>
        /// 自动构造函数
        /// </summary>
        public FormMain()
        {
            // Builds the controls, wires their events and enables timerChangeIcon.
            InitializeComponent();
        }

        /// <summary>
        /// 程序开始工作前的初始化
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // 初始化通讯员接口
            _client = new Client();

            // 加载配置
            if (_config.Load())
            {
                // Credentials go to the client here only when the settings loaded; on the other
                // path ChangeConfig hands them over itself after OK.
                _client.SetApiParams(
                    _config.URL,
                    _config.LoginName,
                    _config.Password);
            }
            else // 未找到配置文件或者配置文件错误，弹出配置窗口。
            {
                // ChangeConfig returns false when the dialog is cancelled, leaving no usable
                // settings.
                if (!ChangeConfig())
                {
                    // 用户取消了配置，该程序应该无工作可做...咯，退出得了。
                    Application.Exit();
                    // Returning here keeps the events from being wired and the client from
                    // starting after exit was requested.
                    return;
                }
            }

            // The OpenMyIssue option opens the configured home page at startup by reusing the
            // tray-menu handler.
            if (_config.OpenMyIssue)
            {
                this.等待我处理的事务ToolStripMenuItem_Click(this, EventArgs.Empty);
            }

            // Subscribing before Run means events raised as soon as the client starts already
            // reach the form.
            _client.ClientStatusChanged += new ClientEventHandler(this.OnClientStatusChanged);
            _client.NewNotifyEvent += new ClientEventHandler(this.OnClientNewNotify);
            _client.MyIssueRefreshEvent += new ClientEventHandler(this.OnClientMyIssueChanged);

            // Starts the client's work; Stop is called on a real close or on confirmed exit.
            _client.Run();
        }

        /// <summary>
        /// 程序结束时，停止所有的线程
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close (close box, Alt+F4) is cancelled and turned into hiding to the
            // tray; Application.Exit or a system shutdown falls through to real shutdown.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                HideWindow();
                return;
            }

            // Hiding the tray icon before stopping the client keeps a stale icon from lingering in
            // the notification area after the process ends.
            this.notifyIcon1.Visible = false;
            this._client.Stop();
        }

        /// <summary>
        /// 当通讯员状态改变时，刷新托盘图标提示，
        /// 并在主界面状态栏显示对应信息
        /// </summary>
        private void OnClientStatusChanged(object sender, ClientEventArgs clientEventArgs)
        {
            // 焦渎数据交给主线程处理
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the client's thread waits until the UI thread has
                // handled the same arguments through this method.
                ClientEventProcessorFunc invokeDelegater = OnClientStatusChanged;
                this.Invoke(invokeDelegater, new object[] { sender, clientEventArgs });
                return;
            }

            // The status bar shows the login name, last operation time and message, turning red
            // when the last operation failed.
            StringBuilder sb = new StringBuilder(100);            // 状态栏文本
            sb.Append("当前用户:" + _config.LoginName);

            ClientStatus clientStatus = _client.GetStatus();
            sb.Append("  上次更新：" + clientStatus.LastOperationTime);
            sb.Append("  " + clientStatus.LastOperationMessage);
            statusLabel1.Text = sb.ToString();
            if (!clientStatus.LastOperationSuccess)
            {
                statusLabel1.ForeColor = Color.Red;
            }
            else
            {
                statusLabel1.ForeColor = Color.Black;
            }

            // 刷新图标提示
            StringBuilder sb2 = new StringBuilder();
            // The tray tooltip lists update time, pending count and unread notifications on
            // success, or the error message on failure.
            sb2.Append("CyneLia桌面助手\n");
            if (clientStatus.LastOperationSuccess)
            {
                sb2.AppendLine("数据更新时间：" + clientStatus.LastOperationTime.ToString("HH:mm:ss"));
                // More than 99 pending rows are shown as 99+, which keeps the tooltip short.
                sb2.AppendLine("待办事务：" + (listViewMyIssues.Items.Count > 99 ? "99+" : listViewMyIssues.Items.Count.ToString()));
                sb2.AppendLine("未读通知消息：" + this.GetUnreadedNotifyCount());
            }
            else
            {
                sb2.AppendLine("获取数据异常：" + clientStatus.LastOperationMessage);
            }
            string notifyIconTipString = sb2.ToString();

            // 图标提示不能超过63个字符
            if (notifyIconTipString.Length > 63)
            {
                // NotifyIcon rejects tooltip text longer than 63 characters, so the text is cut
                // rather than letting the setter throw.
                notifyIconTipString = notifyIconTipString.Substring(0, 63);
            }
            notifyIcon1.Text = notifyIconTipString;
        }

        /// <summary>
        /// 当有新的通知时，在通知列表中添加一行
        /// </summary>
        private void OnClientNewNotify(object sender, ClientEventArgs clientEventArgs)
        {
            // 焦渎数据交给主线程处理
            if (this.InvokeRequired)
            {
                ClientEventProcessorFunc invokeDelegater = OnClientNewNotify;
                this.Invoke(invokeDelegater, new object[] { sender, clientEventArgs });
                return;
            }

            // For this event Data1 carries the batch of new NotifyItem objects.
            IList<NotifyItem> items = (IList<NotifyItem>)clientEventArgs.Data1;

            foreach (NotifyItem item in items)
            {
                // Each row is inserted at the top, so the newest is first; for a batch [A, B], B
                // ends up above A.
                ListViewItem lvItem = listViewNotify.Items.Insert(0, item.EventTime.ToShortTimeString());
                lvItem.Tag = item;
                // Image 0 of imageList1 is the entry keyed icon_mailnotify.gif.
                lvItem.ImageIndex = 0;

                // Problem notifications fill sender, translated event type, code.title, state and
                // assignee; other messages fill sender, message type and text plus two blank cells
                // so every row has six cells.
                if (item.IsProblemNotify)
                {
                    lvItem.SubItems.Add(item.SenderName);
                    lvItem.SubItems.Add(ApiWrapper.TranslateEventType(item.EventType));
                    lvItem.SubItems.Add(item.ProblemCode + "." + item.Title);
                    lvItem.SubItems.Add(item.ProblemState);
                    lvItem.SubItems.Add(item.Assignee);

                    if (item.IsAssignee)
                    {
                        // The time cell turns red when item.IsAssignee is set.
                        lvItem.SubItems[0].ForeColor = Color.Red;
                    }
                }
                else
                {
                    lvItem.SubItems.Add(item.SenderName);
                    lvItem.SubItems.Add(item.MsgType);
                    lvItem.SubItems.Add(item.Message);
                    lvItem.SubItems.Add("");
                    lvItem.SubItems.Add("");
                }
                // Bold marks the row as unread; SetNotifyListViewItemReaded removes it.
                lvItem.Font = new Font(lvItem.Font, FontStyle.Bold);
            }

            listViewNotify.Focus();
            // The count includes read and unread rows alike.
            lblNotifications.Text = "通知消息(" + listViewNotify.Items.Count + ")";

            // With AutoPopup the window is restored and flashed; the balloon and sound below
            // happen whether or not AutoPopup is set.
            if (_config.AutoPopup)
            {
                ShowWindow();
                FlashWindow(this.Handle, true); 
            }
            
            notifyIcon1.ShowBalloonTip(100, "CyneLia桌面助手", "有新的通知消息", ToolTipIcon.Info);
            this.PlaySound();
        }

        /// <summary>
        /// Returns an empty string for null or DBNull, month-day hour:minute for a value in the
        /// current year, and adds the four-digit year otherwise; the value must be a DateTime.
        /// </summary>
        private string GetDateString(object data)
        {
            if (data == DBNull.Value || data == null)
            {
                return "";
            }
            System.DateTime d = (System.DateTime)data;
            if (d.Year == DateTime.Now.Year)
            {
                return d.ToString("MM-dd HH:mm");
            }
            else
            {
                return d.ToString("yyyy-MM-dd HH:mm");
            }
        }

        /// <summary>
        /// 待办事务更新时，刷新待办事务列表
        /// </summary>
        private void OnClientMyIssueChanged(object sender, ClientEventArgs clientEventArgs)
        {
            // 焦渎数据交给主线程处理
            if (this.InvokeRequired)
            {
                ClientEventProcessorFunc invokeDelegater = OnClientMyIssueChanged;
                this.Invoke(invokeDelegater, new object[] { sender, clientEventArgs });
                return;
            }

            // The list is rebuilt from scratch on every refresh, which also clears any selection.
            listViewMyIssues.Items.Clear();

            // For this event Data1 carries a DataSet whose first table holds the pending issues.
            DataSet dataSet = (DataSet)clientEventArgs.Data1;

            // The optional columns are checked once per refresh; missing ones give blank cells so
            // every row keeps seven cells matching the headers.
            bool isContainColumnLastUser = dataSet.Tables[0].Columns.Contains("LastUserName");
            bool isContainColumnCreateUser = dataSet.Tables[0].Columns.Contains("CreateUserName");
            bool isContainColumnCreateTime = dataSet.Tables[0].Columns.Contains("CreateTime");

            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                ListViewItem lvItem = listViewMyIssues.Items.Add(dr["ProblemCode"].ToString());

                // 识别是否在忽略集合中
                IssueItemTag tag = new IssueItemTag();
                // ProblemID is cast straight to int, and a DBNull LastTime becomes
                // DateTime.MinValue so it can be compared with the stored read times.
                tag.ProblemID = (int)dr["ProblemID"];
                tag.LastTime = (dr["LastTime"] == DBNull.Value ? DateTime.MinValue : (DateTime)dr["LastTime"]);

                // A read mark survives only while LastTime is unchanged: marked read at T1, the
                // server now reports T2, so the entry is removed and the row turns black again;
                // entries for problems absent from this refresh stay in the map.
                if (_doNotNotifyIssues.ContainsKey(tag.ProblemID))
                {
                    // 如果最后操作时间不一致，则不是同一个没读的事务，删除集合对应项
                    if (_doNotNotifyIssues[tag.ProblemID] != tag.LastTime)
                    {
                        _doNotNotifyIssues.Remove(tag.ProblemID);
                    }
                }

                lvItem.Tag = tag;

                // Image 1 of imageList1 is the entry keyed problem_open.gif.
                lvItem.ImageIndex = 1;
                lvItem.SubItems.Add(dr["Title"].ToString());
                lvItem.SubItems.Add(dr["ProblemStateName"].ToString());
                if (isContainColumnLastUser)
                {
                    lvItem.SubItems.Add(dr["LastUserName"].ToString());
                }
                else
                {
                    lvItem.SubItems.Add("");
                }
                lvItem.SubItems.Add(this.GetDateString(dr["LastTime"]));
                lvItem.SubItems.Add(isContainColumnCreateUser ? dr["CreateUserName"].ToString() : "");
                lvItem.SubItems.Add(isContainColumnCreateTime ? this.GetDateString(dr["CreateTime"]) : "");
            }

            // 调整列宽

            int[] columnIndexArray = new int[] { 0, 2, 3, 4, 5, 6 };
            // Every column except the title (index 1) is sized to its content, while the title
            // keeps its designer width of 208.
            foreach (int columnIndex in columnIndexArray)
            {
                listViewMyIssues.Columns[columnIndex].AutoResize(
                    ColumnHeaderAutoResizeStyle.ColumnContent);
            }

            // Exactly 100 rows show as 99+ and any other count is shown as is; after this the rows
            // are recoloured from the read map.
            lblPendingIssues.Text = (listViewMyIssues.Items.Count == 100
                ? "待办事务(99+)" : "待办事务(" + listViewMyIssues.Items.Count + ")");

            // 更新事务提醒记录
            this.UpdateIssueListNotifyState();
        }

        /// <summary>
        /// 修改配置选项
        /// </summary>
        /// <returns>用户是否点击确定完成了操作</returns>
        private bool ChangeConfig()
        {
            // The dialog starts filled with the current settings.
            FormConfig formConfig = new FormConfig(
                _config.URL,
                _config.LoginName,
                _config.Password,
                _config.OpenMyIssue,
                _config.AlertWhenHaveIssue,
                _config.AlertWhenHaveNotification,
                _config.AutoPopup,
                _config.ExplorerApp);

            if (formConfig.ShowDialog() == DialogResult.OK)
            {
                // Text fields are trimmed, then the settings are saved and handed to the client in
                // that order.
                _config.URL = formConfig.URL.Trim();
                _config.LoginName = formConfig.LoginName.Trim();
                _config.Password = formConfig.Password.Trim();
                _config.OpenMyIssue = formConfig.OpenMyIssues;
                _config.AlertWhenHaveIssue = formConfig.AlertWhenHaveIssue;
                _config.AlertWhenHaveNotification = formConfig.AlertWhenHaveNotification;
                _config.AutoPopup = formConfig.AutoPopup;
                _config.ExplorerApp = formConfig.ExplorerApp;

                _config.Save();
                _client.SetApiParams(
                    _config.URL,
                    _config.LoginName,
                    _config.Password);

                return true;
            }

            // A cancelled dialog leaves both _config and the client untouched.
            return false;
        }

        /// <summary>
        /// 隐藏主窗口
        /// </summary>
        private void HideWindow()
        {
            // Turning off ShowInTaskbar and hiding leaves only the tray icon, and the balloon
            // tells the user how to bring the window back.
            ShowInTaskbar = false;
            Hide();

            notifyIcon1.ShowBalloonTip(300, "CyneLia桌面助手", "主窗口已隐藏，双击本图标打开。", ToolTipIcon.Info);
        }

        /// <summary>
        /// 显示主窗口
        /// </summary>
        private void ShowWindow()
        {
            // An already visible, normal window only flashes; a minimized one is normally hidden
            // already by FormMain_SizeChanged, so it takes the restore path.
            if (this.Visible && this.WindowState == FormWindowState.Normal)
            {
                FlashWindow(this.Handle, true); 
                return;
            }
            // Show comes before setting Normal because a Minimized state would make
            // FormMain_SizeChanged hide the window again.
            ShowInTaskbar = true;
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// 点击“配置”按钮，弹出配置窗口
        /// </summary>
        private void toolStripButtonConfig_Click(object sender, EventArgs e)
        {
            // The result is ignored because a cancelled dialog keeps the previous settings.
            ChangeConfig();
        }

        /// <summary>
        /// 点击“关于”按钮，弹出关于窗口
        /// </summary>
        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// 在浏览器中打开当前CyneLia系统首页
        /// </summary>
        private void toolStripButtonCyneLia_Click(object sender, EventArgs e)
        {
            // With no URL configured the button does nothing.
            if (!string.IsNullOrEmpty(_config.URL))
            {
                _config.OpenUrl(_config.URL);
            }
        }

        /// <summary>
        /// 在浏览器中打开帮助页面
        /// </summary>
        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens a fixed help page through the same OpenUrl used for tracker pages.
            _config.OpenUrl("http://www.helpdesk.example/support/ShowHelp.aspx?h=98");
        }

        /// <summary>
        /// 双击了托盘图标，则显示窗口
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowWindow();
        }

        /// <summary>
        /// 显示右键菜单
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            // On a right-click, NotifyIcon's non-public ShowContextMenu is called through
            // reflection; if that method is not found, mi is null and nothing happens.
            if (e.Button == MouseButtons.Right)
            {
                Type t = typeof(NotifyIcon);
                System.Reflection.MethodInfo mi = t.GetMethod("ShowContextMenu",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (mi != null)
                {
                    mi.Invoke(notifyIcon1, null);
                }
            }
        }

        /// <summary>
        /// 点击“新注册事务”按钮，打开浏览器
        /// </summary>
        private void toolStripButtonAddIssue_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_config.URL))
            {
                // Opens the project-selection page with the add-problem action appended to the
                // configured URL.
                _config.OpenUrl(_config.URL + "/Pts/SelectProject.aspx?action=AddProblem");
            }
        }

        /// <summary>
        /// 托盘菜单：弹出主窗体
        /// </summary>
        private void menuOpenMainForm_Click(object sender, EventArgs e)
        {
            this.ShowWindow();
        }

        /// <summary>
        /// 托盘菜单：退出
        /// </summary>
        private void menuExit_Click(object sender, EventArgs e)
        {
            // Cancel is the default button. On OK the client is stopped and Application.Exit
            // closes the form with reason ApplicationExitCall, so FormMain_FormClosing does not
            // turn it into a hide.
            if (MessageBox.Show("您确认要退出CyneLia桌面助手么？", 
                "CyneLia桌面助手", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                == DialogResult.OK)
            {
                this._client.Stop();
                Application.Exit();
            }
        }

        /// <summary>
        /// Captures the whole primary screen and opens the result in the image editor.
        /// </summary>
        private void toolStripButtonCaptureFullWindow_Click(object sender, EventArgs e)
        {
            // Hiding, pumping messages and waiting 800 ms lets the screen repaint without this
            // window before the capture is taken.
            this.Hide();
            Application.DoEvents();
            Thread.Sleep(800);
            // Copies the primary screen's bounds starting at the desktop window's origin.
            Bitmap bmp = Window.GetBitmapFromScreen(0, 0,
                Screen.PrimaryScreen.Bounds.Width,
                Screen.PrimaryScreen.Bounds.Height,
                User32.GetDesktopWindow(), 0, 0);
            // The editor receives _config together with the bitmap.
            EditImg editImg = new EditImg(bmp, _config);
            // The form is shown again before the editor runs modally.
            this.Show();
            editImg.ShowDialog();
        }

        private void toolStripButtonCaptureRegion_Click(object sender, EventArgs e)
        {
            // A second click is ignored while a live region-capture instance exists.
            if ((this.frmTrans == null) || (this.frmTrans.IsDisposed))
            {
                this.frmTrans = Transparent.GetInstance();
                // ShowDialog blocks until the selection ends; CutBitmap is read afterwards, and
                // disposing the form makes IsDisposed true so the next click gets a new instance.
                this.frmTrans.ShowDialog(this);
                Bitmap bmp = this.frmTrans.CutBitmap;
                this.frmTrans.Dispose();

                // A null or zero-sized selection, such as a cancelled one, opens no editor.
                if (bmp != null && bmp.Width > 0 && bmp.Height > 0)
                {
                    EditImg editImg = new EditImg(bmp, _config);
                    editImg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Lets the user pick a window; a null CapturedBitmap means nothing was captured and the
        /// editor is skipped.
        /// </summary>
        private void toolStripButtonCaptureWindow_Click(object sender, EventArgs e)
        {
            FromWindowCap cap = new FromWindowCap();
            cap.ShowDialog();

            Bitmap bmp = cap.CapturedBitmap;
            if (bmp != null)
            {
                EditImg editImg = new EditImg(bmp, _config);
                editImg.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a fixed site page from the tray menu.
        /// </summary>
        private void btnOpenWwwCyneliaCn_Click(object sender, EventArgs e)
        {
            _config.OpenUrl("http://www.helpdesk.example");
        }

        /// <summary>
        /// Opens the configured home page, the same target as the toolbar home button.
        /// </summary>
        private void 等待我处理的事务ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_config.URL))
            {
                _config.OpenUrl(_config.URL);
            }
        }

        /// <summary>
        /// Trimming the trailing slash avoids a double slash before the appended path.
        /// </summary>
        private void 我提交的事务ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_config.URL))
            {
                _config.OpenUrl(_config.URL.TrimEnd('/') + "/pts/home.aspx?tab=1");
            }
        }

        /// <summary>
        /// 主窗口最小化时，自动隐藏
        /// </summary>
        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            // Minimizing sends the window to the tray instead of the taskbar.
            if (this.WindowState == FormWindowState.Minimized)
            {
                HideWindow();
            }
        }

        /// <summary>
        /// 清除所有通知
        /// </summary>
        private void toolStripButtonClearNotifys_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, with Cancel as the default button.
            if (MessageBox.Show("清除所有通知么？", "CyneLia桌面助手", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                // Unread rows are removed too, so GetUnreadedNotifyCount and the tray alert drop
                // to zero.
                listViewNotify.Items.Clear();
            }
        }

        private void toolStripButtonProjectList_Click(object sender, EventArgs e)
        {
            // Opens the project list page appended to the configured URL.
            _config.OpenUrl(_config.URL + "/pts/projectlist.aspx");
        }

        /// <summary>
        /// Counts rows whose NotifyItem still has IsNewArrival set; every row's Tag must be the
        /// NotifyItem stored by OnClientNewNotify.
        /// </summary>
        private int GetUnreadedNotifyCount()
        {
            int c = 0;
            foreach (ListViewItem lvItem in listViewNotify.Items)
            {
                if (((NotifyItem)lvItem.Tag).IsNewArrival)
                {
                    c++;
                }
            }
            return c;
        }

        /// <summary>
        /// The tray icons are loaded once, on the first timer tick, from resources embedded in the
        /// assembly.
        /// </summary>
        Icon iconNoAlert;
        Icon iconAlert;
        Icon iconIssue;
        Icon iconNoConnect;
        private int iconIndex = 0;
        /// <summary>
        /// Runs every 1000 ms and cycles four phases: 0 and 2 show the plain icon, 1 shows the
        /// issue icon if any pending issue is unread, and 3 shows the alert icon if notifications
        /// are unread, so the icon blinks. Because iconIndex is incremented before the switch, the
        /// first tick lands on phase 1.
        /// </summary>
        private void timerChangeIcon_Tick(object sender, EventArgs e)
        {
            // 初始化图标
            if (iconNoAlert == null)
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                Stream stream1 = assembly.GetManifestResourceStream("TrackerConnector.no_todo.ico");
                Stream stream2 = assembly.GetManifestResourceStream("TrackerConnector.Icon_alert.ico");
                Stream stream3 = assembly.GetManifestResourceStream("TrackerConnector.icon_issue.ico");
                Stream stream4 = assembly.GetManifestResourceStream("TrackerConnector.no_connect.ico");
                this.iconNoAlert = new Icon(stream1);
                this.iconAlert = new Icon(stream2);
                this.iconIssue = new Icon(stream3);
                iconNoConnect = new Icon(stream4);
            }

            // A failed last operation overrides the animation, and the icon is assigned only when
            // it differs so it is not set again every second.
            if (!_client.GetStatus().LastOperationSuccess)
            {
                if (notifyIcon1.Icon != this.iconNoConnect)
                {
                    notifyIcon1.Icon = this.iconNoConnect;
                }
                return;
            }

            int notifyCount = GetUnreadedNotifyCount();

            iconIndex++;
            switch (iconIndex % 4)
            {
                case 0:
                case 2:
                    notifyIcon1.Icon = iconNoAlert;
                    break;
                case 1:
                    // 如果忽略集合中没有一个未读的事务，则状态为无需提醒事务状态
                    if (!_config.AlertWhenHaveIssue)
                    {
                        // With AlertWhenHaveIssue off, phase 1 keeps whatever icon the previous
                        // phase set.
                        break;
                    }
                    bool hasUnReadIssue = false;
                    // Any row whose ProblemID is missing from the read map counts as unread; an
                    // empty list gives the plain icon.
                    foreach (ListViewItem lvItem in listViewMyIssues.Items)
                    {
                        IssueItemTag tag = lvItem.Tag as IssueItemTag;
                        if (!_doNotNotifyIssues.ContainsKey(tag.ProblemID))
                        {
                            hasUnReadIssue = true;
                            break;
                        }
                    }
                    if (hasUnReadIssue)
                    {
                        notifyIcon1.Icon = iconIssue;
                    }
                    else
                    {
                        notifyIcon1.Icon = iconNoAlert;
                    }
                    break;
                case 3:
                    // 检测数据
                    if (_config.AlertWhenHaveNotification && notifyCount > 0)
                    {
                        notifyIcon1.Icon = iconAlert;
                    }
                    else
                    {
                        notifyIcon1.Icon = iconNoAlert;
                    }
                    break;
            }
        }

        /// <summary>
        /// 点击气泡时，也打开窗口
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            ShowWindow();
        }

        // Create a class which implements the IComparer interface.
        public class ColumnSort : IComparer
        {
            /// <summary>
            /// Index of the sub-item compared, fixed per column by the constructor.
            /// </summary>
            private int columnNum;// Specifies the column to be sorted
            /// <summary>
            /// Flipped by listViewMyIssues_ColumnClick when the same column is clicked again.
            /// </summary>
            public bool bAscending = true; //升降序
            public ColumnSort(int column_to_sort)
            {
                // Initialize the column to be sorted.
                columnNum = column_to_sort;
            }

            /// <summary>
            /// Compares the cells' text with string.Compare, so numbers and dates sort as text, for
            /// example "10" before "9" ascending. Any exception, such as a row with fewer cells,
            /// makes the pair compare equal.
            /// </summary>
            public int Compare(Object a, Object b)
            {
                try
                {
                    ListViewItem lta;
                    ListViewItem ltb;
                    lta = (ListViewItem)a;
                    ltb = (ListViewItem)b;

                    if (bAscending)
                        return string.Compare(lta.SubItems[columnNum].Text, ltb.SubItems[columnNum].Text);
                    else
                        return -1 * string.Compare(lta.SubItems[columnNum].Text, ltb.SubItems[columnNum].Text);

                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Each column keeps its own sorter in its header Tag. Click column 2 to sort ascending,
        /// click it again for descending, click column 4 for ascending, then return to column 2: it
        /// is still descending because the active sorter was column 4's, so no flip happened.
        /// </summary>
        private void listViewMyIssues_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // 每列一个排序器，再次点击同一列时反向排序
            ColumnSort columnSort = listViewMyIssues.Columns[e.Column].Tag as ColumnSort;
            if (columnSort == null)
            {
                columnSort = new ColumnSort(e.Column);
                listViewMyIssues.Columns[e.Column].Tag = columnSort;
            }
            else if (listViewMyIssues.ListViewItemSorter == columnSort)
            {
                columnSort.bAscending = !columnSort.bAscending;
            }
            listViewMyIssues.ListViewItemSorter = columnSort;
            listViewMyIssues.Sort();
        }

        private void PlaySound()
        {
            // Plays the embedded Notification sound; SoundPlayer.Play returns without waiting for
            // playback to finish.
            Stream stream = Resources.Notification;
            System.Media.SoundPlayer player = new System.Media.SoundPlayer(stream);
            player.Play();
        }

        private void listViewMyIssues_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens the row under the pointer from HitTest, not the current selection.
            ListViewHitTestInfo hitTestInfo = listViewMyIssues.HitTest(e.Location);
            if (hitTestInfo.Item != null)
            {
                OpenIssueListViewItem(hitTestInfo.Item);
            }
        }

        private void listViewMyIssues_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter opens the issue only when exactly one row is selected.
            if (e.KeyChar == '\r' && listViewMyIssues.SelectedItems.Count == 1)
            {
                this.OpenIssueListViewItem(listViewMyIssues.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Any failure while opening is shown in a message box instead of propagating out of the
        /// event handler.
        /// </summary>
        private void OpenIssueListViewItem(ListViewItem item)
        {
            try
            {
                OpenIssue(((IssueItemTag)item.Tag).ProblemID);
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开页面！" + ex.Message);
            }
        }

        private void listViewMyIssues_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListViewHitTestInfo hitTestInfo = listViewMyIssues.HitTest(e.Location);
                if (hitTestInfo.Item != null)
                {
                    // The menu's Tag records which list opened it, and the open and mark-unread
                    // handlers check it; item 1 (mark read) is re-enabled each time.
                    issueListContextMenu.Tag = listViewMyIssues;
                    issueListContextMenu.Items[1].Enabled = true;
                    issueListContextMenu.Show(listViewMyIssues, e.Location);
                }
            }
        }

        private void listViewMyIssuesContextMenu_OpenIssue_Click(
            object sender, EventArgs e)
        {
            // Acts on the selection rather than the clicked row, and only when exactly one row is
            // selected.
            if (issueListContextMenu.Tag == listViewMyIssues
                && listViewMyIssues.SelectedItems.Count == 1)
            {
                OpenIssueListViewItem(listViewMyIssues.SelectedItems[0]);
            }
        }

        private void listViewMyIssuesContextMenu_SetReaded_Click(
            object sender, EventArgs e)
        {
            // Stores each selected row's current LastTime; a row already in the map keeps its
            // earlier time.
            foreach (ListViewItem lvItem in listViewMyIssues.SelectedItems)
            {
                IssueItemTag tag = lvItem.Tag as IssueItemTag;
                int problemID = tag.ProblemID;
                if (!_doNotNotifyIssues.ContainsKey(problemID))
                {
                    _doNotNotifyIssues.Add(problemID, tag.LastTime);
                }
            }
            this.UpdateIssueListNotifyState();
        }

        private void listViewMyIssuesContextMenu_SetUnReaded_Click(
            object sender, EventArgs e)
        {
            // Removing the entries lets those issues drive the tray alert again until they are
            // marked read.
            if (issueListContextMenu.Tag == listViewMyIssues)
            {
                foreach (ListViewItem lvItem in listViewMyIssues.SelectedItems)
                {
                    IssueItemTag tag = lvItem.Tag as IssueItemTag;
                    int problemID = tag.ProblemID;
                    if (_doNotNotifyIssues.ContainsKey(problemID))
                    {
                        _doNotNotifyIssues.Remove(problemID);
                    }
                }
                this.UpdateIssueListNotifyState();
            }
        }

        private void listViewNotify_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Uses the single selected row rather than a hit test.
            if (listViewNotify.SelectedItems.Count == 1)
            {
                ListViewItem lvItem = listViewNotify.SelectedItems[0];

                OpenNotifyListViewItem(lvItem);
            }
        }

        private void listViewNotify_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && listViewNotify.SelectedItems.Count == 1)
            {
                this.OpenNotifyListViewItem(listViewNotify.SelectedItems[0]);
            }
        }

        private void OpenNotifyListViewItem(ListViewItem lvItem)
        {
            // Problem notifications open the issue page, and the string ProblemID is converted to
            // int. Other messages open the configured URL, without its trailing slash, plus the
            // item's Link; with no Link nothing opens.
            NotifyItem item = (NotifyItem)lvItem.Tag;

            if (item.IsProblemNotify)
            {
                OpenIssue(Convert.ToInt32(item.ProblemID));
            }
            else
            {
                if (!string.IsNullOrEmpty(item.Link))
                {
                    string URL = _config.URL.TrimEnd('/') + item.Link;
                    _config.OpenUrl(URL);
                }
            }
        }

        private void listViewNotify_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListViewHitTestInfo hitTestInfo = listViewNotify.HitTest(e.Location);
                if (hitTestInfo.Item != null)
                {
                    notifyListContextMenu.Tag = listViewNotify;
                    notifyListContextMenu.Show(listViewNotify, e.Location);
                }
            }
        }

        private void listViewNotifyContextMenu_OpenNotifyIssue_Click(
            object sender, EventArgs e)
        {
            if (listViewNotify.SelectedItems.Count == 1)
            {
                this.OpenNotifyListViewItem(listViewNotify.SelectedItems[0]);
            }
        }

        private void listViewNotifyContextMenu_SetNotifyReaded_Click(
            object sender, EventArgs e)
        {
            // Marks only the selected notifications read, leaving the pending-issue list
            // untouched.
            foreach (ListViewItem lvItem in listViewNotify.SelectedItems)
            {
                this.SetNotifyListViewItemReaded(lvItem);
            }
        }

        /// <summary>
        /// 设置提醒消息已读
        /// </summary>
        /// <param name="lvItem"></param>
        private void SetNotifyListViewItemReaded(ListViewItem lvItem)
        {
            // Only unread rows change: the flag is cleared on the shared NotifyItem, so the unread
            // count and tray icon follow, and the row loses bold and turns grey.
            NotifyItem item = (NotifyItem)lvItem.Tag;
            if (item.IsNewArrival)
            {
                item.IsNewArrival = false;
                lvItem.Font = new Font(lvItem.Font, lvItem.Font.Style & ~FontStyle.Bold);
                lvItem.ForeColor = Color.FromArgb(100, 100, 100);
            }
        }

        /// <summary>
        /// Opens the issue page in the browser and then marks the problem read in both lists.
        /// </summary>
        private void OpenIssue(int problemID)
        {
            // 打开浏览器
            string URL = _config.URL.TrimEnd('/')
                 + "/pts/viewproblem.aspx?problem=" + problemID;
            _config.OpenUrl(URL);

            this.SetProblemReaded(problemID, true, true);
        }

        /// <summary>
        /// 将相应事务操作记录置为已读
        /// </summary>
        /// <param name="problemID"></param>
        /// <param name="setIssueList">是否设置待办事务列表</param>
        /// <param name="setNotifyList">是否设置通知记录</param>
        private void SetProblemReaded(int problemID, bool setIssueList, bool setNotifyList)
        {
            // A read mark is added only if the problem is in the pending list, because its
            // LastTime is what gets stored; recolouring happens only when something was added.
            if (setIssueList)
            {
                // 忽略未读事务提示
                bool isChanged = false;
                if (!_doNotNotifyIssues.ContainsKey(problemID))
                {
                    foreach (ListViewItem lvItem in listViewMyIssues.Items)
                    {
                        IssueItemTag tag = lvItem.Tag as IssueItemTag;
                        if (tag.ProblemID == problemID)
                        {
                            _doNotNotifyIssues.Add(tag.ProblemID, tag.LastTime);
                            isChanged = true;
                            break;
                        }
                    }
                }
                if (isChanged)
                {
                    this.UpdateIssueListNotifyState();
                }
            }

            if (setNotifyList)
            {
                // 将提醒信息置于已读
                foreach (ListViewItem lvItem in listViewNotify.Items)
                {
                    NotifyItem item = (NotifyItem)lvItem.Tag;
                    // NotifyItem keeps ProblemID as a string, so the int is compared through
                    // ToString, and every matching unread notification is marked read.
                    if (item.ProblemID == problemID.ToString() && item.IsNewArrival)
                    {
                        this.SetNotifyListViewItemReaded(lvItem);
                    }
                }
            }
        }

        /// <summary>
        /// Colours rows grey when their problem is in the read map and black otherwise; it is
        /// called after every refresh and every change to the map.
        /// </summary>
        private void UpdateIssueListNotifyState()
        {
            foreach (ListViewItem lvItem in listViewMyIssues.Items)
            {
                if (_doNotNotifyIssues.ContainsKey(
                    ((IssueItemTag)lvItem.Tag).ProblemID))
                {
                    lvItem.ForeColor = Color.FromArgb(192, 192, 192);
                }
                else
                {
                    lvItem.ForeColor = Color.FromArgb(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Signature shared by the three client event handlers so each can pass itself to Invoke.
        /// </summary>
        private delegate void ClientEventProcessorFunc(Object sender, ClientEventArgs args);
    }
}
