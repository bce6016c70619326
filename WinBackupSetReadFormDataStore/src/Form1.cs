/*
 * Builds and saves the restore parameters for one task step that reads a backup set through a
 * remote service. Form1_Load fills the server list, applies init, relev and saved values, and in
 * hidden mode goes straight on to btn_Next_Click. Picking or loading a set reads its BakIndexFile,
 * lists its data sources, and fills DbHt and DbType through Dbhtload. Checking a source shows its
 * step and time range, and btn_xs_Click lists restore points to pick from. btn_Next_Click turns
 * DbHt, DbType and txt_path into file lists, saves them as a fun element and writes a token to
 * standard output.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using zaltaToseparate;
using brasaRia;
using LogProcessCenter;
using zaltaToimg;

namespace WinBackupSetRead
{
	/// <summary>
	/// Form1 的摘要说明。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Both points are captured in panel1_MouseDown and read in panel1_MouseMove. mouseOffset
        /// holds the cursor's screen position at the press, not a difference between two points.
        /// </summary>
        Point FormLocation;     //窗体位置   
        Point mouseOffset;      //鼠标位置
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label Lab_ModTitle;
        /// <summary>
        /// "all" selects the whole-directory branch in btn_Next_Click; any other value selects the
        /// per-file branch.
        /// </summary>
        private string DbType = "all";
        /// <summary>
        /// Maps a data-source name to its file paths. In "all" mode the value is the backup-set
        /// path instead.
        /// </summary>
        private Hashtable DbHt = new Hashtable();
        /// <summary>
        /// Connection to the center service at CenterServiceIP, opened in Form1_Load. It reads the
        /// server list and the task parameter file, saves the parameters, and deletes task files on
        /// cancel. The other handlers open their own service to the remote IP chosen in
        /// combox_master.
        /// </summary>
        private brasaRia.RemoteService _remoteobj = null;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Source of the skin. Form1_Load copies its images, fonts and icon, and the pic_ mouse
        /// handlers swap between its _1 and _2 images.
        /// </summary>
        private zaltaToimg.ImgForm img = new zaltaToimg.ImgForm();
        /// <summary>
        /// 检测鼠标是否按下BOOL值
        /// </summary>
        private bool isMouseDown = false;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.TextBox txt_path;
        private System.Windows.Forms.Button btn_conntest;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txt_stepxs;
        private System.Windows.Forms.TextBox txt_timepointxs;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.Label lab_step;
        private System.Windows.Forms.Button btn_xs;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.TextBox txt_step;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.TextBox txt_timpoint;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.Label lab_timepoint;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_load;
        private System.Windows.Forms.CheckBox checkBox1;
        private Button button1;
        private PictureBox pic_next;
        private PictureBox pic_cancel;
        private PictureBox pic_up;
        private PictureBox pic_exit;
        private Label lab_exit;
        private PictureBox pic_logo;
        private CheckBox checkBox2;
        public TextBox txt_fileOrDir;
        private ColumnHeader columnHeader3;
        private CheckBox check_auto;

        /// <summary>
        /// These controls are created in code and not added to any container in this file, so they
        /// only carry values. They are filled from the UI parameters or from the saved task.
        /// </summary>
        private ComboBox combox_master = new ComboBox();
        /// <summary>
        /// Only checked for being non-empty and saved as Port. Every remote call in this form uses
        /// CenterRemoteServicePort for its connection.
        /// </summary>
        private TextBox txt_port = new TextBox();
        /// <summary>
        /// Each Dbhtload call sets this. btn_Next_Click then uses it as the prefix to replace when
        /// it re-roots per-file paths onto the set folder.
        /// </summary>
        private TextBox txt_SourceDir = new TextBox();
        private TextBox txt_DataFullFiles = new TextBox();
        private TextBox txt_DataIncrFiles = new TextBox();
        private TextBox txt_SourceFileNames = new TextBox();
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Only the controls are built here. The remote connection and all values are loaded in
		/// Form1_Load, which the Load event runs.
		/// </summary>
		public Form1()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs from pic_next, from the hidden btn_Next and, with null arguments, from the end of
		/// Form1_Load. The checks stop at the first missing value, show its message and return
		/// without saving or closing.
		/// </summary>
		private void btn_Next_Click(object sender, System.EventArgs e)
		{
           // Each remote call below gets this by ref and may put its error text in it.
           string remoteresult = "";    
           if( combox_master.Text.Trim()=="" )
           {
               MessageBox.Show("请选择远程IP!","信息提示");
               return;
           }
           if (txt_port.Text.Trim() == "")
           {
               MessageBox.Show("请填写端口号!", "信息提示");
               return;
           }
           // In auto mode no picked step is required.
           if (txt_stepxs.Text.Trim() == ""&&check_auto.Checked==false)
           {
               MessageBox.Show("请选择回退时间点或步数!", "信息提示");
               return;
           }
           if( checkedListBox1.CheckedItems.Count<=0)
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
           // Stays empty unless checkBox2 is checked. It is saved as restoreFileOrDirName, and
           // when that saved value is empty, Form1_Load leaves checkBox2 unchecked on reopening.
           string txt_file = "";
          
           if (checkBox2.Checked ==true )
           {
               if( txt_fileOrDir.Text.Trim()=="" )
               {
                   MessageBox.Show("请填写要搜索的文件或目录!", "信息提示");
                   return;
               }
               txt_file = txt_fileOrDir.Text.Trim();
           }
           brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref remoteresult);
           // The .info file is read from the host chosen in combox_master on the center's port,
           // not through _remoteobj.
           brasaRia.RemoteService _localremoteobj = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref remoteresult);
           // Only the first checked source's .info is read, and its numcount governs every source
           // below.
           string dataresult = _localremoteobj.ReadFileTxt(Path.Combine(txt_path.Text.Trim(), checkedListBox1.CheckedItems[0].ToString() + ".info"), ref remoteresult);
           if (remoteresult.Trim() != "" || remoteresult.Trim()=="")
           {
               // The remote text is copied to data.info under the startup folder, replacing any
               // earlier copy, so that IniFile can read it from disk.
               string path = Application.StartupPath + "\\data.info";
               File.WriteAllText(path, dataresult);
               IniFile ini = new IniFile(path);
               // This is the number of control/log file pairs per source. It is 3 when the .info
               // has no numcount, and a non-numeric value makes Convert.ToInt32 throw. It is read
               // from the first checked source's .info and applied to every checked source.
               int ctlcc = 3;
               string ctlcount = ini.IniReadValue("info", "numcount");
               if (ctlcount.Trim() != "") ctlcc = Convert.ToInt32(ctlcount.Trim());
               // Cleared first, so any list restored in Form1_Load is replaced by one built from
               // the current checks.
               txt_DataIncrFiles.Text = "";
               // Sources are taken in CheckedItems order, so the incremental list follows the list
               // box order rather than the order in which items were checked.
               for( int i=0;i<checkedListBox1.CheckedItems.Count;i++ )
               {
                   txt_DataIncrFiles.Text = (txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), checkedListBox1.CheckedItems[i].ToString() + ".info"))+zaltaToseparate.zaltaToseparate.userapp_sp1+Path.Combine(txt_path.Text.Trim(), "stw" + checkedListBox1.CheckedItems[i].ToString())+zaltaToseparate.zaltaToseparate.userapp_sp1;
                   // For source "db" and a count of 3, this adds stctldb1.ctl, stlogdb1.log and so
                   // on up to stctldb3.ctl, stlogdb3.log. Each is under the set path, follows
                   // db.info and stwdb, and ends with userapp_sp1.
                   for (int c = 1; c <= ctlcc; c++)
                   {
                       txt_DataIncrFiles.Text = (txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), "stctl" + checkedListBox1.CheckedItems[i].ToString() + c.ToString() + ".ctl")) + zaltaToseparate.zaltaToseparate.userapp_sp1;
                       txt_DataIncrFiles.Text = (txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), "stlog" + checkedListBox1.CheckedItems[i].ToString() + c.ToString() + ".log")) + zaltaToseparate.zaltaToseparate.userapp_sp1;

                   }
               }
               
               

           }

           // BakIndexFile is always the last entry and has no trailing separator.
           txt_DataIncrFiles.Text = (txt_DataIncrFiles.Text + Path.Combine(txt_path.Text.Trim(), "BakIndexFile"));
           // Saved as the SourceFileNames attribute. It holds "all" in whole-directory mode;
           // otherwise it holds one "name sp2 paths sp1" entry per checked source.
           string iscopyall = "";
           // Each checked name followed by userapp_sp1. It is built in both modes and saved as
           // Dblist.
           string SourceFileNames = "";
           txt_DataFullFiles.Text = "";
           for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
           {
               SourceFileNames = SourceFileNames + checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
               if (DbType.Trim() == "all")
               {
               // Every checked name must already have a DbHt entry: a missing key returns null and
               // ToString then throws. In "all" mode the field is overwritten, not appended, so
               // with several checked items the last one's entry is the one saved.
               txt_DataFullFiles.Text = DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString();
               iscopyall = "all";
               }
               else
               {
                   // Per-file mode re-roots each stored source path onto the backup-set folder.
                   // Example: with a DbHt value "C:\d\a.mdf" sp2 "C:\d\a.ldf" sp2, source dir
                   // "C:\d" and set path "\\s\set", this appends "\\s\set\a.mdf" sp1
                   // "\\s\set\a.ldf" sp1. Replace is an ordinal, case-sensitive match, so the
                   // source dir text must equal the stored prefix exactly.
                   txt_DataFullFiles.Text = (txt_DataFullFiles.Text + DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString().Replace(zaltaToseparate.zaltaToseparate.userapp_sp2, zaltaToseparate.zaltaToseparate.userapp_sp1).Replace(txt_SourceDir.Text.Trim(), txt_path.Text.Trim()) );
                   // The name is paired with the unchanged DbHt value, which holds the source-side
                   // paths rather than the re-rooted ones. Because Dbhtload ends each path with
                   // sp2, an entry reads "db sp2 C:\d\a.mdf sp2 C:\d\a.ldf sp2 sp1", which
                   // Dbhtload can parse back when the task is reopened.
                   iscopyall = iscopyall + checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp2 + DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
               }
           }

           // In per-file mode this is empty only when every checked source maps to "" in DbHt, for
           // example a name listed in the index with no paths.
           if( txt_DataFullFiles.Text.Trim()=="" )
           {
               MessageBox.Show("请填写全备份文件!", "信息提示");
               return;
           }
           if( txt_DataIncrFiles.Text.Trim()=="" )
           {
               MessageBox.Show("请填写增量包!", "信息提示");
               return;
           }
           
           // Checked after the lists are built, because only the save below needs the center
           // connection. A null value means the connection opened in Form1_Load did not succeed.
           if (_remoteobj == null)
           {
               MessageBox.Show("无法连接中心服务器!", "信息提示");
               return;
           }
           // The value normally comes from the step column of a row picked in listView1, or from
           // the init, relev or saved settings.
           string stepcount = txt_stepxs.Text.Trim();
           // The step field may be empty when auto mode is on, since the check above lets that
           // through. A fixed large count is then saved as SaveIncrCount instead.
           if (check_auto.Checked == true) stepcount = "1000000000000000";
           string xmlpath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
           // The .info read above may leave its error here; only the save's own error counts below.
           remoteresult = "";
           // getxml runs again here, so the element is looked up afresh in the remote file. It
           // returns null both when no Id matches and when the read throws.
           if (Program.propara.RunFlag == "edit" && getxml() != null)
           {
               // Attribute names and values pair by position: the source-name list goes to Dblist
               // and iscopyall goes to SourceFileNames. If getxml finds no element whose Id equals
               // FunID, a new fun element is created instead.
               _remoteobj.EditAttrFromAllXmlElement(xmlpath, "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "Dblist", "SourceDir", "SourceFileNames", "DataFullFiles", "DataIncrFiles", "SaveIncrCount", "restoreFileOrDirName" }, new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), SourceFileNames, txt_SourceDir.Text.Trim(), iscopyall, txt_DataFullFiles.Text.Trim(), txt_DataIncrFiles.Text.Trim(), stepcount, txt_file.Trim() }, ref remoteresult);
               if (remoteresult.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
               else MessageBox.Show("保存参数错误!" + remoteresult, "信息提示");
           }
           else
           {
               // The new element is added under /para with Id first, followed by the same nine
               // attributes in the same order as the edit branch.
               _remoteobj.CreateNodeValue(xmlpath, "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp", "Port", "Dblist", "SourceDir", "SourceFileNames", "DataFullFiles", "DataIncrFiles", "SaveIncrCount", "restoreFileOrDirName" }, new string[] { Program.propara.FunID, combox_master.Text.Trim(), txt_port.Text.Trim(), SourceFileNames, txt_SourceDir.Text.Trim(), iscopyall, txt_DataFullFiles.Text.Trim(), txt_DataIncrFiles.Text.Trim(), stepcount, txt_file.Trim() }, ref remoteresult);
               // Each way out writes one token to standard output: the run flag after an edit,
               // "complete" after a create, and "cancel" on cancel.
               if (remoteresult.Trim() == "") Console.Write("complete");
               else MessageBox.Show("保存参数错误!" + remoteresult, "信息提示");
           }
           // The form also closes after a failed save, once the error message is dismissed.
           Close();

		}

		/// <summary>
		/// Steps run in this order: skin, hidden mode, server list, init and relev values, saved
		/// task values, then the automatic Next in hidden mode. Each step reads values that the
		/// earlier ones set.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
            // The skin from img replaces the designer's images, title font and colours on every
            // load.
            pic_logo.Image = img.pic_logo.Image;
            panel1.BackgroundImage = img.pic_top.Image;
            panel2.BackgroundImage = img.pic_center.Image;
            panel5.BackgroundImage = img.pic_button.Image;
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

            // Hidden mode: the form stays off screen and out of the taskbar while loading still
            // runs.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }

            // Cleared so that only the addresses read below are offered.
            combox_master.Items.Clear();
            string remoteresult = "";    
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref remoteresult);
            // Each entry is an XML fragment whose inner text is one server address. An error reply
            // closes the form before anything else loads.
            ArrayList iplist = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref remoteresult);
            if (remoteresult.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + remoteresult, "信息提示");
                Close();
                return;
            }

            // Each entry is parsed as its own document, so a malformed entry makes LoadXml throw
            // out of Form1_Load.
            for (int i = 0; i < iplist.Count; i++)
            {
                 XmlDocument doc = new XmlDocument();
                 doc.LoadXml(iplist[i].ToString());
                 XmlElement root = doc.DocumentElement;
                 // InnerText is trimmed, so whitespace around an address in the file is not kept.
                 combox_master.Items.Add(root.InnerText.Trim());
            }
            // GetAttribute returns an empty string for a missing attribute, so an absent relev
            // value falls back to init.
            string InitMasterip = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string RelevMasterip = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            // A relev value wins over init and disables the control; see SetCtlValue.
            SetCtlValue(combox_master, InitMasterip, RelevMasterip);

            string InitPort = Program.UiParaOuterXml.GetAttribute("Port.init");
            string RelevPort = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, InitPort, RelevPort);

            string InitdataSource = Program.UiParaOuterXml.GetAttribute("SourceDir.init");
            string RelevdataSource = Program.UiParaOuterXml.GetAttribute("SourceDir.relev");
            SetCtlValue(txt_SourceDir, InitdataSource, RelevdataSource);

            string InitstepCount = Program.UiParaOuterXml.GetAttribute("SaveIncrCount.init");
            string RelevstepCount = Program.UiParaOuterXml.GetAttribute("SaveIncrCount.relev");
            // The count goes into txt_stepxs, the same box listView1_Click fills, so a preset
            // count needs no search before Next.
            SetCtlValue(txt_stepxs, InitstepCount, RelevstepCount);


            string InitBackupFile = Program.UiParaOuterXml.GetAttribute("DataFullFiles.init");
            string RelevBackupFile = Program.UiParaOuterXml.GetAttribute("DataFullFiles.relev");
            SetCtlValue(txt_DataFullFiles, InitBackupFile, RelevBackupFile);

            string Initstoreage = Program.UiParaOuterXml.GetAttribute("DataIncrFiles.init");
            string Relevstoreage = Program.UiParaOuterXml.GetAttribute("DataIncrFiles.relev");
            SetCtlValue(txt_DataIncrFiles, Initstoreage, Relevstoreage);

            string InitsourceFiles = Program.UiParaOuterXml.GetAttribute("SourceFileNames.init");
            string RelevsourceFiles = Program.UiParaOuterXml.GetAttribute("SourceFileNames.relev");
            // Unlike SetCtlValue, init wins over relev here and the list is not locked. Items are
            // added unchecked.
            if (InitsourceFiles.Trim() != "")
            {
                // txt_path is still empty at this point on a normal load, so an "all" value maps
                // the source folder's name to an empty set path in DbHt.
                Dbhtload(InitsourceFiles, txt_SourceDir.Text.Trim(), false);
            }
            else
            {
                if (RelevsourceFiles.Trim() != "")
                {
                    Dbhtload(RelevsourceFiles, txt_SourceDir.Text.Trim(), false);
                }
            }

            // Saved task values override the init and relev values set above.
            if (Program.propara.RunFlag == "edit")
            {
                // Only an element whose Id matches FunID is used. With no match, the values set
                // above stay.
                XmlElement node = getxml();
                if (node != null)
                {
                    combox_master.Text = node.GetAttribute("MasterIp").Trim();
                    txt_port.Text = node.GetAttribute("Port").Trim();
                    txt_SourceDir.Text = node.GetAttribute("SourceDir").Trim();
                    // Both lists are rebuilt from the current checks when btn_Next_Click runs, so
                    // these restored values are replaced there.
                    txt_DataFullFiles.Text = node.GetAttribute("DataFullFiles").Trim();
                    txt_DataIncrFiles.Text = node.GetAttribute("DataIncrFiles").Trim();
                    txt_stepxs.Text = node.GetAttribute("SaveIncrCount").Trim();
                    txt_fileOrDir.Text = node.GetAttribute("restoreFileOrDirName").Trim();
                    // Setting Checked fires checkBox2_CheckedChanged, which enables txt_fileOrDir
                    // when a name was saved.
                    checkBox2.Checked = txt_fileOrDir.Text != "";
                    string ii = node.GetAttribute("SourceFileNames").Trim();
                    string[] incrFiles = txt_DataIncrFiles.Text.Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    // The set folder is taken from the first entry of the saved incremental list,
                    // which btn_Next_Click writes as the first source's .info path. For example,
                    // "D:\sets\db.info" gives "D:\sets". An empty saved list leaves incrFiles empty,
                    // and incrFiles[0] throws. txt_path must be set here, before load_dbtype and
                    // Dbhtload read it.
                    txt_path.Text = Path.GetDirectoryName(incrFiles[0].Trim());
                    // load_dbtype re-reads the index, so the host and path restored above must be
                    // reachable. If its messages and early returns cut it short, DbType keeps its
                    // starting value "all".
                    load_dbtype();
                    // The saved SourceFileNames attribute holds the name/path list built in
                    // btn_Next_Click, which Dbhtload parses, and the items come back checked. In
                    // "all" mode the value is "all" and the source folder's name is added.
                    Dbhtload(ii, txt_SourceDir.Text.Trim(), true);
                }

            }
            // With display off the form never waits for input, because Next runs at the end of
            // loading. Every value it validates must therefore come from the init, relev or saved
            // settings. This call has to stay last, after all fields are filled.
            if (Program.ExeDisplay == "false") btn_Next_Click(null, null);
			
		}
     /// <summary>
     /// Returns the first para element whose Id equals FunID. It returns null when none matches or
     /// the read throws, and exceptions are logged, not shown.
     /// </summary>
     private XmlElement getxml()
        {
            string remoteresult = "";
            XmlElement nodeget = null;
            try
            {
                // With a null _remoteobj this call throws, and the catch below turns that into a
                // null result.
                ArrayList funList = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref remoteresult);
                for (int i = 0; i < funList.Count; i++)
                {
                    XmlDocument funDoc = new XmlDocument();
                    funDoc.LoadXml(funList[i].ToString());
                    XmlElement node = funDoc.DocumentElement;
                    // Ids are compared after Trim. The first match wins, and later elements with
                    // the same Id are ignored.
                    string serverip = node.GetAttribute("Id");
                    if (serverip.Trim() == Program.propara.FunID.Trim())
                    {
                        nodeget = node;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to the log under the current user id, and the caller only sees null.
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }
            return nodeget;
        }
       /// <summary>
       /// A non-empty relev value wins and locks the control; otherwise the init value is shown and
       /// stays editable.
       /// </summary>
       private void SetCtlValue(System.Windows.Forms.Control ctl,string InitValue,string RelevValue)
       {
           // A relev value made only of spaces counts as empty, so the init value is used.
           if(RelevValue.Trim()!="")
           {
               ctl.Text = RelevValue.Trim();
               ctl.Enabled = false;
           }
           else ctl.Text = InitValue.Trim();
       }
       /// <summary>
       /// Same precedence as SetCtlValue. Only "1" checks the box; any other text, including empty,
       /// leaves it unchecked.
       /// </summary>
       private void SetCheckBoxCtlValue(System.Windows.Forms.CheckBox ctl, string InitValue, string RelevValue)
       {
            string ctext="0";
           if(RelevValue.Trim()!="")
           {
               ctext = RelevValue.Trim();
               ctl.Enabled = false;
           }
           else ctext = InitValue.Trim();
           // The comparison is made after Trim, so " 1 " checks the box while "true" or "yes" does
           // not.
           if (ctext == "1") ctl.Checked = true;
           else ctl.Checked = false;
          
       }

       /// <summary>
       /// Splits on userapp_sp1, drops empty entries and appends without clearing existing items. A
       /// relev value locks the list.
       /// </summary>
       private void SetListCtlValue(System.Windows.Forms.ListBox listctl, string InitValue, string RelevValue)
       {
           string str = "";
           if (RelevValue.Trim() != "")
           {
               str = RelevValue.Trim();
               listctl.Enabled = false;
           }
           else str = InitValue.Trim();
           // Example: "a sp1 sp1 b " adds "a" and "b"; the empty piece between the two separators
           // is dropped.
           string[] items = str.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
           for (int i = 0; i < items.Length; i++)
           {
               listctl.Items.Add(items[i].Trim());
           }

       }
       /// <summary>
       /// Same as SetListCtlValue, except every item is added checked.
       /// </summary>
       private void SetCheckedListBoxCtlValue(System.Windows.Forms.CheckedListBox listctl, string InitValue, string RelevValue)
       {
           string str = "";
           if (RelevValue.Trim() != "")
           {
               str = RelevValue.Trim();
               listctl.Enabled = false;
           }
           else str = InitValue.Trim();
           string[] items = str.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
           for (int i = 0; i < items.Length; i++)
           {
               // Passing true checks each item as it is added.
               listctl.Items.Add(items[i].Trim(),true);
           }

       }
		/// <summary>
		/// Wired to pic_exit, lab_exit, pic_cancel and the hidden btn_Cancel.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
            // Cancel discards only a new task, deleting both the task file and its parameter file.
            // In edit mode the existing files are kept. Delete results are not checked.
            if( Program.propara.RunFlag!="edit" )
            {
                string serviceresult = "";
                string taskname = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string tasknameAllPara = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                _remoteobj.DelFile(taskname, ref serviceresult);
                _remoteobj.DelFile(tasknameAllPara, ref serviceresult);
            }
            // Written in both modes, after any deletes, so the caller can tell a cancel apart from
            // a save.
            Console.Write("cancel");
            Close();
		}

		private void btn_add_Click(object sender, System.EventArgs e)
		{
		}

		private void btn_del_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The source list is cleared before the folder dialog opens, so closing the dialog without
		/// a choice leaves the list empty.
		/// </summary>
		private void btn_conntest_Click(object sender, System.EventArgs e)
		{
            string result = "";
            string path = "";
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
            checkedListBox1.Items.Clear();
            RemoteDirForm dirform = new RemoteDirForm();
            dirform.ip = combox_master.Text.Trim();
            dirform.port = Program.propara.CenterRemoteServicePort;
            // ShowDialog blocks until the dialog closes. Only the first path in its pathlist is
            // used.
            dirform.ShowDialog();
            if (dirform.pathlist.Count<=0)  return ;
            path = dirform.pathlist[0].ToString().Trim(); 
            if (path.Trim() == "") return;
            // txt_path must be set before Dbhtload runs at the end, because the "all" case stores
            // it in DbHt.
            txt_path.Text = path;
            
            string remoteresult = "";
            brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref remoteresult);
            string SourceFileNames = "";
            string SourceDir = "";
            string isfile = "";
            try
            {
                // The index read and the list building both sit in the try. A thrown error shows
                // the full exception with the port and returns before Dbhtload.
                string indexcontent = hostService.ReadFileTxt(Path.Combine(path, "BakIndexFile"), ref remoteresult);
                string[] indexfile = indexcontent.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                // The index is split on system_sp1 and needs at least three fields: source dir,
                // source names (or "all"), and a third field. With fewer, nothing is listed and
                // Dbhtload gets empty strings.
                if (indexfile.Length > 2)
                {
                    SourceDir = indexfile[0].Trim();
                    SourceFileNames = indexfile[1].Trim();
                    isfile = indexfile[2].Trim();
                    if (SourceFileNames.Trim() == "all")
                    {
                        // A separator past position 0 in the source dir, or a dir with no
                        // file-name part ("D:\" gives ""), makes the third field serve as both the
                        // source dir and the listed name.
                        if (SourceDir.IndexOf(zaltaToseparate.zaltaToseparate.userapp_sp1) > 0)
                        {
                            checkedListBox1.Items.Add(Path.GetFileName(indexfile[2].Trim()));
                            SourceDir = indexfile[2].Trim();
                        }
                        else
                        {
                            // For example, "D:\data\proj" gives "proj", which becomes the list
                            // item and later the DbHt key.
                            string ni = Path.GetFileName(SourceDir);
                            if (ni.Trim() == "")
                            {
                                checkedListBox1.Items.Add(Path.GetFileName(indexfile[2].Trim()));
                                SourceDir = indexfile[2].Trim();
                            }
                            else
                            {
                                checkedListBox1.Items.Add(Path.GetFileName(SourceDir));
                            }
                        }
                        // Any DbType other than "all" sends btn_Next_Click down the per-file
                        // branch.
                        DbType = "all";
                    }
                    else
                    {
                        // Each entry is a name followed by sp2-separated paths; only the name is
                        // listed.
                        string[] SourceFileNames1 = SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < SourceFileNames1.Length; i++)
                        {
                            string[] fields = SourceFileNames1[i].Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                            if (fields.Length > 0) checkedListBox1.Items.Add(fields[0].Trim()); 
                        }
                        // This handler sets "mssql" for a named list, while btn_load_Click and
                        // load_dbtype copy the index's third field. btn_Next_Click only tests for
                        // "all".
                        DbType = "mssql";
                    }


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.ToString() + remoteresult+"port:"+Program.propara.CenterRemoteServicePort);
                return;
            }
            // Dbhtload runs only when the remote call reported no error. It relies on txt_path set
            // above.
            if (remoteresult.Trim() != "")
            {
                MessageBox.Show("连接失败!" + remoteresult, "信息提示");
            }
            else  Dbhtload(SourceFileNames, SourceDir);
		}
        /// <summary>
        /// 文件备 份源路径加载
        /// </summary>
        /// <param name="SourceFileNames"></param>
        private void Dbhtload(string SourceFileNames,string SourceDir)
        {
            // Fills DbHt from an index name list. With "all", the set path is stored under the
            // source dir's file name, so txt_path must already be set. Otherwise each "name sp2
            // path1 sp2 path2 ..." entry maps the name to its paths rebased onto path1's folder.
            // For example, "db sp2 C:\d\a.mdf sp2 E:\l\a.ldf" gives "C:\d\a.mdf sp2 C:\d\a.ldf
            // sp2" and sets the source dir to "C:\d". Duplicate names overwrite, and a name with
            // no paths maps to "". The source dir box ends with the last such entry's folder.
            string Source = SourceFileNames;
            txt_SourceDir.Text = SourceDir;
           
            if (Source.Trim() == "all")
            {
                // The key is the folder's last name, "proj" for "D:\data\proj". It matches the
                // list item the loaders add, so btn_Next_Click finds it.
                if (DbHt.ContainsKey(Path.GetFileName(SourceDir)) == false) DbHt.Add(Path.GetFileName(SourceDir), txt_path.Text.Trim());
                else DbHt[Path.GetFileName(SourceDir)] = txt_path.Text.Trim();
                return;
            }
            // Empty pieces from a trailing sp1 are dropped, so "db sp2 C:\d\a.mdf sp1" yields one
            // entry.
            string[] filestr = Source.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < filestr.Length; i++)
            {
                string[] file1 = filestr[i].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                string filestr1 = "";
                for (int ii = 1; ii < file1.Length; ii++)
                {
                    // dir always comes from file1[1], so each later path keeps only its file name
                    // and moves into the first path's folder.
                    string dir = Path.GetDirectoryName(file1[1].Trim());
                    txt_SourceDir.Text = dir;
                    filestr1 = filestr1 + (Path.Combine(dir, Path.GetFileName(file1[ii].Trim()))) + zaltaToseparate.zaltaToseparate.userapp_sp2;
                }
                if (DbHt.ContainsKey(file1[0].Trim()) == false) DbHt.Add(file1[0].Trim(), filestr1);
                else DbHt[file1[0].Trim()] = filestr1;
            }
        }
        /// <summary>
        /// 文件备 份源路径加载
        /// </summary>
        /// <param name="SourceFileNames"></param>
        /// <param name="SourceDir"></param>
        /// <param name="Display"></param>
        private void Dbhtload(string SourceFileNames, string SourceDir,bool Display)
        {
            // Same as the two-argument overload, but it also adds each name to the list with
            // Display as its check state.
            string Source = SourceFileNames;
            // Called from Form1_Load with false for init or relev values and with true for saved
            // ones. The list is not cleared first.
            txt_SourceDir.Text = SourceDir;
            if (Source.Trim() == "all")
            {
                if (DbHt.ContainsKey(Path.GetFileName(SourceDir)) == false) DbHt.Add(Path.GetFileName(SourceDir), txt_path.Text.Trim());
                else DbHt[Path.GetFileName(SourceDir)] = txt_path.Text.Trim();
                // The list item is the folder's last name, the same string used as the DbHt key
                // above.
                checkedListBox1.Items.Add(Path.GetFileName(SourceDir), Display);
                return;
            }
            string[] filestr = Source.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < filestr.Length; i++)
            {
                string[] file1 = filestr[i].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                string filestr1 = "";
                for (int ii = 1; ii < file1.Length; ii++)
                {
                    string dir = Path.GetDirectoryName(file1[1].Trim());
                    txt_SourceDir.Text = dir;
                    filestr1 = filestr1 + (Path.Combine(dir, Path.GetFileName(file1[ii].Trim()))) + zaltaToseparate.zaltaToseparate.userapp_sp2;
                }

                if (DbHt.ContainsKey(file1[0].Trim()) == false) DbHt.Add(file1[0].Trim(), filestr1);
                else DbHt[file1[0].Trim()] = filestr1;
                // With Display true the item starts checked, so btn_Next_Click includes it without
                // a click.
                checkedListBox1.Items.Add(file1[0].Trim(), Display);

            }

        }
        /// <summary>
        /// Wired to pic_up and the hidden button1.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Going back writes "upstep", the program name and "edit", joined by system_sp1, to
            // standard output before closing.
            Console.Write("upstep" + zaltaToseparate.zaltaToseparate.system_sp1 + "WinBackupSetReadFormDataStore.exe" + zaltaToseparate.zaltaToseparate.system_sp1 + "edit");
            Close();
        }

        private void checkedListBox1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Rows come from btn_xs_Click, with the step in column 0 and the time point in column 1.
        /// </summary>
        private void listView1_Click(object sender, EventArgs e)
        {
            if( listView1.SelectedItems.Count>0 )
            {
              // txt_stepxs and txt_timepointxs are disabled in the designer, so picking a row here
              // is how the user sets the step that Next saves.
              txt_stepxs.Text = listView1.SelectedItems[0].SubItems[0].Text.Trim();
              // The time is shown for reference only; btn_Next_Click saves only the step.
              txt_timepointxs.Text = listView1.SelectedItems[0].SubItems[1].Text.Trim();

            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // radioButton1 starts checked in the designer, so txt_step starts enabled and
            // txt_timpoint starts disabled.
            if (radioButton1.Checked==true) txt_step.Enabled = true; else txt_step.Enabled = false;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons sit in panel2, so switching between them fires both handlers, and
            // one box ends up enabled while the other is disabled.
            if (radioButton2.Checked == true) txt_timpoint.Enabled = true;
            else txt_timpoint.Enabled = false;
        }

        /// <summary>
        /// Needs a checked source and either a step or a time within that source's range. The
        /// results fill listView1 for listView1_Click.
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
                // Only the first checked source is searched.
                string dhtkey = Path.GetFileName(checkedListBox1.CheckedItems[0].ToString());
                try
                {
                    string remoteresult = "";
                    // Time point is the default search type. radioButton1 switches the search to
                    // step, using txt_step's digits.
                    string type = "timepoint";
                    string stpv = txt_timpoint.Text.Trim();
                    if (radioButton1.Checked == true)
                    {
                        if (txt_step.Text.Trim() == "")
                        {
                            MessageBox.Show("请选择有效的步数!", "提示");
                            return;
                        }
                        type = "step";
                        stpv = txt_step.Text.Trim();
                    }
                    else
                    {
                        // lab_timepoint holds "start到end", as set in checkedListBox1_ItemCheck.
                        // The chosen time must lie within that range, ends included. Dates are
                        // parsed in the current culture, and parse failures fall to the catch.
                        string[] TimepointDate = lab_timepoint.Text.Trim().Split(new string[] { "到" }, StringSplitOptions.RemoveEmptyEntries);
                        try
                        {
                            if (TimepointDate.Length < 2)
                            {
                                MessageBox.Show("请选择有效的时间点!", "提示");
                                return;
                            }
                            // Both ends count as inside, so a time equal to the start or the end
                            // passes.
                            if (Convert.ToDateTime(txt_timpoint.Text.Trim()) < Convert.ToDateTime(TimepointDate[0].Trim()) || Convert.ToDateTime(txt_timpoint.Text.Trim()) > Convert.ToDateTime(TimepointDate[1].Trim()))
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

                    // The search runs on the host chosen in combox_master, against the first
                    // checked source's .info file in the set folder.
                    brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref remoteresult);

                    // The search text is lower-cased before it is sent.
                    string txt_fileordir = txt_fileOrDir.Text.Trim().ToLower();
                    string ret = hostService.FindFileOrDirFromDataBlock(type,Path.Combine(txt_path.Text.Trim(),dhtkey+ ".info"), stpv, txt_fileordir, ref remoteresult);
                    // Records are split on "[111]" and fields on "[1]". Field 1 is the step and
                    // field 0 the time, and records with fewer than two fields are skipped.
                    string[] points = ret.Split(new string[] { "[111]" }, StringSplitOptions.RemoveEmptyEntries);
                    listView1.Items.Clear();
                    for (int i = 0; i < points.Length; i++)
                    {
                        string[] point = points[i].Trim().Split(new string[] { "[1]" }, StringSplitOptions.RemoveEmptyEntries);
                        if (point.Length >= 2)
                        {
                            ListViewItem viewitem = new ListViewItem(point[1].Trim());
                            viewitem.SubItems.Add(point[0].Trim());
                             // The third column shows the search text as typed, before ToLower.
                             viewitem.SubItems.Add(txt_fileOrDir.Text.Trim());
                            listView1.Items.Add(viewitem);
                        }
                    }
                    // Only an empty reply shows this message. A reply whose records are all
                    // skipped leaves the list empty without one.
                    if( points.Length<=0 )
                    {
                        MessageBox.Show("选择的参数上没有备份集！","提示");
                    }
                }
                catch
                {
                }
            }
             catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示");
                return;
            }

           
        }

        /// <summary>
        /// ItemCheck fires on both checking and unchecking, before the state changes, so the info
        /// shown is for the clicked item either way.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // e.Index is the clicked item. Its text, a source name, selects the .info file to
            // query.
            string fname = checkedListBox1.Items[e.Index].ToString().Trim();
            if (fname.Trim() == "")
            {
            }
            else
            {
                try
                {
                    string sname = Path.GetFileName(fname.Trim());
                    string remoteresult = "";
                    // The query goes to the host chosen in combox_master. The reply fills the
                    // labels that btn_xs_Click later checks.
                    brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref remoteresult);
                    string ret = hostService.FindstctlStepOrTimePoint(Path.Combine(txt_path.Text.Trim(), sname + ".info"), ref remoteresult);
                    // A reply "steps[1]start[2]end" sets lab_step to steps, lab_timepoint to
                    // "start到end" and the time box to start. Other shapes and any exception leave
                    // the labels unchanged.
                    string[] stepAndTime = ret.Split(new string[] { "[1]" }, StringSplitOptions.RemoveEmptyEntries);
                    if (stepAndTime.Length == 2)
                    {
                        lab_step.Text = stepAndTime[0].Trim();
                        lab_timepoint.Text = stepAndTime[1].Replace("[2]", "到");
                        string[] TimepointDate = lab_timepoint.Text.Trim().Split(new string[] { "到" }, StringSplitOptions.RemoveEmptyEntries);
                        if (TimepointDate.Length == 2)
                        {
                            // The start time becomes the default search time.
                            txt_timpoint.Text = TimepointDate[0].Trim();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
               
        }

        private void txt_step_KeyPress(object sender, KeyPressEventArgs e)
        {
            int keyChar = e.KeyChar;
            // Accepts digits 0–9 (codes 48–57) and backspace (8).
            if ((keyChar >= 48 && keyChar <= 57) || keyChar == 8)
            {
                e.Handled = false; //输入合法字符时不拦截输入。
                return;
            }
            else
            {
                e.Handled = true;  //输入非法字符时拦截输入。
                return;
            }
        }

        /// <summary>
        /// The Click event is handled rather than CheckedChanged, so only user clicks toggle
        /// txt_path's read-only state and btn_load's visibility.
        /// </summary>
        private void checkBox1_Click(object sender, EventArgs e)
        {
            if(checkBox1.Checked==true )
            {
                // Typing a path does not load anything; btn_load must be used to read the index.
                txt_path.ReadOnly = false;
                btn_load.Visible = true;
            }
            else
            {
                txt_path.ReadOnly = true;
                btn_load.Visible = false;
            }
        }

        /// <summary>
        /// Reads the index from a typed path. Unlike btn_conntest_Click, in "all" mode it always
        /// lists the source dir's last name, with no fallback to the third field.
        /// </summary>
        private void btn_load_Click(object sender, EventArgs e)
        {
            if (txt_path.Text.Trim() == "")
            {
                MessageBox.Show("请输入备份集所在目录!", "提示");
                return;
            }
            checkedListBox1.Items.Clear();
            string result = "";
            brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref result);
            string SourceFileNames = "";
            string SourceDir = "";
            string isfile = "";
            try
            {
                // The result string is passed by ref. A non-empty value after the try shows the
                // connection message and skips Dbhtload.
                string indexcontent = hostService.ReadFileTxt(Path.Combine(txt_path.Text.Trim(), "BakIndexFile"), ref result);
                string[] indexfile = indexcontent.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                if (indexfile.Length > 2)
                {
                     SourceFileNames = indexfile[1].Trim();
                     SourceDir =  indexfile[0].Trim();
                     isfile = indexfile[2].Trim();
                    if (SourceFileNames.Trim() == "all")
                    {
                        checkedListBox1.Items.Add(Path.GetFileName(SourceDir));
                        DbType = "all";
                    }
                    else
                    {
                        string[] SourceFileNames1 = SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < SourceFileNames1.Length; i++)
                        {
                            string[] fields = SourceFileNames1[i].Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                            if (fields.Length > 0) checkedListBox1.Items.Add(fields[0].Trim());
                        }
                        // DbType takes the index's third field as it is.
                        DbType = isfile;
                    }


                }
            }

            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.ToString() + result + "port:" + Program.propara.CenterRemoteServicePort);
                return;
            }
            if (result.Trim() != "")
            {
                MessageBox.Show("连接失败!" + result, "信息提示");
            }
            else Dbhtload(SourceFileNames, SourceDir);
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears the text because btn_xs_Click always sends it as a filter, even
            // when the box is unchecked.
            if( checkBox2.Checked==true ) txt_fileOrDir.Enabled = true;
            else {txt_fileOrDir.Enabled = false; txt_fileOrDir.Text = "";}
          
        }

        #region 界面激活调用方法

        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
            // MouseMove swaps in the _2 image and MouseLeave restores the _1 image, which gives
            // the hover effect.
            this.pic_next.Image = img.pic_next_1.Image;
        }

        private void pic_next_MouseMove(object sender, MouseEventArgs e)
        {
            this.pic_next.Image = img.pic_next_2.Image;
        }

        private void pic_cancel_MouseLeave(object sender, EventArgs e)
        {
            this.pic_cancel.Image = img.pic_cancel_1.Image;
        }

        private void pic_cancel_MouseMove(object sender, MouseEventArgs e)
        {
            this.pic_cancel.Image = img.pic_cancel_2.Image;
        }

        private void pic_up_MouseLeave(object sender, EventArgs e)
        {
            this.pic_up.Image = img.pic_up_1.Image;
        }

        private void pic_up_MouseMove(object sender, MouseEventArgs e)
        {
            this.pic_up.Image = img.pic_up_2.Image;
        }



        /// <summary>
        /// The form has no border, so dragging the top panel moves it.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isMouseDown = true;
                //鼠标左键按下：记录鼠标位置和窗体位置   
                FormLocation = this.Location;
                // Control.MousePosition is in screen coordinates, so the drag behaves the same
                // wherever on panel1 the press happens.
                mouseOffset = Control.MousePosition;
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the flag ends the drag, so later moves over panel1 no longer shift the
            // form.
            this.isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _x = 0;
            int _y = 0;

            if (this.isMouseDown)
            {
                Point pt = Control.MousePosition;
                // _x and _y are the start position minus the current one, which is why they are
                // subtracted from the form's start position.
                _x = mouseOffset.X - pt.X;
                _y = mouseOffset.Y - pt.Y;
                // The form moves by the cursor's travel. For example, with the cursor starting at
                // (100,50), the form at (200,80) and the cursor now at (130,45), the form goes to
                // (230,75).
                this.Location = new Point(FormLocation.X - _x, FormLocation.Y - _y);
            }
        }


        #endregion

        /// <summary>
        /// Re-reads the index only to set DbType and refill DbHt; it adds no list items. It runs
        /// when a saved task is reopened, after txt_path is restored.
        /// </summary>
        private void load_dbtype()
        {
            string remoteresult = "";    
             // These checks show message boxes even when the form is hidden. After a saved task is
             // restored, they pass as long as the saved attributes are present.
             if( combox_master.Text.Trim()=="" )
             {
                 MessageBox.Show("请选择远程IP!","信息提示");
                 return;
             }
             if( txt_port.Text.Trim()=="" )
             {
                 MessageBox.Show("请填写端口号!","信息提示");
                 return;
             }
             if( txt_path.Text.Trim()=="" )
             {
                 MessageBox.Show("请选择备份集路径!","信息提示");
                 return;
             }
           
             string path = txt_path.Text.Trim();
           
            
                brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref remoteresult);
                string SourceFileNames = "";
                string SourceDir = "";
                string isfile = "";
                try
                {
                    string indexcontent =  hostService.ReadFileTxt(Path.Combine(path, "BakIndexFile"), ref remoteresult);
                    string[] indexfile = indexcontent.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    // With fewer than three index fields, DbType and the names stay unchanged. If
                    // no error was reported, Dbhtload still runs with empty strings, which blanks
                    // txt_SourceDir.
                    if (indexfile.Length > 2)
                    {
                        SourceDir = indexfile[0].Trim();
                        SourceFileNames = indexfile[1].Trim();
                        isfile = indexfile[2].Trim();
                        if (SourceFileNames.Trim() == "all")
                        {
                            DbType = "all";
                        }
                        else
                        {
                            string[] SourceFileNames1 = SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < SourceFileNames1.Length; i++)
                            {
                                string[] fields = SourceFileNames1[i].Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            // Same rule as btn_load_Click: the index's third field becomes DbType,
                            // and only "all" selects the whole-directory branch.
                            DbType = isfile;
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("错误:" + ex.ToString() + remoteresult + "port:" + Program.propara.CenterRemoteServicePort);
                    return;
                }
                if (remoteresult.Trim() != "")
                {
                    MessageBox.Show("连接失败!" + remoteresult, "信息提示");
                }
                else Dbhtload(SourceFileNames, SourceDir);
            
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel2 = new System.Windows.Forms.Panel();
            this.txt_fileOrDir = new System.Windows.Forms.TextBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.txt_timpoint = new System.Windows.Forms.TextBox();
            this.btn_load = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txt_stepxs = new System.Windows.Forms.TextBox();
            this.txt_timepointxs = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.lab_step = new System.Windows.Forms.Label();
            this.btn_xs = new System.Windows.Forms.Button();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.txt_step = new System.Windows.Forms.TextBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.label10 = new System.Windows.Forms.Label();
            this.lab_timepoint = new System.Windows.Forms.Label();
            this.txt_path = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.btn_conntest = new System.Windows.Forms.Button();
            this.Lab_ModTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pic_exit = new System.Windows.Forms.PictureBox();
            this.lab_exit = new System.Windows.Forms.Label();
            this.pic_logo = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pic_next = new System.Windows.Forms.PictureBox();
            this.pic_cancel = new System.Windows.Forms.PictureBox();
            this.pic_up = new System.Windows.Forms.PictureBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.check_auto = new System.Windows.Forms.CheckBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.check_auto);
            this.panel2.Controls.Add(this.txt_fileOrDir);
            this.panel2.Controls.Add(this.checkBox2);
            this.panel2.Controls.Add(this.txt_timpoint);
            this.panel2.Controls.Add(this.btn_load);
            this.panel2.Controls.Add(this.checkBox1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.txt_stepxs);
            this.panel2.Controls.Add(this.txt_timepointxs);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.lab_step);
            this.panel2.Controls.Add(this.btn_xs);
            this.panel2.Controls.Add(this.radioButton2);
            this.panel2.Controls.Add(this.txt_step);
            this.panel2.Controls.Add(this.radioButton1);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.listView1);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.lab_timepoint);
            this.panel2.Controls.Add(this.txt_path);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.checkedListBox1);
            this.panel2.Controls.Add(this.btn_conntest);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 118);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 301);
            this.panel2.TabIndex = 5;
            // 
            // txt_fileOrDir
            // 
            this.txt_fileOrDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_fileOrDir.Enabled = false;
            this.txt_fileOrDir.Location = new System.Drawing.Point(587, 96);
            this.txt_fileOrDir.Name = "txt_fileOrDir";
            this.txt_fileOrDir.Size = new System.Drawing.Size(134, 21);
            this.txt_fileOrDir.TabIndex = 141;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(492, 100);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(96, 16);
            this.checkBox2.TabIndex = 143;
            this.checkBox2.Text = "文件名或目录";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // txt_timpoint
            // 
            this.txt_timpoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_timpoint.Enabled = false;
            this.txt_timpoint.Location = new System.Drawing.Point(319, 97);
            this.txt_timpoint.Name = "txt_timpoint";
            this.txt_timpoint.Size = new System.Drawing.Size(134, 21);
            this.txt_timpoint.TabIndex = 125;
            // 
            // btn_load
            // 
            this.btn_load.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_load.Location = new System.Drawing.Point(679, 11);
            this.btn_load.Name = "btn_load";
            this.btn_load.Size = new System.Drawing.Size(73, 23);
            this.btn_load.TabIndex = 140;
            this.btn_load.Text = "加载数据源";
            this.btn_load.UseVisualStyleBackColor = true;
            this.btn_load.Click += new System.EventHandler(this.btn_load_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(597, 15);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 139;
            this.checkBox1.Text = "可手动输入";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(459, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 138;
            this.label3.Text = "时间";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(240, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 137;
            this.label2.Text = "步";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(277, 265);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(59, 12);
            this.label17.TabIndex = 136;
            this.label17.Text = "选择时间:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(70, 265);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 12);
            this.label16.TabIndex = 135;
            this.label16.Text = "选择步数:";
            // 
            // txt_stepxs
            // 
            this.txt_stepxs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_stepxs.Enabled = false;
            this.txt_stepxs.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_stepxs.Location = new System.Drawing.Point(132, 261);
            this.txt_stepxs.Name = "txt_stepxs";
            this.txt_stepxs.Size = new System.Drawing.Size(139, 21);
            this.txt_stepxs.TabIndex = 134;
            // 
            // txt_timepointxs
            // 
            this.txt_timepointxs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_timepointxs.Enabled = false;
            this.txt_timepointxs.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_timepointxs.Location = new System.Drawing.Point(337, 260);
            this.txt_timepointxs.Name = "txt_timepointxs";
            this.txt_timepointxs.Size = new System.Drawing.Size(139, 21);
            this.txt_timepointxs.TabIndex = 133;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(541, 124);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(59, 12);
            this.label15.TabIndex = 132;
            this.label15.Text = "备份步数:";
            // 
            // lab_step
            // 
            this.lab_step.AutoSize = true;
            this.lab_step.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.lab_step.Location = new System.Drawing.Point(598, 125);
            this.lab_step.Name = "lab_step";
            this.lab_step.Size = new System.Drawing.Size(17, 12);
            this.lab_step.TabIndex = 131;
            this.lab_step.Text = "无";
            // 
            // btn_xs
            // 
            this.btn_xs.BackColor = System.Drawing.Color.Transparent;
            this.btn_xs.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_xs.Location = new System.Drawing.Point(724, 95);
            this.btn_xs.Name = "btn_xs";
            this.btn_xs.Size = new System.Drawing.Size(95, 22);
            this.btn_xs.TabIndex = 130;
            this.btn_xs.Text = "搜索";
            this.btn_xs.UseVisualStyleBackColor = false;
            this.btn_xs.Click += new System.EventHandler(this.btn_xs_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(263, 100);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(59, 16);
            this.radioButton2.TabIndex = 129;
            this.radioButton2.Text = "恢复到";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // txt_step
            // 
            this.txt_step.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_step.Location = new System.Drawing.Point(135, 97);
            this.txt_step.Name = "txt_step";
            this.txt_step.Size = new System.Drawing.Size(99, 21);
            this.txt_step.TabIndex = 128;
            this.txt_step.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_step_KeyPress);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(67, 99);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 127;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "恢复到第";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 99);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 12);
            this.label14.TabIndex = 126;
            this.label14.Text = "恢复搜索:";
            this.label14.Visible = false;
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(68, 124);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(467, 133);
            this.listView1.TabIndex = 124;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "步数";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "时间点";
            this.columnHeader2.Width = 160;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "文件名";
            this.columnHeader3.Width = 400;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(541, 151);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 12);
            this.label10.TabIndex = 123;
            this.label10.Text = "参考时间:";
            // 
            // lab_timepoint
            // 
            this.lab_timepoint.AutoSize = true;
            this.lab_timepoint.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.lab_timepoint.Location = new System.Drawing.Point(598, 151);
            this.lab_timepoint.Name = "lab_timepoint";
            this.lab_timepoint.Size = new System.Drawing.Size(17, 12);
            this.lab_timepoint.TabIndex = 122;
            this.lab_timepoint.Text = "无";
            // 
            // txt_path
            // 
            this.txt_path.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_path.Location = new System.Drawing.Point(181, 13);
            this.txt_path.Name = "txt_path";
            this.txt_path.ReadOnly = true;
            this.txt_path.Size = new System.Drawing.Size(410, 21);
            this.txt_path.TabIndex = 58;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 54;
            this.label1.Text = "数 据 源:";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(68, 39);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(751, 50);
            this.checkedListBox1.TabIndex = 53;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.Click += new System.EventHandler(this.checkedListBox1_Click);
            // 
            // btn_conntest
            // 
            this.btn_conntest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_conntest.Location = new System.Drawing.Point(68, 12);
            this.btn_conntest.Name = "btn_conntest";
            this.btn_conntest.Size = new System.Drawing.Size(102, 23);
            this.btn_conntest.TabIndex = 52;
            this.btn_conntest.Text = "选择备份集...";
            this.btn_conntest.UseVisualStyleBackColor = true;
            this.btn_conntest.Click += new System.EventHandler(this.btn_conntest_Click);
            // 
            // Lab_ModTitle
            // 
            this.Lab_ModTitle.AutoSize = true;
            this.Lab_ModTitle.BackColor = System.Drawing.Color.Transparent;
            this.Lab_ModTitle.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lab_ModTitle.ForeColor = System.Drawing.Color.White;
            this.Lab_ModTitle.Location = new System.Drawing.Point(35, 57);
            this.Lab_ModTitle.Name = "Lab_ModTitle";
            this.Lab_ModTitle.Size = new System.Drawing.Size(497, 35);
            this.Lab_ModTitle.TabIndex = 14;
            this.Lab_ModTitle.Text = "请选择应用的客户端及远程IP";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.pic_exit);
            this.panel1.Controls.Add(this.lab_exit);
            this.panel1.Controls.Add(this.pic_logo);
            this.panel1.Controls.Add(this.Lab_ModTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(831, 118);
            this.panel1.TabIndex = 4;
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // pic_exit
            // 
            this.pic_exit.BackColor = System.Drawing.Color.Transparent;
            this.pic_exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_exit.Image = ((System.Drawing.Image)(resources.GetObject("pic_exit.Image")));
            this.pic_exit.Location = new System.Drawing.Point(765, 4);
            this.pic_exit.Name = "pic_exit";
            this.pic_exit.Size = new System.Drawing.Size(26, 22);
            this.pic_exit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_exit.TabIndex = 30;
            this.pic_exit.TabStop = false;
            this.pic_exit.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lab_exit
            // 
            this.lab_exit.AutoSize = true;
            this.lab_exit.BackColor = System.Drawing.Color.Transparent;
            this.lab_exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_exit.ForeColor = System.Drawing.Color.White;
            this.lab_exit.Location = new System.Drawing.Point(791, 11);
            this.lab_exit.Name = "lab_exit";
            this.lab_exit.Size = new System.Drawing.Size(29, 12);
            this.lab_exit.TabIndex = 29;
            this.lab_exit.Text = "退出";
            this.lab_exit.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pic_logo
            // 
            this.pic_logo.BackColor = System.Drawing.Color.Transparent;
            this.pic_logo.Image = ((System.Drawing.Image)(resources.GetObject("pic_logo.Image")));
            this.pic_logo.Location = new System.Drawing.Point(11, 5);
            this.pic_logo.Name = "pic_logo";
            this.pic_logo.Size = new System.Drawing.Size(25, 24);
            this.pic_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_logo.TabIndex = 28;
            this.pic_logo.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.Control;
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.Controls.Add(this.button1);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Controls.Add(this.btn_Cancel);
            this.panel5.Controls.Add(this.btn_Next);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 407);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(831, 45);
            this.panel5.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(24, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(103, 29);
            this.button1.TabIndex = 2;
            this.button1.Text = "上一步(&U)";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.pic_next);
            this.panel6.Controls.Add(this.pic_cancel);
            this.panel6.Controls.Add(this.pic_up);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(387, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(444, 45);
            this.panel6.TabIndex = 0;
            // 
            // pic_next
            // 
            this.pic_next.BackColor = System.Drawing.Color.Transparent;
            this.pic_next.Image = ((System.Drawing.Image)(resources.GetObject("pic_next.Image")));
            this.pic_next.Location = new System.Drawing.Point(187, 6);
            this.pic_next.Name = "pic_next";
            this.pic_next.Size = new System.Drawing.Size(117, 32);
            this.pic_next.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_next.TabIndex = 12;
            this.pic_next.TabStop = false;
            this.pic_next.MouseLeave += new System.EventHandler(this.pic_next_MouseLeave);
            this.pic_next.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_next_MouseMove);
            this.pic_next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // pic_cancel
            // 
            this.pic_cancel.BackColor = System.Drawing.Color.Transparent;
            this.pic_cancel.Image = ((System.Drawing.Image)(resources.GetObject("pic_cancel.Image")));
            this.pic_cancel.Location = new System.Drawing.Point(310, 6);
            this.pic_cancel.Name = "pic_cancel";
            this.pic_cancel.Size = new System.Drawing.Size(117, 32);
            this.pic_cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_cancel.TabIndex = 13;
            this.pic_cancel.TabStop = false;
            this.pic_cancel.MouseLeave += new System.EventHandler(this.pic_cancel_MouseLeave);
            this.pic_cancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_cancel_MouseMove);
            this.pic_cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pic_up
            // 
            this.pic_up.BackColor = System.Drawing.Color.Transparent;
            this.pic_up.Image = ((System.Drawing.Image)(resources.GetObject("pic_up.Image")));
            this.pic_up.Location = new System.Drawing.Point(64, 6);
            this.pic_up.Name = "pic_up";
            this.pic_up.Size = new System.Drawing.Size(117, 32);
            this.pic_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_up.TabIndex = 14;
            this.pic_up.TabStop = false;
            this.pic_up.MouseLeave += new System.EventHandler(this.pic_up_MouseLeave);
            this.pic_up.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_up_MouseMove);
            this.pic_up.Click += new System.EventHandler(this.button1_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Location = new System.Drawing.Point(242, 8);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(103, 29);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Visible = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Next.ForeColor = System.Drawing.Color.Black;
            this.btn_Next.Location = new System.Drawing.Point(133, 8);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(103, 29);
            this.btn_Next.TabIndex = 0;
            this.btn_Next.Text = "下一步(&N)";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Visible = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // check_auto
            // 
            this.check_auto.AutoSize = true;
            this.check_auto.Location = new System.Drawing.Point(492, 263);
            this.check_auto.Name = "check_auto";
            this.check_auto.Size = new System.Drawing.Size(246, 16);
            this.check_auto.TabIndex = 144;
            this.check_auto.Text = "采用自动恢复模式 (始终恢复到完整状态)";
            this.check_auto.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(831, 452);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "应用客户端及服务配置";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
