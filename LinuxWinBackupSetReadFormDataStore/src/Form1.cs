/*
 * Runs a borderless wizard page that turns a chosen backup set and restore point into a task
 * parameter record on the central server. Form1_Load applies the skin, loads the server list, and
 * fills hidden controls from the UI parameters. In edit mode it instead uses the saved task
 * element that getxml finds. btn_conntest_Click lets the user pick a backup set directory and
 * reads its BakIndexFile over TCP into DbHt and the source list. Checking a source loads its step
 * and time range, btn_xs_Click searches restore points in that range, and a list click copies one
 * into txt_stepxs. btn_Next_Click builds the full and incremental file lists from txt_path, DbHt
 * and DbType and saves them, while btn_Cancel_Click and button1_Click report on standard output
 * and close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using brasaRia;
using System.Xml;
using zaltaToProPara;
using System.Net.Sockets;
using System.Collections;
using zaltaToimg;
using LogProcessCenter;


namespace WinBackupSetRead
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds only the designer controls; the remote service, the server list and every value
        /// are loaded later in Form1_Load.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        private Point FormLocation;     //form的location
        private Point mouseOffset;       //鼠标的按下位置

        Public_Function buff_process = new Public_Function();
        /// <summary>
        /// TCP helper shared by btn_conntest_Click, btn_xs_Click and checkedListBox1_ItemCheck to
        /// open a connection and exchange [ExecFun] requests with the chosen host.
        /// </summary>
        NetTran TranClient = new NetTran();
        /// <summary>
        /// These controls are created in code and never added to the form, so they act as invisible
        /// value holders: Form1_Load fills them from UI parameters or the saved task, and
        /// btn_Next_Click validates and saves their Text.
        /// </summary>
        ComboBox combox_master = new ComboBox();
        TextBox txt_port = new TextBox();
        TextBox txt_SourceDir = new TextBox();
        TextBox txt_DataFullFiles = new TextBox();
        TextBox txt_DataIncrFiles = new TextBox();
        TextBox txt_SourceFileNames = new TextBox();
        /// <summary>
        /// "all" makes btn_Next_Click treat the DbHt value as the backup set path rather than a
        /// file list. A browse, or the source list loaded from init, relev or the saved task,
        /// sets it.
        /// </summary>
        String DbType = "all";
        /// <summary>
        /// Maps each source name shown in checkedListBox1 to either the backup set path (for an
        /// "all" entry) or that source's file list joined with userapp_sp2. Dbhtload fills it, and
        /// btn_Next_Click reads the entry of the first checked item.
        /// </summary>
        System.Collections.Hashtable DbHt = new System.Collections.Hashtable();
        /// <summary>
        /// Connection to the central remote service, opened in Form1_Load; getxml, btn_Next_Click
        /// and btn_Cancel_Click read, write and delete the task files through it.
        /// </summary>
        RemoteService _remoteobj = null;
        /// <summary>
        /// Source of the skin images, fonts and hover images copied onto this form's controls.
        /// </summary>
        ImgForm img = new ImgForm();

        /// <summary>
        /// Validates the inputs, derives the file lists for the first checked source, saves them
        /// into the task parameter file and closes the form. Form1_Load also calls it with null
        /// arguments in auto-run mode, so a failed check there still shows a message box.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            string err = "";
            int i;

            // Checks run in this order and stop at the first blank value. txt_stepxs is filled
            // only by a click in listView1 or by SaveIncrCount from the UI parameters or the saved
            // task.
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择远程IP!", "信息提示");
                return;
            }

            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }

            if (txt_stepxs.Text.Trim() == "")
            {
                MessageBox.Show("请选择回退时间点或步数!", "信息提示");
                return;
            }

            if (checkedListBox1.CheckedItems.Count <= 0)
            {
                MessageBox.Show("请选择数据源!", "信息提示");
                return;
            }

            if (txt_path.Text.Trim() == "")
            {
                MessageBox.Show("请选择备份集所在路径!", "信息提示");
                return;
            }

            if (txt_SourceDir.Text.Trim() == "")
            {
                MessageBox.Show("请填写备份源目录!", "信息提示");
                return;
            }

            RemoteService remoteobj = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref err);
            string incrfilename = _remoteobj.ReadFileTxt(Path.Combine(txt_path.Text.Trim(), checkedListBox1.CheckedItems[0].ToString() + ".info"), ref err);
            if (err.Trim() == "" || err.Trim() != "")
            {
                // The incremental list names the source's .info and stw files, then three numbered
                // control/log pairs. For source X in directory P it is P\X.info, P\stwX,
                // P\stctlX1.ctl, P\stlogX1.log through P\stctlX3.ctl and P\stlogX3.log, each
                // followed by userapp_sp1, and finally P\BakIndexFile with no separator after it.
                int step = 3;
                txt_DataIncrFiles.Text = Path.Combine(txt_path.Text.Trim(), checkedListBox1.CheckedItems[0].ToString() + ".info") + zaltaToseparate.zaltaToseparate.userapp_sp1
                    + Path.Combine(txt_path.Text.Trim(), "stw" + checkedListBox1.CheckedItems[0].ToString()) + zaltaToseparate.zaltaToseparate.userapp_sp1;

                for (i = 1; i <= step; i++ )
                {
                    txt_DataIncrFiles.Text = txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), "stctl" + checkedListBox1.CheckedItems[0].ToString() + i.ToString() + ".ctl") + zaltaToseparate.zaltaToseparate.userapp_sp1;
                    txt_DataIncrFiles.Text = txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), "stlog" + checkedListBox1.CheckedItems[0].ToString() + i.ToString() + ".log") + zaltaToseparate.zaltaToseparate.userapp_sp1;
                }


            }


            txt_DataIncrFiles.Text = txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), "BakIndexFile");

            string SourceFileNames = "";
            String dbname = "";
            // Only the first checked item is used because the loop breaks after one pass;
            // checkedListBox1_ItemCheck unchecks the other items whenever one is checked.
            for (i = 0; i <  checkedListBox1.CheckedItems.Count;i++)
            {

                dbname = checkedListBox1.CheckedItems[i].ToString();
                // In "all" mode the full-backup value is the DbHt entry itself, which Dbhtload set
                // to the backup set path, and the source list is saved as the word all.
                if (DbType.Trim() == "all")
                {

                    txt_DataFullFiles.Text = DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString();
                    SourceFileNames = "all";

                }
                else
                {
                    // Otherwise the stored list becomes userapp_sp1-separated, and the source
                    // directory is swapped for txt_path so files are looked up in the backup set.
                    // SourceFileNames keeps name, userapp_sp2 and the original list, for example
                    // db1<sp2>a<sp2>b<sp2><sp1>, which Dbhtload parses back to key db1 and value
                    // a<sp2>b<sp2>.
                    txt_DataFullFiles.Text = DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString().Replace(zaltaToseparate.zaltaToseparate.userapp_sp2, zaltaToseparate.zaltaToseparate.userapp_sp1).Replace(txt_SourceDir.Text.Trim(), txt_path.Text.Trim());
                    SourceFileNames = SourceFileNames + checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp2
                        + DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;

                }
                break;
            }

            if (txt_DataFullFiles.Text.Trim() == "")
            {

                MessageBox.Show("请填写全备份文件!", "信息提示");
                return;
            }

            if (txt_DataIncrFiles.Text.Trim() == "")
            {

                MessageBox.Show("请填写增量包!", "信息提示");
                return;
            }



            if (_remoteobj == null)
            {

                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }

            string parapath = "";

            // Same task parameter path that getxml reads, built from the center root, the user id
            // and the task name.
            parapath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");


            // The .info read above may leave its error here; only the save's own error counts below.
            err = "";
            XmlElement xe = null;
            // In edit mode the saved element is looked up again so the existing record is updated
            // in place. Otherwise, or when no element carries this FunID, a new fun node is
            // created under /para.
            if (Program.propara.RunFlag == "edit")
                xe = getxml();

            if (xe != null)
            {


                // Updates eight attributes on the para element whose Id equals FunID; the value
                // array must stay in the same order as the name array.
                _remoteobj.EditAttrFromAllXmlElement(parapath, "para", "Id", Program.propara.FunID,
                   new String[] { "MasterIp", "Port", "Dblist", "SourceDir", "SourceFileNames", "DataFullFiles", "DataIncrFiles", "SaveIncrCount" },
                   new String[] { combox_master.Text.Trim(), txt_port.Text.Trim(), dbname, txt_SourceDir.Text.Trim(), SourceFileNames, txt_DataFullFiles.Text.Trim(), txt_DataIncrFiles.Text.Trim(), txt_stepxs.Text.Trim() }, ref err);
                if (err.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + err, "信息提示");
            }
            else
            {


              _remoteobj.CreateNodeValue(parapath, "/para", new string[] {}, "fun", "", new string[] { "Id", "MasterIp", "Port", "Dblist", "SourceDir", "SourceFileNames", "DataFullFiles", "DataIncrFiles", "SaveIncrCount" },
                      new String[] { Program.propara.FunID, combox_master.Text.Trim(), txt_port.Text.Trim(), dbname, txt_SourceDir.Text.Trim(), SourceFileNames, txt_DataFullFiles.Text.Trim(), txt_DataIncrFiles.Text.Trim(), txt_stepxs.Text.Trim() }, ref err);



                // The form reports its outcome on standard output: the run flag after an edit,
                // "complete" after a create, and "cancel" or an upstep line from the other
                // buttons.
                if (err.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + err, "信息提示");
            }

            // The form closes even when the save reported an error, once the message box is
            // dismissed.
            this.Close();

        }

        private void Form1_Load(object sender, EventArgs e)
        {

            /** 窗体显示模块初始化处理
             * 
             * 1.为窗体定义标题
             * 
             * 2.加载中心服务器上的客户端列表
             * 
             * 3.调用 SetCtlValue 对各个输入参数赋初值
             *
             */
            pic_logo.Image = img.pic_logo.Image;

            panel1.BackgroundImage = img.pic_top.Image;  //提示信息
            panel2.BackgroundImage = img.pic_center.Image; //用户输入
            panel5.BackgroundImage = img.pic_button.Image; //功能命令
            Lab_ModTitle.Font = img.lab_title.Font;
            Lab_ModTitle.ForeColor = img.lab_title.ForeColor;

            lab_exit.Text = img.lab_exit.Text.Trim();
            lab_exit.Font = img.lab_exit.Font;
            lab_exit.ForeColor = img.lab_exit.ForeColor;
            pic_exit.Image = img.pic_exit.Image;


            pic_up.Image = img.pic_up_1.Image;
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;
            this.Icon = img.logoico.Icon;

            // In auto-run mode the form is hidden and left out of the taskbar; the end of this
            // method then calls btn_Next_Click directly.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }

            // ModTitle from the UI parameter element becomes both the window text and the banner
            // label.
            string ModTitle = Program.UiParaOuterXml.GetAttribute("ModTitle");

            this.Text = ModTitle.Trim();
            Lab_ModTitle.Text = ModTitle.Trim();
            /** 
             * 初始化远程账户下拉菜单
            */
            combox_master.Items.Clear();
            string error = "";


            // Opens the central service once for the whole form. If that fails, pc_list stays
            // empty, and a non-blank error closes the form before any field is filled.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);
            ArrayList pc_list = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath+"\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref error);
            if (error.Trim() != "")
            {

                MessageBox.Show("加载客户端数据错误!"+error, "信息提示");
                this.Close();
                return;
            }

            // Each server entry comes back as an XML fragment whose root inner text is the address
            // put into the combo box.
            for (int i = 0; i < pc_list.Count; i++)
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(pc_list[i].ToString());
                XmlElement xe = xd.DocumentElement;
                combox_master.Items.Add(xe.InnerText.Trim());

            }

            /** 4.为窗体赋初值
             * 
             *  从界面参数中提取 name.init 与 name.relev 对各个输入参数赋初值
             *  
            */

            string master_init = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string master_relev = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");

            // For each setting the .relev attribute wins over .init and also disables the control.
            // txt_SourceDir is set here before Dbhtload below reads it.
            SetCtlValue(combox_master, master_init, master_relev);

            string port_init = Program.UiParaOuterXml.GetAttribute("Port.init");
            string port_relev = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, port_init, port_relev);

            string sourcedir_init = Program.UiParaOuterXml.GetAttribute("SourceDir.init");
            string sourcedir_relev = Program.UiParaOuterXml.GetAttribute("SourceDir.relev");

            SetCtlValue(txt_SourceDir, sourcedir_init, sourcedir_relev);

            string SaveIncrCount_init = Program.UiParaOuterXml.GetAttribute("SaveIncrCount.init");
            string SaveIncrCount_relev = Program.UiParaOuterXml.GetAttribute("SaveIncrCount.relev");

            SetCtlValue(txt_stepxs, SaveIncrCount_init, SaveIncrCount_relev);



            string DataFullFiles_init = Program.UiParaOuterXml.GetAttribute("DataFullFiles.init");
            string DataFullFiles_relev = Program.UiParaOuterXml.GetAttribute("DataFullFiles.relev");
            SetCtlValue(txt_DataFullFiles, DataFullFiles_init, DataFullFiles_relev);

            string DataIncrFiles_init = Program.UiParaOuterXml.GetAttribute("DataIncrFiles.init");
            string DataIncrFiles_relev = Program.UiParaOuterXml.GetAttribute("DataIncrFiles.relev");
            SetCtlValue(txt_DataIncrFiles, DataIncrFiles_init, DataIncrFiles_relev);

            String SourceFileNames_init = Program.UiParaOuterXml.GetAttribute("SourceFileNames.init");
            String SourceFileNames_relev = Program.UiParaOuterXml.GetAttribute("SourceFileNames.relev");
            // Only one source list is loaded, with init taking priority over relev. Its entries
            // are added unchecked (Display false), and an "all" list stores txt_path as it stands,
            // which Load has not set at this point.
            if (SourceFileNames_init.Trim() != "")
            {

                Dbhtload(SourceFileNames_init,txt_SourceDir.Text.Trim(), false);
            }
            else if (SourceFileNames_relev.Trim() != "")
            {

                Dbhtload(SourceFileNames_relev, txt_SourceDir.Text.Trim(), false);
            }

            if (Program.propara.RunFlag == "edit")
            {
                XmlElement xe = getxml();
                if (xe != null)
                {
                    combox_master.Text = xe.GetAttribute("MasterIp").Trim();
                    txt_port.Text = xe.GetAttribute("Port").Trim();
                    txt_SourceDir.Text = xe.GetAttribute("SourceDir").Trim();
                    txt_DataFullFiles.Text = xe.GetAttribute("DataFullFiles").Trim(); ;
                    txt_DataIncrFiles.Text = xe.GetAttribute("DataIncrFiles").Trim(); ;
                    txt_stepxs.Text = xe.GetAttribute("SaveIncrCount").Trim();
                    String sourFile = xe.GetAttribute("SourceFileNames").Trim();
                    String[] increargs = txt_DataIncrFiles.Text.Trim().Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    // The backup directory is recovered from the first incremental entry, which
                    // btn_Next_Click always writes as <path>\<source>.info, so P\X.info gives P.
                    // It is set before Dbhtload so that an "all" entry stores P.
                    txt_path.Text = Path.GetDirectoryName(increargs[0].Trim());

                    // Saved sources are added checked (Display true) and replace same-named DbHt
                    // entries loaded from init or relev above.
                    Dbhtload(sourFile, txt_SourceDir.Text.Trim(),true);
                }


            }

            /**
             * 5. 系统自动执行表单值
             * 
             *  5.1 检测程序是否自动运行 如果Program.ExeDisplay == "false" 为自动执行
             *  
             *  5.2 调用 btn_Next_Click 函数
             * 
             * 
             * */
            if (Program.ExeDisplay == "false")
            {
                btn_Next_Click(null, null);
            }
           
        }

        /// <summary>
        /// Fetches every para element from the task parameter file and returns the first whose
        /// trimmed Id equals FunID, or null when none matches. Any exception, such as _remoteobj
        /// being null, is logged with the user id and also yields null.
        /// </summary>
        private XmlElement getxml()
        {
            string err = "";
            XmlElement xele = null;
            try
            {
                ArrayList para_list = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref err);

                for (int i = 0; i < para_list.Count; i++)
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(para_list[i].ToString());
                    XmlElement xe = xd.DocumentElement;
                    
                    string _id = xe.GetAttribute("Id");
                    if (_id.Trim() == Program.propara.FunID.Trim())
                    {

                        xele = xe;
                        break;

                    }


                }
            }
            catch (Exception ex)
            {


                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }
           return xele;
        }

        /**
         *  @param 辅助函数SetCtlValue 
         *  @param ctl      控件
         *  @param InitValue   初始化值
         *  @param RelevValue  相关初始化值
         * 
         *  说明: 只有一个参数生效,相关参数有效性高于初始化
         * 
         *       如果相关参数非空,指控件指定相应参数, 并且控件不可改编
         *       否则,如果初始化参数不为空,则指定相应参数,控件可改编.
         * 
        */
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {

           

            // A non-blank relev value locks the control. The else branch never re-enables it, so a
            // control disabled in the designer, such as txt_stepxs, stays disabled either way.
            if (RelevValue.Trim() != "")
            {

                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;

            }
            else
                ctl.Text = InitValue.Trim();


        }


        /**
        *  @param 辅助函数SetCheckBoxCtlValue 
        *  @param ctl         单选控件
        *  @param InitValue   初始化值
        *  @param RelevValue  相关初始化值
        * 
        *  说明: 只有一个参数生效,相关参数有效性高于初始化
        * 
        *       如果相关参数非空,指控件指定相应参数, 并且控件不可改编
        *       否则,如果初始化参数不为空,则指定相应参数,控件可改编.
        * 
       */
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string buff = "0";

            if (RelevValue.Trim() != "")
            {

                buff = RelevValue.Trim();
                ctl.Enabled = false;

            }
            else
                buff = InitValue.Trim();

            // Only the exact string "1" checks the box; blank, "0" or any other value unchecks it.
            if (buff == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;




        }


        /// <summary>
        /// Same relev-over-init rule as SetCtlValue, but the chosen value is a
        /// userapp_sp1-separated list split into list items.
        /// </summary>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {

            string buff = "";

            if (RelevValue.Trim() != "")
            {

                buff = RelevValue.Trim();
                listctl.Enabled = false;

            }
            else
                buff = InitValue.Trim();


            // Items are appended without clearing the list first. Empty segments between
            // separators are dropped, and each kept item is trimmed.
            String[] items = buff.Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < items.Length; i++)
            {

                listctl.Items.Add(items[i].Trim()); 

            }








        }

        /// <summary>
        /// Works like SetListCtlValue, but every item is added already checked.
        /// </summary>
        private void SetCheckedListBoxCtlValue(CheckedListBox listctl, string InitValue, string RelevValue)
        {

            string buff = "";

            if (RelevValue.Trim() != "")
            {

                buff = RelevValue.Trim();
                listctl.Enabled = false;

            }
            else
                buff = InitValue.Trim();


            String[] items = buff.Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < items.Length; i++)
            {

                listctl.Items.Add(items[i].Trim(), true);

            }








        }

        /// <summary>
        /// For a new task (any RunFlag except edit), leaving the wizard deletes both the task file
        /// and its parameter file on the central server; in edit mode the saved files are kept.
        /// Clicks on pic_cancel, pic_exit and lab_exit also arrive here.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {

            if (Program.propara.RunFlag != "edit")
            {
                String err = "";
                string delxmlfile = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string delparaxmlfile = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
              _remoteobj.DelFile(delxmlfile,ref err);
              // Both deletes share err and its value is not read afterwards, so the form closes
              // either way.
              _remoteobj.DelFile(delparaxmlfile,ref err);
            }
            Console.Write("cancel");
            this.Close();



        }

        private void btn_add_Click(object sender, EventArgs e)
        {
        
        
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
        
        }

        /// <summary>
        /// Lets the user pick a backup set directory on the chosen host, then reads that
        /// directory's BakIndexFile to learn which source it holds.
        /// </summary>
        private void btn_conntest_Click(object sender, EventArgs e)
        {

            String err = "";
            String path = "";

            if (combox_master.Text.Trim() == "")
            {

                MessageBox.Show("请选择远程IP!", "信息提示");
                return;
            }

            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }


            // The source list is cleared before the dialog opens, so closing the dialog without a
            // choice still leaves it empty.
            checkedListBox1.Items.Clear();
            RemoteDirForm dform = new RemoteDirForm();
            dform.ip = combox_master.Text.Trim();
            dform.port = txt_port.Text.Trim();
            dform.ShowDialog();
            // Only the first selected path is used.
            if (dform.pathlist.Count > 0)
            {

                path = dform.pathlist[0].ToString().Trim();




            }
            else
                path = "";
            if (path.Trim() == "")
                return;

            this.txt_path.Text = path; ;

            String buff = "";
            System.Net.Sockets.TcpClient server_client = TranClient.ConnectNet(combox_master.Text.Trim(), txt_port.Text.Trim());

            if (!server_client.Connected)
            {

                MessageBox.Show("对不起,无法与服务器通信!", "信息提示");

                return;
            }
            else
            {
                if (true)
                {

                    string SourceFileNames = "";
                    string findfiles = "";
                    string dbname = "";
                    string sourcedir = "";
                    try
                    {


                        // The request fields are joined with [1*sp*1], and the last field is the
                        // file to read, here <path>/BakIndexFile with a forward slash. The reply
                        // that gets parsed is the one returned by the second Get_Info call.
                        buff = TranClient.Get_Info(server_client, NetTran.FormatTitleInfo("[ExecFun]", "fReadAllText[1*sp*1]system[1*sp*1]system[1*sp*1]1[1*sp*1]" + path + "/BakIndexFile"), ref err);
                        findfiles = TranClient.Get_Info(server_client, ref err);
                        String[] sp_buff = findfiles.Split(new String[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                        // The reply must split on system_sp1 into at least three parts. When the
                        // second part is "all", the first part's file name becomes the single list
                        // entry and DbType switches to all; other lists add no entry here.
                        if (sp_buff.Length > 2)
                        {

                            dbname = sp_buff[0].Trim();
                            SourceFileNames = sp_buff[1].Trim();
                            sourcedir = sp_buff[2].Trim();
                            if (SourceFileNames.Trim() == "all")
                            {
                                checkedListBox1.Items.Add(Path.GetFileName(dbname));
                                DbType = "all";

                            }

                        }



                    }
                    catch (Exception ex)
                    {

                        System.Windows.Forms.MessageBox.Show("错误:" + ex.ToString() + err + "port:" + txt_port.Text.Trim());
                        return;
                    }



                    // An error left by either Get_Info call stops the method before DbHt changes.
                    if (err.Trim() != "")
                    {
                        MessageBox.Show("连接失败!" + err, "信息提示");


                        return;
                    }

                    // The first reply part is passed as the source directory, so txt_SourceDir
                    // takes it and the "all" key is its file name, matching the entry added above.
                    // With a short reply both strings are empty, txt_SourceDir is cleared, and
                    // btn_Next_Click later stops at its source-directory check.
                    Dbhtload(SourceFileNames, dbname);


                }

            }  //函数执行


        }


        /// <summary>
        /// Parses a SourceFileNames string into DbHt without touching the checked list. "all" maps
        /// the file name of SourceDir to the current txt_path. Otherwise each userapp_sp1 entry is
        /// split on userapp_sp2: the first part is the key and the rest are rejoined with a
        /// trailing userapp_sp2, so db1&lt;sp2&gt;a&lt;sp2&gt;b gives key db1 and value
        /// a&lt;sp2&gt;b&lt;sp2&gt;. A repeated key replaces the earlier value.
        /// </summary>
        private void Dbhtload(String SourceFileNames, String SourceDir)
        {
            String buff = SourceFileNames;
            // Overwrites txt_SourceDir as a side effect; btn_Next_Click requires it to be
            // non-blank and uses it in the non-all path replacement.
            txt_SourceDir.Text = SourceDir;
            string[] sourcefilenames_buff;
            int j;
            if (buff.Trim() == "all")
            {
                if (!DbHt.ContainsKey(Path.GetFileName(SourceDir)))
                {
                    DbHt.Add(Path.GetFileName(SourceDir), txt_path.Text.Trim());
                }
                else
                {

                    DbHt[Path.GetFileName(SourceDir)] = txt_path.Text.Trim();
                }

            }
            else
            {
                sourcefilenames_buff = buff.Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);


                for (int i = 0; i < sourcefilenames_buff.Length; i++)
                {


                    string[] check_buff = sourcefilenames_buff[i].Trim().Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);

                    string newcheck_buff = "";
                    for (j = 1; j < check_buff.Length; j++)
                    {

                        newcheck_buff = newcheck_buff + check_buff[j].Trim() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                    }



                    if (!DbHt.ContainsKey(check_buff[0].Trim()))
                    {
                        DbHt.Add(check_buff[0].Trim(), newcheck_buff);
                    }
                    else
                        DbHt[check_buff[0].Trim()] = newcheck_buff;
                }

            }
        }

        /// <summary>
        /// Same parsing as the two-argument overload, but also adds one checkedListBox1 entry per
        /// source with Display as its checked state. It sets DbType to match the string, so the
        /// last call decides which mode btn_Next_Click uses.
        /// </summary>
        private void Dbhtload(String SourceFileNames, String SourceDir,bool Display)
        {
            String buff = SourceFileNames;
            txt_SourceDir.Text = SourceDir;
            string[] sourcefilenames_buff;
            int j;
            if (buff.Trim() == "all")
            {
                if (!DbHt.ContainsKey(Path.GetFileName(SourceDir)))
                {
                    DbHt.Add(Path.GetFileName(SourceDir), txt_path.Text.Trim());
                }
                else
                {

                    DbHt[Path.GetFileName(SourceDir)] = txt_path.Text.Trim();
                }
                // The list item is added even if the same name is already listed; DbHt keeps one
                // key, while the list may show a repeat.
                checkedListBox1.Items.Add(Path.GetFileName(SourceDir), Display);
                DbType = "all";
            }
            else
            {
                // A per-source file list: Next saves the lists, not "all".
                DbType = "";
                sourcefilenames_buff = buff.Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);


                for (int i = 0; i < sourcefilenames_buff.Length; i++)
                {


                    string[] check_buff = sourcefilenames_buff[i].Trim().Split(new String[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);

                    string newcheck_buff = "";
                    for (j = 1; j < check_buff.Length; j++)
                    {

                        newcheck_buff = newcheck_buff + check_buff[j].Trim() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                    }



                    if (!DbHt.ContainsKey(check_buff[0].Trim()))
                    {
                        DbHt.Add(check_buff[0].Trim(), newcheck_buff);
                    }
                    else
                    {   DbHt[check_buff[0].Trim()] = newcheck_buff;  
                    }
                    checkedListBox1.Items.Add(check_buff[0].Trim(), Display);
                }

            }
        }

        /// <summary>
        /// Goes back a step by writing an upstep line, naming this executable and edit mode, to
        /// standard output before closing; pic_up clicks arrive here too.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Console.Write("upstep[1*sp*1]LinuxWinBackupSetReadFormDataStore.exe[1*sp*1]edit");
            this.Close();
        }

        private void checkedListBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the selected restore point into the disabled step and time boxes. Column 0 holds
        /// the step and column 1 the time, as btn_xs_Click fills them, and txt_stepxs is what
        /// btn_Next_Click saves as SaveIncrCount.
        /// </summary>
        private void listView1_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                txt_stepxs.Text = listView1.SelectedItems[0].SubItems[0].Text.Trim();
                txt_timepointxs.Text = listView1.SelectedItems[0].SubItems[1].Text.Trim();

           
            }



        }

        /// <summary>
        /// Enables the step box only while the step search is chosen. radioButton2 starts checked,
        /// yet txt_timpoint stays disabled from the designer until its own CheckedChanged fires.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {


            if (radioButton1.Checked)
            {

                txt_step.Enabled = true;
    

            }
            else
                txt_step.Enabled = false;

        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
                txt_timpoint.Enabled = true;
            else
                txt_timpoint.Enabled = false;

        }

        /// <summary>
        /// Searches the first checked source's restore points by step or by time and refills
        /// listView1 with the matches.
        /// </summary>
        private void btn_xs_Click(object sender, EventArgs e)
        {


            try
            {
                if (checkedListBox1.CheckedItems.Count <= 0)
                {
                    MessageBox.Show("请选择有效的数据名称!", "提示");

                    return;
                }
                
                string dbname = Path.GetFileName(checkedListBox1.CheckedItems[0].ToString());




                try
                {
                    string err = "";
                    // Time search is the default. The step radio button switches the search type
                    // and takes the value from txt_step, which txt_step_KeyPress limits to digits.
                    string searchtype = "timepoint";
                    string SourceTime = txt_timpoint.Text.Trim();
                    if (radioButton1.Checked)
                    {

                        if (txt_step.Text.Trim() == "")
                        {

                            MessageBox.Show("请选择有效的步数!", "提示");

                            return;
                        }
                        searchtype = "step";
                     SourceTime = txt_step.Text.Trim();

                    }
                    else
                    {

                        //判断时间是否符合要求

                        string[] times = lab_timepoint.Text.Trim().Split(new string[] { "到" }, StringSplitOptions.RemoveEmptyEntries);
                        try
                        {
                            // lab_timepoint holds "start到end" once checkedListBox1_ItemCheck has
                            // loaded a range. Until then it reads 无, splits into one part, and the
                            // time search is refused.
                            if (times.Length < 2)
                            {

                                MessageBox.Show("请选择有效的时间点!", "提示");
                                return;

                            }

                            // The chosen time must fall within the range, ends included. A value
                            // Convert.ToDateTime cannot parse lands in the catch and gets the same
                            // message.
                            if (Convert.ToDateTime(txt_timpoint.Text.Trim()) < Convert.ToDateTime(times[0].Trim()) ||
                                Convert.ToDateTime(txt_timpoint.Text.Trim()) > Convert.ToDateTime(times[1].Trim()))
                            {

                                MessageBox.Show("请选择有效的时间点!", "提示");
                                return;

                            }


                        }
                        catch
                        {

                            MessageBox.Show("请选择有效的时间点!", "提示");
                            return;

                        }
                    
                    }


                    

                    /** 连接服务器
                     * 
                     * 
                     * */

                    System.Net.Sockets.TcpClient server_client = TranClient.ConnectNet(combox_master.Text.Trim(), txt_port.Text.Trim());

                    if (!server_client.Connected)
                    {

                        MessageBox.Show("对不起,无法与服务器通信!", "信息提示");
                        return;
                    }
                    string buff_re = "";
                    buff_re = TranClient.Get_Info(server_client, NetTran.FormatTitleInfo("[ExecFun]", "fFindstctlDataBlock[1*sp*1]system[1*sp*1]system[1*sp*1]1[1*sp*1]"+searchtype+"*" + txt_path.Text.Trim() + "/" + dbname + ".info*" + SourceTime.Trim()), ref err);



                    string findfiles = TranClient.Get_Info(server_client, ref err);
                    // Records are separated by [111] and fields by [1]. The first field goes to
                    // the time column and the second to the step column, so T[1]5 lists step 5 at
                    // time T; records with fewer than two fields are skipped.
                    string[] points = findfiles.Split(new String[] { "[111]" }, StringSplitOptions.RemoveEmptyEntries);
                    
                    
                    listView1.Items.Clear();
                    for (int i = 0; i < points.Length; i++)
                    {
                        string[] point = points[i].Trim().Split(new string[] { "[1]" }, StringSplitOptions.RemoveEmptyEntries);

                        if (point.Length >= 2)
                        {

                            ListViewItem lvi = new ListViewItem(point[1].Trim());
                            lvi.SubItems.Add(point[0].Trim());
                        
                            listView1.Items.Add(lvi);
                        }


                    
                    }
                    // When the reply holds no records, the list has already been cleared and the
                    // user is told no backup set matches the parameters.
                    if (points.Length <= 0)
                    {

                        MessageBox.Show("选择的参数上没有备份集！", "提示");
                    
                    }


                }
                catch
                {


                }


            }
            catch (Exception ex)
            {

                System.Windows.Forms.MessageBox.Show(ex.Message, "提示");
            }



        }

        /// <summary>
        /// Keeps the list single-choice and loads the step and time range of the item being
        /// changed. ItemCheck fires before the new state applies and e.NewValue is not read, so
        /// unchecking an item also queries the server.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {


            for (int i = 0; i < this.checkedListBox1.Items.Count; i++)
            {

                if (i != e.Index)
                {
                    checkedListBox1.SetItemCheckState(i, System.Windows.Forms.CheckState.Unchecked);

                }

            }
            // A blank item stops here, after the other items are unchecked and before any
            // connection is opened.
            if (checkedListBox1.Items[e.Index].ToString().Trim() == "")
                return;

            try
            {




                String checkedlistb = checkedListBox1.Items[e.Index].ToString().Trim();

                string dbname = Path.GetFileName(checkedlistb.Trim());




                try
                {
                    string err = "";
            

                    System.Net.Sockets.TcpClient server_client = TranClient.ConnectNet(combox_master.Text.Trim(), txt_port.Text.Trim());

                    if (!server_client.Connected)
                    {

                        MessageBox.Show("对不起,无法与服务器通信!", "信息提示");
                        return;
                    }

                    string buff_re = "";
                  
                    // Asks the host for the step and time range recorded in <path>/<source>.info.
                    buff_re = TranClient.Get_Info(server_client, NetTran.FormatTitleInfo("[ExecFun]", "fFindstctlStepOrTimePoint[1*sp*1]system[1*sp*1]system[1*sp*1]1[1*sp*1]"+txt_path.Text.Trim()+"/"+dbname+".info"), ref err);



                    string findfiles = TranClient.Get_Info(server_client, ref err);
                    string[] stepAndTime = findfiles.Split(new String[] { "[1]" }, System.StringSplitOptions.RemoveEmptyEntries);
                    // The reply must split on [1] into exactly two parts: the step, and the range
                    // as start[2]end. The range is shown with 到 in place of [2], the form
                    // btn_xs_Click splits for validation, and its start prefills txt_timpoint; any
                    // other reply leaves the labels unchanged.
                    if (stepAndTime.Length == 2)
                    {
                        
                        lab_step.Text = stepAndTime[0].Trim();
                        lab_timepoint.Text = stepAndTime[1].Replace("[2]", "到");

                        string[] times = lab_timepoint.Text.Trim().Split(new string[] { "到" }, StringSplitOptions.RemoveEmptyEntries);
                       if (times.Length == 2)
                       {

                           txt_timpoint.Text = times[0].Trim();
                       
                       
                       }
                    
                    }


                }
                catch
                {


                }



            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Keys are filtered as typed, so only digits (codes 48 to 57) and backspace (8) reach the
        /// step box.
        /// </summary>
        private void txt_step_KeyPress(object sender, KeyPressEventArgs e)
        {
            int keyCode = e.KeyChar;
            if ((keyCode >= 48 && keyCode <= 57) || keyCode == 8)
            {
                e.Handled = false;                //数字或退格键，正常处理
            }
            else
            {
                e.Handled = true;                 //其他按键，忽略输入
            }
        }


        /// <summary>
        /// Hover feedback for the footer images: MouseMove shows the _2 image and MouseLeave
        /// restores the _1 image, and pic_cancel and pic_up follow the same pattern.
        /// </summary>
        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
            pic_next.Image = img.pic_next_1.Image;
        }

        private void pic_next_MouseMove(object sender, MouseEventArgs e)
        {
            pic_next.Image = img.pic_next_2.Image;
        }

        private void pic_cancel_MouseLeave(object sender, EventArgs e)
        {
            pic_cancel.Image = img.pic_cancel_1.Image;
        }

        private void pic_cancel_MouseMove(object sender, MouseEventArgs e)
        {
            pic_cancel.Image = img.pic_cancel_2.Image;
        }

        private void pic_up_MouseLeave(object sender, EventArgs e)
        {
            pic_up.Image = img.pic_up_1.Image;
        }

        private void pic_up_MouseMove(object sender, MouseEventArgs e)
        {
            pic_up.Image = img.pic_up_2.Image;
        }

        /// <summary>
        /// Set only by a left press on the banner panel and cleared by any release there, so window
        /// drags start only from panel1.
        /// </summary>
        private Boolean isMouseDown = false;


        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true; //开启鼠标按下标志
                FormLocation = this.Location;//记录窗体相对于屏幕位置
                mouseOffset = Control.MousePosition;  //记录鼠标按下时光标位置
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _x = 0;
            int _y = 0;
            if (isMouseDown)
            {
                Point pt = Control.MousePosition;   //获得鼠标位置                         
                // The form moves by the distance the mouse has travelled since the press. Pressed
                // at (100,100) with the form at (50,50), moving to (130,90) gives _x -30 and _y
                // 10, so the form moves to (80,40).
                _x = mouseOffset.X - pt.X;  //计算窗体新位置
                _y = mouseOffset.Y - pt.Y;
                this.Location = new Point(FormLocation.X - _x, FormLocation.Y - _y); //改变窗体位置 
            }
        }

    }







}
