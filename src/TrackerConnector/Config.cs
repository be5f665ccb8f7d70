/*
 * Holds the program's settings, reads and writes them as an XML file under the user's application
 * data folder, and opens URLs in the chosen browser. Save writes every property as a child element
 * of a Config root and Load reads the same element names back, so a new setting must be added to
 * both. Booleans are saved with ToString as True or False, which bool.Parse reads back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace TrackerConnector
{
    /// <summary>
    /// 本软件的配置，保存在用户应用程序数据目录下的XML文件中
    /// </summary>
    public class Config
    {
        public string URL { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }
        public bool OpenMyIssue { get; set; }
        public bool AlertWhenHaveIssue { get; set; }
        public bool AlertWhenHaveNotification { get; set; }
        public bool AutoPopup { get; set; }
        public string ExplorerApp { get; set; }

        /// <summary>
        /// 配置文件的完整路径
        /// </summary>
        private static string FilePath
        {
            get
            {
                // For example ApplicationData plus TrackerConnector, then config.xml, with the
                // platform's separator.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "TrackerConnector" + Path.DirectorySeparatorChar + "config.xml");
            }
        }

        /// <summary>
        /// 读取配置
        /// </summary>
        /// <returns>没有配置文件或者无法读取时为 false</returns>
        public bool Load()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A missing file, bad XML, a missing element (its indexer returns null) or a
                // non-boolean text all throw and end in the catch.
                doc.Load(FilePath);
                XmlElement root = doc.DocumentElement;
                // A property saved as null was written as an empty element and comes back as an
                // empty string.
                this.URL = root["URL"].InnerText;
                this.LoginName = root["LoginName"].InnerText;
                this.Password = root["Password"].InnerText;
                this.OpenMyIssue = bool.Parse(root["OpenMyIssue"].InnerText);
                this.AlertWhenHaveIssue = bool.Parse(root["AlertWhenHaveIssue"].InnerText);
                this.AlertWhenHaveNotification = bool.Parse(root["AlertWhenHaveNotification"].InnerText);
                this.AutoPopup = bool.Parse(root["AutoPopup"].InnerText);
                this.ExplorerApp = root["ExplorerApp"].InnerText;
                return true;
            }
            catch (Exception)
            {
                // Properties set before the failing element keep their new values; the rest are
                // unchanged.
                return false;
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public void Save()
        {
            // Creates the TrackerConnector folder on first save; does nothing if it already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // XmlWriter.Create overwrites any existing file; the using block flushes and closes
            // it.
            using (XmlWriter writer = XmlWriter.Create(FilePath, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Config");
                writer.WriteElementString("URL", this.URL);
                writer.WriteElementString("LoginName", this.LoginName);
                // The password is stored as given, with no encryption here.
                writer.WriteElementString("Password", this.Password);
                writer.WriteElementString("OpenMyIssue", this.OpenMyIssue.ToString());
                writer.WriteElementString("AlertWhenHaveIssue", this.AlertWhenHaveIssue.ToString());
                writer.WriteElementString("AlertWhenHaveNotification", this.AlertWhenHaveNotification.ToString());
                writer.WriteElementString("AutoPopup", this.AutoPopup.ToString());
                writer.WriteElementString("ExplorerApp", this.ExplorerApp);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// 在浏览器中打开网址，未指定浏览器时使用默认浏览器
        /// </summary>
        public void OpenUrl(string url)
        {
            // A null or empty ExplorerApp means the default browser.
            if (!string.IsNullOrEmpty(this.ExplorerApp))
            {
                // The URL is passed as the command-line argument string of the chosen program.
                Process.Start(this.ExplorerApp, url);
            }
            else
            {
                // Lets the shell open the URL with the system's default handler.
                Process.Start(url);
            }
        }
    }
}
