/*
 * Wraps the tracker web service proxy so callers give the server base address and account once,
 * then call the issue, notification, upload and account-check methods. The constructor runs
 * SetParams, which encrypts the login name and password with Enc.EncryptDES and points the proxy
 * at the connector endpoint. Most service calls then send those stored encrypted values.
 * Notification text is split into lines and parsed into NotifyItem objects, and event type names
 * are mapped to Chinese labels for display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using TrackerConnector.TrackerService;

namespace TrackerConnector
{
    class ApiWrapper
    {
        public const String API_FILE = "/api/connector.asmx";
        /// <summary>
        /// One proxy instance serves every call; SetParams changes its Url in place rather than
        /// replacing it.
        /// </summary>
        private connector _api = new connector();
        /// <summary>
        /// Only the encrypted forms of the credentials are kept; they stay empty until SetParams
        /// runs.
        /// </summary>
        private string _encedLoginName = String.Empty;
        private string _encedPassword = String.Empty;

        public ApiWrapper(String url, String loginName, String password)
        {
            SetParams(url, loginName, password);
        }

        public void SetParams(String url, String loginName, String password)
        {
            // Both values use the same key, and these stored results are what GetMyIssues,
            // GetNotifyFromServer, GetMyIssueCount and CheckAccount send.
            _encedLoginName = Enc.EncryptDES(loginName, "abcdefgh");
            _encedPassword = Enc.EncryptDES(password, "abcdefgh");
            // Trailing slashes are stripped so the path is not doubled: bases ending in
            // "/tracker/" or "/tracker" both become ".../tracker/api/connector.asmx".
            _api.Url = url.TrimEnd('/') + API_FILE;
        }

        public DataSet GetMyIssues()
        {
            return _api.GetMyIssues(_encedLoginName, _encedPassword);
         }

        /// <summary>
        /// 获取提醒
        /// </summary>
        public IList<NotifyItem> GetNotifyFromServer()
        {
            IList<NotifyItem> list = new List<NotifyItem>();
            String str = _api.GetNotifys(_encedLoginName, _encedPassword);
            // A null or empty reply yields an empty list.
            if (!String.IsNullOrEmpty(str))
            {
                // The server signals bad credentials with this exact reply, which is raised as an
                // exception (account or password wrong).
                if (str == "XXX")
                    throw new Exception("账号或密码错误！");

                // Each non-empty line is one notification; lines that NotifyItem.Parse rejects are
                // silently skipped.
                String[] strs = str.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String s in strs)
                {
                    NotifyItem item = new NotifyItem();
                    if (item.Parse(s))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 只获取提醒数，比GetNotifyFromServer函数要节省流量
        /// </summary>
        /// <returns>提醒问题数量</returns>
        public int GetMyIssueCount()
        {
            return _api.GetMyIssueCount(_encedLoginName, _encedPassword);
        }

        /// <summary>
        /// 根据JobInfo中的事类型名，转换成中文
        /// </summary>
        /// <param name="typename"></param>
        /// <returns></returns>
        public static String TranslateEventType(String typename)
        {
            // Exact, case-sensitive match: "ProblemClosed" gives "关闭" (closed), while any unlisted
            // or null name falls to the generic "事件" (event).
            switch (typename)
            {
                case "ProblemCreated":
                    return "创建";
                case "ProblemChanged":
                    return "编辑";
                case "ProblemProcessed":
                    return "处理";
                case "ProblemCommented":
                    return "评论";
                case "ProblemShifted":
                    return "转移";
                case "ProblemClosed":
                    return "关闭";
                case "ChangeAssignee":
                    return "重分配";
                case "ProblemReopened":
                    return "重打开";
                case "ProblemAccepted":
                    return "认领";
                case "ProblemCoworked":
                    return "协同处理";
                case "ProblemTimerExpired":
                    return "定时器到期";
                case "ProblemSuspended":
                    return "挂起";
                case "ProblemResumed":
                    return "激活";
                case "WorkLogged":
                    return "登记工作";
                default:
                    return "事件";
            }
        }

        public String UploadFile(String loginName, String password, String problemCode, String fileName,
            String description, [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")] byte[] fileContent)
        {
            // The credentials passed here go to the service as given, not the stored encrypted
            // ones.
            return _api.UploadFile(loginName, password, problemCode, fileName, description, fileContent);
        }

        public string CanUploadFile(String loginName, String password, String problemCode)
        {
            return _api.CanUploadFile(loginName, password, problemCode);
        }

        public bool CheckAccount(out String message)
        {
            try
            {
                String ret = _api.HelloWorld(_encedLoginName, _encedPassword);
                // Only the exact reply "YES" counts as a valid account.
                if (ret != "YES")
                {
                    message = "账号或密码不正确！";
                    return false;
                }
                else
                    message = "";
                return true;
            }
            catch (Exception e)
            {
                // Connection or service failures are reported through message and a false result
                // instead of being thrown.
                message = "连接服务器出错，ex=" + e.Message;
                return false;
            }
        }
    }
}
