/*
 * Tests the desktop console modules by calling each module's CommClass against the shared Center
 * fixture and reading the results back from the module's form controls or from files the call
 * wrote. Each test builds the module's form before it creates or calls that module's CommClass;
 * one test builds the form twice so a changed center service port takes effect before the next
 * search. Data is first prepared on the center through center.Remote: files are copied, nodes
 * created and attributes changed in the Admin user's folders. Dialogs captures message boxes, so a
 * refusal is asserted by its text instead of blocking the run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The desktop's console modules, each through its CommClass with its form open.</summary>
    [Collection("center")]
    public class ModuleTests
    {
        /// <summary>
        /// Shared fixture of the "center" xUnit collection, handed in by the constructor; every
        /// test reads paths, ports and the remote service from it.
        /// </summary>
        private Center center;

        public ModuleTests(Center center)
        {
            this.center = center;
        }

        /// <summary>A task of the user whose para file names these client addresses.</summary>
        private void TaskUsing(string task, string ips)
        {
            // The remote calls report failure through this ref string, which this helper never
            // checks; a failed setup shows up later as a wrong assertion.
            string e = "";
            // Copies the config template "文件清理" into the Admin task folder under the task's name
            // with the .zaltaTo.Task suffix.
            center.Remote.CopyFile(center.At("Config\\文件清理"), center.At("Data\\User\\Admin\\Task\\" + task + ".zaltaTo.Task"), true, ref e);
            // center.NewTask returns the task's para file path, and IpList under /para/net is set
            // to the given addresses. This is what makes a client count as used by a task when the
            // client manager deletes.
            center.Remote.ModifyElement(center.NewTask(task), "/para/net", new string[] { }, "IpList", ips, ref e);
        }

        [Fact]
        public void ClientsAreListedAndOnlyOnesNoTaskUsesAreDeleted()
        {
            // The Admin server list file; each client added below becomes a node with an id
            // attribute under /serverlist.
            string e = "", servers = center.At("Data\\User\\Admin\\Server\\Server.zaltaTo.Data");
            foreach (string ip in new[] { "127.0.0.5", "127.0.0.6" })
                center.Remote.CreateNodeValue(servers, "/serverlist", new string[] { }, "id", ip, new string[] { }, new string[] { }, ref e);
            // The first task uses a client that is in the server list; the second uses one that is
            // not listed, so a task referring to other clients must not block deletion.
            TaskUsing("usesfive", "127.0.0.5");
            TaskUsing("usesseven", "127.0.0.7");
            zaltaTo.ClientM.ClientManageForm form = new zaltaTo.ClientM.ClientManageForm(center.Para());
            form.Show();
            using (Dialogs dialogs = new Dialogs())
            {
                zaltaTo.ClientM.CommClass comm = new zaltaTo.ClientM.CommClass();
                comm.loadClientList();
                ListView clients = (ListView)Steps.Find(form, "listView1");
                // The list shows the host entry first, then the two added clients in the order
                // they were written.
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.5", "127.0.0.6" }, new[] { clients.Items[0].Text, clients.Items[1].Text, clients.Items[2].Text });

                // This client is named in the first task's IpList, so delClient must refuse it
                // with the "在任务中正在使用" message asserted on the next lines.
                clients.Items["127.0.0.5"].Selected = true;
                comm.delClient();
                Assert.Contains("IP:127.0.0.5在任务中正在使用", dialogs.All);
                // Clears the selection so that only the unused client is selected for the second
                // delete.
                clients.SelectedItems.Clear();
                clients.Items["127.0.0.6"].Selected = true;
                comm.delClient();
                Assert.NotNull(clients.Items["127.0.0.5"]);
                // ListView's key indexer returns null when no item has that key. The captured
                // dialog text is the failure message, so any unexpected prompt is shown.
                Assert.True(clients.Items["127.0.0.6"] == null, dialogs.All);
            }
            form.Close();
        }

        [Fact]
        public void HostResourcesComeFromTheHostAndThroughTheCenter()
        {
            // The expected reply ends with the separator followed by the center root plus a
            // trailing slash.
            string e = "", root = center.Root + "/";
            // The form is only constructed, never shown; the CommClass call comes after it, as it
            // does in every test here.
            new zaltaTo.ClientM.ClientManageForm(center.Para());
            Assert.EndsWith("[1*sp*1]" + root, new zaltaTo.ClientM.CommClass().getCoreServerSource("127.0.0.1", Center.Port, ref e));
            new zaltaTo.LicenseM.MainForm(center.Para());
            Assert.EndsWith("[1*sp*1]" + root, new zaltaTo.LicenseM.CommClass().getCoreServerSource("127.0.0.1", Center.Port, ref e));
            // The shared error string stays empty across both calls, so neither module's request
            // failed.
            Assert.Equal("", e);
        }

        [Fact]
        public void LogSearchesListTheConsoleAndTaskLogsAndExportThem()
        {
            // Today's date in yyyy-MM-dd appears in the log file names and is used as both ends of
            // the search range.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            LogProcessCenter.LogProcessCenter.LogProcessWork("console line", "Admin");
            // Deletes any task log already written for today, so the client search below finds
            // exactly the one task line written next (Assert.Single).
            File.Delete(Path.Combine(Center.Bin, "log", "Admin-nightly-" + today + "-zaltaTo.log"));
            // This overload writes to a per-user, per-task file; its name has the
            // Admin-nightly-<date>-zaltaTo.log form used on the next lines.
            LogProcessCenter.LogProcessCenter.LogProcessWork("task line", "nightly", "Admin");
            // The task log stands on the host agent, which is the center stand-in here.
            Directory.CreateDirectory(Path.Combine(center.Root, "log"));
            File.Copy(Path.Combine(Center.Bin, "log", "Admin-nightly-" + today + "-zaltaTo.log"), Path.Combine(center.Root, "log", "Admin-nightly-" + today + "-zaltaTo.log"), true);
            zaltaTo.EventLogM.MainManage form = new zaltaTo.EventLogM.MainManage(center.Para());
            form.Show();
            ListView logs = (ListView)Steps.Find(form, "listView1");
            zaltaTo.EventLogM.CommClass comm = new zaltaTo.EventLogM.CommClass();

            comm.SearchLog(logs, today, today, "", "Admin", "", "控制台");
            // Only the start of the text column is matched, so extra text after the message does
            // not fail the test.
            Assert.Contains(logs.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text.StartsWith("console line"));
            logs.Items.Clear();
            comm.SearchLog(logs, today, today, "127.0.0.1", "Admin", "", "用户日志");
            ListViewItem row = Assert.Single(logs.Items.Cast<ListViewItem>());
            // A task log row has three columns: client address, message text and task name.
            Assert.Equal(new[] { "127.0.0.1", "task line", "nightly" }, new[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text });

            comm.ExportLog(logs);
            // Export writes each row's columns joined and followed by "--" into
            // export-<date>-zaltaTo.log in the test bin folder.
            Assert.Contains("127.0.0.1--task line--nightly--", File.ReadAllText(Path.Combine(Center.Bin, "export-" + today + "-zaltaTo.log")));
            form.Close();

            // A host agent whose rows and end mark come split over several reads.
            System.Net.Sockets.TcpListener agent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            agent.Start();
            System.Threading.Thread host = new System.Threading.Thread(delegate ()
            {
                using (System.Net.Sockets.TcpClient c = agent.AcceptTcpClient())
                {
                    // The request is read once and ignored; the reply is the same whatever was
                    // asked.
                    c.GetStream().Read(new byte[10000], 0, 10000);
                    // Concatenated, the parts give "true" and then one row "nightly[1*sp*1]first
                    // line[1*sp*1]t1\n*end*". The row text and the end mark are each cut across
                    // two writes, with 300 ms between writes, so the search must keep reading
                    // until the whole mark has arrived.
                    foreach (string part in new[] { "true", "nightly[1*sp*1]first li", "ne[1*sp*1]t1\n*en", "d*" })
                    {
                        byte[] b = System.Text.Encoding.UTF8.GetBytes(part);
                        c.GetStream().Write(b, 0, b.Length);
                        System.Threading.Thread.Sleep(300);
                    }
                    // Keeps the connection open after the end mark, so the reply is complete only
                    // by the mark and not by the socket closing.
                    System.Threading.Thread.Sleep(3000);
                }
            });
            host.Start();
            zaltaToProPara.ProParaClass para = center.Para();
            // Points the center service port at the listener, which then answers the search in
            // place of the host.
            para.CenterServicePort = ((System.Net.IPEndPoint)agent.LocalEndpoint).Port.ToString();
            // A new form is built with the changed para before searching, so the next SearchLog
            // uses the listener's port.
            form = new zaltaTo.EventLogM.MainManage(para);
            logs.Items.Clear();
            comm.SearchLog(logs, today, today, "127.0.0.1", "Admin", "", "用户日志");
            row = Assert.Single(logs.Items.Cast<ListViewItem>());
            // The text split as "first li" + "ne" is joined back into one column.
            Assert.Equal("first line", row.SubItems[1].Text);
            // Waits for the agent thread to finish writing before the listener is stopped.
            host.Join();
            agent.Stop();
        }

        [Fact]
        public void CreatingAUserMakesItsFoldersAndNodeAndAnExistingNameIsRefused()
        {
            zaltaTo.LicenseM.MainForm form = new zaltaTo.LicenseM.MainForm(center.Para());
            form.Show();
            // The first child of the tree's first root node holds one child node per user.
            TreeNode users = ((TreeView)Steps.Find(form, "treeView1")).Nodes[0].Nodes[0];
            zaltaTo.LicenseM.CommClass comm = new zaltaTo.LicenseM.CommClass();
            string e = "";
            using (Dialogs dialogs = new Dialogs())
            {
                // Creating a new user shows no dialog at all.
                comm.UserOp(users, "Operator", "", "new", ref e);
                Assert.Equal("", dialogs.All);
                comm.UserOp(users, "Operator", "", "new", ref e);
                // Dialogs.All now holds only the refusal, which shows the second call was refused.
                Assert.Equal("此用户已经存在!", dialogs.All);
            }
            // Node keys have the form user*<name>, and the refused call added no second node.
            Assert.Single(users.Nodes.Find("user*Operator", false));
            // A new user gets the four folders Task, Server, sPackage and PropertyL under
            // Data/User/<name> on the center root.
            foreach (string dir in new[] { "Task", "Server", "sPackage", "PropertyL" })
                Assert.True(Directory.Exists(Path.Combine(center.Root, "Data", "User", "Operator", dir)));
            Assert.True(File.Exists(Path.Combine(center.Root, "Data", "User", "Operator", "sPackage", "sPackage")));
            form.Close();
        }
    }
}
