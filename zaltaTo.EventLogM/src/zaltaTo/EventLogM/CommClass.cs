/*
 * Serves a log viewer: it fetches users, clients and tasks from the center's remote service, and
 * SearchLog fills a four-column ListView with console, client or user-task log rows. Console logs
 * come from a local file, client logs from a file read on the client host through its remote
 * service, and user logs from a titled GetLog command on the center's command port, whose
 * newline-separated rows are read until "*end*". ExportLog writes whatever rows the list holds to
 * a dated file. Addresses, ports and the user id all come from Program.propara.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net.Sockets;
using zaltaTo.EventLogM;
using System.Net.NetworkInformation;
using zaltaToseparate;

namespace zaltaTo.EventLogM
{
    public class CommClass
    {
        Tran_Client trc = new Tran_Client();
        NetStreamFun buff_process = new NetStreamFun();
        XmlOpClass xmlop = new XmlOpClass();

        #region  加载用户列表回填到日志主界面
        /// <summary>
        /// Needs the MainManage form open with treeView1 inside panel4; the users replace the
        /// children of the first root's second node, each keyed "user*name" and shown by the
        /// trimmed name.
        /// </summary>
        public void loadUserList()
        {
            string error = "";
            string[] ulist = GetUserList();
            System.Windows.Forms.TreeView tv = (TreeView)Application.OpenForms["MainManage"].Controls["panel4"].Controls["treeView1"];
            TreeNode tnNew = tv.Nodes[0].Nodes[1];
            tnNew.Nodes.Clear();
            for (int i = 0; i < ulist.Length; i++)
            {
                string itemstring = ulist[i].Trim();
                tnNew.Nodes.Add("user" + "*" + itemstring, itemstring);
            }
        }
        #endregion

        #region 获取服务器上所有用户信息
        /// <summary>
        /// Errors and exceptions are shown in a message box, not passed on; in either case the
        /// caller gets an empty array.
        /// </summary>
        public string[] GetUserList()
        {
            string error = "";
            string[] ulist = new string[0];
            try
            {
                brasaRia.RemoteService rst = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);
                string[] users = rst.GetUserList(Program.propara.UserId, ref error);
                if (error.Trim() != "")
                {
                    MessageBox.Show(error.Trim(), "信息提示");
                }
                else
                {
                    ulist = users;
                }
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message, "信息提示");
            }
            return ulist;
        }
        #endregion

        #region 获取所选用户在线客户端
        /// <summary>
        /// Same pattern as GetUserList, except that an error reported by the service is also left
        /// in the caller's error.
        /// </summary>
        public string[] GetClientIPList(string userid, ref string error)
        {
            string[] cilist = new string[0];
            try
            {
                brasaRia.RemoteService rst = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);
                string[] content = rst.GetClientList(userid, ref error);
                if (error.Trim() != "")
                {
                    MessageBox.Show(error.Trim(), "信息提示");
                }
                else
                {
                    cilist = content;
                }
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message, "信息提示");
            }
            return cilist;
        }
        #endregion

        #region 获取用户下所有任务
        /// <summary>
        /// Exceptions are not shown here: their message goes into error and an empty array is
        /// returned.
        /// </summary>
        public string[] GetUserTaskList(string UserId, ref string error)
        {
            string flag = "";
            try
            {
                brasaRia.RemoteService rst = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort,ref error);
                return rst.GetTaskList(UserId, ref error);
            }
            catch (System.Exception exp)
            {
                error = exp.Message;
            }
            return new string[0];
        }

        #endregion

        #region 查询日志
        public void SearchLog(ListView lv, string time1, string time2, string exeip, string user, string task, string type)
        {
            string error = "";
            try
            {
                if (type.Trim() == "控制台")
                {
                    LoadSystemlog(lv, time1, time2, exeip, type);
                }
                // This check is separate from the console one, so every type other than 客户端, the
                // console type included, also reaches LoadUserLog, which acts only for 用户日志.
                if (type == "客户端")
                {
                    LoadClientlog(lv, time1, exeip, user, task);
                }
                else
                {
                    LoadUserLog(lv, time1, time2, exeip, user, task, type);
                }
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message,"信息提示");
            }
        }
        /// <summary>
        /// 取客户端日志
        /// </summary>
        private void LoadClientlog(ListView lv, string time1, string exeip, string user, string task)
        {
            string result = "";
            string error = "";
            // The client host is reached at exeip on the center's remote-service port.
            brasaRia.RemoteService rst = Program.remotenet.GetRemoteService(exeip, Program.propara.CenterRemoteServicePort,ref error);
            string curPath = rst.GetAppPath(ref error);
            // Only the day of time1 picks the file, named user-task-yyyy-MM-dd-zaltaTo.log under
            // the client's log folder; time2 plays no part for client logs.
            string currentPath = System.IO.Path.Combine(curPath, ("log\\" + user + "-" + task + "-" + Convert.ToDateTime(time1.Trim()).ToString("yyyy-MM-dd") + "-zaltaTo.log"));
            result = rst.ReadFileTxt(currentPath, ref error);
            string file = Application.StartupPath + "\\" + "log" + "\\" + "log.txt";
            // The text is written to log\log.txt in this program's folder, replacing any earlier
            // copy, and then read back line by line.
            System.IO.File.WriteAllText(file, result);
            if (File.Exists(file.Trim()))
            {
                StreamReader streamReader = File.OpenText(file.Trim());
                string nextLine;
                int count = 0;
                while ((nextLine = streamReader.ReadLine()) != null)
                {
                    // A line without "log:" or "datetime:" makes Substring throw, which ends the
                    // whole load and is shown by SearchLog.
                    string userip = nextLine.Substring(0, nextLine.IndexOf("log:"));
                    string logmemo = nextLine.Substring(nextLine.IndexOf("log:") + 4,(nextLine.IndexOf("datetime:")-nextLine.IndexOf("log:")-4));
                    // The time column keeps its "datetime:" prefix, since the substring starts at
                    // the marker.
                    string logtime = nextLine.Substring(nextLine.IndexOf("datetime:"));
                    AddListView(lv, userip, logmemo, "客户端", logtime);
                    count++;
                }
                if (count == 0)
                {
                    MessageBox.Show("当前没有日志!", "信息提示");
                }
                streamReader.Close();
            }
        }
        /// <summary>
        /// 取控制台日志
        /// </summary>
        private void LoadSystemlog(ListView lv, string time1, string time2, string exeip, string type)
        {
            TcpClient tcl = new TcpClient();
            string askflag = "";
            string json_content = "";
            string errorinfo = "";
            if (type.Trim() == "控制台")
            {
                // Only the local console log of the current user is read; exeip is not used.
                GetLocalLog(lv, type, Program.propara.UserId, time1, time2);
            }
        }

        private void LoadUserLog(ListView lv, string time1, string time2, string exeip, string user, string task, string type)
        {
            TcpClient tcl = new TcpClient();
            string askflag = "";
            string json_content = "";
            string errorinfo = "";
            string[] fields;
            if (type.Trim() == "用户日志")
            {
                // The user log comes from exeip on the center's command port, not through the
                // remote service.
                tcl = trc.ConnectNet(exeip, Program.propara.CenterServicePort);
                if (tcl.Client.Connected)
                {
                    String reply = "";
                    // Fields in order: function name, an id, the user, a word, and last the para
                    // XML carrying the Time1/Time2 range; only a first reply of exactly "true"
                    // goes on to read rows.
                    reply = trc.Get_Info(tcl, TranProtocol.tranProContentProcess("[ExecFun]", "f", "GetLog" + zaltaToseparate.zaltaToseparate.system_sp1 + "GetLogId" + zaltaToseparate.zaltaToseparate.system_sp1 + user + zaltaToseparate.zaltaToseparate.system_sp1 + "log" + zaltaToseparate.zaltaToseparate.system_sp1 + "<para InfoType=\"usertask\" Time1=\"" + time1 + "\" Time2=\"" + time2 + "\" />"),ref errorinfo);
                    if (reply == "true" && errorinfo.Trim() == "")
                    { 
                        // A read can end inside a row or inside "*end*": the unfinished part is kept
                        // and goes in front of the next read.
                        string rest = "";
                        while (true)
                        {
                            reply = trc.Get_Info(tcl,ref errorinfo);
                            // An empty read means the other side shut or closed the connection, so
                            // the rows end there even without "*end*".
                            if (reply == "" || errorinfo.Trim() != "") break;
                            reply = rest + reply;
                            // Example: reads "r1\nr2pa" and then "rt\n*end*": the first keeps
                            // "r2pa" and shows r1; the second becomes "r2part\n*end*", whose tail
                            // "*end*" is complete, so both rows are handled and the loop stops.
                            rest = reply.Substring(reply.LastIndexOf("\n") + 1);
                            if (rest.IndexOf("*end*") >= 0) rest = "";
                            else reply = reply.Substring(0, reply.Length - rest.Length);
                            string[] rows = reply.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            bool isbreak = false;
                            for (int ii = 0; ii < rows.Length; ii++)
                            {
                                if (rows[ii].Trim().IndexOf("*end*") >= 0)
                                {
                                    isbreak = true;
                                    break;
                                }
                                // Rows are task, log and time; because empty fields are dropped,
                                // an empty field shifts the later ones, and rows left with fewer
                                // than three are skipped.
                                fields = rows[ii].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                                if (fields.Length >= 3)
                                {
                                    // The task name fills the type column and the host address the
                                    // first.
                                    AddListView(lv, exeip.Trim(), fields[1].Trim(), fields[0].Trim(), fields[2].Trim());
                                }
                            }
                            if (isbreak) break;
                        }
                    }
                }
            }
        }
        #region 添加节点
        /// <summary>
        /// Columns are source, log text, type and time, each trimmed; ExportLog relies on all four
        /// being present.
        /// </summary>
        public void AddListView(ListView lv, string from, string logmemo, string logtype, string time)
        {
            ListViewItem lvi = new ListViewItem(from.Trim());
            lvi.SubItems.Add(logmemo.Trim());
            lvi.SubItems.Add(logtype.Trim());
            lvi.SubItems.Add(time.Trim());
            lv.Items.Add(lvi);
        }
        #endregion
        /// <summary>
        /// Reads log\&lt;UserId&gt;-&lt;yyyy-MM-dd&gt;-zaltaTo.log in this program's folder for the
        /// day of time1; each line becomes one row with an empty time, and a missing or empty file
        /// only shows a notice.
        /// </summary>
        public void GetLocalLog(ListView lv, string from, string Userid, string time1, string time2)
        {
            // An unparsable time1 throws here and is reported by the catch below.
            string day = Convert.ToDateTime(time1.Trim()).ToString("yyyy-MM-dd");
            string logpath = Application.StartupPath + "\\log\\" + Userid.Trim() + "-" + day + "-zaltaTo.log";
            try
            {
                if (File.Exists(logpath.Trim()))
                {
                    StreamReader streamReader = File.OpenText(logpath.Trim());
                    string nextLine;
                    int count = 0;
                    while ((nextLine = streamReader.ReadLine()) != null)
                    {
                        AddListView(lv, "控制台", nextLine, "控制台", "");
                        count++;
                    }
                    if (count == 0)
                    {
                        MessageBox.Show("当前没有日志!", "信息提示");
                    }
                    streamReader.Close();
                }
                else
                {
                    MessageBox.Show("当前没有日志!", "信息提示");
                }
            }
            catch (System.Exception exp)
            {
                MessageBox.Show("请求日志错误:" + exp.Message,"信息提示");
            }
        }
        #endregion

        #region 导出日志
        /// <summary>
        /// Writes every row as its four columns joined by "--" to
        /// export-&lt;yyyy-MM-dd&gt;-zaltaTo.log in the program folder, dated today.
        /// </summary>
        public void ExportLog(ListView lv)
        {
            try
            {
                string time1 = DateTime.Now.ToString("yyyy-MM-dd");
                string savePath = Application.StartupPath + "\\export" + "-" + time1 + "-" + "zaltaTo.log";
                // Deleting first makes the append below rewrite the day's export instead of adding
                // to it.
                System.IO.File.Delete(savePath);
                StreamWriter writer = File.AppendText(savePath);
                for (int i = 0; i < lv.Items.Count; i++)
                {
                    writer.WriteLine(lv.Items[i].SubItems[0].Text + "--" + lv.Items[i].SubItems[1].Text + "--" + lv.Items[i].SubItems[2].Text + "--" + lv.Items[i].SubItems[3].Text);
                }
                writer.Close();
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message,"信息提示");
            }
        }
        #endregion
    }
}
