/*
 * Polls the server in the background and reports the results through events. Run starts a thread
 * that calls Refresh at once, then again after each Interval wait, until the stop event is set.
 * Each Refresh fetches notifications first, then the issue count. It fetches the full issue
 * DataSet only when that count changed or notifications arrived. All events are raised on the
 * polling thread, not the UI thread. Each refresh builds a new ClientStatus and swaps it into
 * _status, so GetStatus returns a finished snapshot. Before SetApiParams, _api is null, so each
 * refresh fails and the NullReferenceException is recorded in the status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace TrackerConnector
{
    /// <summary>
    /// 通讯员：在后台线程中定时从CyneLia服务器获取待办事务和通知
    /// </summary>
    class Client
    {
        public const string ConnectorFile = ApiWrapper.API_FILE;

        /// <summary>
        /// 两次更新之间的间隔（毫秒）
        /// </summary>
        private const int Interval = 30000;

        /// <summary>
        /// Replaced by SetApiParams. The polling thread reads this field afresh in every Refresh,
        /// so a new account takes effect at the next refresh without restarting the thread.
        /// </summary>
        private ApiWrapper _api;
        /// <summary>
        /// Holds the issue count from the last full list fetch. A value of -1, after construction
        /// or SetApiParams, means none is stored yet, so any non-negative count returned next
        /// triggers GetMyIssues.
        /// </summary>
        private int _myIssueCount = -1;
        private ClientStatus _status = new ClientStatus();
        /// <summary>
        /// Replaced by each Run. Stop and Raise both read the current field.
        /// </summary>
        private ManualResetEvent _stopEvent = new ManualResetEvent(false);

        /// <summary>
        /// Event data is a ClientStatus for ClientStatusChanged, an IList&lt;NotifyItem&gt; for
        /// NewNotifyEvent and a DataSet for MyIssueRefreshEvent. Handlers run on the polling
        /// thread.
        /// </summary>
        public event ClientEventHandler ClientStatusChanged;
        public event ClientEventHandler NewNotifyEvent;
        public event ClientEventHandler MyIssueRefreshEvent;

        /// <summary>
        /// 设置下一次更新使用的账号
        /// </summary>
        public void SetApiParams(string url, string loginName, string password)
        {
            _api = new ApiWrapper(url, loginName, password);
            // Clears the stored count so the new account's list is fetched even if its count
            // happens to equal the old account's.
            _myIssueCount = -1;
        }

        /// <summary>
        /// 启动后台更新线程，立即更新一次，之后每隔一段时间更新
        /// </summary>
        public void Run()
        {
            // 每次启动用新的停止信号，之前停止的线程不会因此继续运行
            ManualResetEvent stopEvent = _stopEvent = new ManualResetEvent(false);
            // Because this is a do-while, Refresh runs before the first wait. WaitOne(Interval)
            // returns true as soon as the event is set, which ends the loop. A Stop during a
            // refresh lets that refresh finish first.
            Thread thread = new Thread(delegate()
            {
                do
                {
                    this.Refresh();
                }
                while (!stopEvent.WaitOne(Interval));
            });
            // A background thread does not keep the process alive after the UI exits.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 停止后台更新线程
        /// </summary>
        public void Stop()
        {
            // The loop ends at its next wait. Raise checks this same event, so a refresh still
            // running sends no further events.
            _stopEvent.Set();
        }

        /// <summary>
        /// 最后一次更新的状态
        /// </summary>
        public ClientStatus GetStatus()
        {
            return _status;
        }

        /// <summary>
        /// 从服务器获取一次通知和待办事务
        /// </summary>
        private void Refresh()
        {
            ClientStatus status = new ClientStatus();
            try
            {
                IList<NotifyItem> notifies = _api.GetNotifyFromServer();
                if (notifies.Count > 0)
                {
                    this.Raise(NewNotifyEvent, notifies);
                }

                int count = _api.GetMyIssueCount();
                // Example: the stored count is 3. If the server returns 3 and no notifications, no
                // fetch happens. If it returns 3 with one notification, the list is fetched
                // anyway, because an issue can change without the count changing.
                if (count != _myIssueCount || notifies.Count > 0)
                {
                    DataSet myIssues = _api.GetMyIssues();
                    // The count is stored only after GetMyIssues succeeds, so if that call throws,
                    // the next refresh compares against the old value and retries the fetch.
                    _myIssueCount = count;
                    this.Raise(MyIssueRefreshEvent, myIssues);
                }

                status.LastOperationSuccess = true;
                status.LastOperationMessage = "更新成功";
            }
            catch (Exception ex)
            {
                status.LastException = ex;
                status.LastOperationMessage = ex.Message;
            }
            status.LastOperationTime = DateTime.Now;
            // This is an estimate. The real wait starts only after the ClientStatusChanged
            // handlers return, so the next refresh comes later by their run time.
            status.NextOperationTime = status.LastOperationTime.AddMilliseconds(Interval);
            _status = status;
            this.Raise(ClientStatusChanged, status);
        }

        private void Raise(ClientEventHandler handler, object data)
        {
            // 停止后不再通知界面
            if (handler != null && !_stopEvent.WaitOne(0))
            {
                // The second ClientEventArgs argument is always null here.
                handler(this, new ClientEventArgs(data, null));
            }
        }
    }
}
