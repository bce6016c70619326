/*
 * Helpers on the client side that talk to a central service. They check a login, build a
 * management tree of engines and tasks from remote data, fetch task, server and user data files
 * into the local Data\User folder, ask for a server's resource figures, and clip a form to a shape
 * with stepped corners. Remote lookups go through a RemoteService that Program.remotenet returns
 * for the center's IP and remote service port. File transfers use a shared Tran_Client: it sends a
 * command built by TranProtocol and then receives one file on the same connection's stream.
 * DownloadData clears and recreates the user's local folder, and the Down* methods save files into
 * paths under it. Each downloaded name is checked with IsUnderFolder before the file is requested,
 * and errors come back to callers through a ref string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.IO;
using zaltaTo;
using System.Xml;
using System.Net.Sockets;
using LogProcessCenter;
using zaltaTo.LicenseM;
using brasaRia;
using XmlOpClass = zaltaTo.LicenseM.XmlOpClass;

namespace cloudPlatform
{
    public class CommClass
    {

        
         /// <summary>
         /// The one TCP helper for every socket operation in this class: connecting, sending
         /// commands, reading replies and receiving files.
         /// </summary>
         private Tran_Client trc = new Tran_Client();
        private NetStreamFun buff_process = new NetStreamFun();
        /// <summary>
        /// DownloadClientData uses it to read the server list file once that file has been saved
        /// locally.
        /// </summary>
        private XmlOpClass xmlop = new XmlOpClass();
   

        /// <summary>
        /// Queries the center with fixed paths. It reads a server list into list, then returns the
        /// MasterIp attribute read from a task parameter file.
        /// </summary>
        public string test()
        {
            string error = "";
            RemoteService remote = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

            ArrayList list = remote.ErgodicToString(@"D:\rx\中文 路径\server\Data\User\Admin\Server\Server.zaltaTo.Data", "serverlist", "id", ref error);



            return remote.GetattributeValue(@"D:\rx\中文 路径\server\Data\User\Admin\Task\hhh.zaltaTo.Task.Para", "/para/fun[@Id=\"{0}\"]", new string[] { "1" }, "MasterIp", ref error);
        }

        /// <summary>
        /// 获取加载的分类任务清单
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public string[] GetTaskList(string UserId, ref string error)
        {
            RemoteService remote;
            // An exception, including one from a null remote, is caught; its message goes into
            // error and an empty array is returned. On success the remote result is returned as
            // is, and error holds whatever the two remote calls wrote.
            try
            {
                remote = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

                return remote.GetTaskList(UserId, ref error);

            }
            catch (Exception ep)
            {
                error = ep.Message;
            }
            return new string[0];
        }



        public bool UserCheck(string UserName, string UserPwd)
        {
            // Only a reply of exactly "[su:]" counts as success. Any other reply is shown in a
            // message box with a failure notice and gives false. A connection problem lands in the
            // catch, which shows the exception text with a hint to check the network settings.
            bool state = false;
            try
            {
                string error = "";

                    RemoteService remote = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);
                    // A center that cannot be reached gives no remote object; its error goes to
                    // the message below.
                    if (remote == null) throw new Exception(error);
                    string info=remote.UserCheck(UserName, UserPwd);
                    
                    // The comparison is exact and case-sensitive, so a reply with spaces around
                    // "[su:]" is also treated as a failure.
                    if (info!= "[su:]")
                    {
                        MessageBox.Show("用户验证失败!" + info, "信息提示");
                        return false;
                    }
                    else
                        return true;


           
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message + " 请检查网络配置!", "信息提示");
            }
            // This is reached only after an exception, because every path through the try returns,
            // so the result here is false.
            return state;


        }

        /// <summary>
        /// 加载引擎
        /// </summary>
        /// <param name="tv1"></param>
        public void LoadTreeStanderdTask(TreeView tv1)
        {
            // Fills tv1 in three stages. First comes the fixed "灾备策略库管理" category with its
            // property node, then one category node per engine config with the engine node under
            // it, then each of the user's tasks under its category and engine. The tree must
            // already hold "管理控制台" with "应用管理" below it, since every lookup indexes those keys
            // directly. A node is added only when its key is missing, so calling this again on the
            // same tree does not duplicate nodes.
            string error = "";

            ArrayList list;



            //增加类别及类节点
           
            RemoteService remote = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

           // Each returned entry is an XML fragment whose Name attribute names an engine config,
           // read from the user's sPackage\sPackage file on the center. If error is non-blank
           // after this call, a message is shown and the tree is left unchanged.
           list = remote.ErgodicToString(Program.propara.CenterAppRootPath + @"\Data\User\" + Program.propara.UserId + @"\sPackage\sPackage", "config", "sp", ref error);
            if (error.Trim() != "")
            {
                MessageBox.Show("加载引擎数据错误!" + error, "信息提示");
                return;

            }
            

                TreeNode rootnode ;

                    rootnode = new TreeNode();
                rootnode.NodeFont = new Font("宋体", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                
                rootnode.Name = "灾备策略库管理";
                rootnode.Text = "灾备策略库管理";
                rootnode.ImageKey = "分类";
                rootnode.SelectedImageKey = "分类";
                
                // The property node is created and added only inside this branch. So it goes in
                // only when the category itself was missing, never into a category that already
                // existed.
                if (tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes["灾备策略库管理"] == null)
                {
                    tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes.Add(rootnode);

                    rootnode = new TreeNode();
                rootnode.NodeFont = new Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

                rootnode.Name = "property*灾备策略库";
                rootnode.Text ="灾备策略库";
                rootnode.ImageKey = "任务";
                rootnode.SelectedImageKey = "任务";


                if (tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes["灾备策略库管理"].Nodes["property*灾备策略库"] == null)
                    tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes["灾备策略库管理"].Nodes.Add(rootnode);
                }


                // For each engine, the category name is the Img attribute of the config file named
                // by the engine's Name under the center's Config folder. For example, Name
                // "FileSync" reads CenterAppRootPath\Config\FileSync, and the engine node gets key
                // "standerd*FileSync" and text "FileSync" under the category whose key and text
                // are that Img value.
                for (int i = 0; i < list.Count; i++)
                {


                    //读出xml节点的属性

                    XmlDocument doc = new XmlDocument();
                    // LoadXml throws on a malformed entry, and nothing here catches it, so one bad
                    // entry ends the load with an exception in the caller.
                    doc.LoadXml(list[i].ToString());

                    XmlElement root = doc.DocumentElement;

                    string type_name = root.GetAttribute("Name").Trim();

                    string path = Program.propara.CenterAppRootPath + "\\Config\\" + type_name.Trim();
                    string type_img = remote.GetattributeValue(path, "/config[@Id=\"{0}\"]", new string[] { "0" }, "Img", ref error);

                    rootnode = new TreeNode();
                    
                    rootnode.NodeFont = new Font("宋体", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

                    rootnode.Name = type_img;
                    rootnode.Text = type_img;

                    rootnode.ImageKey = "分类";
                    rootnode.SelectedImageKey = "分类";


                    if (tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes[type_img] == null)
                        tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes.Add(rootnode);


                    if (tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes[type_img].Nodes.IndexOfKey("standerd*"+type_name) < 0)
                        tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes[type_img].Nodes.Add("standerd*"+ type_name, type_name, "引擎", "引擎");



                }

                //取得用户下配置的任务信息

                string[] tasklist = GetTaskList(Program.propara.UserId, ref error);


                //处理配置任务
                for (int i = 0; i < tasklist.Length; i++)
                {
                    // Each task entry is split on "[2*sp*2]", and entries with fewer than two
                    // parts are skipped. For example, "Backup1[2*sp*2]FileSync" gives task_name
                    // "Backup1". Where the node goes is decided by the Img and Engine attributes
                    // read from the task file below.
                    string[] task_pro = tasklist[i].Trim().Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                    if (task_pro.Length < 2)
                        continue;
                    string task_name = task_pro[0].Trim();
                    string task_engine = task_pro[1].Trim();
                    // This is the task file on the center,
                    // CenterAppRootPath\Data\User\<UserId>\Task\<name>.zaltaTo.Task. Img and
                    // Engine are read from it with the same XPath pattern and argument "0" as the
                    // engine configs.
                    string path = Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Task\\" + task_name.Trim() + ".zaltaTo.Task";

                    //定位分类

                    string type_img = remote.GetattributeValue(path, "/config[@Id=\"{0}\"]", new string[] { "0" }, "Img", ref error);
                    //定位引擎
                    string type_engine = "standerd*" + remote.GetattributeValue(path, "/config[@Id=\"{0}\"]", new string[] { "0" }, "Engine", ref error);

                    // A task whose category or engine node is not in the tree is skipped without a
                    // message. So a task appears only under an engine added by the first loop,
                    // keyed "task*" plus its name.
                    TreeNode treenode = tv1.Nodes["管理控制台"].Nodes["应用管理"].Nodes[type_img];
                    if (treenode != null)
                    {
                        TreeNode engineNode=  treenode.Nodes[type_engine];
                        if(engineNode  != null)
                        {

                        rootnode = new TreeNode();
                        rootnode.NodeFont = new Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                  
                        rootnode.Name = "task*" + task_name;
                        rootnode.Text =task_name;
                        rootnode.ImageKey = "任务";
                        rootnode.SelectedImageKey = "任务";
 
                        if (engineNode.Nodes.IndexOfKey("task*" + task_name) < 0)
                           engineNode.Nodes.Add(rootnode);
                        }
                    }
                }

        }


        public bool DownloadData(ref string error)
        {
            // No file is transferred here. The method connects to the center only to confirm it
            // answers. If connected, it deletes the whole local Data\User\<UserId> folder and
            // recreates it with empty Task and Server subfolders, then logs success, appending
            // whatever error held on entry. An exception from connecting or from the folder
            // operations gives false, with its message in error.
            bool state = false;
            try
            {
                TcpClient tcpc = trc.ConnectNet(Program.propara.CenterServiceIP, Program.propara.CenterServicePort);

                if (tcpc.Client.Connected)
                {
                    // The recursive delete removes files left from an earlier session, so files
                    // saved later under this folder start from an empty tree.
                    if (Directory.Exists(Application.StartupPath + @"\Data\User\" + Program.propara.UserId))
                        Directory.Delete(Application.StartupPath + @"\Data\User\" + Program.propara.UserId, true);
                    Directory.CreateDirectory(Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Task");
                    Directory.CreateDirectory(Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Server");

                    LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务器验证数据请求成功!将进入控制桌面..." + error, Program.propara.UserId);
                    return true;
                }
                else
                {
                    error = "网络无法和中心服务器通信!";
                    return false;
                }

            }
            catch (Exception ep)
            {
                error = ep.Message;
                return false;
            }
        }
        /// <summary>
        /// 下载任务数据
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool DownTaskData(TcpClient tcpc, ref string error)
        {
            // Needs a connected TcpClient from the caller. It asks for the user's task file list
            // with a [CENTERCMD] GetTaskData request, removes every "[em:]" from the reply and
            // splits it on "[1*sp*1]". For each name it sends a QcommSendFile command and then
            // receives that file on the same stream, so files arrive one at a time in list order.
            // A send error ends the method with false, and files already received stay on disk.
            bool state = false;
            try
            {

                
                if (tcpc.Client.Connected)
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送应用数据请求...", Program.propara.UserId);

                    //获取远程用户Task下的数据列表
                    string info = TranProtocol.tranProContentProcess("[CENTERCMD]", "t", "[GetTaskData][1*sp*1]" + Program.propara.UserId+"[1*sp*1]"+Application.StartupPath + @"\Data\User");
                    info = trc.Get_Info(tcpc, info, ref error).Replace("[em:]", "").Trim();
                    if (error.Trim() != "")
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送应用数据请求失败!" + error, Program.propara.UserId);
                      
                        return false;
                    }
                    // For example, the reply "[em:]a.zaltaTo.Task[1*sp*1]b.zaltaTo.Task" yields
                    // the two names a.zaltaTo.Task and b.zaltaTo.Task. Empty pieces are dropped,
                    // so an empty reply gives no names and the method returns true.
                    string[] task_list = info.Trim().Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
                    LogProcessCenter.LogProcessCenter.LogProcessWork("中心服务发送应用数据,大小:" + task_list.Length.ToString(), Program.propara.UserId);
                    for (int i = 0; i < task_list.Length; i++)
                    {

                        //取文件名

                        string task_name = task_list[i].Trim();
                        string remote_source_path = Program.propara.CenterAppRootPath + @"\Data\User\" + Program.propara.UserId + @"\Task\" + task_name;
                        string local_save_path = Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Task\" + task_name;
                        // A name with ".." segments, such as "..\..\x", resolves outside the local
                        // Task folder. Such names are logged and skipped, so only files that stay
                        // inside it are requested.
                        if (!IsUnderFolder(local_save_path, Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Task"))
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("应用数据文件名无效:" + task_name, Program.propara.UserId);
                            continue;
                        }

                        // The command carries the center's source path and the local target path,
                        // separated by "[1*sp*1]", after the function name QcommSendFile.
                        info = TranProtocol.tranProContentProcess("[EXEFUN]", "t", "QcommSendFile[1*sp*1]" + remote_source_path + "[1*sp*1]" + local_save_path);
                        trc.Send_Info(tcpc, info, ref error);
                        if (error.Trim() != "")
                        {
                            return false;
                        }
                        LogProcessCenter.LogProcessCenter.LogProcessWork("准备接收中心服务发送应用数据(" + i.ToString()+")...", Program.propara.UserId);
                        // Every file is read from the same connection's stream, and the next
                        // command goes out only after ReceiveFile returns. Its outcome is not
                        // checked here; the loop goes on unless it throws.
                        NetworkStream tcs = tcpc.GetStream();
                        trc.ReceiveFile(tcpc, tcs);
                        LogProcessCenter.LogProcessCenter.LogProcessWork("准备接收中心服务发送应用数据(" + i.ToString()+ "成功.", Program.propara.UserId);

                    }
                                // True means each listed name was either received or skipped as
                                // invalid.
                                return true;
                }
                else
                {
                    error = "网络通信中断!";
                    LogProcessCenter.LogProcessCenter.LogProcessWork("网络中断...", Program.propara.UserId);
                    return false;
                }

            }
            catch (Exception ep)
            {
                error = ep.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送应用数据请求错误..." + error, Program.propara.UserId);
                return false;
            }
        }
        /// <summary>
        /// 下载客户端数据
        /// </summary>
        /// <param name="tcpc"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool DownloadClientData(TcpClient tcpc, ref string error)
        {
            // Runs in two phases on the given connection. First it fetches
            // Server\Server.zaltaTo.Data, then it reads that saved list locally and fetches one
            // parameter file per server id, each one requested and then received. The list has to
            // be on disk before Ergodic reads it, which is why its transfer comes first. The first
            // send or parse error returns false and keeps the files already saved.
            bool state = false;
            try
            {
                if (tcpc.Client.Connected)
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送客户端数据请求...", Program.propara.UserId);

                    //下载服务器列表文件
                    string remote_source_path = "";
                    string local_save_path = "";
                    string send_info = "";
                    remote_source_path = Program.propara.CenterAppRootPath + @"\Data\User\" + Program.propara.UserId + @"\Server\Server.zaltaTo.Data";
                    local_save_path = Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Server\Server.zaltaTo.Data";
                    send_info = TranProtocol.tranProContentProcess("[EXEFUN]", "t", "QcommSendFile[1*sp*1]" + remote_source_path + "[1*sp*1]" + local_save_path);
                    trc.Send_Info(tcpc, send_info, ref error);
                    if (error.Trim() != "")
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送客户端数据请求失败!" + error, Program.propara.UserId);
                        return false;
                    }
                    LogProcessCenter.LogProcessCenter.LogProcessWork("准备接收客户端列表文件...", Program.propara.UserId);
                    NetworkStream tcs = tcpc.GetStream();
                    trc.ReceiveFile(tcpc, tcs);
                    LogProcessCenter.LogProcessCenter.LogProcessWork("准备接收客户端列表文件成功.", Program.propara.UserId);

                    //根据ID标识下载数据文件
                    //取服务器列表
                    ArrayList list = xmlop.Ergodic(local_save_path, "serverlist", "id", ref error);
                    if (error.Trim() != "")
                    {
                        return false;
                    }
                    LogProcessCenter.LogProcessCenter.LogProcessWork("客户端列表大小:" + list.Count.ToString(), Program.propara.UserId);
                    for (int i = 0; i < list.Count; i++)
                    {

                        //取文件名
                        XmlElement root = (XmlElement)list[i];
                        // Dots are removed from the id to build the file name. For example, id
                        // "1.2.3" becomes the file "123.Para.zaltaTo.Data".
                        string srv_id = root.InnerText.Trim().ToString().Replace(".", "");

                        remote_source_path = Program.propara.CenterAppRootPath + @"\Data\User\" + Program.propara.UserId + @"\Server\" + srv_id.Trim() + ".Para.zaltaTo.Data";
                        local_save_path = Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Server\" + srv_id.Trim() + ".Para.zaltaTo.Data";
                        // The id comes from the downloaded list, so the name built from it is
                        // checked against the local Server folder before the file is requested.
                        if (!IsUnderFolder(local_save_path, Application.StartupPath + @"\Data\User\" + Program.propara.UserId + @"\Server"))
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("客户端数据文件名无效:" + srv_id, Program.propara.UserId);
                            continue;
                        }

                        send_info = TranProtocol.tranProContentProcess("[EXEFUN]", "t", "QcommSendFile[1*sp*1]" +remote_source_path + "[1*sp*1]" + local_save_path);
                        trc.Send_Info(tcpc, send_info, ref error);
                        if (error.Trim() != "")
                        {
                            return false;
                        }
                        LogProcessCenter.LogProcessCenter.LogProcessWork("准备接收客户端数据文件..."+srv_id, Program.propara.UserId);
                         // Each iteration takes the connection's stream again before receiving the
                         // next file.
                         tcs = tcpc.GetStream();
                        trc.ReceiveFile(tcpc, tcs);
                        LogProcessCenter.LogProcessCenter.LogProcessWork("接收客户端数据文件..."+srv_id+"成功.", Program.propara.UserId);

                    }
                    // An empty server list still returns true after only the list file was
                    // fetched.
                    return true;
                }
                else
                {
                    error = "网络通信中断!";
                    LogProcessCenter.LogProcessCenter.LogProcessWork("网络中断...", Program.propara.UserId);
                    return false;
                }
                

            }
            catch (Exception ep)
            {
                error = ep.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送客户端数据请求错误..." + error, Program.propara.UserId);
                return false;
            }
        }

        /// <summary>
        /// 下载本地用户数据
        /// </summary>
        /// <param name="tcpc"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool DownUserData(TcpClient tcpc, ref string error)
        {
            // Follows the same pattern as DownTaskData, but the list comes from a GetUserList
            // request and each entry e is fetched as Data\User\<e>.Para.zaltaTo.Data. That path is
            // relative to Data\User, not to the user's own folder. For example, entry "Admin"
            // gives ...\Data\User\Admin.Para.zaltaTo.Data on both the center and the local side.
            bool state = false;
            try
            {

                if (tcpc.Client.Connected)
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送用户数据请求...", Program.propara.UserId);
                    //获取远程用户下的数据文件列表
                    string info = TranProtocol.tranProContentProcess("[CENTERCMD]", "t", "[GetUserList][1*sp*1]" + Program.propara.UserId + "[1*sp*1]" + Application.StartupPath + @"\Data\User");
                    info = trc.Get_Info(tcpc, info, ref error).Replace("[em:]", "").Trim();
                    if (error.Trim() != "")
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送用户数据请求失败!" + error, Program.propara.UserId);
                        return false;
                    }
                    string[] user_list = info.Trim().Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
                    LogProcessCenter.LogProcessCenter.LogProcessWork("中心服务发送用户数据,大小:" + user_list.Length.ToString(), Program.propara.UserId);
                    for (int i = 0; i < user_list.Length; i++)
                    {
                        string user_file = user_list[i].Trim();
                        string remote_source_path = Program.propara.CenterAppRootPath + @"\Data\User\" + user_file + ".Para.zaltaTo.Data";
                        string local_save_path = Application.StartupPath + @"\Data\User\" + user_file + ".Para.zaltaTo.Data";
                        // The bound is Data\User itself, since these entries name files directly
                        // in that folder rather than in a user subfolder.
                        if (!IsUnderFolder(local_save_path, Application.StartupPath + @"\Data\User"))
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("用户数据文件名无效:" + user_file, Program.propara.UserId);
                            continue;
                        }

                        info = TranProtocol.tranProContentProcess("[EXEFUN]", "t", "QcommSendFile[1*sp*1]" + remote_source_path + "[1*sp*1]" + local_save_path);
                        trc.Send_Info(tcpc, info, ref error);
                        if (error.Trim() != "")
                        {
                            return false;
                        }
                        LogProcessCenter.LogProcessCenter.LogProcessWork("准备接收中心服务发送用户数据...", Program.propara.UserId);
                       NetworkStream tcs = tcpc.GetStream();
                        trc.ReceiveFile(tcpc, tcs);
                        LogProcessCenter.LogProcessCenter.LogProcessWork("接收中心服务发送用户数据成功!", Program.propara.UserId);

                    }

                  
                   
                    return true;
                  

                }
                else
                {
                    error = "网络通信中断!";
                    LogProcessCenter.LogProcessCenter.LogProcessWork("网络中断...", Program.propara.UserId);
                    return false;
                }

            }
            catch (Exception ep)
            {
                error = ep.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("向中心服务发送用户数据请求错误..." + error, Program.propara.UserId);
                return false;
            }
        }

        private static bool IsUnderFolder(string path, string baseFolder)
        {
            // Both paths are resolved with GetFullPath before the prefix test, so ".." segments
            // are collapsed first. For example, ...\Task\..\..\x resolves above Task and fails.
            // The base folder itself also fails, because it lacks the trailing separator; only
            // paths strictly inside it pass.
            string full = Path.GetFullPath(path);
            // The trailing separator keeps a sibling such as "...\TaskOld\a" from passing as
            // inside "...\Task". The comparison ignores case because Windows paths do.
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        //取得服务器的CPU、内存、显卡信息
        public string getCoreServerSource(string ip, string port, ref string error)
        {
            // Connects to the center, not to ip and port, and closes the connection before
            // returning. There is no catch, so an exception from connecting or sending reaches the
            // caller.
            string coreinfo = "";
            TcpClient tcpc=trc.ConnectNet(Program.propara.CenterServiceIP, Program.propara.CenterServicePort);
            //指向保护服务端取得指定服务器的CPU等资源
            if (tcpc.Client.Connected)
            {


                // The [SWCMD] part names the target server as ip[1*sp*1]port, and the [ExecFun]
                // part names GetHostSystemRes. The raw reply is returned only when error stays
                // blank; otherwise the result is empty and error holds the reason.
                string sendinfo = TranProtocol.tranProContentProcess("[SWCMD]", "f", ip.Trim() + "[1*sp*1]" + port.Trim(), "[ExecFun]", "f", "GetHostSystemRes[1*sp*1]id");
                string info = trc.Get_Info(tcpc, sendinfo, ref error);
                if (error.Trim() == "")
                {
                    coreinfo = info;
                }
            }
            tcpc.Close();
            return coreinfo;
        }
        /// <summary>
        /// 窗体格式化
        /// </summary>
        /// <param name="sender"></param>
        public void form_format(object sender)
        {
            // sender must be a Form, or the cast throws. w and h are each 5 less than the form's
            // size. For a 400 by 300 form, w is 395 and h is 295, so the top edge runs along y 20
            // from x 10 to 390, the right edge along x 395 from y 25 to 290, and the bottom along
            // y 295. Everything above y 20 and left of x 5 falls outside.
            Form frmself = (Form)sender;
            //获取点坐标集
            List<Point> points = new List<Point>();
            int w = frmself.Width - 5;
            int h = frmself.Height - 5;
            points.Add(new Point(5, 25));
            points.Add(new Point(6, 25));
            points.Add(new Point(6, 23));
            points.Add(new Point(7, 23));
            points.Add(new Point(7, 22));
            points.Add(new Point(8, 22));
            points.Add(new Point(8, 21));
            points.Add(new Point(10, 21));
            points.Add(new Point(10, 20));
            points.Add(new Point(w - 5, 20));

            points.Add(new Point(w - 5, 21));
            points.Add(new Point(w - 3, 21));
            points.Add(new Point(w - 3, 22));
            points.Add(new Point(w - 2, 22));
            points.Add(new Point(w - 2, 23));
            points.Add(new Point(w - 1, 23));
            points.Add(new Point(w - 1, 25));
            points.Add(new Point(w, 25));
            points.Add(new Point(w, h - 5));
            points.Add(new Point(w - 1, h - 5));

            points.Add(new Point(w - 1, h - 3));
            points.Add(new Point(w - 2, h - 3));
            points.Add(new Point(w - 2, h - 2));
            points.Add(new Point(w - 3, h - 2));
            points.Add(new Point(w - 3, h - 1));
            points.Add(new Point(w - 5, h - 1));
            points.Add(new Point(w - 5, h));
            points.Add(new Point(10, h));
            points.Add(new Point(10, h - 1));
            points.Add(new Point(8, h - 1));

            points.Add(new Point(8, h - 2));
            points.Add(new Point(7, h - 2));
            points.Add(new Point(7, h - 3));
            points.Add(new Point(6, h - 3));
            points.Add(new Point(6, h - 5));
            points.Add(new Point(5, h - 5));

            // The points run clockwise from the top-left corner, stepping one or two pixels per
            // point to round each corner. AddPolygon closes the last point back to (5, 25), and
            // setting Region clips the form's drawing and mouse area to this polygon.
            Point[] ps = points.ToArray();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new
            System.Drawing.Drawing2D.GraphicsPath();
            graphicsPath.AddPolygon(ps);
            //窗体不规则
            //主窗体

            frmself.Region = new Region(graphicsPath);
        }

    }
}
