/*
 * Calls the center's remote service through Center.Remote and checks its raw answers. The tests
 * cover login, fun nodes in task para files, creating users, and finding DataStore blocks by step
 * and by time point. They also check the XmlOpClass copies carried by three other assemblies and
 * the user log of LogProcessCenter. Answers mark success with [su:] and errors with [er:]. Calls
 * that take a ref string are expected to leave it empty when they succeed.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    [Collection("center")]
    public class CenterTests
    {
        /// <summary>
        /// The Center fixture shared by the "center" collection.
        /// </summary>
        private Center center;

        public CenterTests(Center center)
        {
            this.center = center;
        }

        [Fact]
        public void LoginAcceptsTheRightPasswordOnly()
        {
            // The three answers differ in form: a bare success marker, an error marker with text,
            // and for an unknown user a text with no marker at all.
            Assert.Equal("[su:]", center.Remote.UserCheck("Admin", "admin"));
            Assert.Equal("[er:]密码错误!", center.Remote.UserCheck("Admin", "wrong"));
            Assert.Equal("没有此用户!", center.Remote.UserCheck("Nobody", "admin"));
        }

        [Fact]
        public void AFunNodeOfATaskReadsBackAndTheTaskIsListed()
        {
            string e = "";
            // The para file and the task file share the task name "nodes"; GetTaskList is expected
            // to list it as that name, [2*sp*2], and the Img of the config line.
            string para = center.At("Data\\User\\Admin\\Task\\nodes.zaltaTo.Task.Para");
            Assert.True(center.Remote.CopyFile(center.At("Config\\telroRo.Para"), para, true, ref e));
            Assert.True(center.Remote.WriteLineToFile(center.At("Data\\User\\Admin\\Task\\nodes.zaltaTo.Task"), "<config Id=\"0\" Img=\"文件备份\" Engine=\"e\" />", ref e));
            // Adds a fun element under /para with Id 3, which the XPath below finds by filling {0}
            // from the array.
            Assert.True(center.Remote.CreateNodeValue(para, "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp" }, new string[] { "3", "127.0.0.1" }, ref e));

            Assert.Equal("127.0.0.1", center.Remote.GetattributeValue(para, "/para/fun[@Id=\"{0}\"]", new string[] { "3" }, "MasterIp", ref e));
            Assert.Contains("nodes[2*sp*2]文件备份", center.Remote.GetTaskList("Admin", ref e));
            // e is shared by all the calls above, so this checks that none of them reported an
            // error.
            Assert.Equal("", e);
        }

        [Fact]
        public void NodesPastAnElementWithTextAreEditedListedAndDeleted()
        {
            string e = "", para = center.NewTask("texts");
            // The fun node sits between two id elements that carry inner text, so the edit, list
            // and delete below must work past text nodes.
            center.Remote.CreateNodeValue(para, "/para", new string[] { }, "id", "127.0.0.6", new string[] { }, new string[] { }, ref e);
            center.Remote.CreateNodeValue(para, "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp" }, new string[] { "3", "127.0.0.1" }, ref e);
            center.Remote.CreateNodeValue(para, "/para", new string[] { }, "id", "127.0.0.7", new string[] { }, new string[] { }, ref e);

            Assert.True(center.Remote.EditAttrFromAllXmlElement(para, "para", "Id", "3", new string[] { "MasterIp" }, new string[] { "127.0.0.9" }, ref e));
            Assert.Equal("", e);
            Assert.Equal("127.0.0.9", center.Saved(para, "3", "MasterIp"));
            // GetAllXmlElement returns each element as XML text; the second id must still be there
            // after the edit.
            Assert.Contains("<id>127.0.0.7</id>", center.Remote.GetAllXmlElement(para, "para", ref e).ToArray());
            Assert.True(center.Remote.DelElementInnerText(para, "/para", new string[] { }, "id", "127.0.0.7", ref e));
            Assert.Equal("", e);
            Assert.DoesNotContain("127.0.0.7", File.ReadAllText(para));

            // The same in the copies that the modules and TaskGuideEvent carry.
            foreach (Type type in new[] { typeof(zaltaTo.EventLogM.XmlOpClass), typeof(zaltaTo.LicenseM.XmlOpClass), typeof(TaskGuideEvent.XmlOpClass) })
            {
                string list = Path.GetTempFileName();
                File.WriteAllText(list, "<serverlist><id>127.0.0.6</id><id>127.0.0.7</id></serverlist>");
                object[] args = { list, "/serverlist", new string[] { }, "id", "127.0.0.7", "" };
                Assert.True((bool)type.GetMethod("DelElementInnerText").Invoke(Activator.CreateInstance(type), args), type.FullName);
                Assert.Equal("", args[5]);
                Assert.DoesNotContain("127.0.0.7", File.ReadAllText(list));
                File.Delete(list);
            }
        }

        [Fact]
        public void CreatingAUserMakesItsFileAndAnExistingNameIsRefused()
        {
            string e = "";
            // A new user gets a file under Data\User and is expected to log in with the password
            // 123456.
            Assert.Equal("[su:]", center.Remote.CreateUser("Newcomer", ref e));
            Assert.True(File.Exists(Path.Combine(center.Root, "Data", "User", "Newcomer.Para.zaltaTo.Data")));
            Assert.Equal("[su:]", center.Remote.UserCheck("Newcomer", "123456"));
            Assert.Contains("Newcomer", center.Remote.GetUserList("Admin", ref e));
            // A second create with the same name returns a message without the success marker.
            Assert.Equal("此用户已经存在!", center.Remote.CreateUser("Newcomer", ref e));
        }

        [Fact]
        public void DataStoreBlocksAreFoundByStepAndTimeAndAStepPastTheEndIsRefused()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string e = "";
            DateTime before = DateTime.Now.AddSeconds(-1);
            // These constructor arguments with five 600-byte writes are expected to give three
            // control files; MakeSet in the backup set tests builds its sets the same way.
            DataStore.DataStore ds = new DataStore.DataStore(3, dir, "db", 1, true, "mssql", new string[] { }, ref e);
            for (int i = 0; i < 5; i++)
                Assert.True(ds.WriteStore(new byte[600], ref e));
            Assert.Equal(3, ds.GetctlFiles(ref e).Count);

            string info = Path.Combine(dir, "db.info");
            // The answer starts with the step count and [1]. "5[1]" is 4 characters, so
            // Substring(4) up to "[2]" cuts out the first time point.
            string steps = center.Remote.FindstctlStepOrTimePoint(info, ref e);
            Assert.StartsWith("5[1]", steps);
            string first = steps.Substring(4, steps.IndexOf("[2]") - 4);
            // before is already one second early, so the first time point may be up to two seconds
            // before the writes began.
            Assert.True(Convert.ToDateTime(first) >= before.AddSeconds(-1));

            // Block answers carry the time padded with spaces to 20 characters, then [1], the
            // block number and [111].
            string time = first.PadRight(20);
            Assert.Equal(time + "[1]3[111]", center.Remote.FindstctlDataBlock("step", info, "3", ref e));
            // Looked up by the first time point, the answer must start with blocks 0 and 1, each
            // with that same time.
            Assert.StartsWith(time + "[1]0[111]" + time + "[1]1[111]", center.Remote.FindstctlDataBlock("timepoint", info, first, ref e));
            Assert.Equal("", e);
            // Steps run 0 to 4, so step 5 gets an empty answer and an error text in e.
            Assert.Equal("", center.Remote.FindstctlDataBlock("step", info, "5", ref e));
            Assert.NotEqual("", e);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LogProcessWorkWritesTheUserLogLine()
        {
            LogProcessCenter.LogProcessCenter.LogProcessWork("center test line", "LogUser");
            // The log file is under this test folder's log folder and is named after the log type
            // and today's date.
            string f = Path.Combine(Center.Bin, "log", "LogUser-" + DateTime.Now.ToString("yyyy-MM-dd") + "-zaltaTo.log");
            Assert.Contains("center test line", File.ReadAllText(f));
        }
    }
}
