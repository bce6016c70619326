/*
 * Starts each step program the way TaskGuide starts it, with the nine fields built by Steps.Args,
 * and checks both what it prints and what it saves into the task's para file on the center. A
 * start run must print "complete" and an edit run "edit". SavesAndEditKeeps then checks that the
 * para file has exactly one fun node and that it still holds the first run's values. Other tests
 * drive form handlers through reflection in this process, point a step at an unreachable center or
 * database, or start many programs at once through Steps.Refused. Refused counts a program as
 * refusing when it is still running and has printed nothing after the wait.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The step programs, started as TaskGuide starts a hidden step: a new run saves the values
    /// given, and an edit run reads the saved node back and saves it again rather than the
    /// values given then.
    /// </summary>
    [Collection("center")]
    public class StepTests
    {
        /// <summary>
        /// Shared fixture of the "center" collection, set by the constructor.
        /// </summary>
        private Center center;

        public StepTests(Center center)
        {
            this.center = center;
        }

        /// <summary>
        /// first and then are name/value pairs: even entries are parameter names and odd entries
        /// their values. The task is named after the program, so each program gets its own para
        /// file.
        /// </summary>
        private void SavesAndEditKeeps(string exe, string[] first, string[] then)
        {
            string task = Path.GetFileNameWithoutExtension(exe), para = center.NewTask(task);
            // Step id 3 is used for both runs, so the edit run reads and rewrites the same fun
            // node.
            Assert.Equal("complete", Steps.Run(exe, Steps.Args(center, "start", task, "3", Steps.UiPara(first))));
            Assert.Equal("edit", Steps.Run(exe, Steps.Args(center, "edit", task, "3", Steps.UiPara(then))));
            // Exactly one fun element means the edit run rewrote the node instead of adding a
            // second one.
            Assert.Single(Regex.Matches(File.ReadAllText(para), "<fun "));
            // Walks the pairs two at a time. A value of AppTaskTmp is skipped because the step
            // replaces it with a folder on the host, which DriverMonitorDirForLinux's test checks
            // on its own.
            for (int i = 0; i < first.Length; i += 2)
                if (first[i + 1] != "AppTaskTmp")
                    Assert.Equal(first[i + 1], center.Saved(para, "3", first[i]));
        }

        [Fact]
        public void SendFilesSavesTheFilesAndBothHosts()
        {
            // List values such as SourceFile carry the [1*appsp*1] separator after each item,
            // including the last.
            SavesAndEditKeeps("EvneDor.exe",
                new[] { "MasterIp", "127.0.0.1", "RemoteIp", "127.0.0.2", "Port", Center.Port, "SourceFile", "a.txt[1*appsp*1]b.txt[1*appsp*1]", "RemoteDir", "/srv/in", "SaveRoot", "1", "SourceDir", "/srv/out" },
                new[] { "MasterIp", "127.0.0.9", "RemoteIp", "127.0.0.9", "Port", "1", "SourceFile", "c.txt", "RemoteDir", "/x", "SaveRoot", "0", "SourceDir", "/y" });
        }

        [Fact]
        public void CheckFilesSizeSavesTheSourceNamesAndThePath()
        {
            SavesAndEditKeeps("CheckFilesSizeCreateQs.exe",
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "SourceFileNames", "db1", "SavePath", "/srv/qs" },
                new[] { "MasterIp", "127.0.0.9", "Port", "1", "SourceFileNames", "db9", "SavePath", "/x" });
        }

        [Fact]
        public void DriverMonitorSavesItsFoldersAndFindsTheTaskFolderOnTheHost()
        {
            // The task folder a step asks the host for sits under the center root, is built with
            // forward slashes and is named after the task.
            string dir = center.Root + "/Data/User/Admin/Task/DriverMonitorDirForLinux";
            SavesAndEditKeeps("DriverMonitorDirForLinux.exe",
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/srv/a[1*appsp*1]", "SavePath", "AppTaskTmp", "OpType", "start" },
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/x", "SavePath", "/y", "OpType", "stop" });
            // The para file path built directly from the task name; it is the file
            // SavesAndEditKeeps used.
            string para = center.At("Data\\User\\Admin\\Task\\DriverMonitorDirForLinux.zaltaTo.Task.Para");
            // AppTaskTmp was replaced by the task folder path, and the folder itself was created
            // on the host.
            Assert.Equal(dir, center.Saved(para, "3", "SavePath"));
            Assert.True(Directory.Exists(dir));

            // Each 浏览... picks a folder on the host: the source one is added to the list.
            using (Dialogs dialogs = new Dialogs())
                Assert.Equal("edit", Steps.RunShown("DriverMonitorDirForLinux", Steps.Args(center, "edit", "DriverMonitorDirForLinux", "3", Steps.UiPara()), delegate (Form f)
                {
                    // dialogs.Pick is the folder the next folder dialog returns. So the order is:
                    // pick the source folder, add it to the list, pick the save path, then press
                    // Next to save.
                    dialogs.Pick = "/srv/b";
                    Steps.Click(f, "btn_looksource_Click");
                    Steps.Click(f, "btn_adddir_Click");
                    dialogs.Pick = "/srv/save";
                    Steps.Click(f, "btn_looksavepath_Click");
                    Steps.Click(f, "btn_Next_Click");
                }));
            // The added folder follows the one saved earlier, each ending with the list separator.
            Assert.Equal("/srv/a[1*appsp*1]/srv/b[1*appsp*1]", center.Saved(para, "3", "SourceDir"));
            Assert.Equal("/srv/save", center.Saved(para, "3", "SavePath"));
        }

        [Fact]
        public void WinOsServiceOpSavesTheServicesAndTheOperation()
        {
            SavesAndEditKeeps("WinOsServiceOp.exe",
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "ServiceList", "svc1[1*appsp*1]svc2[1*appsp*1]", "Optype", "stop", "Do", "1" },
                new[] { "MasterIp", "127.0.0.9", "Port", "1", "ServiceList", "svc9", "Optype", "start", "Do", "0" });
        }

        [Fact]
        public void HeartbeatKeepsAnUntickedIpSwitchThroughAnEdit()
        {
            // The Autoswich text saved by the first run must survive an edit that offers the other
            // choice.
            SavesAndEditKeeps("HeartbeatToSwitch.exe",
                new[] { "MasterIp", "127.0.0.1", "RemoteIp", "127.0.0.1", "SubnetMask", "255.255.255.0", "HeartBeat", "3", "Autoswich", "不切换IP" },
                new[] { "MasterIp", "127.0.0.1", "RemoteIp", "127.0.0.1", "SubnetMask", "255.0.0.0", "HeartBeat", "5", "Autoswich", "自动切换" });
        }

        [Fact]
        public void MonitorDirKeepsAnUnsetEventThroughAnEdit()
        {
            // The first run sets some event flags to 0 and the edit sets them all to 1; the zeros
            // must stay saved.
            SavesAndEditKeeps("MonitorDir.exe",
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/srv/m[1*appsp*1]", "SaveList", "0", "SubDir", "1", "Create", "0", "Change", "1", "Rename", "0", "Del", "1", "Optype", "start" },
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/x", "SaveList", "1", "SubDir", "1", "Create", "1", "Change", "1", "Rename", "1", "Del", "1", "Optype", "stop" });
        }

        [Fact]
        public void MssqlParaSavesTheConnection()
        {
            // The edit run gives an empty Instance, yet it must still answer "edit" and leave the
            // first values saved.
            SavesAndEditKeeps("MssqlPara.exe",
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "Instance", "SQL1", "User", "sa", "Pwd", "secret" },
                new[] { "MasterIp", "127.0.0.9", "Port", "1", "Instance", "", "User", "u", "Pwd", "p" });
        }

        [Fact]
        public void MssqlOpSavesTheChosenDatabasesAndTheirFiles()
        {
            // Nested lists: [2*appsp*2] follows the database name and each of its files, and
            // [1*appsp*1] ends each database entry.
            string files = "db1[2*appsp*2]/data/db1.mdf[2*appsp*2]/data/db1_log.ldf[2*appsp*2][1*appsp*1]";
            SavesAndEditKeeps("MssqlOp.exe",
                new[] { "MasterIp", "127.0.0.1", "Port", Center.Port, "User", "sa", "Pwd", "secret", "Dblist", "db1[1*appsp*1]", "Optype", "sync", "SourceDir", "/data", "SourceFileNames", files, "SavePath", "/srv/db" },
                new[] { "MasterIp", "127.0.0.9", "Port", "1", "User", "u", "Pwd", "p", "Dblist", "db9", "Optype", "x", "SourceDir", "/x", "SourceFileNames", "", "SavePath", "/y" });
        }

        [Fact]
        public void RemoteMssqlDbCheckOnlyAnswers()
        {
            // No para file is made for this task, so only the printed answers of the start and
            // edit runs are checked.
            Assert.Equal("complete", Steps.Run("RemoteMssqlDbCheck.exe", Steps.Args(center, "start", "check", "4", Steps.UiPara())));
            Assert.Equal("edit", Steps.Run("RemoteMssqlDbCheck.exe", Steps.Args(center, "edit", "check", "4", Steps.UiPara())));
        }

        [Fact]
        public void SqlServerChecksReportTheDriversErrorWhereNoServerListens()
        {
            string e = "";
            // The host,port form of the server name aims at port 1 on loopback, where nothing
            // listens. The list is empty and the driver's error text is left in e.
            Assert.Empty(center.Remote.GetMssqlDbFieldValueList("127.0.0.1,1", "master", "sa", "x", "SELECT name FROM sysdatabases", "name", ref e));
            Assert.NotEqual("", e);
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.Empty(new MssqlPara.Form1().GetSQLServerDBList("127.0.0.1,1", "sa", "x"));
                // The form shows exactly the same error text as the remote service returned, and
                // no other dialog.
                Assert.Equal(e, dialogs.All);
            }
        }

        [Fact]
        public void RemoteMssqlDbCheckReportsABuildThatCannotBeDone()
        {
            MssqlPara.Form1 form = new MssqlPara.Form1();
            // Writes the form's private fields by reflection, standing for the values the form
            // would otherwise hold from its inputs.
            Action<string, string> set = (name, value) => typeof(MssqlPara.Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
            RichTextBox log = Steps.Field<RichTextBox>(form, "richTextBox1");
            set("RemoteIp", "127.0.0.1,1");
            set("Port", Center.Port);
            set("User", "sa");
            set("Pwd", "x");
            set("Dblist", "db1");
            set("SavePath", "/srv/db");
            using (Dialogs dialogs = new Dialogs())
            {
                // Without a production host nothing is built, not even from an earlier db.log.
                File.WriteAllText(Path.Combine(Center.Bin, "db.log"), "old[2]/data/old.mdf[2][1]");
                Steps.Click(form, "btn_create_Click");
                Assert.Contains("请选择生产机IP!", dialogs.All);
                Assert.DoesNotContain("搭建操作完成", log.Text);
                // The production host's files cannot be read, so the database cannot be made.
                set("MasterIp", "127.0.0.1,1");
                Steps.Click(form, "btn_create_Click");
                // With MasterIp set, the build gets as far as the database and logs a line
                // starting with its name, yet it never reports completion.
                Assert.Contains("db1:", log.Text);
                Assert.DoesNotContain("搭建操作完成", log.Text);
            }
        }

        [Fact]
        public void EachStepShowsASaveThatFailsAndAnswersNothing()
        {
            // No para file for this task, so the center cannot save the step's node.
            string task = "unsaved";
            // Starts ten programs at once and judges them all after one shared wait. Each must
            // still be running with no output, which means it is showing its save error instead of
            // answering.
            Assert.True(Steps.Refused(
                "SavePath.exe", Steps.Args(center, "start", task, "1", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "RemoteDir", "/srv", "SaveRoot", "0")),
                "DelFileFromDir.exe", Steps.Args(center, "start", task, "1", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "TmpDir", "/srv", "Deltype", "1", "DetailFiles", "", "FileType", "*.tmp", "SubDir", "0", "BkDelFile", "0")),
                "EvneDor.exe", Steps.Args(center, "start", task, "2", Steps.UiPara("MasterIp", "127.0.0.1", "RemoteIp", "127.0.0.2", "Port", Center.Port, "SourceFile", "a.txt", "RemoteDir", "/srv", "SourceDir", "/srv")),
                "CheckFilesSizeCreateQs.exe", Steps.Args(center, "start", task, "3", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "SourceFileNames", "db1", "SavePath", "/srv")),
                "DriverMonitorDirForLinux.exe", Steps.Args(center, "start", task, "4", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/srv/a", "SavePath", "/srv", "OpType", "start")),
                "WinOsServiceOp.exe", Steps.Args(center, "start", task, "5", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "ServiceList", "svc", "Optype", "stop", "Do", "1")),
                "HeartbeatToSwitch.exe", Steps.Args(center, "start", task, "6", Steps.UiPara("MasterIp", "127.0.0.1", "RemoteIp", "127.0.0.1", "SubnetMask", "255.255.255.0", "HeartBeat", "3")),
                "MonitorDir.exe", Steps.Args(center, "start", task, "7", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/srv", "Optype", "start")),
                "MssqlPara.exe", Steps.Args(center, "start", task, "8", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "User", "sa", "Pwd", "p")),
                "MssqlOp.exe", Steps.Args(center, "start", task, "9", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "User", "sa", "Pwd", "p", "Dblist", "db1[1*appsp*1]", "Optype", "sync", "SourceDir", "/data", "SourceFileNames", "db1[2*appsp*2]/data/db1.mdf[2*appsp*2][1*appsp*1]", "SavePath", "/srv/db"))));
        }

        [Fact]
        public void AStepShowsThatTheCenterCannotBeReached()
        {
            string args = Steps.Args(center, "start", "nocenter", "3", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port)).Replace("127.0.0.1[2*sp*2]" + Center.RmPort, "127.0.0.1[2*sp*2]1");
            using (Dialogs dialogs = new Dialogs())
            {
                // The drive action does nothing; the form is closed as soon as it is visible, and
                // the program prints nothing.
                Assert.Equal("", Steps.RunShown("DriverMonitorDirForLinux", args, f => { }));
                Assert.Contains("加载客户端数据错误!", dialogs.All);
            }
        }

        [Fact]
        public void EachStepRefusesAMissingValueAndSavesNothing()
        {
            // The para file exists here, so any refusal comes from the empty value and not from a
            // failed save.
            string task = "refused", para = center.NewTask(task);
            // Each of the nine programs gets one required value empty, such as RemoteDir,
            // MasterIp, SourceFileNames or Optype. Each must stay open on its message with no
            // output.
            Assert.True(Steps.Refused(
                "SavePath.exe", Steps.Args(center, "start", task, "1", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "RemoteDir", "")),
                "EvneDor.exe", Steps.Args(center, "start", task, "2", Steps.UiPara("MasterIp", "", "RemoteIp", "127.0.0.1", "Port", Center.Port, "SourceFile", "a.txt", "RemoteDir", "/srv", "SourceDir", "/srv")),
                "CheckFilesSizeCreateQs.exe", Steps.Args(center, "start", task, "3", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "SourceFileNames", "", "SavePath", "/srv")),
                "DriverMonitorDirForLinux.exe", Steps.Args(center, "start", task, "4", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "", "SavePath", "/srv", "OpType", "start")),
                "WinOsServiceOp.exe", Steps.Args(center, "start", task, "5", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "ServiceList", "svc", "Optype", "", "Do", "1")),
                "HeartbeatToSwitch.exe", Steps.Args(center, "start", task, "6", Steps.UiPara("MasterIp", "127.0.0.1", "RemoteIp", "127.0.0.1", "SubnetMask", "", "HeartBeat", "3")),
                "MonitorDir.exe", Steps.Args(center, "start", task, "7", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "SourceDir", "/srv", "Optype", "")),
                "MssqlPara.exe", Steps.Args(center, "start", task, "8", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "User", "", "Pwd", "p")),
                "MssqlOp.exe", Steps.Args(center, "start", task, "9", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "User", "sa", "Pwd", ""))));
            // All nine programs used the same para file, so one check shows that none of them
            // saved a fun node.
            Assert.DoesNotContain("<fun", File.ReadAllText(para));
        }
    }
}
