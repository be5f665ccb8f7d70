using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyneLiaServer;
using TrackerConnector;
using Xunit;

// 窗体共用一个 X 显示，测试逐个运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrackerConnector.Tests
{
    /// <summary>
    /// 测试环境：本机空闲端口上的 CyneLia 服务器替身（测试自己的数据）、
    /// 一个临时的配置目录，和一个把收到的网址记下来的“浏览器”
    /// </summary>
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// The data holds two accounts and three issues, two of them assigned to the first account.
        /// Two notifications are for that account: one tied to issue 7 and one announcement that
        /// names no issue.
        /// </summary>
        public const string Data = @"<cynelia>
  <user login='wang' password='pw1' />
  <user login='li' password='pw2' />
  <problem ProblemID='7' ProblemCode='T-7' Title='导出失败' ProblemStateName='新建' Assignee='wang' LastUserName='li' LastTime='2026-12-02T10:00:00' CreateUserName='li' CreateTime='2026-11-01T09:00:00' />
  <problem ProblemID='3' ProblemCode='T-3' Title='登录超时' ProblemStateName='处理中' Assignee='wang' LastUserName='li' LastTime='2026-12-01T10:00:00' CreateUserName='li' CreateTime='2026-11-02T09:00:00' />
  <problem ProblemID='9' ProblemCode='T-9' Title='别人的事务' ProblemStateName='新建' Assignee='li' LastUserName='wang' LastTime='2026-12-01T10:00:00' CreateUserName='wang' CreateTime='2026-11-03T09:00:00' />
  <notify user='wang' problem='7' event='ProblemProcessed' sender='li' time='2026-12-02T10:00:00' />
  <notify user='wang' type='公告' message='周六升级' link='/news.aspx?id=1' sender='admin' time='2026-12-03T08:00:00' />
  <notify user='li' problem='9' event='ProblemCreated' sender='wang' time='2026-12-01T10:00:00' />
</cynelia>";

        /// <summary>
        /// Each instance gets its own GUID-named folder under the temp path, so runs never share
        /// data files or recorded URLs.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "tc-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly Server _server;

        public StandIn()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(DataFile, Data);
            // Binding to port 0 lets the system pick a free port. The probe is stopped at once so
            // the Server can bind that same port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new Server(port, DataFile);
            _server.Start();
            Url = "http://127.0.0.1:" + port;

            // Configuration lookups that follow this variable stay inside Folder, which Dispose
            // deletes.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            // The script appends its first argument to urls.txt, one line per call. WaitForExit
            // ensures chmod has made it executable before any test launches it.
            File.WriteAllText(Browser, "#!/bin/sh\necho \"$1\" >> '" + Folder + "/urls.txt'\n");
            Process.Start("chmod", "+x " + Browser).WaitForExit();
        }

        public string DataFile { get { return Path.Combine(Folder, "data.xml"); } }

        public string Browser { get { return Path.Combine(Folder, "browser.sh"); } }

        /// <summary>
        /// Defaults to the right password; passing another one lets a test produce a refused login.
        /// </summary>
        public Config Config(string password = "pw1")
        {
            return new Config { URL = Url, LoginName = "wang", Password = password, ExplorerApp = Browser };
        }

        /// <summary>
        /// 浏览器收到的网址，等到有 count 个为止（最多几秒）
        /// </summary>
        public string[] OpenedUrls(int count)
        {
            string file = Path.Combine(Folder, "urls.txt");
            // Makes up to 50 checks 100 ms apart, about five seconds in all. It then returns
            // whatever lines exist, even fewer than count, or an empty array if the browser never
            // ran.
            for (int i = 0; i < 50; i++)
            {
                if (File.Exists(file) && File.ReadAllLines(file).Length >= count)
                {
                    break;
                }
                Thread.Sleep(100);
            }
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        public void Dispose()
        {
            // The server is stopped first so it no longer serves the data file when the folder is
            // deleted recursively.
            _server.Stop();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// 访问窗体的私有成员，处理窗体消息
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Only non-public instance members match these flags, so Field and Call cannot reach
        /// public or static names.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Field<T>(object target, string name)
        {
            // GetField returns null when no field matches, so a wrong name surfaces as a
            // NullReferenceException here.
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Invoke wraps any exception the called method throws in a TargetInvocationException,
            // so a test sees the wrapper rather than the original error.
            return target.GetType().GetMethod(name, Private).Invoke(target, args);
        }

        /// <summary>
        /// 运行 action；其间弹出的模态窗口（消息框、设置窗口）几秒后被关闭，
        /// 测试因此失败，而不是一直等人点击
        /// </summary>
        public static void WithoutDialog(Action action)
        {
            string shown = null;
            // A Windows Forms timer ticks only while a message loop runs. A modal dialog runs its
            // own loop, which is what lets the tick fire and close it.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 3000 })
            {
                timer.Tick += delegate
                {
                    // ToArray copies the modal forms first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        shown = form.GetType().Name;
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            // The check runs after the timer is disposed, and the recorded form type name shows up
            // in the failure.
            Assert.Null(shown);
        }

        public static void PumpUntil(Func<bool> done)
        {
            // Sets a 20-second deadline. DoEvents lets queued UI work such as timer ticks and
            // marshalled calls run between checks.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done() is checked once more here, so a condition met just at the deadline still
            // passes.
            Assert.True(done());
        }
    }
}
