/*
 * Collects the settings for one task step and saves them as attributes of a parameter node through
 * a remote service. The settings are a client IP, a port, a list of source directories, a save
 * path and an operation type. Form1_Load connects to the central service through Program.remotenet
 * and fills the client list from the server list XML. It then applies defaults from
 * Program.UiParaOuterXml, may resolve the save path by asking the client over TCP, and in edit
 * mode replaces the values with the stored node that getxml finds. btn_Next_Click validates, edits
 * or creates the node, writes a status token to standard output and closes. Cancel and the back
 * button write other tokens. When Program.ExeDisplay is "false", Load hides the form and submits
 * by itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using zaltaToimg;
using zaltaToseparate;
using brasaRia;
using System.Collections;
using System.Xml;
using LogProcessCenter;
using System.IO;
using System.Net.Sockets;

namespace DriverMonitorDir
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the client IP. Next, both browse handlers and CheckAppTaskTmp read its text, and
        /// Load sets it from the UI parameters or the stored node.
        /// </summary>
        ComboBox combox_master = new ComboBox();
        TextBox txt_port = new TextBox();
        TextBox txt_OpType = new TextBox();

        /// <summary>
        /// Set in Form1_Load and null when the central service could not be reached; btn_Next_Click
        /// refuses to save while it is null.
        /// </summary>
        private RemoteService _remoteobj = null;
        /// <summary>
        /// Used only by CheckAppTaskTmp, for direct request and reply exchanges with the chosen
        /// client.
        /// </summary>
        private NetTran TranClient = new NetTran();
  
        public Form1()
        {
            InitializeComponent();
        }
     
        /// <summary>
        /// Checks run in a fixed order, and the first empty field shows its message and returns
        /// without saving. Load also calls this with null arguments in hidden mode.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            string NoneInfo = "";

            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;
            }
            if (list_dir.Items.Count <=0)
            {
                MessageBox.Show("请添加源目录路径!", "信息提示");
                return;
            }
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            if (txt_savepath.Text.Trim() == "")
            {
                MessageBox.Show("请选择存储路径!", "信息提示");
                return;
            }
            if (txt_OpType.Text.Trim() == "")
            {
                MessageBox.Show("请选择驱动操作类型!", "信息提示");
                return;
            }
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }

            // Every item is followed by the separator, including the last, so items "a" and "b"
            // give "a" + sep + "b" + sep. Loading splits with RemoveEmptyEntries, which drops the
            // trailing empty piece.
            string paradir = "";
            for (int i = 0; i < list_dir.Items.Count; i++) paradir += list_dir.Items[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;

            //获取应用任务存储xml文件 
            string strPath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName+".zaltaTo.Task.Para");

            // Only when editing and a node with this FunID already exists are its attributes
            // rewritten. Otherwise, including edit mode with no matching node, a new "fun" node
            // carrying Id is created under /para. getxml makes a fresh remote read here.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                 //云平台编辑模式
                 _remoteobj.EditAttrFromAllXmlElement(strPath,"para" , "Id", Program.propara.FunID,
                            new string[] { "MasterIp", "Port", "SourceDir","SavePath","OpType"},
                            new string[] { combox_master.Text.Trim(),txt_port.Text.Trim(),paradir,txt_savepath.Text.Trim(),txt_OpType.Text.Trim()},ref NoneInfo);
                 
                 // An empty NoneInfo means the save worked. Edit mode then writes the run flag
                 // ("edit") and create mode writes "complete"; the caller reads these from
                 // standard output.
                 if (NoneInfo.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                 else MessageBox.Show("保存参数错误!" + NoneInfo, "信息提示");
            }
            else
            {
                //云平台新任务赋值到xml.
                _remoteobj.CreateNodeValue(strPath, "/para", new string[0],
                        "fun", "",
                           new string[] { "Id", "MasterIp","Port", "SourceDir","SavePath","OpType" },
                            new string[] { Program.propara.FunID,combox_master.Text.Trim(),txt_port.Text.Trim(),paradir, txt_savepath.Text.Trim(), txt_OpType.Text.Trim() }
                            , ref NoneInfo);
                if (NoneInfo.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + NoneInfo, "信息提示");
            }
            // Reached after both success and a failed save, so an error leaves only the message
            // box behind.
            this.Close();
        }

     

        /// <summary>
        /// Step order matters. The service must connect before the server list loads, the defaults
        /// must come before the edit-mode overrides, and MasterIp and Port must be set before
        /// CheckAppTaskTmp, which connects using them.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //读取服务对界面图标显示信息
            ImgForm imgForm = new ImgForm();
            this.Icon = imgForm.logoico.Icon;

            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false; 
            }

            combox_master.Items.Clear();
            string NoneInfo = "";
            // When GetRemoteService returns null, al is empty. Any error text in NoneInfo closes
            // the form before the list is filled.
            this._remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref NoneInfo);
            ArrayList al = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref NoneInfo); //数据加载到Arraylist      
            if (NoneInfo.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + NoneInfo, "信息提示");
                this.Close();
                return;
            }
            // Each entry is an XML string, and the trimmed inner text of its root element becomes
            // one client IP choice.
            for (int i = 0; i < al.Count; i++)
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(al[i].ToString());
                XmlElement outernode = xmldoc.DocumentElement;
                combox_master.Items.Add(outernode.InnerText.Trim());
            }

            // A ".init" attribute is an editable default, and a non-empty ".relev" attribute fixes
            // the value and disables the control (see SetCtlValue).
            string InitValue_MasterIp = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string RelevValue_MasterIp = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, InitValue_MasterIp, RelevValue_MasterIp);

            string InitValue_Port = Program.UiParaOuterXml.GetAttribute("Port.init");
            string RelevValue_Port = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, InitValue_Port, RelevValue_Port);

            string InitValue_dir = Program.UiParaOuterXml.GetAttribute("SourceDir.init");
            string RelevValue_dir = Program.UiParaOuterXml.GetAttribute("SourceDir.relev");
            SetListCtlValue(list_dir, InitValue_dir, RelevValue_dir);

            string InitValue_SavePath = Program.UiParaOuterXml.GetAttribute("SavePath.init");
            string RelevValue_SavePath = Program.UiParaOuterXml.GetAttribute("SavePath.relev");
            // Both values pass through this, so the literal "AppTaskTmp" in either becomes a
            // directory path on the chosen client.
            CheckAppTaskTmp(ref InitValue_SavePath);
            CheckAppTaskTmp(ref RelevValue_SavePath);
            SetCtlValue(txt_savepath, InitValue_SavePath, RelevValue_SavePath);

            string InitValue_OpType = Program.UiParaOuterXml.GetAttribute("OpType.init");
            string RelevValue_OpType = Program.UiParaOuterXml.GetAttribute("OpType.relev");
            SetCtlValue(txt_OpType, InitValue_OpType, RelevValue_OpType);

            //云平台编辑模式
            if (Program.propara.RunFlag == "edit")
            {
                //读取云平台任务节点已经参数值显示
                XmlElement xmlnode = getxml();
                // Stored values replace the defaults even on controls that a ".relev" value
                // disabled. The directory list is cleared first so the defaults are not mixed in.
                if (xmlnode != null)
                {
                    combox_master.Text = xmlnode.GetAttribute("MasterIp").Trim();
                    txt_port.Text = xmlnode.GetAttribute("Port").Trim();
                    string curdir = xmlnode.GetAttribute("SourceDir").Trim();
                    string[] dirAy = curdir.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    list_dir.Items.Clear();
                    for (int i = 0; i < dirAy.Length; i++) list_dir.Items.Add(dirAy[i].Trim());
                    txt_savepath.Text = xmlnode.GetAttribute("SavePath").Trim();
                    txt_OpType.Text = xmlnode.GetAttribute("OpType").Trim();
                }
            }

            // Submits straight away with the loaded values; a validation failure still shows its
            // message box.
            if (Program.ExeDisplay == "false")
            {
                btn_Next_Click(null, null);
            }
        }

        /// <summary>
        /// Returns true and leaves _Path alone unless it equals exactly "AppTaskTmp". Otherwise it
        /// asks the client for its application path and appends
        /// "Data/User/&lt;UserId&gt;/Task/&lt;TaskName&gt;" with no separator in between, so the
        /// reply must end in "/". For example, "/opt/app/" with user u1 and task t1 gives
        /// "/opt/app/Data/User/u1/Task/t1". It then asks the client to create that directory.
        /// </summary>
        public bool CheckAppTaskTmp(ref string _Path)
        {
            bool Sucess = false;
            if (_Path != "AppTaskTmp")
            {
                Sucess = true;
                return Sucess;
            }

            string TranInfo = "";
            string strStreamPath = "";

            TcpClient client = TranClient.ConnectNet(combox_master.Text.Trim(), txt_port.Text.Trim()); 
            
            // If the connection fails it returns false and _Path keeps "AppTaskTmp".
            if (!client.Connected)
            {
                MessageBox.Show("对不起,无法与服务器通信!", "信息提示");
                return false;
            }
            try
            {
                    string reply;
                    // The path does not come in the reply to the request; it is read by the second
                    // Get_Info call.
                    reply = TranClient.Get_Info(client,NetTran.FormatTitleInfo("[ExecFun]","treqGetAppPath" + zaltaToseparate.zaltaToseparate.system_sp1+"system"+
                        zaltaToseparate.zaltaToseparate.system_sp1+"system"+zaltaToseparate.zaltaToseparate.system_sp1+"system"), ref TranInfo);
                    strStreamPath = TranClient.Get_Info(client, ref TranInfo);

                _Path = strStreamPath+"Data/User/"+Program.propara.UserId+"/Task/"+ Program.propara.TaskName;

                 TranClient.Get_Info(client, NetTran.FormatTitleInfo("[ExecFun]", "freqCreateDir" + zaltaToseparate.zaltaToseparate.system_sp1 + "system" +
                 zaltaToseparate.zaltaToseparate.system_sp1 + "system" + zaltaToseparate.zaltaToseparate.system_sp1 + "1"
                 + zaltaToseparate.zaltaToseparate.system_sp1 +_Path), ref TranInfo);

                Sucess = true;
            }
            catch (Exception ex)
            {
                // An exception leaves Sucess false. _Path may already hold the new value if the
                // directory request was what failed.
                MessageBox.Show("错误:"+ex.ToString()+TranInfo+"port:"+txt_port.Text.Trim());
            }


            return Sucess;
        }

        /// <summary>
        /// 获取App应用节点参数xml 
        /// </summary>
        /// <returns></returns>
        private XmlElement getxml()
        {
            // Reads every "para" element of the task parameter file and returns the first whose
            // trimmed Id equals the trimmed FunID. It returns null when none match, or when any
            // step throws; the exception is logged under the user id.
            string NoneInfo = "";
            XmlElement curxml = null;
            try
            {
                ArrayList funList = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref NoneInfo);
                for (int i = 0; i < funList.Count; i++)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(funList[i].ToString());
                    XmlElement xmlnode = xmldoc.DocumentElement;

                    string tempid = xmlnode.GetAttribute("Id");
                    if (tempid.Trim() == Program.propara.FunID.Trim())
                    {
                        curxml = xmlnode;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }
            return curxml;
        }

        /// <summary>
        /// Works for any control through Text. A non-empty relev value wins and disables the
        /// control, otherwise init is used; both are trimmed.
        /// </summary>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else ctl.Text = InitValue.Trim();
        }


        /// <summary>
        /// Same rule as SetCtlValue, but only the chosen value "1" checks the box, and anything
        /// else, including empty, unchecks it.
        /// </summary>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string Info = "0";
            //判断是否有关键字内容
            if (RelevValue.Trim() != "")
            {
                Info = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else Info = InitValue.Trim();

            if (Info == "1") ctl.Checked = true;
            else ctl.Checked = false;
        }

        /// <summary>
        /// Adds to any existing items without clearing them. Empty pieces from the split are
        /// dropped, so an empty value adds nothing.
        /// </summary>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string Info = "";
            //判断是否有关键字内容
            if (RelevValue.Trim() != "")
            {
                Info = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else Info = InitValue.Trim();
            string[] dirAy = Info.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < dirAy.Length; i++) listctl.Items.Add(dirAy[i].Trim());
        }

        /// <summary>
        /// For a new task it deletes both the task file and its parameter file on the central
        /// service. In edit mode it keeps them. "cancel" is written either way.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            //清除临时产生的应用节点及参数文件
            if (Program.propara.RunFlag != "edit")
            {
                string NoneInfo = "";
                string strPath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string strxml = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                _remoteobj.DelFile(strPath, ref NoneInfo);
                _remoteobj.DelFile(strxml, ref NoneInfo);
            }
            Console.Write("cancel");
            this.Close();
        }

        private void btn_adddir_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "") return;
            // An exact string match, so the same path with different case or spacing inside is
            // still added.
            if (list_dir.Items.Contains(textBox1.Text.Trim())) return;//去除重复
            list_dir.Items.Add(textBox1.Text.Trim());
        }

        private void btn_deldir_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (list_dir.SelectedIndex < 0) return;
            list_dir.Items.RemoveAt(list_dir.SelectedIndex);
        }

        private void btn_looksource_Click(object sender, EventArgs e)
        {
            // Both are needed because RemoteDirForm browses the directories of that client.
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;
            }
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            RemoteDirForm remoteform = new RemoteDirForm();
            remoteform.ip = combox_master.Text.Trim();
            remoteform.port = txt_port.Text.Trim();
            remoteform.ShowDialog();
            // Only the first chosen path is used; 添加 adds it to the list. Choosing nothing clears
            // the field.
            if (remoteform.pathlist.Count > 0)
            {
                textBox1.Text = remoteform.pathlist[0].ToString().Trim();
            }
            else
            {
                textBox1.Text = "";
            }
        }

        private void btn_looksavepath_Click(object sender, EventArgs e)
        {
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;
            }
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            RemoteDirForm remoteform = new RemoteDirForm();
            remoteform.ip = combox_master.Text.Trim();
            remoteform.port = txt_port.Text.Trim();
            remoteform.ShowDialog();
            // As with the source path, only the first chosen path is used, and choosing nothing
            // clears the save path.
            if (remoteform.pathlist.Count > 0)
            {
                txt_savepath.Text = remoteform.pathlist[0].ToString().Trim();
            }
            else
            {
                txt_savepath.Text = "";
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Asks the caller to go back a step, naming this program with the edit flag, with the
            // parts joined by system_sp1.
            Console.Write("upstep" + zaltaToseparate.zaltaToseparate.system_sp1 + "DriverMonitorDirForLinux.exe" + zaltaToseparate.zaltaToseparate.system_sp1 + "edit");
            this.Close();
        }
    }
}
