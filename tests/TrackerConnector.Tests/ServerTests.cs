using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TrackerConnector.Tests
{
    /// <summary>
    /// 程序自己的类对服务器替身的调用
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public void AccountCheckAcceptsTheRightAccountAndRefusesAWrongOne()
        {
            using (StandIn standIn = new StandIn())
            {
                string message;
                // The right password for the first account in StandIn.Data passes, and the message
                // comes back empty.
                Assert.True(new ApiWrapper(standIn.Url, "wang", "pw1").CheckAccount(out message));
                Assert.Equal("", message);
                // This uses the other account's password, so the pair matches no user and the
                // server's refusal text is expected.
                Assert.False(new ApiWrapper(standIn.Url, "wang", "pw2").CheckAccount(out message));
                Assert.Equal("账号或密码不正确！", message);
            }
        }

        [Fact]
        public void SettingsDialogAcceptsTheRightAccount()
        {
            using (StandIn standIn = new StandIn())
            using (FormConfig form = new FormConfig(standIn.Url + "/", "wang", "pw1", false, false, false, false, ""))
            {
                // btnOK_Click runs inside WithoutDialog, so any message box the account check
                // raises is closed and fails the test instead of blocking it.
                Ui.WithoutDialog(() => Ui.Call(form, "btnOK_Click", form, EventArgs.Empty));
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The URL was passed in with a trailing slash, and the form is expected to report
                // it without one.
                Assert.Equal(standIn.Url, form.URL);
            }
        }

        [Fact]
        public void PollRaisesTheIssuesAndEachNotificationOnce()
        {
            using (StandIn standIn = new StandIn())
            {
                Client client = new Client();
                List<DataSet> issues = new List<DataSet>();
                List<IList<NotifyItem>> notifies = new List<IList<NotifyItem>>();
                int statusChanges = 0;
                // The handlers only record what each event delivers, so the asserts below can
                // count how often each fired.
                client.MyIssueRefreshEvent += delegate(object sender, ClientEventArgs e) { issues.Add((DataSet)e.Data1); };
                client.NewNotifyEvent += delegate(object sender, ClientEventArgs e) { notifies.Add((IList<NotifyItem>)e.Data1); };
                client.ClientStatusChanged += delegate(object sender, ClientEventArgs e) { statusChanges++; };
                client.SetApiParams(standIn.Url, "wang", "pw1");

                // Refresh runs one poll synchronously, so its events have fired by the time Call
                // returns.
                Ui.Call(client, "Refresh");

                // Only the two issues assigned to the logged-in account appear, because issue 9
                // belongs to the other account. ID 7 is expected first, then T-3.
                DataTable table = issues[0].Tables[0];
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(7, (int)table.Rows[0]["ProblemID"]);
                Assert.Equal("T-3", table.Rows[1]["ProblemCode"]);
                // LastTime arrives as a DateTime matching the value in StandIn.Data.
                Assert.Equal(new DateTime(2026, 12, 2, 10, 0, 0), (DateTime)table.Rows[0]["LastTime"]);
                // Both notifications for the account arrive in one list: the event tied to issue 7
                // first, then the announcement with its message text.
                Assert.Equal(2, notifies[0].Count);
                Assert.Equal("ProblemProcessed", notifies[0][0].EventType);
                Assert.True(notifies[0][0].IsAssignee);
                Assert.Equal("周六升级", notifies[0][1].Message);
                Assert.True(client.GetStatus().LastOperationSuccess);

                // 第二次：没有新通知，待办数未变，不再刷新列表
                Ui.Call(client, "Refresh");
                Assert.Single(issues);
                Assert.Single(notifies);
                // Over SetApiParams and both polls the status event fires twice in total, while
                // each list event fires only once.
                Assert.Equal(2, statusChanges);
                Assert.True(client.GetStatus().LastOperationSuccess);
            }
        }

        [Fact]
        public void RunAfterStopLeavesOnlyTheNewPollerRunning()
        {
            using (StandIn standIn = new StandIn())
            using (ManualResetEvent restarted = new ManualResetEvent(false))
            {
                Client client = new Client();
                client.SetApiParams(standIn.Url, "wang", "pw1");
                Thread first = null;
                // This handler runs on the poller thread, so Stop and Run are called from inside
                // the first poller's own update. Setting first keeps the new poller's updates from
                // restarting again.
                client.ClientStatusChanged += delegate
                {
                    // 第一个线程还在更新时停止并重新启动
                    if (first == null)
                    {
                        first = Thread.CurrentThread;
                        client.Stop();
                        client.Run();
                        restarted.Set();
                    }
                };

                client.Run();

                // Waits up to ten seconds for the first status change to trigger the restart.
                Assert.True(restarted.WaitOne(10000));
                // The join proves the first poller thread really ends, even though it was stopped
                // from within its own callback.
                Assert.True(first.Join(5000));
                client.Stop();
            }
        }

        [Fact]
        public void WrongAccountLeavesAFailedStatusWithTheReason()
        {
            using (StandIn standIn = new StandIn())
            {
                Client client = new Client();
                bool listsChanged = false;
                client.MyIssueRefreshEvent += delegate { listsChanged = true; };
                client.NewNotifyEvent += delegate { listsChanged = true; };
                client.SetApiParams(standIn.Url, "wang", "bad");
                // Before any poll has run, the status already reads as unsuccessful.
                Assert.False(client.GetStatus().LastOperationSuccess);

                Ui.Call(client, "Refresh");

                ClientStatus status = client.GetStatus();
                Assert.False(status.LastOperationSuccess);
                // The wrong password leads to the server's refusal text being kept as the status
                // message, with the exception kept beside it.
                Assert.Equal("账号或密码错误！", status.LastOperationMessage);
                Assert.NotNull(status.LastException);
                // A failed poll must raise neither list event.
                Assert.False(listsChanged);
            }
        }

        [Fact]
        public void UploadStoresTheFileUnderItsIssueAndRefusesAnUnknownCode()
        {
            using (StandIn standIn = new StandIn())
            {
                ApiWrapper api = new ApiWrapper(standIn.Url, "wang", "pw1");
                // The upload calls take the login name and password already encrypted, so the test
                // encrypts them itself with the key given here.
                string loginName = Enc.EncryptDES("wang", "abcdefgh");
                string password = Enc.EncryptDES("pw1", "abcdefgh");
                byte[] content = { 137, 80, 78, 71, 1, 2, 3 };

                Assert.Equal("YES", api.CanUploadFile(loginName, password, "T-3"));
                Assert.Equal("YES", api.UploadFile(loginName, password, "T-3", "shot.png", "说明", content));
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(standIn.Folder, "files", "T-3", "shot.png")));

                Assert.Equal("事务不存在：T-404", api.CanUploadFile(loginName, password, "T-404"));
                Assert.NotEqual("YES", api.UploadFile(loginName, password, "T-404", "shot.png", "", content));
                // A refused upload must not create a folder for the unknown issue code.
                Assert.False(Directory.Exists(Path.Combine(standIn.Folder, "files", "T-404")));
            }
        }
    }
}
