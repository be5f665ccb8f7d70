/*
 * CyneLia server stand-in. The CyneLia issue tracker's server can't be had here: this small
 * program answers, on 127.0.0.1, the SOAP 1.1 requests that TrackerConnector's `connector`
 * proxy sends to /api/connector.asmx. It is not CyneLia. Its data is one XML file (see
 * data.xml beside this file), read again at each request; uploaded files are stored in the
 * folder "files" beside it.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace CyneLiaServer
{
    public class Server
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNs = "http://tempuri.org/";

        // 客户端（ApiWrapper）加密账号时使用的密钥和初始化向量
        private const string Key = "abcdefgh";
        private static readonly byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _dataFile;

        public Server(int port, string dataFile)
        {
            _dataFile = Path.GetFullPath(dataFile);
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        this.Serve(_listener.GetContext());
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            string method = null;
            string fault = null;
            object result = null;
            try
            {
                if (!context.Request.Url.AbsolutePath.EndsWith("/api/connector.asmx", StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("没有这个服务：" + context.Request.Url.AbsolutePath);
                }
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement call = (XmlElement)request.GetElementsByTagName("Body", SoapNs)[0].SelectSingleNode("*");
                method = call.LocalName;
                result = this.Call(method, call);
            }
            catch (Exception ex)
            {
                fault = ex.Message;
                context.Response.StatusCode = 500;
            }

            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNs);
                writer.WriteStartElement("soap", "Body", SoapNs);
                if (fault != null)
                {
                    writer.WriteStartElement("soap", "Fault", SoapNs);
                    writer.WriteElementString("faultcode", "soap:Server");
                    writer.WriteElementString("faultstring", fault);
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement(method + "Response", ServiceNs);
                    writer.WriteStartElement(method + "Result", ServiceNs);
                    DataSet dataSet = result as DataSet;
                    if (dataSet != null)
                    {
                        dataSet.WriteXmlSchema(writer);
                        dataSet.WriteXml(writer, XmlWriteMode.DiffGram);
                    }
                    else
                    {
                        writer.WriteString(Convert.ToString(result));
                    }
                }
                writer.WriteEndDocument();
            }
            context.Response.Close();
        }

        private object Call(string method, XmlElement call)
        {
            XmlDocument data = new XmlDocument();
            data.Load(_dataFile);
            XmlElement user = FindUser(data, Parameter(call, "loginName"), Parameter(call, "password"));
            string login = user == null ? null : user.GetAttribute("login");

            switch (method)
            {
                case "HelloWorld":
                    return user == null ? "NO" : "YES";
                case "GetMyIssues":
                    return MyIssues(data, CheckLogin(login));
                case "GetMyIssueCount":
                    return MyIssues(data, CheckLogin(login)).Tables[0].Rows.Count;
                case "GetNotifys":
                    return login == null ? "XXX" : this.TakeNotifys(data, login);
                case "CanUploadFile":
                    return CanUpload(data, login, Parameter(call, "problemCode"));
                case "UploadFile":
                    string problemCode = Parameter(call, "problemCode");
                    string answer = CanUpload(data, login, problemCode);
                    if (answer == "YES")
                    {
                        string folder = Path.Combine(Path.GetDirectoryName(_dataFile), "files", problemCode);
                        string file = Path.Combine(folder, Path.GetFileName(Parameter(call, "fileName")));
                        Directory.CreateDirectory(folder);
                        File.WriteAllBytes(file, Convert.FromBase64String(Parameter(call, "fileContent")));
                        File.WriteAllText(file + ".txt", Parameter(call, "description"));
                    }
                    return answer;
                default:
                    throw new Exception("没有这个方法：" + method);
            }
        }

        private static string Parameter(XmlElement call, string name)
        {
            XmlElement element = call[name, ServiceNs];
            return element == null ? "" : element.InnerText;
        }

        /// <summary>
        /// 账号和密码都是客户端用 DES 加密后的 Base64 文本
        /// </summary>
        private static XmlElement FindUser(XmlDocument data, string encLoginName, string encPassword)
        {
            try
            {
                string loginName = Decrypt(encLoginName);
                string password = Decrypt(encPassword);
                foreach (XmlElement user in data.DocumentElement.GetElementsByTagName("user"))
                {
                    if (user.GetAttribute("login") == loginName && user.GetAttribute("password") == password)
                    {
                        return user;
                    }
                }
            }
            catch (FormatException)
            {
            }
            catch (CryptographicException)
            {
            }
            return null;
        }

        private static string Decrypt(string text)
        {
            byte[] input = Convert.FromBase64String(text);
            DES des = DES.Create();
            using (ICryptoTransform decryptor = des.CreateDecryptor(Encoding.UTF8.GetBytes(Key), IV))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(input, 0, input.Length));
            }
        }

        private static string CheckLogin(string login)
        {
            if (login == null)
            {
                throw new Exception("账号或密码错误！");
            }
            return login;
        }

        private static XmlElement FindProblem(XmlDocument data, string attribute, string value)
        {
            foreach (XmlElement problem in data.DocumentElement.GetElementsByTagName("problem"))
            {
                if (problem.GetAttribute(attribute) == value)
                {
                    return problem;
                }
            }
            return null;
        }

        /// <summary>
        /// 分配给该用户的事务
        /// </summary>
        private static DataSet MyIssues(XmlDocument data, string login)
        {
            DataTable table = new DataTable("Problem");
            table.Columns.Add("ProblemID", typeof(int));
            table.Columns.Add("ProblemCode");
            table.Columns.Add("Title");
            table.Columns.Add("ProblemStateName");
            table.Columns.Add("LastUserName");
            table.Columns.Add("LastTime", typeof(DateTime));
            table.Columns.Add("CreateUserName");
            table.Columns.Add("CreateTime", typeof(DateTime));
            foreach (XmlElement problem in data.DocumentElement.GetElementsByTagName("problem"))
            {
                if (problem.GetAttribute("Assignee") == login)
                {
                    DataRow row = table.NewRow();
                    foreach (DataColumn column in table.Columns)
                    {
                        string value = problem.GetAttribute(column.ColumnName);
                        row[column] = value == "" ? DBNull.Value : Convert.ChangeType(value, column.DataType);
                    }
                    table.Rows.Add(row);
                }
            }
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// 该用户待发的通知，每行一条，字段之间用 ||| 分隔；发出后从数据中删除，每条只发一次
        /// </summary>
        private string TakeNotifys(XmlDocument data, string login)
        {
            StringBuilder lines = new StringBuilder();
            foreach (XmlElement notify in data.SelectNodes("//notify"))
            {
                if (notify.GetAttribute("user") != login)
                {
                    continue;
                }
                string time = DateTime.Parse(notify.GetAttribute("time")).Ticks.ToString();
                XmlElement problem = FindProblem(data, "ProblemID", notify.GetAttribute("problem"));
                if (problem != null)
                {
                    lines.Append(string.Join("|||", new string[] {
                        (problem.GetAttribute("Assignee") == login).ToString(),
                        problem.GetAttribute("ProblemCode"), problem.GetAttribute("ProblemID"),
                        problem.GetAttribute("Title"), problem.GetAttribute("ProblemStateName"),
                        problem.GetAttribute("Assignee"), notify.GetAttribute("event"),
                        notify.GetAttribute("sender"), time }));
                }
                else
                {
                    lines.Append(string.Join("|||", new string[] {
                        "False", "", "", "", "", "", "", notify.GetAttribute("sender"), time,
                        "False", notify.GetAttribute("type"), notify.GetAttribute("message"), notify.GetAttribute("link") }));
                }
                lines.Append('\n');
                notify.ParentNode.RemoveChild(notify);
            }
            if (lines.Length > 0)
            {
                data.Save(_dataFile);
            }
            return lines.ToString();
        }

        private static string CanUpload(XmlDocument data, string login, string problemCode)
        {
            if (login == null)
            {
                return "账号或密码不正确！";
            }
            if (problemCode == "" || FindProblem(data, "ProblemCode", problemCode) == null)
            {
                return "事务不存在：" + problemCode;
            }
            return "YES";
        }
    }
}
