/*
 * Manages the current user's client list through a central remote service and shows it in the
 * client management form. loadClientList fills listView1 from the service. delClient collects the
 * IPs used by the user's tasks, refuses to remove any selected client whose IP is in use, deletes
 * the rest and then reloads the list. getCoreServerSource asks a host for its OS type over TCP and
 * returns an app path or resource text, depending on that type. Failures come back through a
 * shared ref error string and are shown in message boxes.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using zaltaTo.LicenseM;

namespace zaltaTo.ClientM
{
    public class CommClass
    {
        /// <summary>
        /// Used only by getCoreServerSource to connect and exchange request/reply text.
        /// </summary>
        Tran_Client trc = new Tran_Client();
        NetStreamFun buff_process = new NetStreamFun();
        XmlOpClass xmlop = new XmlOpClass();

        public static int ClientCount = 10;
        
        public CommClass()
        {
        }

        public void loadClientList()
        {
            //获取客户列表
            string error = "";
            brasaRia.RemoteService remoteserv = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

            string[] clients = remoteserv.GetClientList(Program.propara.UserId, ref error);

            // Non-blank error text from either call leaves the list untouched with its old items.
            if (error.Trim() != "")
            {
                MessageBox.Show(error.Trim(),"信息提示");
            }
            else
            {

                // If ClientManageForm is not open, the OpenForms lookup yields null and the next
                // access throws NullReferenceException.
                ListView listview = (ListView)Application.OpenForms["ClientManageForm"].Controls["panel2"].Controls["listView1"];
                listview.Items.Clear();

                for (int i = 0; i < clients.Length; i++)
                {
                    // The trimmed name is both key and text, so repeated names appear once, with
                    // image index 2.
                    if (!listview.Items.ContainsKey(clients[i].Trim()))
                    {
                        listview.Items.Add(clients[i].Trim(), clients[i].Trim(), 2);
                    }
                }
            }
        }

        public string getCoreServerSource(String ip, String port, ref string error)
        {
            string result = "";
            TcpClient client = trc.ConnectNet(ip, port);

            if (client.Client.Connected == true)
            {
                // The [ExecFun] treqOstype request goes first, and the following "ver" reply is
                // read as the OS type.
                string get_msg = TranProtocol.FormatTitleInfo("[ExecFun]", "treqOstype[1*sp*1]system[1*sp*1]system[1*sp*1]system");
                string reply = trc.Get_Info(client, get_msg, ref error);
                string ostype = trc.Get_Info(client, "ver", ref error);
                // Only an exact "linux" or "windows" reply yields a result; anything else returns
                // "".
                if (ostype.Trim() == "linux")
                {
                    get_msg = TranProtocol.FormatTitleInfo("[ExecFun]", "tGetHostSystemRes[1*sp*1]system[1*sp*1]system[1*sp*1]system");
                    reply = trc.Get_Info(client, get_msg, ref error);

                    //获取系统所在的目录
                    string apppath = trc.Get_Info(client, "apppath", ref error);
                    // The same error variable is shared by every earlier Get_Info call, so a
                    // failure at any step discards apppath.
                    if (error.Trim() == "")
                    {
                        result = apppath;
                    }

                }

                if (ostype.Trim() == "windows")
                {
                    try
                    {
                        // For Windows, the resources come from the remote service at that host on
                        // the center's port, not over the TCP link; exceptions are swallowed and
                        // the result stays "".
                        brasaRia.RemoteService remoteserv = Program.remotenet.GetRemoteService(ip, Program.propara.CenterRemoteServicePort, ref error);

                        get_msg = remoteserv.GetHostSystemRes(ref error);
                        if (error.Trim() == "")
                        {
                            result = get_msg;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Runs whether or not the connection succeeded.
            client.Close();
            return result;
        }

        public void delClient()
        {
            //删除客户端信息
            string error = "";
            try
            {
                ListView listview = (ListView)Application.OpenForms["ClientManageForm"].Controls["panel2"].Controls["listView1"];
                brasaRia.RemoteService remoteserv = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

                string[] tasklist = remoteserv.GetTaskList(Program.propara.UserId, ref error);

                // Comma-joined IpList values of all tasks; for example, lists "a,b" and "c" give
                // "a,b,c,".
                string useingip = "";
                for (int i = 0; i < tasklist.Length; i++)
                {
                    // Each entry's first field is the task id and its second the type; entries
                    // with fewer than two fields are skipped.
                    string[] onetask = tasklist[i].Trim().Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                    if (onetask.Length < 2)
                    {
                    }
                    else
                    {
                        string taskid = onetask[0].Trim();
                        string tasktype = onetask[1].Trim();
                        // Task parameter file under the center root:
                        // Data\User\<UserId>\Task\<taskid>.zaltaTo.Task.Para.
                        string taskconfigdir = Program.propara.CenterAppRootPath + "\\" + "Data\\User\\" + Program.propara.UserId + "\\" + "Task\\" + taskid + ".zaltaTo.Task.Para";
                        string clientipstr = remoteserv.GetattributeValue(taskconfigdir, "/para/net", new string[] { }, "IpList", ref error);
                        useingip += clientipstr + ",";
                    }
                }


                // RemoveEmptyEntries drops the trailing piece left by the final comma.
                string[] ipArray = useingip.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < listview.SelectedItems.Count; i++)
                {
                    string need_del_ip = listview.SelectedItems[i].Text.Trim();

                    bool isUsed = this.CheckIpExsist(ipArray, need_del_ip);

                    // The first in-use IP stops the loop, so clients selected before it are
                    // already deleted and those after it are not.
                    if (isUsed)
                    {
                        MessageBox.Show("IP:" + need_del_ip + "在任务中正在使用，如想删除此客户端，请先删除相关任务后继续!", "提示");
                        break;
                    }

                    string result = remoteserv.DelClient(Program.propara.UserId, need_del_ip, ref error);
                    // The service signals failure with "[er:]" in its reply, which is shown as is.
                    if (result.IndexOf("[er:]") >= 0)
                    {
                        MessageBox.Show(result);
                    }
                }
                // Runs even after the loop breaks, so the list reflects partial deletions.
                this.loadClientList();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示");
            }
        }

        /// <summary>
        /// Linear scan with both sides trimmed and blank entries ignored; the comparison is exact
        /// and case-sensitive.
        /// </summary>
        private bool CheckIpExsist(string[] iplist,string ip)
        {
            bool result = false;
            for (int i = 0; i < iplist.Length; i++)
            {
                if (iplist[i].Trim() != "" && iplist[i].Trim() == ip.Trim())
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
