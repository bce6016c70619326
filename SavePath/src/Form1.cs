/*
 * A borderless WinForms dialog collects a master IP, a port, a remote save folder and a SaveRoot
 * flag for one task step, and stores them as attributes of a "fun" element in the task's parameter
 * XML on a central remote service. Load applies skin images and fonts from ImgForm, connects the
 * service into _remoteobj, and fills each field from init and relev attributes of UiParaOuterXml.
 * In edit mode it then overrides those values with the stored element found by getxml. Next checks
 * the fields and saves, Cancel removes a new task's files, and the up picture asks for the
 * previous step. Each of these writes a result word to standard output before closing. Dragging
 * the header panel moves the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using zaltaToseparate;
using LogProcessCenter;
using zaltaToimg;

namespace SavePath
{
    /// <summary>
    /// A single form instance drives one step. The shared fields _remoteobj and img are read by the
    /// load, save, cancel, browse and hover handlers.
    /// </summary>
    public class Form1 : Form
    {
        private System.Windows.Forms.Label Lab_ModTitle;

        /// <summary>
        /// Set once in Form1_Load. While it is null, Next refuses to save, Cancel deletes nothing,
        /// browse skips the folder check, and getxml returns null after logging.
        /// </summary>
        private brasaRia.RemoteService _remoteobj = null;
        private ComboBox combox_master = new ComboBox();
        private TextBox txt_port = new TextBox();
        /// <summary>
        /// The skin source. Load copies images, fonts and colours from it, and the hover handlers
        /// swap the next, cancel and up pictures between its _1 and _2 images.
        /// </summary>
        private ImgForm img = new ImgForm();

        public Form1()
        {
            // Field initializers run before this body, so combox_master, txt_port and img already
            // exist when the designer controls are built.
            InitializeComponent();            
        }

        /// <summary>
        /// The checks run in order: IP, port, path, then connection. The first one that fails shows
        /// its message and returns with the form still open. Once a save has been attempted, the
        /// form closes whether or not the save succeeded. Load also calls this method directly,
        /// passing null arguments, when the form runs hidden.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            string strError = "";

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

            if (txt_remotepath.Text.Trim() == "")
            {
                MessageBox.Show("请选择目标路径!", "信息提示");
                return;
            }

            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }

            string path =txt_remotepath.Text.Trim();
            // SaveRoot is stored as the string "1" or "0". Load and SetCheckBoxCtlValue check the
            // box only for "1".
            string saveroot = checkbox_saveroot.Checked ? "1" : "0";
            
            // An existing "fun" element with this FunID is updated only in edit mode. Otherwise,
            // including edit mode when no such element exists, a new "fun" node is appended under
            // /para. SaveRoot is written from the box on both paths.
            if (Program.propara.RunFlag == "edit" && getxml()!=null )
            {
                _remoteobj.EditAttrFromAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "RemoteDir", "SaveRoot" },
                                            new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), path, saveroot }, ref strError);
                // Standard output carries the outcome of this step: the run flag after an update,
                // "complete" after a create.
                if (strError.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + strError, "信息提示");
            }
            else
            {
                // Five attribute names are matched by position with five values, and Id comes
                // first. The FunID is written trimmed, and getxml compares it trimmed.
                _remoteobj.CreateNodeValue(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "/para", new string[] { }, "fun", "",
                                          new string[] { "Id", "MasterIp", "Port", "RemoteDir", "SaveRoot" }, new string[] { Program.propara.FunID.Trim(), combox_master.Text.Trim(), txt_port.Text.Trim(), path, saveroot }, ref strError);
                if (strError.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + strError, "信息提示");
            }
          
            // If the save reported an error, the message box has already been shown. The form
            // still closes here, and nothing is written to standard output.
            this.Close();
        }
       
        //set the control's text
        private void Form1_Load(object sender, EventArgs e)
        {
            //调用图片
            pic_logo.Image = img.pic_logo.Image;
            panel1.BackgroundImage = img.pic_top.Image;
            panel2.BackgroundImage = img.pic_center.Image;
            panel5.BackgroundImage = img.pic_button.Image;

            // Only the font and colour come from the skin. The title text is set further down from
            // the ModTitle attribute.
            Lab_ModTitle.Font = img.lab_title.Font;
            Lab_ModTitle.ForeColor = img.lab_title.ForeColor;
            lab_exit.Text = img.lab_exit.Text.Trim();
            lab_exit.Font = img.lab_exit.Font;
            lab_exit.ForeColor = img.lab_exit.ForeColor;
            pic_exit.Image = img.pic_exit.Image;

            // The _1 images are the resting state. MouseMove swaps in _2 and MouseLeave restores
            // _1.
            pic_up.Image = img.pic_up_1.Image;
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;


            this.Icon = img.logoico.Icon;

            // The form is hidden before any fields are filled, so the automatic save later in Load
            // runs without showing the form.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }

            string str_ModTitle = Program.UiParaOuterXml.GetAttribute("ModTitle");
            // ModTitle sets both the window caption and the header label.
            this.Text = str_ModTitle.Trim();
            Lab_ModTitle.Text = str_ModTitle.Trim();

            string strError = "";
            // The remote service must be fetched before the edit branch below, because getxml goes
            // through it. If it is null, getxml logs the failure and returns null.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref strError);

            // Each field has an init value, used as the default, and a relev value that, when it
            // is non-empty, overrides the default and locks the control. SetCtlValue picks between
            // the two.
            string str_MasterIp_init = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string str_MasterIp_relev = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, str_MasterIp_init, str_MasterIp_relev);


            string str_Port_init = Program.UiParaOuterXml.GetAttribute("Port.init");
            string str_Port_relev = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, str_Port_init, str_Port_relev);

            string str_RemoteDir_init = Program.UiParaOuterXml.GetAttribute("RemoteDir.init");
            string str_RemoteDir_relev = Program.UiParaOuterXml.GetAttribute("RemoteDir.relev");
            SetCtlValue(txt_remotepath, str_RemoteDir_init, str_RemoteDir_relev);

            string str_SaveRoot_init = Program.UiParaOuterXml.GetAttribute("SaveRoot.init");
            string str_SaveRoot_relev = Program.UiParaOuterXml.GetAttribute("SaveRoot.relev");
            SetCheckBoxCtlValue(checkbox_saveroot, str_SaveRoot_init, str_SaveRoot_relev);
           
            
            // Stored task values override the init and relev defaults set above. A control locked
            // by a relev value stays disabled but shows the stored value.
            if (Program.propara.RunFlag == "edit")
            {
                // The stored element is fetched from the service here, and Next fetches it again
                // to decide between update and create.
                XmlElement xe_fun = getxml();
                if (xe_fun != null)
                {
                    combox_master.Text = xe_fun.GetAttribute("MasterIp").Trim();
                    txt_port.Text = xe_fun.GetAttribute("Port").Trim();

                    txt_remotepath.Text = xe_fun.GetAttribute("RemoteDir").Trim();

                    // Only a stored "1" checks the box. Any other stored value, including an
                    // absent attribute, clears it, even when relev set it.
                    if (xe_fun.GetAttribute("SaveRoot").Trim() == "1")
                        checkbox_saveroot.Checked = true;
                    else
                        checkbox_saveroot.Checked = false;
                }
            }

            if (Program.ExeDisplay == "false")
            {
                // When ExeDisplay is "false" the form stays hidden and saves at once with whatever
                // Load filled in. A missing value still raises a message box and returns without
                // saving.
                btn_Next_Click(null, null);
            }
           
        }
        /// <summary>
        /// 获取xml元素
        /// </summary>
        private XmlElement getxml()
        {
            // Returns the first "para" entry whose trimmed Id equals the trimmed FunID. It returns
            // null when there is none, or when any step throws; the exception is logged under
            // UserId.
            string strError = "";
            XmlElement xe_fun = null;
            try
            {
                // If _remoteobj is null, or the call returns no list, the dereference throws, and
                // the catch below turns that into a null result.
                ArrayList alParaSource = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref strError);               
                for (int k = 0; k < alParaSource.Count; k++)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    // Each entry is a separate XML fragment, so each one is parsed into its own
                    // document.
                    xmldoc.LoadXml(alParaSource[k].ToString());
                    XmlElement ele1 = xmldoc.DocumentElement;

                    string strid = ele1.GetAttribute("Id");
                    // Both sides are trimmed, so an Id of " 7 " matches a FunID of "7". The break
                    // keeps the first match and ignores any later duplicates.
                    if (strid.Trim() == Program.propara.FunID.Trim())
                    {
                        xe_fun = ele1;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The whole exception text is logged under the current UserId, and the caller sees
                // only a null result.
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }
            return xe_fun;
        }
        /// <summary>
        /// set the control's value
        /// </summary>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {

            // For example, init "8080" with relev "9000" shows 9000 and disables the control. Init
            // "8080" with a blank relev shows 8080 and leaves Enabled as it was.
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;

            }
            else
                ctl.Text = InitValue.Trim();

        }

        /// <summary>
        /// Only the exact value "1" checks the box. Anything else, including an empty value, leaves
        /// it unchecked.
        /// </summary>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            // The starting "0" is always replaced by one of the two branches, so the relev-or-init
            // rule decides the final value.
            string strValue="0";
            if (RelevValue.Trim() != "")
            {
                strValue = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                strValue = InitValue.Trim();

            if (strValue == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;
            
            

        }

        /// <summary>
        /// set the List control's value
        /// </summary>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            // The same relev-over-init rule as SetCtlValue applies, with relev disabling the list.
            // The chosen string is then split into items.
            string strvalue = "";

            if (RelevValue.Trim() != "")
            {

                strvalue = RelevValue.Trim();
                listctl.Enabled = false;

            }
            else
                strvalue = InitValue.Trim();


            // Empty pieces are dropped and each item is trimmed. Items are appended to whatever
            // the list already holds.
            string[] strSource = strvalue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);

            // For example, a value of "a", separator, " b ", separator gives the two items "a" and
            // "b".
            for (int i = 0; i < strSource.Length; i++)
            {
                listctl.Items.Add(strSource[i].Trim());
            }
        }
        /// <summary>
        /// Only a task being created has its files removed. In edit mode the stored files are kept.
        /// The second delete runs whatever the first reports. The exit picture, exit label and
        /// cancel picture all route here.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            if (Program.propara.RunFlag != "edit" && _remoteobj != null)
            {
                string strError = "";
                // This is the task file itself, built from the same user and task path as the
                // parameter file but without the ".Para" suffix.
                string destFileName_root = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string destFileName_para = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                // Both deletes share strError, and neither result is checked before the second
                // call or before closing.
                _remoteobj.DelFile(destFileName_root, ref strError);
                _remoteobj.DelFile(destFileName_para, ref strError);
            }
            // "cancel" is written even when nothing was deleted, as in edit mode or with no
            // connection.
            Console.Write("cancel");
            this.Close();
        }

        private void btn_lookremote_Click(object sender, EventArgs e)
        {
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


            // The dialog is modal, so pathlist is read only after the user closes it.
            RemoteDirForm rdir = new RemoteDirForm();
            rdir.ip = combox_master.Text.Trim();
            // The browse dialog gets the central service port, not the typed port. The port field
            // is only checked for being non-empty.
            rdir.port = Program.propara.CenterRemoteServicePort;
            rdir.ShowDialog();

            // Only the first chosen path is used. If nothing was chosen, the earlier text is kept.
            if (rdir.pathlist.Count > 0)
            {
                txt_remotepath.Text = rdir.pathlist[0].ToString().Trim();
            }

            // _remoteobj only gates this block. The listing itself goes through a new service
            // obtained for the typed master IP on the central port.
            if (txt_remotepath.Text.Trim() != "" && _remoteobj != null)
            {
                string strError = "";
                // The listing is one string of entries joined by system_sp1.
                String strSource =Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref strError).GetDirList(txt_remotepath.Text,ref strError);
                // Empty entries are dropped, so an empty listing counts as an empty folder and no
                // prompt is shown.
                String[] strSourceList = strSource.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                if (strSourceList.Length > 0)
                {
                    DialogResult r = MessageBox.Show("您选择的保存路径不是空目录,这可能会被任务覆盖或清空,您确定吗?", "信息提示", MessageBoxButtons.OKCancel);
                    // OK keeps the chosen path as it is.
                    if (r == DialogResult.OK)
                    {
                    }
                    else
                    {
                        // Declining the warning clears the path, so Next will refuse to proceed
                        // until another folder is chosen.
                        txt_remotepath.Text = "";
                    }
                }
                else
                {
                    // When the first listing is empty, the folder is listed a second time the same
                    // way, and the same non-empty prompt applies to that result.
                    String strSource1 = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref strError).GetDirList(txt_remotepath.Text, ref strError);
                    String[] strSourceList1 = strSource1.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    if (strSourceList1.Length > 0)
                    {
                        DialogResult r = MessageBox.Show("您选择的保存路径不是空目录,这可能会被任务覆盖或清空,您确定吗?", "信息提示", MessageBoxButtons.OKCancel);
                        if (r == DialogResult.OK)
                        {
                        }
                        else
                        {
                            txt_remotepath.Text = "";
                        }
                    }
                }

                
            }
            
            
        }
        private void button1_Click(object sender, EventArgs e)
        {           

            // Three fields joined by the marker "[1*sp*1]". Both the hidden button1 and the up
            // picture send this.
            Console.Write("upstep[1*sp*1]SavePath.exe[1*sp*1]edit");
            // Closing right after the write makes the step marker the dialog's only output.
            Close();
        }


        #region -------UI-------

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// The field starts read-only, so a path normally arrives only through the browse dialog or
        /// edit-mode loading, until the SaveRoot box is clicked.
        /// </summary>
        private System.Windows.Forms.TextBox txt_remotepath;
        /// <summary>
        /// The box serves two purposes: its state is saved as SaveRoot, and a click on it toggles
        /// whether the path field is editable.
        /// </summary>
        private System.Windows.Forms.CheckBox checkbox_saveroot;
        private System.Windows.Forms.Button btn_lookremote;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pic_exit;
        private System.Windows.Forms.Label lab_exit;
        private System.Windows.Forms.PictureBox pic_logo;
        private System.Windows.Forms.PictureBox pic_next;
        private System.Windows.Forms.PictureBox pic_cancel;
        private System.Windows.Forms.PictureBox pic_up;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.Lab_ModTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_remotepath = new System.Windows.Forms.TextBox();
            this.checkbox_saveroot = new System.Windows.Forms.CheckBox();
            this.btn_lookremote = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pic_exit = new System.Windows.Forms.PictureBox();
            this.lab_exit = new System.Windows.Forms.Label();
            this.pic_logo = new System.Windows.Forms.PictureBox();
            this.pic_next = new System.Windows.Forms.PictureBox();
            this.pic_cancel = new System.Windows.Forms.PictureBox();
            this.pic_up = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).BeginInit();
            this.SuspendLayout();
            // 
            // Lab_ModTitle
            // 
            this.Lab_ModTitle.AutoSize = true;
            this.Lab_ModTitle.BackColor = System.Drawing.Color.Transparent;
            this.Lab_ModTitle.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lab_ModTitle.ForeColor = System.Drawing.Color.White;
            this.Lab_ModTitle.Location = new System.Drawing.Point(31, 56);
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
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.pic_next);
            this.panel6.Controls.Add(this.pic_cancel);
            this.panel6.Controls.Add(this.pic_up);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(379, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(452, 45);
            this.panel6.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(39, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(103, 29);
            this.button1.TabIndex = 2;
            this.button1.Text = "上一步(&U)";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
            this.btn_Cancel.Location = new System.Drawing.Point(257, 8);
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
            this.btn_Next.Location = new System.Drawing.Point(148, 8);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(103, 29);
            this.btn_Next.TabIndex = 0;
            this.btn_Next.Text = "下一步(&N)";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Visible = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(54, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 22;
            this.label7.Text = "保存路径:";
            // 
            // txt_remotepath
            // 
            this.txt_remotepath.BackColor = System.Drawing.Color.White;
            this.txt_remotepath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_remotepath.Location = new System.Drawing.Point(117, 17);
            this.txt_remotepath.Name = "txt_remotepath";
            this.txt_remotepath.ReadOnly = true;
            this.txt_remotepath.Size = new System.Drawing.Size(361, 21);
            this.txt_remotepath.TabIndex = 23;
            // 
            // checkbox_saveroot
            // 
            this.checkbox_saveroot.AutoSize = true;
            this.checkbox_saveroot.Location = new System.Drawing.Point(566, 19);
            this.checkbox_saveroot.Name = "checkbox_saveroot";
            this.checkbox_saveroot.Size = new System.Drawing.Size(108, 16);
            this.checkbox_saveroot.TabIndex = 24;
            this.checkbox_saveroot.Text = "选中可手动输入";
            this.checkbox_saveroot.UseVisualStyleBackColor = true;
            this.checkbox_saveroot.Click += new System.EventHandler(this.checkbox_saveroot_Click);
            this.checkbox_saveroot.CheckedChanged += new System.EventHandler(this.checkbox_saveroot_CheckedChanged);
            // 
            // btn_lookremote
            // 
            this.btn_lookremote.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_lookremote.Location = new System.Drawing.Point(485, 15);
            this.btn_lookremote.Name = "btn_lookremote";
            this.btn_lookremote.Size = new System.Drawing.Size(75, 23);
            this.btn_lookremote.TabIndex = 25;
            this.btn_lookremote.Text = "浏览...";
            this.btn_lookremote.UseVisualStyleBackColor = true;
            this.btn_lookremote.Click += new System.EventHandler(this.btn_lookremote_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.btn_lookremote);
            this.panel2.Controls.Add(this.checkbox_saveroot);
            this.panel2.Controls.Add(this.txt_remotepath);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 118);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 301);
            this.panel2.TabIndex = 5;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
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
            this.pic_exit.TabIndex = 27;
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
            this.lab_exit.TabIndex = 26;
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
            this.pic_logo.TabIndex = 25;
            this.pic_logo.TabStop = false;
            // 
            // pic_next
            // 
            this.pic_next.BackColor = System.Drawing.Color.Transparent;
            this.pic_next.Image = ((System.Drawing.Image)(resources.GetObject("pic_next.Image")));
            this.pic_next.Location = new System.Drawing.Point(192, 6);
            this.pic_next.Name = "pic_next";
            this.pic_next.Size = new System.Drawing.Size(117, 32);
            this.pic_next.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_next.TabIndex = 9;
            this.pic_next.TabStop = false;
            this.pic_next.MouseLeave += new System.EventHandler(this.pic_next_MouseLeave);
            this.pic_next.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_next_MouseMove);
            this.pic_next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // pic_cancel
            // 
            this.pic_cancel.BackColor = System.Drawing.Color.Transparent;
            this.pic_cancel.Image = ((System.Drawing.Image)(resources.GetObject("pic_cancel.Image")));
            this.pic_cancel.Location = new System.Drawing.Point(315, 6);
            this.pic_cancel.Name = "pic_cancel";
            this.pic_cancel.Size = new System.Drawing.Size(117, 32);
            this.pic_cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_cancel.TabIndex = 10;
            this.pic_cancel.TabStop = false;
            this.pic_cancel.MouseLeave += new System.EventHandler(this.pic_cancel_MouseLeave);
            this.pic_cancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_cancel_MouseMove);
            this.pic_cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pic_up
            // 
            this.pic_up.BackColor = System.Drawing.Color.Transparent;
            this.pic_up.Image = ((System.Drawing.Image)(resources.GetObject("pic_up.Image")));
            this.pic_up.Location = new System.Drawing.Point(69, 6);
            this.pic_up.Name = "pic_up";
            this.pic_up.Size = new System.Drawing.Size(117, 32);
            this.pic_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_up.TabIndex = 11;
            this.pic_up.TabStop = false;
            this.pic_up.MouseLeave += new System.EventHandler(this.pic_up_MouseLeave);
            this.pic_up.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_up_MouseMove);
            this.pic_up.Click += new System.EventHandler(this.button1_Click);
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
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).EndInit();
            this.ResumeLayout(false);

        }

        #region 拖动窗体
        /// <summary>
        /// The drag state is captured at MouseDown. FormLocation and mouseOffset are both in screen
        /// coordinates, so later moves can be measured against them.
        /// </summary>
        private Point FormLocation;    //form的location
        private Point mouseOffset;     //鼠标的按下位置
        private bool isMouseDown = false;//表示窗体的拖动状态 
        #endregion

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void checkbox_saveroot_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ReadOnly follows the box only on a user click. Setting Checked from code in Load fires
        /// no Click, so the path stays read-only after a stored "1" until the box is clicked.
        /// </summary>
        private void checkbox_saveroot_Click(object sender, EventArgs e)
        {
            // For example, clicking an unchecked box checks it and makes the path editable, and
            // clicking again makes the path read-only.
            if (checkbox_saveroot.Checked)
                txt_remotepath.ReadOnly = false;
            else
                txt_remotepath.ReadOnly = true;
        }
        #region ---换肤---

        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
            pic_next.Image = img.pic_next_1.Image;
        }

        private void pic_next_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove fires repeatedly while the pointer is over the picture, and each time it
            // reassigns the same hover image.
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
      
        #endregion

        #region ---窗体移动---

        /// <summary>
        /// Only panel1 itself has these handlers wired, so pressing on its logo, title or exit
        /// controls does not start a drag.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag. MouseUp ends it whichever button is released.
            if (MouseButtons.Left == e.Button)
            {
                //获取mouse的位置
                isMouseDown = true;
                FormLocation = this.Location;
                // Control.MousePosition is in screen coordinates, matching this.Location, so the
                // later arithmetic needs no client-to-screen conversion.
                mouseOffset = Control.MousePosition;
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            //如果单击鼠标

            isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            //是左键按下的，
            int xOffset = 0;
            int yOffset = 0;

            // With no drag active, the offsets stay zero and the form is not moved.
            if (isMouseDown)
            {
                //窗体的位置等于拖动后的鼠标位置加上相对位置
                Point pt = Control.MousePosition;
                //计算xy坐标的偏移量
                xOffset = mouseOffset.X - pt.X;
                yOffset = mouseOffset.Y - pt.Y;
                // The form moves by the same amount as the mouse since MouseDown. Form at
                // (100,100), press at (500,300), mouse now at (520,310): offsets are (-20,-10),
                // and the form goes to (120,110).
                this.Location = new Point(FormLocation.X - xOffset, FormLocation.Y - yOffset);
            }
        }
        #endregion  

        #endregion
#endregion
    }
}
