/*
 * Tests how Config saves and loads, using the files and values that StandIn supplies. It also
 * checks that a missing or incomplete settings file is refused, and that FormConfig's auto-start
 * box follows the machine Run registry value. NotifyItemTests checks how notification lines split
 * on "|||": nine fields for an issue event, thirteen for a plain message. It also checks that a
 * short line, a non-boolean first field or an unreadable tick count is refused.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TrackerConnector.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStart()
        {
            using (StandIn standIn = new StandIn())
            {
                // The URL, login "wang", password "pw1" and browser asserted below are not set in
                // this test; they come from StandIn.Config.
                Config saved = standIn.Config();
                saved.OpenMyIssue = true;
                saved.AutoPopup = true;
                saved.Save();

                Config loaded = new Config();
                // Load returns true for the file Save just wrote. AlertWhenHaveIssue, never set
                // here, reads back false.
                Assert.True(loaded.Load());
                Assert.Equal(standIn.Url, loaded.URL);
                Assert.Equal("wang", loaded.LoginName);
                Assert.Equal("pw1", loaded.Password);
                Assert.True(loaded.OpenMyIssue);
                Assert.False(loaded.AlertWhenHaveIssue);
                Assert.True(loaded.AutoPopup);
                Assert.Equal(standIn.Browser, loaded.ExplorerApp);
            }
        }

        [Fact]
        public void NoOrBrokenSettingsFileIsNotLoaded()
        {
            using (StandIn standIn = new StandIn())
            {
                // With no settings file, Load returns false.
                Assert.False(new Config().Load());

                string file = Path.Combine(standIn.Folder, "TrackerConnector", "config.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // A file holding only a URL is also refused, so Load needs more than a partial set
                // of elements.
                File.WriteAllText(file, "<Config><URL>http://x</URL></Config>");
                Assert.False(new Config().Load());
            }
        }

        [Fact]
        public void OpeningTheSettingsShowsTheAutoStartEntryWithoutRewritingIt()
        {
            // CreateSubKey opens the key or creates it. The finally block removes the value
            // whatever the outcome, and DeleteValue with false does not throw if the value is
            // already gone.
            using (RegistryKey run = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
            {
                run.SetValue("TrackerConnector", "/opt/old/TrackerConnector.exe");
                try
                {
                    Ui.WithoutDialog(() =>
                    {
                        // The empty and false arguments show that the checkbox state comes from
                        // the registry, not from the constructor.
                        using (FormConfig form = new FormConfig("", "", "", false, false, false, false, ""))
                        {
                            Assert.True(Ui.Field<CheckBox>(form, "chkAutoStart").Checked);
                            // Opening the form only reads the value. The old path is left as it
                            // was.
                            Assert.Equal("/opt/old/TrackerConnector.exe", run.GetValue("TrackerConnector"));

                            Ui.Field<CheckBox>(form, "chkAutoStart").Checked = false;
                            // Unchecking the box removes the Run value at once, without saving the
                            // form.
                            Assert.Null(run.GetValue("TrackerConnector"));
                        }
                    });
                }
                finally
                {
                    run.DeleteValue("TrackerConnector", false);
                }
            }
        }
    }

    public class NotifyItemTests
    {
        [Fact]
        public void ProblemLineHasNineFields()
        {
            NotifyItem item = new NotifyItem();
            // The last field is DateTime ticks, and EventTime converts them back to the same
            // moment.
            Assert.True(item.Parse("True|||T-7|||7|||导出失败|||新建|||wang|||ProblemProcessed|||li|||" + new DateTime(2026, 12, 2, 10, 0, 0).Ticks));

            Assert.True(item.IsProblemNotify);
            Assert.True(item.IsAssignee);
            Assert.Equal("T-7", item.ProblemCode);
            Assert.Equal("7", item.ProblemID);
            Assert.Equal("导出失败", item.Title);
            Assert.Equal("新建", item.ProblemState);
            Assert.Equal("wang", item.Assignee);
            Assert.Equal("ProblemProcessed", item.EventType);
            Assert.Equal("li", item.SenderName);
            Assert.Equal(new DateTime(2026, 12, 2, 10, 0, 0), item.EventTime);
        }

        [Fact]
        public void MessageLineHasThirteenFields()
        {
            NotifyItem item = new NotifyItem();
            // After "False" come seven empty fields, then the sender, ticks "0", "False", type,
            // message and link.
            Assert.True(item.Parse("False|||||||||||||||||||||admin|||0|||False|||公告|||周六升级|||/news.aspx?id=1"));

            Assert.False(item.IsProblemNotify);
            Assert.Equal("admin", item.SenderName);
            Assert.Equal("公告", item.MsgType);
            Assert.Equal("周六升级", item.Message);
            Assert.Equal("/news.aspx?id=1", item.Link);
        }

        [Fact]
        public void LinesWithTooFewFieldsOrAnUnreadableFieldAreRefused()
        {
            // Only eight fields.
            Assert.False(new NotifyItem().Parse("True|||T-7|||7|||导出失败|||新建|||wang|||ProblemProcessed|||li"));
            // "yes" is not a boolean.
            Assert.False(new NotifyItem().Parse("yes|||T-7|||7|||导出失败|||新建|||wang|||ProblemProcessed|||li|||0"));
            // "today" is not a tick count.
            Assert.False(new NotifyItem().Parse("True|||T-7|||7|||导出失败|||新建|||wang|||ProblemProcessed|||li|||today"));
        }
    }
}
