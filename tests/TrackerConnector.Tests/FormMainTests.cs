/*
 * Tests FormMain against the data StandIn serves: issues T-7 and T-3 and two notifications. Start
 * saves a Config, shows the form and pumps until the status label reports the first successful
 * update. Then each test drives private handlers and checks lists, labels, colours and the URLs
 * sent to the browser. Exit stops the form's Client before disposing it, so the polling thread
 * raises no more events into a disposed form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TrackerConnector.Tests
{
    /// <summary>
    /// 主窗口：以保存的配置启动，对服务器替身轮询
    /// </summary>
    public class FormMainTests
    {
        private static FormMain Start(StandIn standIn, bool openMyIssue)
        {
            Config config = standIn.Config();
            config.OpenMyIssue = openMyIssue;
            config.Save();
            FormMain form = new FormMain();
            Ui.WithoutDialog(form.Show);
            // Waits until the Client has finished one refresh and the form has shown its result.
            Ui.PumpUntil(() => Ui.Field<ToolStripStatusLabel>(form, "statusLabel1").Text.Contains("更新成功"));
            return form;
        }

        private static void Exit(FormMain form)
        {
            // Setting the stop event makes Raise drop any events still pending from a refresh in
            // progress.
            Ui.Field<Client>(form, "_client").Stop();
            form.Dispose();
        }

        private static string[] Codes(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        [Fact]
        public void StartFillsBothListsAndTheStatusBar()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);

                ListView issues = Ui.Field<ListView>(form, "listViewMyIssues");
                // Issues stay in the order the server returned them.
                Assert.Equal(new[] { "T-7", "T-3" }, Codes(issues));
                // The columns are code, title, state, last user, last time as MM-dd HH:mm, creator
                // and create time.
                Assert.Equal(new[] { "T-7", "导出失败", "新建", "li", "12-02 10:00", "li", "11-01 09:00" },
                    issues.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
                Assert.Equal("待办事务(2)", Ui.Field<ToolStripLabel>(form, "lblPendingIssues").Text);

                ListView notifies = Ui.Field<ListView>(form, "listViewNotify");
                Assert.Equal("通知消息(2)", Ui.Field<ToolStripLabel>(form, "lblNotifications").Text);
                Assert.Equal("公告", notifies.Items[0].SubItems[2].Text);
                Assert.Equal("周六升级", notifies.Items[0].SubItems[3].Text);
                Assert.Equal("处理", notifies.Items[1].SubItems[2].Text);
                Assert.Equal("T-7.导出失败", notifies.Items[1].SubItems[3].Text);
                // The notification about T-7 is shown in bold.
                Assert.True(notifies.Items[1].Font.Bold);

                Assert.StartsWith("当前用户:wang", Ui.Field<ToolStripStatusLabel>(form, "statusLabel1").Text);
                Assert.Empty(standIn.OpenedUrls(1));
                Exit(form);
            }
        }

        [Fact]
        public void CancellingTheFirstSettingsStartsNoPolling()
        {
            // No Config is saved here, so FormMain_Load shows FormConfig. The Windows Forms timer
            // ticks on the UI thread even inside that modal dialog, and it closes the dialog to
            // act as a cancel.
            using (StandIn standIn = new StandIn())
            using (FormMain form = new FormMain())
            using (Timer timer = new Timer { Interval = 1000 })
            {
                // 没有保存的配置：弹出设置窗口，用户取消
                timer.Tick += delegate
                {
                    foreach (FormConfig dialog in Application.OpenForms.OfType<FormConfig>().ToArray())
                    {
                        dialog.Close();
                    }
                };
                timer.Start();
                Ui.Call(form, "FormMain_Load", form, EventArgs.Empty);

                // A null event field means no handler was attached, so polling was never wired up.
                Assert.Null(Ui.Field<ClientEventHandler>(Ui.Field<Client>(form, "_client"), "ClientStatusChanged"));
            }
        }

        [Fact]
        public void StartOpensMyIssuesWhenSetTo()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, true);
                // With OpenMyIssue set, the base URL is opened once at start.
                Assert.Equal(new[] { standIn.Url }, standIn.OpenedUrls(1));
                Exit(form);
            }
        }

        [Fact]
        public void ColumnClickSortsTheIssuesAndASecondClickReverses()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);
                ListView issues = Ui.Field<ListView>(form, "listViewMyIssues");

                // The first click on column 0 sorts ascending, T-3 before T-7. The second click
                // reverses the order.
                Ui.Call(form, "listViewMyIssues_ColumnClick", issues, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "T-3", "T-7" }, Codes(issues));
                Ui.Call(form, "listViewMyIssues_ColumnClick", issues, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "T-7", "T-3" }, Codes(issues));
                Exit(form);
            }
        }

        [Fact]
        public void OpeningAnIssueSendsItsPageToTheBrowserAndMarksItRead()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);
                ListView issues = Ui.Field<ListView>(form, "listViewMyIssues");
                ListView notifies = Ui.Field<ListView>(form, "listViewNotify");

                // Opening T-7, ProblemID 7, sends its view page to the browser. It greys that
                // issue and un-bolds the notification about it. The other issue and the message
                // notification are left unchanged.
                Ui.WithoutDialog(() => Ui.Call(form, "OpenIssueListViewItem", issues.Items[0]));

                Assert.Equal(new[] { standIn.Url + "/pts/viewproblem.aspx?problem=7" }, standIn.OpenedUrls(1));
                Assert.Equal(Color.FromArgb(192, 192, 192), issues.Items[0].ForeColor);
                Assert.Equal(Color.FromArgb(0, 0, 0), issues.Items[1].ForeColor);
                Assert.False(notifies.Items[1].Font.Bold);
                Assert.True(notifies.Items[0].Font.Bold);
                Exit(form);
            }
        }

        [Fact]
        public void IssuesAreMarkedReadAndUnread()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);
                ListView issues = Ui.Field<ListView>(form, "listViewMyIssues");
                issues.Items[1].Selected = true;

                Ui.Call(form, "listViewMyIssuesContextMenu_SetReaded_Click", form, EventArgs.Empty);
                Assert.Equal(Color.FromArgb(192, 192, 192), issues.Items[1].ForeColor);

                // The mark-unread handler is given the list through the context menu's Tag.
                Ui.Field<ContextMenuStrip>(form, "issueListContextMenu").Tag = issues;
                Ui.Call(form, "listViewMyIssuesContextMenu_SetUnReaded_Click", form, EventArgs.Empty);
                Assert.Equal(Color.FromArgb(0, 0, 0), issues.Items[1].ForeColor);
                Exit(form);
            }
        }

        [Fact]
        public void WebPagesGoToTheBrowser()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);
                Ui.Call(form, "toolStripButtonProjectList_Click", form, EventArgs.Empty);
                Assert.Equal(new[] { standIn.Url + "/pts/projectlist.aspx" }, standIn.OpenedUrls(1));
                Exit(form);
            }
        }

        [Fact]
        public void ClosingHidesTheWindowAndTheTrayShowsIt()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);

                // Close only hides the form. A double-click on the tray icon shows it again in
                // Normal state.
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);

                Ui.Call(form, "notifyIcon1_MouseDoubleClick", form, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Exit(form);
            }
        }

        [Fact]
        public void EndingTheProgramTakesTheTrayIconOff()
        {
            using (StandIn standIn = new StandIn())
            {
                FormMain form = Start(standIn, false);

                // A closing caused by ApplicationExitCall hides the tray icon. The form is then
                // disposed directly.
                Ui.Call(form, "FormMain_FormClosing", form, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false));
                Assert.False(Ui.Field<NotifyIcon>(form, "notifyIcon1").Visible);
                form.Dispose();
            }
        }
    }
}
