/*
 * Collects the settings for a task that deletes files from a directory on a chosen client machine,
 * and saves them as attributes of an XML para entry through a remote service. Form1_Load gets the
 * remote service, fills the client list, applies the .init and .relev defaults from
 * Program.UiParaOuterXml and, in edit mode, overwrites them from the existing entry found by
 * getxml. btn_Next_Click validates the input, then either edits that entry or creates a new fun
 * node, and closes the form. When ExeDisplay is "false" the form hides itself and runs that save
 * straight from Form1_Load. _remoteobj, set once in Form1_Load, is shared by the save, cancel and
 * lookup paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml;
using System.IO;
using System.Collections;
using zaltaToProPara;
using brasaRia;
using System.Threading; //sleep

namespace DelFileFromDir
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set in Form1_Load and null when the connection fails; btn_Next_Click checks for null
        /// before saving.
        /// </summary>
        private brasaRia.RemoteService _remoteobj = null;
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Created in code rather than by InitializeComponent; its Text comes from SetCtlValue or
        /// the edit-mode entry and feeds validation, the saved MasterIp and the connection in
        /// CheckAppTaskTmp.
        /// </summary>
        private System.Windows.Forms.ComboBox combox_master = new System.Windows.Forms.ComboBox();
        private System.Windows.Forms.TextBox txt_port = new System.Windows.Forms.TextBox();
        private  Public_Function buff_process = new Public_Function();
        /// <summary>
        /// Used by CheckAppTaskTmp to open a TCP connection to the client and exchange requests.
        /// </summary>
        private NetTran TranClient = new NetTran();

        /// <summary>
        /// Checks client IP, port and path in that order, then the input for the chosen mode; the
        /// first empty value shows a message and aborts before anything is saved.
        /// </summary>
        private void btn_Next_Click(object sender, System.EventArgs e)
        {
            string errdesc = "";
            // Ends as "0" for named-file mode or "1" for file-type mode and is saved as Deltype,
            // which Form1_Load reads back.
            string deltype = "0";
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
            if (txt_path.Text.Trim() == "")
            {
                MessageBox.Show("请选择目标路径!", "信息提示");
                return;
            }
            if (radio_zdfile.Checked)
            {
                if (list_files.Items.Count <= 0)
                {
                    MessageBox.Show("请添加指定删除的文件名称!", "信息提示");
                    return;
                }
                deltype = "0";
            }
            if (radio_filetype.Checked)
            {
                if (combox_filetype.Text.Trim() == "")
                {
                    MessageBox.Show("请选择支持的文件类型!", "信息提示");
                    return;
                }
                deltype = "1";
            }
            // Close is reached only in the else branch, so with no service the form stays open
            // after the message.
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
            }
            else
            {
                #region 保存配置文件
                
				string spvaluetmp="";
               
                for(int i=0;i<list_files.Items.Count;i++)
                {
                   
                  // Each name is followed by the separator, so the list a.txt, b.log becomes
                  // "a.txt"+sp+"b.log"+sp and an empty list gives "". Loading splits with
                  // RemoveEmptyEntries, which drops the empty piece after the trailing separator.
                  spvaluetmp= spvaluetmp + list_files.Items[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
                }

                #region 
                string txttmp_path, combox_filetypetmp, checkdeltmp, checkbktmp = "";
                // Checkbox states are stored as "1" or "0" strings; Form1_Load treats only "1" as
                // checked.
                checkdeltmp = "0";
                txttmp_path = txt_path.Text.Trim();
                combox_filetypetmp = combox_filetype.Text.Trim();
                if (checkbox_deldir.Checked == true)
                    checkdeltmp = "1";
                checkbktmp = "0";
                if (checkbox_delbk.Checked == true)
                    checkbktmp = "1";

               
                // The same para file that getxml reads and btn_Cancel_Click deletes:
                // CenterAppRootPath\Data\User\<UserId>\Task\<TaskName>.zaltaTo.Task.Para.
                string outfilename = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
               

                #region 创建para
                #region 新方式
              
                    // An entry is edited in place only in edit mode and when an entry with this
                    // FunID already exists. Otherwise a new fun node is created under /para, so an
                    // edit run whose entry is missing still saves. getxml re-reads the file here.
                    if (Program.propara.RunFlag == "edit" && getxml() != null)
                    {
                        // Attribute names and values are paired by position, so both arrays must
                        // keep the same length and order; the entry is matched on Id rather than
                        // having Id set.
                        _remoteobj.EditAttrFromAllXmlElement(outfilename, "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "TmpDir", "Deltype", "DetailFiles", "FileType","SubDir","BkDelFile" },
                            new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), txttmp_path, deltype, spvaluetmp, combox_filetypetmp, checkdeltmp, checkbktmp }, ref errdesc);
                        // Success is judged only by errdesc staying empty; on success the run flag
                        // is written to standard output.
                        if (errdesc.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                        else MessageBox.Show("保存参数错误!" + errdesc, "信息提示");
                    }
                    else
                    {
                        // Unlike the edit call, the new node carries Id as its first attribute so
                        // getxml can find it later.
                        _remoteobj.CreateNodeValue(outfilename, "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp", "Port", "TmpDir", "Deltype", "DetailFiles", "FileType", "SubDir", "BkDelFile" },
                          new string[] { Program.propara.FunID,combox_master.Text.Trim(), txt_port.Text.Trim(), txttmp_path, deltype, spvaluetmp, combox_filetypetmp, checkdeltmp, checkbktmp }, ref errdesc);
                        if (errdesc.Trim() == "") Console.Write("complete");
                        else MessageBox.Show("保存参数错误!" + errdesc, "信息提示");
                    }
                #endregion

                

                #endregion
               
                #endregion
                #endregion

                // Runs even after a save error, once its message box has been dismissed.
                Close();
            }
        }

        /// <summary>
        /// The order of steps matters: the service must exist before the client list and getxml are
        /// read, and the client and port values must be set before CheckAppTaskTmp connects with
        /// them.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            zaltaToimg.ImgForm imgtmp = new zaltaToimg.ImgForm();
            this.Icon = imgtmp.logoico.Icon;

            #region
            // Hidden mode: no window or taskbar entry; the save is triggered at the end of this
            // method.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }
            #endregion

            #region 加载主控机列表
            combox_master.Items.Clear();
            string errdesc = "";
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref errdesc);
            // A null service gives an empty list. Any error text, whether from the connection or
            // from this read, makes the form report it and close.
            ArrayList hostlistconn = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref errdesc);//读取主控机列表
            if (errdesc.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + errdesc, "信息提示");
                this.Close();
                return;
            }
            // Each entry is an XML fragment whose root element's inner text becomes one client
            // choice.
            for (int i = 0; i < hostlistconn.Count; i++)
            {
                XmlDocument hostpara = new XmlDocument();
                hostpara.LoadXml(hostlistconn[i].ToString());
                XmlElement ele = hostpara.DocumentElement;
                combox_master.Items.Add(ele.InnerText.Trim());
            }
            #endregion
          
            #region
            // Every setting has an .init default and a .relev value; the Set*CtlValue helpers
            // prefer .relev and then lock the control. GetAttribute returns "" for a missing
            // attribute, so missing keys fall back to .init.
            string masteripinit = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string masteriprelev=Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, masteripinit, masteriprelev);
            //
            string portinit = Program.UiParaOuterXml.GetAttribute("Port.init");
            string portrelev = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, portinit, portrelev);
            //
            string tmppathinit = Program.UiParaOuterXml.GetAttribute("TmpDir.init");
            string tmppathrelev = Program.UiParaOuterXml.GetAttribute("TmpDir.relev");
            // Both values are rewritten only if they are exactly "AppTaskTmp"; this connects with
            // the client and port just set above.
            CheckAppTaskTmp(ref tmppathinit);
            CheckAppTaskTmp(ref tmppathrelev);
            SetCtlValue(txt_path, tmppathinit, tmppathrelev);
            //
            string fileslistinit = Program.UiParaOuterXml.GetAttribute("DetailFiles.init");
            string filelistrelev = Program.UiParaOuterXml.GetAttribute("DetailFiles.relev");
            SetListCtlValue(list_files, fileslistinit, filelistrelev);
            //
            string filetypeinit = Program.UiParaOuterXml.GetAttribute("FileType.init");
            string filetyperelev = Program.UiParaOuterXml.GetAttribute("FileType.relev");
            SetCtlValue(combox_filetype, filetypeinit, filetyperelev);
            //
            string deldirinit = Program.UiParaOuterXml.GetAttribute("SubDir.init");
            string deldirrelev = Program.UiParaOuterXml.GetAttribute("SubDir.relev");
            SetCheckBoxCtlValue(checkbox_deldir, deldirinit, deldirrelev);
            //
            string bkdelfileinit = Program.UiParaOuterXml.GetAttribute("BkDelFile.init");
            string bkdelfilerelev = Program.UiParaOuterXml.GetAttribute("BkDelFile.relev");
            SetCheckBoxCtlValue(checkbox_delbk, bkdelfileinit, bkdelfilerelev);
            //
            string deltypeinit = Program.UiParaOuterXml.GetAttribute("Deltype.init");
            // "0" selects named-file mode; any other value, including empty, selects file-type
            // mode. The matching group box is enabled and the other disabled.
            if (deltypeinit == "0")
            {
                radio_zdfile.Checked = true;
                groupBox1.Enabled = true;
                groupBox2.Enabled = false;
            }
            else
            {
                radio_filetype.Checked = true;
                groupBox2.Enabled = true;
                groupBox1.Enabled = false;
            }
            #endregion

            #region
            // In edit mode the saved entry overrides the defaults, including values already locked
            // by .relev.
            if (Program.propara.RunFlag == "edit")
            {
                XmlElement _xml = getxml();
                if (_xml != null)
                {
                    combox_master.Text = _xml.GetAttribute("MasterIp").Trim();
                    txt_port.Text = _xml.GetAttribute("Port").Trim();
                    txt_path.Text = _xml.GetAttribute("TmpDir").Trim();
                    string deltypetmp = _xml.GetAttribute("Deltype").Trim();
                    if (deltypetmp=="0")
                    {
                        radio_zdfile.Checked = true;
                    }
                    if (deltypetmp == "1")
                    {
                        radio_filetype.Checked = true;
                    }
                    //
                    string[] fileslist = _xml.GetAttribute("DetailFiles").Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    list_files.Items.Clear();
                    for (int i = 0; i < fileslist.Length; i++)
                    {
                        list_files.Items.Add(fileslist[i].Trim());
                    }
                    //
                    combox_filetype.Text = _xml.GetAttribute("FileType").Trim();
                    //
                    if (_xml.GetAttribute("SubDir").Trim() == "1")
                        checkbox_deldir.Checked = true;
                    else checkbox_deldir.Checked = false;
                    //
                    if (_xml.GetAttribute("BkDelFile").Trim() == "1")
                        checkbox_delbk.Checked = true;
                    else checkbox_delbk.Checked = false;
                }

            }
            #endregion
            #region
            if (Program.ExeDisplay == "false")
            {
                 
                // Saves at once without user input; btn_Next_Click does not use sender or e, so
                // passing null is acceptable.
                btn_Next_Click(null, null);
            }
            #endregion
        }

        /// <summary>
        /// Any path other than "AppTaskTmp" returns true unchanged. For "AppTaskTmp" it connects to
        /// the client, obtains the application root path, points _Path at that user's task folder
        /// and asks the client to create it. It returns false on a failed connection or when an
        /// exception is shown.
        /// </summary>
        public bool CheckAppTaskTmp(ref string _Path)
        {
            #region
            bool RetFlag = false;
            if (_Path != "AppTaskTmp")
            {
                RetFlag = true; return RetFlag;
            }
            string errCheckAD = "";
            TcpClient Tcpcl_CheckAD = TranClient.ConnectNet(combox_master.Text.Trim(), txt_port.Text.Trim());//与服务器连接

            if (Tcpcl_CheckAD.Connected == false)
            {
                System.Windows.Forms.MessageBox.Show("对不起,无法与服务器通信!", "信息提示");
                return false;
            }
            try
            {
                //获取 appfilepath
                string appRootPath = TranClient.Get_Info(Tcpcl_CheckAD, NetTran.FormatTitleInfo("[ExecFun]", "treqGetAppPath[1*sp*1]system[1*sp*1]system[1*sp*1]system"), ref errCheckAD);
                // The root path is taken from this second Get_Info call on the same connection,
                // not from the result of the first call.
                string appfilepath = TranClient.Get_Info(Tcpcl_CheckAD, ref errCheckAD);
                // Joined without adding a separator, so the root must already end in one:
                // "/srv/app/" with user 7 and task T gives "/srv/app/Data/User/7/Task/T".
                _Path = appfilepath + "Data/User/" + Program.propara.UserId + "/Task/" + Program.propara.TaskName;
                //创建AppTaskTmp
                TranClient.Get_Info(Tcpcl_CheckAD, NetTran.FormatTitleInfo("[ExecFun]", "freqCreateDir[1*sp*1]system[1*sp*1]system[1*sp*1]1[1*sp*1]" + _Path), ref errCheckAD);
                RetFlag = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.ToString() + errCheckAD + "port:" + txt_port.Text.Trim());
            }
            return RetFlag;
            #endregion
        }

        /// <summary>
        /// Parses each para element in the task para file and returns the first whose trimmed Id
        /// equals FunID. It returns null when none match or when an exception occurs; the exception
        /// is logged under the user ID.
        /// </summary>
        private XmlElement getxml()
        {
            #region
            string outOperatorInfo = "";
            XmlElement returnvalue = null;
            try
            {
                ArrayList funList = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref outOperatorInfo);
                for (int i = 0; i < funList.Count; i++)
                {
                    XmlDocument funDoc = new XmlDocument();
                    funDoc.LoadXml(funList[i].ToString());
                    XmlElement ele = funDoc.DocumentElement;
                    string id = ele.GetAttribute("Id");
                    if (id.Trim() == Program.propara.FunID.Trim())
                    {
                        returnvalue = ele;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }
            return returnvalue;
            #endregion
        }

        /// <summary>
        /// A non-empty relev value sets Text and disables the control; otherwise the init value is
        /// used and the enabled state is left as is. For example, init "8000" with relev "" gives
        /// an editable "8000".
        /// </summary>
        private void SetCtlValue(System.Windows.Forms.Control ctl, string InitValue, string RelevValue)
        {
            #region
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctl.Text = InitValue.Trim();
            #endregion
        }
        /// <summary>
        /// The checkbox is checked only when the chosen value is "1"; anything else, including
        /// empty, unchecks it, and a relev value also locks it.
        /// </summary>
        private void SetCheckBoxCtlValue(System.Windows.Forms.CheckBox ctl, string InitValue, string RelevValue)
        {
            #region
            string setvalue = "0";
            if (RelevValue.Trim() != "")
            {
                setvalue = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else setvalue = InitValue.Trim();
            if (setvalue == "1")
                ctl.Checked = true;
            else ctl.Checked = false;
            #endregion
        }
        /// <summary>
        /// Adds items without clearing the list first. Each piece is split on the separator, empty
        /// pieces are dropped, and each remaining piece is trimmed.
        /// </summary>
        private void SetListCtlValue(System.Windows.Forms.ListBox listctl, string InitValue, string RelevValue)
        {
            #region
            string setvalue = "";
            if (RelevValue.Trim() != "")
            { 
                setvalue=RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                setvalue = InitValue.Trim();

            string[] spvalue = setvalue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < spvalue.Length; i++)
            {
                listctl.Items.Add(spvalue[i].Trim());
            }
            #endregion
            
        }
        /// <summary>
        /// Outside edit mode this deletes both the task file and its para file, discarding the new
        /// task; in edit mode both files are kept. It then writes "cancel" to standard output.
        /// </summary>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            #region
            if (Program.propara.RunFlag != "edit")
            {
                string outOutInfo = "";
                _remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task"), ref outOutInfo);
                _remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), ref outOutInfo);
            }
            Console.Write("cancel");
            Close();
            #endregion
        }

        private void btn_adddir_Click(object sender, EventArgs e)
        {
            #region
            // Blank names are ignored, as are exact duplicates, because Contains compares the
            // trimmed strings.
            if (textBox1.Text.Trim() == "")
                return;
            if (list_files.Items.Contains(textBox1.Text.Trim()))
                return;
            list_files.Items.Add(textBox1.Text.Trim());
            #endregion
        }

        private void btn_deldir_Click(object sender, EventArgs e)
        {
            // Does nothing when no item is selected.
            if (list_files.SelectedIndex < 0)
                return;
            list_files.Items.RemoveAt(list_files.SelectedIndex);

        }

        /// <summary>
        /// Requires a client IP and a port, but RemoteDirForm is given CenterRemoteServicePort
        /// rather than txt_port. The first returned path fills txt_path, and an empty result clears
        /// it.
        /// </summary>
        private void btn_lookremote_Click(object sender, EventArgs e)
        {
            RemoteDirForm frmnew;
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择服务端IP!", "信息提示");
                return;
            }
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            frmnew = new RemoteDirForm();
            frmnew.ip = combox_master.Text.Trim();
            frmnew.port = Program.propara.CenterRemoteServicePort;
            frmnew.ShowDialog();
            if (frmnew.pathlist.Count > 0)
            {
                txt_path.Text = frmnew.pathlist[0].ToString().Trim();
            }
            else
                txt_path.Text = "";
        }

        /// <summary>
        /// Enables the named-file group and disables the file-type group, keeping only the active
        /// mode's inputs editable.
        /// </summary>
        private void radio_zdfile_Click(object sender, EventArgs e)
        {
            if (radio_zdfile.Checked == true)
            {
                groupBox1.Enabled = true;
                groupBox2.Enabled = false;
            }

        }

        /// <summary>
        /// The mirror of radio_zdfile_Click: enables the file-type group and disables the
        /// named-file group.
        /// </summary>
        private void radio_filetype_Click(object sender, EventArgs e)
        {
            if (radio_filetype.Checked == true)
            {
                groupBox1.Enabled = false;
                groupBox2.Enabled = true;
            }
        }

        /// <summary>
        /// Writes a marker naming this program and edit mode to standard output, then closes
        /// without saving.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Console.Write("upstep[1*sp*1]DelFileFromDir.exe[1*sp*1]edit");
            Close();
        }
    }
}
