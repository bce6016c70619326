/*
 * Collects a remote host, port, backup set, data source and step count, and stores them as a "fun"
 * node in the task's parameter file on the central server. On load it connects to the central
 * service, fills the host list, and applies defaults from Program.UiParaOuterXml; in edit mode it
 * then applies the saved node that getxml finds. Browsing a backup set reads its BakIndexFile on
 * the chosen host, lists the set's data sources and fills DbHt through Dbhtload. Clicking a source
 * fills the step-count list from that source's .index. btn_Next_Click validates the input, derives
 * the full-backup and incremental paths from DbHt, edits or creates the node, and closes. When
 * ExeDisplay is "false" the form stays hidden and btn_Next_Click runs straight from load.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using LogProcessCenter;

namespace WinBackupSetRead
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 系统控件初始化
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            // ErrString is filled by the remote calls below; an empty value after a call means it
            // succeeded.
            string ErrString = "";


            // The checks run in this order and stop at the first failure. combox_master, txt_port
            // and txt_SourceDir are not placed on any panel, so they hold only values set in
            // Form1_Load or by browsing.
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
            // comboBox1 is a drop-down list, so its text stays empty until one of the entries
            // added in Form1_Load or checkedListBox1_Click is selected.
            if (comboBox1.Text.Trim() == "")
            {
                MessageBox.Show("请选择回退步数!", "信息提示");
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

            string Dblist = "";
            string SourceFileNames = "";
            // Only the first checked item is used, because the loop always ends at the break after
            // one pass. checkedListBox1_Click normally leaves a single item checked anyway.
            for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
            {
                // Here SourceFileNames holds the chosen item's name, not the source list read from
                // the backup set.
                SourceFileNames = checkedListBox1.CheckedItems[i].ToString();
                // DbType is "all" for an "all" backup set, browsed or reloaded in edit mode.
                if (DbType.Trim() == "all")
                {
                    // In this mode Dbhtload stored txt_path as the value, so the full-backup
                    // location is the backup-set folder itself. For txt_path C:\bak\s1 and item
                    // shop, DataIncrDir becomes C:\bak\s1\shop.index.
                    txt_DataFullFiles.Text = DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString();
                    txt_DataIncrDir.Text = Path.Combine(DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString(), checkedListBox1.CheckedItems[i].ToString() + ".index");
                    Dblist = "all";
                }
                else
                {
                    // Here the DbHt value is the item's directory list, with each part followed by
                    // userapp_sp2. Swapping sp2 for sp1 makes it an sp1-terminated list, and
                    // replacing the source directory with txt_path maps each location into the
                    // set. For example, D:\src\a<sp2> with source D:\src and path E:\set becomes
                    // E:\set\a<sp1>. txt_SourceDir was checked non-empty above, which
                    // String.Replace requires of its search value.
                    txt_DataFullFiles.Text = DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString().Replace(zaltaToseparate.zaltaToseparate.userapp_sp2, zaltaToseparate.zaltaToseparate.userapp_sp1).Replace(txt_SourceDir.Text.Trim(), txt_path.Text.Trim());
                    // The incremental index sits directly in the backup-set folder and is named
                    // after the data source.
                    txt_DataIncrDir.Text = Path.Combine(txt_path.Text.Trim(), checkedListBox1.CheckedItems[i].ToString() + ".index");
                    // Dblist rebuilds the entry for the chosen item: its name, sp2, its stored
                    // directory list, then sp1.
                    Dblist = Dblist + checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp2 + DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
                }

                break;
            }
            // This fires when the DbHt value is empty, e.g. when an index entry had a name but no
            // directories.
            if (txt_DataFullFiles.Text.Trim() == "")
            {
                MessageBox.Show("请填写全备份文件!", "信息提示");
                return;
            }
            if (txt_DataIncrDir.Text.Trim() == "")
            {
                MessageBox.Show("请填写增量文件目录!", "信息提示");
                return;
            }

            // _remoteobj is the central-service connection made in Form1_Load; null means that
            // connection failed.
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }
            // This is the task's parameter file on the central server, built from the launch
            // parameters; getxml and btn_Cancel_Click build the same path.
            string appfilename = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
            #region 保存远程设置
            // An existing node is edited only in edit mode, and only when getxml finds one whose
            // Id matches FunID. Otherwise a new fun node with that Id is created under /para, so a
            // missing node in edit mode gets added.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                // Attribute names and values are paired by position in the two arrays, so their
                // orders must stay aligned whenever either one changes.
                _remoteobj.EditAttrFromAllXmlElement(appfilename, "para"
                , "Id", Program.propara.FunID, new String[] { "MasterIp", "Port", "Dblist", "SourceDir", 
                "SourceFileNames", "DataFullFiles", "DataIncrDir", "SaveIncrCount" }
                , new String[] { combox_master.Text.Trim(),  txt_port.Text.Trim(),   SourceFileNames,  
                       txt_SourceDir.Text.Trim(), Dblist, txt_DataFullFiles.Text.Trim(), txt_DataIncrDir.Text.Trim(), 
                 comboBox1.Text.Trim() }, ref ErrString);
                // On success the run flag is written to standard output. On failure a message is
                // shown, and the form still closes below.
                if (ErrString.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + ErrString, "信息提示");
            }
            else
            {
                _remoteobj.CreateNodeValue(appfilename, "/para", new string[] { }, "fun", "",
                new String[] { "Id", "MasterIp", "Port", "Dblist", "SourceDir", "SourceFileNames", 
                    "DataFullFiles", "DataIncrDir", "SaveIncrCount" }
                    , new String[] {  Program.propara.FunID,  combox_master.Text.Trim(),  txt_port.Text.Trim(),   SourceFileNames,  
                           txt_SourceDir.Text.Trim(), Dblist, txt_DataFullFiles.Text.Trim(), txt_DataIncrDir.Text.Trim(), 
                     comboBox1.Text.Trim() }, ref ErrString);
                // The create path writes "complete" to standard output instead of the run flag.
                if (ErrString.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + ErrString, "信息提示");
            }

            #endregion

            // The form closes after either save outcome; only the validation failures above return
            // early and keep it open.
            this.Close();
        }
        /// <summary>
        /// 加载多功能界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // With ExeDisplay set to "false", the form is hidden and btn_Next_Click runs at the
            // end of this method without user input.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }
            combox_master.Items.Clear();


            string ErrString = "";
            // The central connection is kept in _remoteobj for getxml, btn_Next_Click and
            // btn_Cancel_Click. If the connection is null, hostList is empty and only ErrString
            // can stop the load.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref ErrString);
            // Each returned entry is an XML string for one serverlist item.
            ArrayList hostList = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref ErrString);


            // Any error from connecting or listing hosts closes the form before any defaults are
            // applied.
            if (ErrString.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + ErrString, "信息提示");
                this.Close();
                return;
            }
            for (int mk = 0; mk < hostList.Count; mk++)
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(hostList[mk].ToString());
                XmlElement root = xd.DocumentElement;

                // Only the element's trimmed inner text becomes a host choice.
                combox_master.Items.Add(root.InnerText.Trim());
            }

            #region 加载界面
            // Each setting has an .init default and a .relev value. SetCtlValue prefers .relev and
            // locks the control when that value is used.
            string MasterIp_init = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string MasterIp_relev = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, MasterIp_init, MasterIp_relev);

            string Port_init = Program.UiParaOuterXml.GetAttribute("Port.init");
            string Port_relev = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, Port_init, Port_relev);

            string SourceDir_init = Program.UiParaOuterXml.GetAttribute("SourceDir.init");
            string SourceDir_relev = Program.UiParaOuterXml.GetAttribute("SourceDir.relev");
            SetCtlValue(txt_SourceDir, SourceDir_init, SourceDir_relev);

            string SaveIncrCount_init = Program.UiParaOuterXml.GetAttribute("SaveIncrCount.init");
            string SaveIncrCount_relev = Program.UiParaOuterXml.GetAttribute("SaveIncrCount.relev");
            // A drop-down list shows only text that matches one of its entries, so the chosen
            // count is added as an item before SetCtlValue assigns it.
            comboBox1.Items.Add(SaveIncrCount_relev.Trim() != "" ? SaveIncrCount_relev.Trim() : SaveIncrCount_init.Trim());
            SetCtlValue(comboBox1, SaveIncrCount_init, SaveIncrCount_relev);

            // These two defaults are always replaced in btn_Next_Click before saving, because that
            // method requires a checked item and derives both paths from it.
            string DataFullFiles_init = Program.UiParaOuterXml.GetAttribute("DataFullFiles.init");
            string DataFullFiles_relev = Program.UiParaOuterXml.GetAttribute("DataFullFiles.relev");
            SetCtlValue(txt_DataFullFiles, DataFullFiles_init, DataFullFiles_relev);

            string DataIncrDir_init = Program.UiParaOuterXml.GetAttribute("DataIncrDir.init");
            string DataIncrDir_relev = Program.UiParaOuterXml.GetAttribute("DataIncrDir.relev");
            SetCtlValue(txt_DataIncrDir, DataIncrDir_init, DataIncrDir_relev);

            string SourceFileNames_init = Program.UiParaOuterXml.GetAttribute("SourceFileNames.init");
            string SourceFileNames_relev = Program.UiParaOuterXml.GetAttribute("SourceFileNames.relev");

            // For the source list .init wins over .relev, the reverse of SetCtlValue. Display
            // false adds the names unchecked. txt_path is still empty here, so an "all" entry
            // stores an empty location until browsing or edit mode sets it.
            if (SourceFileNames_init.Trim() != "")
            {
                Dbhtload(SourceFileNames_init, txt_SourceDir.Text.Trim(), false);
            }
            else
            {
                if (SourceFileNames_relev.Trim() != "")
                {
                    Dbhtload(SourceFileNames_relev, txt_SourceDir.Text.Trim(), false);
                }
            }
            #endregion


            // In edit mode the saved node overrides the defaults. Controls locked by .relev still
            // receive the saved text, because Enabled does not block assigning Text.
            if (Program.propara.RunFlag == "edit")
            {
                XmlElement _fun = getxml();
                if (_fun != null)
                {
                    combox_master.Text = _fun.GetAttribute("MasterIp").Trim();
                    txt_port.Text = _fun.GetAttribute("Port").Trim();
                    txt_SourceDir.Text = _fun.GetAttribute("SourceDir").Trim();
                    txt_DataFullFiles.Text = _fun.GetAttribute("DataFullFiles").Trim();
                    txt_DataIncrDir.Text = _fun.GetAttribute("DataIncrDir").Trim();
                    // The saved count is added as an item first, for the same drop-down reason as
                    // above, so the list may hold both the default and the saved count.
                    comboBox1.Items.Add(_fun.GetAttribute("SaveIncrCount").Trim());
                    comboBox1.Text = _fun.GetAttribute("SaveIncrCount").Trim();

                    string SourceFileNames = _fun.GetAttribute("SourceFileNames").Trim();
                    // btn_Next_Click built the incremental path as the set folder plus name.index,
                    // so its parent folder recovers txt_path. It must be set before Dbhtload,
                    // which stores it for an "all" entry.
                    txt_path.Text = Path.GetDirectoryName(txt_DataIncrDir.Text.Trim());
                    // Display true lists the saved sources checked, after any entries already
                    // added from the defaults.
                    Dbhtload(SourceFileNames, txt_SourceDir.Text.Trim(), true);
                    // DbType stays "all" only when the saved list is "all", and that value selects
                    // the path rule in btn_Next_Click.
                    if (SourceFileNames != "all") DbType = "";
                }
            }
            if (Program.ExeDisplay == "false")
            {
                // Hidden runs save at once using the defaults and saved values; a validation
                // message box still appears if a value is missing.
                btn_Next_Click(null, null);
            }
        }

        /// <summary>
        /// 管理任务备份参数数据集
        /// </summary>
        /// <returns></returns>
        private XmlElement getxml()
        {
            string ErrString = "";

            XmlElement result = null;
            // Reads every para element of the task parameter file and returns the first one whose
            // trimmed Id equals FunID, or null when none matches. Any exception, including one
            // from a null _remoteobj, is logged under the user id and yields null.
            try
            {
                ArrayList arr_list = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref ErrString);
                for (int i = 0; i < arr_list.Count; i++)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(arr_list[i].ToString());
                    XmlElement root = doc.DocumentElement;
                    string id = root.GetAttribute("Id");
                    if (id.Trim() == Program.propara.FunID.Trim())
                    {
                        result = root;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);

            }

            return result;
        }

        /// <summary>
        /// 给界面的控件赋初值
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="InitValue"></param>
        /// <param name="RelevValue"></param>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            #region 给输入框控件赋值
            // A non-empty .relev value wins and disables the control. Otherwise the .init default
            // is used and Enabled is left as it was. For example, init "8080" with relev "" gives
            // 8080.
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
        /// 给界面的多选控件赋初值
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="InitValue"></param>
        /// <param name="RelevValue"></param>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string CtlValue = "0";
            // Same precedence as SetCtlValue. Only "1" checks the box; any other value, including
            // empty, unchecks it.
            if (RelevValue.Trim() != "")
            {
                CtlValue = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                CtlValue = InitValue.Trim();

            if (CtlValue == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;
        }

        /// <summary>
        /// 给界面的多选控件给初值
        /// </summary>
        /// <param name="listctl"></param>
        /// <param name="InitValue"></param>
        /// <param name="RelevValue"></param>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string CtlValue = "";
            string[] m_valuelist;
            if (RelevValue.Trim() != "")
            {
                CtlValue = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                CtlValue = InitValue.Trim();

            // The chosen value is split on userapp_sp1 with empty pieces dropped. Each trimmed
            // piece is appended, and existing items are kept.
            m_valuelist = CtlValue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);

            for (int labi = 0; labi < m_valuelist.Length; labi++)
            {
                listctl.Items.Add(m_valuelist[labi].Trim());
            }
        }

        /// <summary>
        /// 给界面的多选控件赋初值
        /// </summary>
        /// <param name="listctl"></param>
        /// <param name="InitValue"></param>
        /// <param name="RelevValue"></param>
        private void SetCheckedListBoxCtlValue(CheckedListBox listctl, string InitValue, string RelevValue)
        {
            string CtlValue = "";
            string[] m_valuelist;
            if (RelevValue.Trim() != "")
            {
                CtlValue = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                CtlValue = InitValue.Trim();

            // Same split as SetListCtlValue, but every piece is added already checked.
            m_valuelist = CtlValue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);

            for (int labi = 0; labi < m_valuelist.Length; labi++)
            {
                listctl.Items.Add(m_valuelist[labi].Trim(), true);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Outside edit mode, both the task file and its parameter file are deleted on the
            // central server. ErrString is not inspected, so the form closes whatever the delete
            // results were.
            if (Program.propara.RunFlag != "edit")
            {
                string ErrString = "";
                string appfilename = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string appfilename2 = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");

                _remoteobj.DelFile(appfilename, ref ErrString);
                _remoteobj.DelFile(appfilename2, ref ErrString);
            }
            // "cancel" is written to standard output in both modes.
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
        /// Connection to the central service, set once in Form1_Load and null if that failed.
        /// checkedListBox1_Click and btn_conntest_Click open their own connections to the selected
        /// host instead.
        /// </summary>
        brasaRia.RemoteService _remoteobj = null;

        /// <summary>
        /// 选择备份集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_conntest_Click(object sender, EventArgs e)
        {
            string ErrString = "";
            string filepath = "";

            // A host and port must be present before browsing, although the dialog and the
            // connection below use CenterRemoteServicePort, not txt_port.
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

            //遍历备份集列表
            checkedListBox1.Items.Clear();
            // The list is cleared before the dialog opens, so cancelling leaves no sources shown.
            // Only the first path picked in RemoteDirForm is used.
            RemoteDirForm rdf = new RemoteDirForm();
            rdf.ip = combox_master.Text.Trim();
            rdf.port = Program.propara.CenterRemoteServicePort;
            rdf.ShowDialog();
            if (rdf.pathlist.Count > 0)
            {
                filepath = rdf.pathlist[0].ToString().Trim();
            }
            else
                filepath = "";
            if (filepath.Trim() == "")
                return;

            // txt_path is set before Dbhtload runs below, because Dbhtload stores it as the
            // location of an "all" set.
            txt_path.Text = filepath;
            //取出备份集配置

            ErrString = "";
            // This connects to the chosen host, not to the central server.
            brasaRia.RemoteService remoteobj = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref ErrString);
            string SourceFileNames = "";
            string SourceDir = "";

            // This local shadows the DbType field; the field itself is set through this.DbType
            // below.
            string DbType = "";

            try
            {
                // BakIndexFile in the set folder holds fields split by system_sp1: the source
                // directory, the source list and a type field. With fewer than three fields
                // nothing is listed and both strings stay empty.
                string indexText = remoteobj.ReadFileTxt(Path.Combine(filepath, "BakIndexFile"), ref ErrString);

                string[] index_list = indexText.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);

                if (index_list.Length > 2)
                {
                    SourceDir = index_list[0].Trim();
                    SourceFileNames = index_list[1].Trim();
                    DbType = index_list[2].Trim();
                    // An "all" set lists one source named after the last segment of the source
                    // folder and forces DbType to "all". For example, source E:\data\shop lists
                    // shop.
                    if (SourceFileNames.Trim() == "all")
                    {
                        checkedListBox1.Items.Add(Path.GetFileName(SourceDir));
                        this.DbType = "all";
                    }
                    else
                    {
                        // Otherwise each sp1 entry contributes its first sp2 part as a source
                        // name, and DbType takes the third index field.
                        string[] SourceFileNameslist = SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                        for (int SourceFileNamesi = 0; SourceFileNamesi < SourceFileNameslist.Length; SourceFileNamesi++)
                        {
                            string[] Arr_templist = SourceFileNameslist[SourceFileNamesi].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                            if (Arr_templist.Length > 0)
                                checkedListBox1.Items.Add(Arr_templist[0].Trim());
                        }
                        this.DbType = DbType;
                    }
                }

            }
            catch (Exception ex)
            {


                // A null connection or a failed read lands here. The message includes the
                // exception and the port, and DbHt is left unchanged.
                MessageBox.Show("错误:" + ex.ToString() + ErrString + "port:" + Program.propara.CenterRemoteServicePort);
                return;
            }
            // Errors reported through ErrString show a message and skip Dbhtload. With fewer than
            // three index fields, Dbhtload still runs with empty strings and so clears
            // txt_SourceDir.
            if (ErrString.Trim() != "")
            {
                MessageBox.Show("连接失败!" + ErrString, "信息提示");
            }
            else
                Dbhtload(SourceFileNames, SourceDir);


        }

        /// <summary>
        /// 取出所有数据库文件名和文件对应目录
        /// </summary>
        /// <param name="SourceFileNames"></param>
        /// <param name="SourceDir"></param>
        private void Dbhtload(string SourceFileNames, string SourceDir)
        {
            // Fills DbHt without touching the list, because btn_conntest_Click has already listed
            // the names. txt_SourceDir takes the set's source directory.
            string dbnames = SourceFileNames;
            txt_SourceDir.Text = SourceDir;


            if (dbnames.Trim() == "all")
            {
                // For "all", the key is the last segment of the source folder and the value is
                // txt_path; an existing key is overwritten.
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
                // Each sp1 entry is split on sp2: the first part is the key and the rest are
                // rejoined, each followed by sp2. For example, db1<sp2>D:\a<sp2>D:\b gives key db1
                // and value D:\a<sp2>D:\b<sp2>, while a name with no directories maps to "".
                string[] Alldbnames = dbnames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Alldbnames.Length; i++)
                {
                    string[] Arr_temp = Alldbnames[i].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                    string dbdir = "";
                    for (int count = 1; count < Arr_temp.Length; count++)
                    {
                        dbdir += Arr_temp[count].Trim() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                    }
                    // An existing key is replaced, so a later duplicate name wins.
                    if (!DbHt.ContainsKey(Arr_temp[0].Trim()))
                    {
                        DbHt.Add(Arr_temp[0].Trim(), dbdir);
                    }
                    else
                    {
                        DbHt[Arr_temp[0].Trim()] = dbdir;
                    }

                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload, and also adds each listed name to checkedListBox1
        /// with Display as its checked state; in "all" mode that is the source folder's name.
        /// </summary>
        private void Dbhtload(string SourceFileNames, string SourceDir, bool Display)
        {
            // Called from Form1_Load with Display false for the defaults and true for the saved
            // sources in edit mode. The list is not cleared first, so entries from both calls
            // accumulate.
            string dbnames = SourceFileNames;
            txt_SourceDir.Text = SourceDir;


            if (dbnames.Trim() == "all")
            {
                if (!DbHt.ContainsKey(Path.GetFileName(SourceDir)))
                {
                    DbHt.Add(Path.GetFileName(SourceDir), txt_path.Text.Trim());
                }
                else
                {
                    DbHt[Path.GetFileName(SourceDir)] = txt_path.Text.Trim();
                }
                checkedListBox1.Items.Add(Path.GetFileName(SourceDir), Display);
            }
            else
            {
                string[] Alldbnames = dbnames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Alldbnames.Length; i++)
                {
                    string[] Arr_temp = Alldbnames[i].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                    string dbdir = "";
                    for (int count = 1; count < Arr_temp.Length; count++)
                    {
                        dbdir += Arr_temp[count].Trim() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                    }
                    if (!DbHt.ContainsKey(Arr_temp[0].Trim()))
                    {
                        DbHt.Add(Arr_temp[0].Trim(), dbdir);
                    }
                    else
                    {
                        DbHt[Arr_temp[0].Trim()] = dbdir;
                    }
                    // The list entry text equals the DbHt key, which btn_Next_Click relies on when
                    // it looks up the checked item.
                    checkedListBox1.Items.Add(Arr_temp[0].Trim(), Display);
                }
            }
        }
        /// <summary>
        /// 上一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Writes this fixed text to standard output instead of saving, then closes.
            Console.Write("upstep[1*sp*1]WinBackupSetRead.exe[1*sp*1]edit");
            this.Close();


        }
        /// <summary>
        /// Maps each data-source name shown in checkedListBox1 to its stored location text:
        /// txt_path for an "all" set, or the sp2-terminated directory list otherwise.
        /// </summary>
        Hashtable DbHt = new Hashtable();
        private void checkedListBox1_Click(object sender, EventArgs e)
        {
            // Runs on mouse-up and does nothing while no item is selected.
            if (checkedListBox1.SelectedIndex < 0)
                return;
            // Every item is unchecked and then the selected one is checked, so only one source
            // stays checked whatever CheckOnClick did.
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                checkedListBox1.SetItemChecked(i, false);
            }

            checkedListBox1.SetItemChecked(checkedListBox1.SelectedIndex, true);
            string ErrString = "";
            // This is a separate connection to the selected host, local to this handler; it
            // shadows the _remoteobj field.
            brasaRia.RemoteService _remoteobj = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref ErrString);
            string _path = txt_path.Text.Trim();
            string _bakname = checkedListBox1.Items[checkedListBox1.SelectedIndex].ToString();
            try
            {
                // The source's .index listing is split on system_sp1, and comboBox1 gets the
                // counts 1 to N, e.g. three entries give 1, 2, 3. Old items are cleared only after
                // the listing succeeds, and an exception leaves comboBox1 as it was.
                string indexText = _remoteobj.GetFileList(Path.Combine(_path, _bakname + ".index"), ref ErrString);
                string[] index_list = indexText.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                comboBox1.Items.Clear();
                for (int i = 1; i <= index_list.Length; i++)
                {
                    comboBox1.Items.Add(i.ToString());
                }
            }
            catch
            {

            }


        }




    }
}
