namespace TrackerConnector
{
    partial class FormMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblPendingIssues = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCyneLia = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonProjectList = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddIssue = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCaptureFullWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCaptureRegion = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCaptureWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExit = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listViewMyIssues = new System.Windows.Forms.ListView();
            this.headerCode = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.headerUpdateUser = new System.Windows.Forms.ColumnHeader();
            this.headerUpdate = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.listViewNotify = new System.Windows.Forms.ListView();
            this.headerTime = new System.Windows.Forms.ColumnHeader();
            this.headerSender = new System.Windows.Forms.ColumnHeader();
            this.headerEvent = new System.Windows.Forms.ColumnHeader();
            this.headerTitle = new System.Windows.Forms.ColumnHeader();
            this.headerState = new System.Windows.Forms.ColumnHeader();
            this.headerAssignee = new System.Windows.Forms.ColumnHeader();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.lblNotifications = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonClearNotifys = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuOpenMainForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.等待我处理的事务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.我提交的事务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.创建事务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpenWwwCyneliaCn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.抓取整屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.抓取区域ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.抓取窗口ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timerChangeIcon = new System.Windows.Forms.Timer(this.components);
            this.issueListContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemOpenIssue = new System.Windows.Forms.ToolStripMenuItem();
            this.DisableNotifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AllowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyListContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开事务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.标为已读ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.issueListContextMenu.SuspendLayout();
            this.notifyListContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblPendingIssues,
            this.toolStripSeparator1,
            this.toolStripButtonCyneLia,
            this.toolStripButtonProjectList,
            this.toolStripButtonAddIssue,
            this.toolStripButtonConfig,
            this.toolStripSeparator3,
            this.toolStripButtonCaptureFullWindow,
            this.toolStripButtonCaptureRegion,
            this.toolStripButtonCaptureWindow,
            this.toolStripSeparator5,
            this.toolStripButtonHelp,
            this.toolStripButtonAbout,
            this.toolStripButtonExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(667, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // lblPendingIssues
            // 
            this.lblPendingIssues.Name = "lblPendingIssues";
            this.lblPendingIssues.Size = new System.Drawing.Size(56, 22);
            this.lblPendingIssues.Text = "待办事务";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCyneLia
            // 
            this.toolStripButtonCyneLia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCyneLia.Image = global::TrackerConnector.Properties.Resources.home;
            this.toolStripButtonCyneLia.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCyneLia.Name = "toolStripButtonCyneLia";
            this.toolStripButtonCyneLia.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCyneLia.Text = "主页";
            this.toolStripButtonCyneLia.ToolTipText = "打开CyneLia我的事务页面";
            this.toolStripButtonCyneLia.Click += new System.EventHandler(this.toolStripButtonCyneLia_Click);
            // 
            // toolStripButtonProjectList
            // 
            this.toolStripButtonProjectList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonProjectList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonProjectList.Image")));
            this.toolStripButtonProjectList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonProjectList.Name = "toolStripButtonProjectList";
            this.toolStripButtonProjectList.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonProjectList.Text = "项目";
            this.toolStripButtonProjectList.ToolTipText = "打开CyneLia项目列表";
            this.toolStripButtonProjectList.Click += new System.EventHandler(this.toolStripButtonProjectList_Click);
            // 
            // toolStripButtonAddIssue
            // 
            this.toolStripButtonAddIssue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddIssue.Image = global::TrackerConnector.Properties.Resources.problem_new;
            this.toolStripButtonAddIssue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddIssue.Name = "toolStripButtonAddIssue";
            this.toolStripButtonAddIssue.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddIssue.Text = "创建";
            this.toolStripButtonAddIssue.ToolTipText = "选择项目并创建事务";
            this.toolStripButtonAddIssue.Click += new System.EventHandler(this.toolStripButtonAddIssue_Click);
            // 
            // toolStripButtonConfig
            // 
            this.toolStripButtonConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonConfig.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonConfig.Image")));
            this.toolStripButtonConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonConfig.Name = "toolStripButtonConfig";
            this.toolStripButtonConfig.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonConfig.Text = "配置";
            this.toolStripButtonConfig.ToolTipText = "修改桌面助手参数";
            this.toolStripButtonConfig.Click += new System.EventHandler(this.toolStripButtonConfig_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCaptureFullWindow
            // 
            this.toolStripButtonCaptureFullWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCaptureFullWindow.Image = global::TrackerConnector.Properties.Resources.cap_fullscreen;
            this.toolStripButtonCaptureFullWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCaptureFullWindow.Name = "toolStripButtonCaptureFullWindow";
            this.toolStripButtonCaptureFullWindow.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCaptureFullWindow.Text = "整屏";
            this.toolStripButtonCaptureFullWindow.ToolTipText = "抓取整个主屏幕";
            this.toolStripButtonCaptureFullWindow.Click += new System.EventHandler(this.toolStripButtonCaptureFullWindow_Click);
            // 
            // toolStripButtonCaptureRegion
            // 
            this.toolStripButtonCaptureRegion.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCaptureRegion.Image = global::TrackerConnector.Properties.Resources.cap_region;
            this.toolStripButtonCaptureRegion.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCaptureRegion.Name = "toolStripButtonCaptureRegion";
            this.toolStripButtonCaptureRegion.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCaptureRegion.Text = "区域";
            this.toolStripButtonCaptureRegion.ToolTipText = "抓取区域";
            this.toolStripButtonCaptureRegion.Click += new System.EventHandler(this.toolStripButtonCaptureRegion_Click);
            // 
            // toolStripButtonCaptureWindow
            // 
            this.toolStripButtonCaptureWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCaptureWindow.Image = global::TrackerConnector.Properties.Resources.cap_window;
            this.toolStripButtonCaptureWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCaptureWindow.Name = "toolStripButtonCaptureWindow";
            this.toolStripButtonCaptureWindow.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCaptureWindow.Text = "窗口";
            this.toolStripButtonCaptureWindow.ToolTipText = "抓取窗口";
            this.toolStripButtonCaptureWindow.Click += new System.EventHandler(this.toolStripButtonCaptureWindow_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHelp.Image")));
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonHelp.Text = "帮助";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            // 
            // toolStripButtonAbout
            // 
            this.toolStripButtonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAbout.Image")));
            this.toolStripButtonAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAbout.Text = "关于";
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            // 
            // toolStripButtonExit
            // 
            this.toolStripButtonExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExit.Image = global::TrackerConnector.Properties.Resources.exit;
            this.toolStripButtonExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExit.Name = "toolStripButtonExit";
            this.toolStripButtonExit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExit.Text = "退出";
            this.toolStripButtonExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listViewMyIssues);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listViewNotify);
            this.splitContainer1.Panel2.Controls.Add(this.toolStrip2);
            this.splitContainer1.Size = new System.Drawing.Size(667, 366);
            this.splitContainer1.SplitterDistance = 174;
            this.splitContainer1.TabIndex = 1;
            // 
            // listViewMyIssues
            // 
            this.listViewMyIssues.AutoArrange = false;
            this.listViewMyIssues.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewMyIssues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerCode,
            this.columnHeader1,
            this.columnHeader2,
            this.headerUpdateUser,
            this.headerUpdate,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewMyIssues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewMyIssues.ForeColor = System.Drawing.Color.Black;
            this.listViewMyIssues.FullRowSelect = true;
            this.listViewMyIssues.GridLines = true;
            this.listViewMyIssues.Location = new System.Drawing.Point(0, 0);
            this.listViewMyIssues.Name = "listViewMyIssues";
            this.listViewMyIssues.Size = new System.Drawing.Size(667, 174);
            this.listViewMyIssues.SmallImageList = this.imageList1;
            this.listViewMyIssues.TabIndex = 2;
            this.listViewMyIssues.UseCompatibleStateImageBehavior = false;
            this.listViewMyIssues.View = System.Windows.Forms.View.Details;
            this.listViewMyIssues.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewMyIssues_ColumnClick);
            this.listViewMyIssues.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listViewMyIssues_KeyPress);
            this.listViewMyIssues.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewMyIssues_MouseClick);
            this.listViewMyIssues.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewMyIssues_MouseDoubleClick);
            // 
            // headerCode
            // 
            this.headerCode.Text = "编码";
            this.headerCode.Width = 49;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "标题";
            this.columnHeader1.Width = 208;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "状态";
            this.columnHeader2.Width = 70;
            // 
            // headerUpdateUser
            // 
            this.headerUpdateUser.Text = "最后更新人";
            this.headerUpdateUser.Width = 73;
            // 
            // headerUpdate
            // 
            this.headerUpdate.Text = "更新时间";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "创建人";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "创建时间";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icon_mailnotify.gif");
            this.imageList1.Images.SetKeyName(1, "problem_open.gif");
            this.imageList1.Images.SetKeyName(2, "Icon_alert.ico");
            // 
            // listViewNotify
            // 
            this.listViewNotify.AutoArrange = false;
            this.listViewNotify.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewNotify.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerTime,
            this.headerSender,
            this.headerEvent,
            this.headerTitle,
            this.headerState,
            this.headerAssignee});
            this.listViewNotify.Cursor = System.Windows.Forms.Cursors.Default;
            this.listViewNotify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewNotify.FullRowSelect = true;
            this.listViewNotify.Location = new System.Drawing.Point(0, 25);
            this.listViewNotify.Name = "listViewNotify";
            this.listViewNotify.Size = new System.Drawing.Size(667, 163);
            this.listViewNotify.SmallImageList = this.imageList1;
            this.listViewNotify.TabIndex = 3;
            this.listViewNotify.UseCompatibleStateImageBehavior = false;
            this.listViewNotify.View = System.Windows.Forms.View.Details;
            this.listViewNotify.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listViewNotify_KeyPress);
            this.listViewNotify.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewNotify_MouseClick);
            this.listViewNotify.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewNotify_MouseDoubleClick);
            // 
            // headerTime
            // 
            this.headerTime.Text = "时间";
            this.headerTime.Width = 81;
            // 
            // headerSender
            // 
            this.headerSender.Text = "处理人";
            // 
            // headerEvent
            // 
            this.headerEvent.Text = "事件";
            // 
            // headerTitle
            // 
            this.headerTitle.Text = "标题";
            this.headerTitle.Width = 208;
            // 
            // headerState
            // 
            this.headerState.Text = "状态";
            this.headerState.Width = 70;
            // 
            // headerAssignee
            // 
            this.headerAssignee.Text = "当前处理人";
            this.headerAssignee.Width = 80;
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblNotifications,
            this.toolStripSeparator2,
            this.toolStripButtonClearNotifys});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(667, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // lblNotifications
            // 
            this.lblNotifications.Name = "lblNotifications";
            this.lblNotifications.Size = new System.Drawing.Size(71, 22);
            this.lblNotifications.Text = "通知消息(0)";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonClearNotifys
            // 
            this.toolStripButtonClearNotifys.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClearNotifys.Image")));
            this.toolStripButtonClearNotifys.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearNotifys.Name = "toolStripButtonClearNotifys";
            this.toolStripButtonClearNotifys.Size = new System.Drawing.Size(52, 22);
            this.toolStripButtonClearNotifys.Text = "清除";
            this.toolStripButtonClearNotifys.ToolTipText = "清除所有通知消息";
            this.toolStripButtonClearNotifys.Click += new System.EventHandler(this.toolStripButtonClearNotifys_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 369);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(667, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel1
            // 
            this.statusLabel1.Name = "statusLabel1";
            this.statusLabel1.Size = new System.Drawing.Size(105, 17);
            this.statusLabel1.Text = "CyneLia未连接";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "CyneLia通知助手";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClicked);
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpenMainForm,
            this.toolStripSeparator4,
            this.等待我处理的事务ToolStripMenuItem,
            this.我提交的事务ToolStripMenuItem,
            this.创建事务ToolStripMenuItem,
            this.toolStripMenuItem2,
            this.btnOpenWwwCyneliaCn,
            this.toolStripMenuItem1,
            this.抓取整屏ToolStripMenuItem,
            this.抓取区域ToolStripMenuItem,
            this.抓取窗口ToolStripMenuItem,
            this.toolStripMenuItem3,
            this.menuExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(212, 226);
            // 
            // menuOpenMainForm
            // 
            this.menuOpenMainForm.Name = "menuOpenMainForm";
            this.menuOpenMainForm.Size = new System.Drawing.Size(211, 22);
            this.menuOpenMainForm.Text = "显示主窗口";
            this.menuOpenMainForm.Click += new System.EventHandler(this.menuOpenMainForm_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(208, 6);
            // 
            // 等待我处理的事务ToolStripMenuItem
            // 
            this.等待我处理的事务ToolStripMenuItem.Image = global::TrackerConnector.Properties.Resources.Problem_process;
            this.等待我处理的事务ToolStripMenuItem.Name = "等待我处理的事务ToolStripMenuItem";
            this.等待我处理的事务ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.等待我处理的事务ToolStripMenuItem.Text = "等待我处理的事务";
            this.等待我处理的事务ToolStripMenuItem.Click += new System.EventHandler(this.等待我处理的事务ToolStripMenuItem_Click);
            // 
            // 我提交的事务ToolStripMenuItem
            // 
            this.我提交的事务ToolStripMenuItem.Name = "我提交的事务ToolStripMenuItem";
            this.我提交的事务ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.我提交的事务ToolStripMenuItem.Text = "我提交的事务";
            this.我提交的事务ToolStripMenuItem.Click += new System.EventHandler(this.我提交的事务ToolStripMenuItem_Click);
            // 
            // 创建事务ToolStripMenuItem
            // 
            this.创建事务ToolStripMenuItem.Image = global::TrackerConnector.Properties.Resources.problem_new;
            this.创建事务ToolStripMenuItem.Name = "创建事务ToolStripMenuItem";
            this.创建事务ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.创建事务ToolStripMenuItem.Text = "创建事务";
            this.创建事务ToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonAddIssue_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(208, 6);
            // 
            // btnOpenWwwCyneliaCn
            // 
            this.btnOpenWwwCyneliaCn.Name = "btnOpenWwwCyneliaCn";
            this.btnOpenWwwCyneliaCn.Size = new System.Drawing.Size(211, 22);
            this.btnOpenWwwCyneliaCn.Text = "http://www.helpdesk.example";
            this.btnOpenWwwCyneliaCn.Click += new System.EventHandler(this.btnOpenWwwCyneliaCn_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(208, 6);
            // 
            // 抓取整屏ToolStripMenuItem
            // 
            this.抓取整屏ToolStripMenuItem.Image = global::TrackerConnector.Properties.Resources.cap_fullscreen;
            this.抓取整屏ToolStripMenuItem.Name = "抓取整屏ToolStripMenuItem";
            this.抓取整屏ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.抓取整屏ToolStripMenuItem.Text = "抓取整屏";
            this.抓取整屏ToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonCaptureFullWindow_Click);
            // 
            // 抓取区域ToolStripMenuItem
            // 
            this.抓取区域ToolStripMenuItem.Image = global::TrackerConnector.Properties.Resources.cap_region;
            this.抓取区域ToolStripMenuItem.Name = "抓取区域ToolStripMenuItem";
            this.抓取区域ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.抓取区域ToolStripMenuItem.Text = "抓取区域";
            this.抓取区域ToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonCaptureRegion_Click);
            // 
            // 抓取窗口ToolStripMenuItem
            // 
            this.抓取窗口ToolStripMenuItem.Image = global::TrackerConnector.Properties.Resources.cap_window;
            this.抓取窗口ToolStripMenuItem.Name = "抓取窗口ToolStripMenuItem";
            this.抓取窗口ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.抓取窗口ToolStripMenuItem.Text = "抓取窗口";
            this.抓取窗口ToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonCaptureWindow_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(208, 6);
            // 
            // menuExit
            // 
            this.menuExit.Image = global::TrackerConnector.Properties.Resources.exit;
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(211, 22);
            this.menuExit.Text = "退出";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // timerChangeIcon
            // 
            this.timerChangeIcon.Enabled = true;
            this.timerChangeIcon.Interval = 1000;
            this.timerChangeIcon.Tick += new System.EventHandler(this.timerChangeIcon_Tick);
            // 
            // issueListContextMenu
            // 
            this.issueListContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOpenIssue,
            this.DisableNotifyToolStripMenuItem,
            this.AllowToolStripMenuItem});
            this.issueListContextMenu.Name = "contextMenuStripOpenIssue";
            this.issueListContextMenu.Size = new System.Drawing.Size(125, 70);
            // 
            // menuItemOpenIssue
            // 
            this.menuItemOpenIssue.Image = ((System.Drawing.Image)(resources.GetObject("menuItemOpenIssue.Image")));
            this.menuItemOpenIssue.Name = "menuItemOpenIssue";
            this.menuItemOpenIssue.Size = new System.Drawing.Size(152, 22);
            this.menuItemOpenIssue.Text = "打开事务";
            this.menuItemOpenIssue.Click += new System.EventHandler(this.listViewMyIssuesContextMenu_OpenIssue_Click);
            // 
            // DisableNotifyToolStripMenuItem
            // 
            this.DisableNotifyToolStripMenuItem.Name = "DisableNotifyToolStripMenuItem";
            this.DisableNotifyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.DisableNotifyToolStripMenuItem.Text = "标为已读";
            this.DisableNotifyToolStripMenuItem.Click += new System.EventHandler(this.listViewMyIssuesContextMenu_SetReaded_Click);
            // 
            // AllowToolStripMenuItem
            // 
            this.AllowToolStripMenuItem.Name = "AllowToolStripMenuItem";
            this.AllowToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.AllowToolStripMenuItem.Text = "标为未读";
            this.AllowToolStripMenuItem.Click += new System.EventHandler(this.listViewMyIssuesContextMenu_SetUnReaded_Click);
            // 
            // notifyListContextMenu
            // 
            this.notifyListContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开事务ToolStripMenuItem,
            this.标为已读ToolStripMenuItem});
            this.notifyListContextMenu.Name = "notifyListContextMenu";
            this.notifyListContextMenu.Size = new System.Drawing.Size(153, 70);
            // 
            // 打开事务ToolStripMenuItem
            // 
            this.打开事务ToolStripMenuItem.Name = "打开事务ToolStripMenuItem";
            this.打开事务ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.打开事务ToolStripMenuItem.Text = "打开事务";
            this.打开事务ToolStripMenuItem.Click += new System.EventHandler(this.listViewNotifyContextMenu_OpenNotifyIssue_Click);
            // 
            // 标为已读ToolStripMenuItem
            // 
            this.标为已读ToolStripMenuItem.Name = "标为已读ToolStripMenuItem";
            this.标为已读ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.标为已读ToolStripMenuItem.Text = "标为已读";
            this.标为已读ToolStripMenuItem.Click += new System.EventHandler(this.listViewNotifyContextMenu_SetNotifyReaded_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(667, 391);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CyneLia桌面助手";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.issueListContextMenu.ResumeLayout(false);
            this.notifyListContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonConfig;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearNotifys;
        private System.Windows.Forms.ListView listViewNotify;
        private System.Windows.Forms.ColumnHeader headerTime;
        private System.Windows.Forms.ColumnHeader headerSender;
        private System.Windows.Forms.ColumnHeader headerEvent;
        private System.Windows.Forms.ColumnHeader headerTitle;
        private System.Windows.Forms.ColumnHeader headerState;
        private System.Windows.Forms.ColumnHeader headerAssignee;
        private System.Windows.Forms.ListView listViewMyIssues;
        private System.Windows.Forms.ColumnHeader headerCode;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader headerUpdateUser;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripButton toolStripButtonCyneLia;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddIssue;
        private System.Windows.Forms.ToolStripButton toolStripButtonAbout;
        private System.Windows.Forms.ToolStripLabel lblPendingIssues;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel lblNotifications;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel1;
        private System.Windows.Forms.ColumnHeader headerUpdate;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuOpenMainForm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 等待我处理的事务ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 我提交的事务ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 创建事务ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem btnOpenWwwCyneliaCn;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 抓取整屏ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 抓取区域ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 抓取窗口ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonCaptureFullWindow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonCaptureRegion;
        private System.Windows.Forms.ToolStripButton toolStripButtonCaptureWindow;
        private System.Windows.Forms.ToolStripButton toolStripButtonExit;
        private System.Windows.Forms.Timer timerChangeIcon;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip issueListContextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpenIssue;
        private System.Windows.Forms.ToolStripButton toolStripButtonProjectList;
        private System.Windows.Forms.ToolStripMenuItem DisableNotifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AllowToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip notifyListContextMenu;
        private System.Windows.Forms.ToolStripMenuItem 打开事务ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 标为已读ToolStripMenuItem;
    }
}
