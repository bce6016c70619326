/*
 * Lets the user pick a SQL Server host and credentials, list that host's user databases with their
 * data files, and save the choice as a fun element in the task's parameter file on the central
 * server. Form1_Load applies the skin, connects to the central server, fills the host list and
 * applies the init/relev presets from Program.UiParaOuterXml, and in edit mode it also applies the
 * saved values. btn_conntest_Click fills checkedListBox1 and the DbHt map. btn_Next_Click packs
 * the checked databases and files with userapp_sp1 and userapp_sp2 and saves them. The outcome is
 * reported to the launching process as a word on standard output.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using brasaRia;
using zaltaToseparate;
using System.Xml;
using System.IO;
namespace MssqlOp
{
	/// <summary>
	/// Form1 的摘要说明。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label Lab_ModTitle;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Next;
		private System.Windows.Forms.Button btn_conntest;

        private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Label lab_path;
		private System.Windows.Forms.CheckBox check_dbfile;
        /// <summary>
        /// These inputs are created here rather than in InitializeComponent. They get their values
        /// in Form1_Load, and the checks in btn_conntest_Click and btn_Next_Click read their Text.
        /// </summary>
        private ComboBox combox_master = new ComboBox();
        private TextBox txt_port = new TextBox();
        /// <summary>
        /// When checked, a named instance is in use, so txt_instance must be filled and is added to
        /// the host as host\instance.
        /// </summary>
        private CheckBox checkBox1 = new CheckBox();
        private TextBox txt_user = new TextBox();
        private TextBox txt_pwd = new TextBox();
        /// <summary>
        /// Filled only from the Optype presets or the saved task values, and required before
        /// saving.
        /// </summary>
        private TextBox txt_Optype = new TextBox();
        private TextBox txt_instance = new TextBox();
        /// <summary>
        /// Several paths overwrite this: the presets, Dbhtload, btn_conntest_Click, the saved edit
        /// values and, when check_dbfile is checked, the full file list in btn_Next_Click.
        /// </summary>
        private TextBox txt_SourceDir = new TextBox();
        /// <summary>
        /// Maps a database name to its data file paths, each path followed by sp2.
        /// </summary>
        private Hashtable DbHt = new Hashtable();
        /// <summary>
        /// Connection to the central server, set in Form1_Load. It is null when no service was
        /// returned, and btn_Next_Click then refuses to save.
        /// </summary>
        private RemoteService _remoteobj = null;
        private TextBox txt_SavePath = new TextBox();
        private PictureBox pic_exit;
        private Label lab_exit;
        private PictureBox pic_logo;
        /// <summary>
        /// Source of every skin image, font and colour that Form1_Load and the hover handlers copy
        /// onto this form.
        /// </summary>
        zaltaToimg.ImgForm img = new zaltaToimg.ImgForm();
        private PictureBox pic_next;
        private PictureBox pic_cancel;
        private PictureBox pic_up;
        /// <summary>
        /// These fields hold the drag state for moving the borderless form by its top panel.
        /// </summary>
        private Point FormLocation;
        /// <summary>
        /// The mouse's screen position when the drag started. It is compared with later positions
        /// to work out the move.
        /// </summary>
        private Point mouseOffset;
        /// <summary>
        /// True only between a left-button press and the release on the top panel.
        /// </summary>
        private bool isMouseDown = false;
		public Form1()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
            this.check_dbfile = new System.Windows.Forms.CheckBox();
            this.lab_path = new System.Windows.Forms.Label();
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
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pic_next = new System.Windows.Forms.PictureBox();
            this.pic_cancel = new System.Windows.Forms.PictureBox();
            this.pic_up = new System.Windows.Forms.PictureBox();
            this.btn_Next = new System.Windows.Forms.Button();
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
            this.panel2.Controls.Add(this.check_dbfile);
            this.panel2.Controls.Add(this.lab_path);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.checkedListBox1);
            this.panel2.Controls.Add(this.btn_conntest);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 118);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 301);
            this.panel2.TabIndex = 5;
            // 
            // check_dbfile
            // 
            this.check_dbfile.AutoSize = true;
            this.check_dbfile.Location = new System.Drawing.Point(619, 14);
            this.check_dbfile.Name = "check_dbfile";
            this.check_dbfile.Size = new System.Drawing.Size(144, 16);
            this.check_dbfile.TabIndex = 56;
            this.check_dbfile.Text = "选中后监控到数据文件";
            this.check_dbfile.UseVisualStyleBackColor = true;
            // 
            // lab_path
            // 
            this.lab_path.AutoSize = true;
            this.lab_path.Location = new System.Drawing.Point(113, 254);
            this.lab_path.Name = "lab_path";
            this.lab_path.Size = new System.Drawing.Size(23, 12);
            this.lab_path.TabIndex = 55;
            this.lab_path.Text = "   ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 54;
            this.label1.Text = "数 据 库:";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(113, 39);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(686, 210);
            this.checkedListBox1.TabIndex = 53;
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            this.checkedListBox1.Click += new System.EventHandler(this.checkedListBox1_Click);
            // 
            // btn_conntest
            // 
            this.btn_conntest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_conntest.Location = new System.Drawing.Point(113, 10);
            this.btn_conntest.Name = "btn_conntest";
            this.btn_conntest.Size = new System.Drawing.Size(84, 23);
            this.btn_conntest.TabIndex = 52;
            this.btn_conntest.Text = "获取数据库";
            this.btn_conntest.UseVisualStyleBackColor = true;
            this.btn_conntest.Click += new System.EventHandler(this.btn_conntest_Click);
            // 
            // Lab_ModTitle
            // 
            this.Lab_ModTitle.AutoSize = true;
            this.Lab_ModTitle.BackColor = System.Drawing.Color.Transparent;
            this.Lab_ModTitle.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lab_ModTitle.ForeColor = System.Drawing.Color.White;
            this.Lab_ModTitle.Location = new System.Drawing.Point(29, 60);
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
            this.pic_exit.Location = new System.Drawing.Point(765, 5);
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
            this.lab_exit.Location = new System.Drawing.Point(791, 12);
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
            this.pic_logo.Location = new System.Drawing.Point(11, 6);
            this.pic_logo.Name = "pic_logo";
            this.pic_logo.Size = new System.Drawing.Size(25, 24);
            this.pic_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_logo.TabIndex = 25;
            this.pic_logo.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.Control;
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.Controls.Add(this.button1);
            this.panel5.Controls.Add(this.btn_Cancel);
            this.panel5.Controls.Add(this.panel6);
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
            this.button1.Location = new System.Drawing.Point(94, 9);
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
            this.btn_Cancel.Location = new System.Drawing.Point(312, 9);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(103, 29);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Visible = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.pic_next);
            this.panel6.Controls.Add(this.pic_cancel);
            this.panel6.Controls.Add(this.pic_up);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(441, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(390, 45);
            this.panel6.TabIndex = 0;
            // 
            // pic_next
            // 
            this.pic_next.BackColor = System.Drawing.Color.Transparent;
            this.pic_next.Image = ((System.Drawing.Image)(resources.GetObject("pic_next.Image")));
            this.pic_next.Location = new System.Drawing.Point(134, 6);
            this.pic_next.Name = "pic_next";
            this.pic_next.Size = new System.Drawing.Size(117, 32);
            this.pic_next.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_next.TabIndex = 9;
            this.pic_next.TabStop = false;
            this.pic_next.Click += new System.EventHandler(this.btn_Next_Click);
            this.pic_next.MouseLeave += new System.EventHandler(this.pic_next_MouseLeave);
            this.pic_next.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_next_MouseMove);
            // 
            // pic_cancel
            // 
            this.pic_cancel.BackColor = System.Drawing.Color.Transparent;
            this.pic_cancel.Image = ((System.Drawing.Image)(resources.GetObject("pic_cancel.Image")));
            this.pic_cancel.Location = new System.Drawing.Point(257, 6);
            this.pic_cancel.Name = "pic_cancel";
            this.pic_cancel.Size = new System.Drawing.Size(117, 32);
            this.pic_cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_cancel.TabIndex = 10;
            this.pic_cancel.TabStop = false;
            this.pic_cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            this.pic_cancel.MouseLeave += new System.EventHandler(this.pic_cancel_MouseLeave);
            this.pic_cancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_cancel_MouseMove);
            // 
            // pic_up
            // 
            this.pic_up.BackColor = System.Drawing.Color.Transparent;
            this.pic_up.Image = ((System.Drawing.Image)(resources.GetObject("pic_up.Image")));
            this.pic_up.Location = new System.Drawing.Point(11, 6);
            this.pic_up.Name = "pic_up";
            this.pic_up.Size = new System.Drawing.Size(117, 32);
            this.pic_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_up.TabIndex = 11;
            this.pic_up.TabStop = false;
            this.pic_up.Click += new System.EventHandler(this.button1_Click);
            this.pic_up.MouseLeave += new System.EventHandler(this.pic_up_MouseLeave);
            this.pic_up.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_up_MouseMove);
            // 
            // btn_Next
            // 
            this.btn_Next.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Next.ForeColor = System.Drawing.Color.Black;
            this.btn_Next.Location = new System.Drawing.Point(203, 9);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(103, 29);
            this.btn_Next.TabIndex = 0;
            this.btn_Next.Text = "下一步(&N)";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Visible = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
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

		/// <summary>
		/// Validates in a fixed order, saves the task parameters to the central server, writes a
		/// status word to standard output and closes.
		/// </summary>
		private void btn_Next_Click(object sender, System.EventArgs e)
		{
            // ret receives the error text from the remote save call, and an empty value means
            // success.
            string ret = "";
            // dblist collects the checked database names, each followed by sp1. For example, A and
            // B give "A" sp1 "B" sp1.
            string dblist = "";
            string files = "";
            string dir = "";
            // The checks run in this order, and the first one that fails shows a message and
            // returns before anything is saved.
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
            // An instance name is required only when the instance box is checked.
            if (checkBox1.Checked)
            {
                if (txt_instance.Text.Trim() == "")
                {
                    MessageBox.Show("请填写连接实例名!", "信息提示");
                    return;
                }
            }
            if (txt_user.Text.Trim() == "")
            {
                MessageBox.Show("请填写数据库用户名!", "信息提示");
                return;
            }
            if (txt_pwd.Text.Trim() == "")
            {
                MessageBox.Show("请填写数据库密码!", "信息提示");
                return;
            }
            // At least one database must be checked.
            if (checkedListBox1.CheckedItems.Count <= 0)
            {
                MessageBox.Show("请选择数据库!", "信息提示");
                return;
            }
            for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
            {
                dblist += checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
                // Each entry has the form name + sp2 + files + sp1, where the DbHt value already
                // ends every path with sp2. Example: database A with files f1 and f2 gives "A" sp2
                // "f1" sp2 "f2" sp2 sp1.
                files += checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp2 + DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
                // dir joins the same paths with sp1 instead of sp2. For the same example it adds
                // "f1" sp1 "f2" sp1, so dir is empty only when every chosen database has no stored
                // files.
                dir += DbHt[checkedListBox1.CheckedItems[i].ToString()].ToString().Replace(zaltaToseparate.zaltaToseparate.userapp_sp2, zaltaToseparate.zaltaToseparate.userapp_sp1);
            }
            // Re-parsing the packed file list also resets txt_SourceDir to the folder of the first
            // file of the last selected database that has files. This must run before the
            // check_dbfile step, which may then replace it with the full file list.
            Dbhtload(files, dblist.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries));
            if (check_dbfile.Checked)
            {
                // dir holds the paths joined by sp1, so SourceDir then holds a list of files
                // rather than one folder.
                txt_SourceDir.Text = dir.Trim();
            }
            if (dir.Trim() == "")
            {
                MessageBox.Show("请选择数据库文件列表!", "信息提示");
                return;
            }
            if (txt_Optype.Text.Trim() == "")
            {
                MessageBox.Show("请选择操作类型!", "信息提示");
                return;
            }
            // This check comes after the packing because the loop above reads only DbHt and needs
            // no connection.
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }
            if (txt_SourceDir.Text.Trim() == "")
            {
                MessageBox.Show("请选择源路径!", "信息提示");
                return;
            }
            if (txt_SavePath.Text.Trim() == "")
            {
                MessageBox.Show("请选择目标路径!", "信息提示");
                return;
            }
            // This is the same parameter file path that getxml reads and cancel deletes.
            string filepath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
            // An existing para element with this FunID is updated only in edit mode. Otherwise a
            // new fun node is created with Id first. In both calls the names and values arrays
            // pair up by position, so add or remove entries in both at once.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                // SourceFileNames receives the packed name-to-files list, while SourceFile
                // receives the flat dir list.
                _remoteobj.EditAttrFromAllXmlElement(filepath, "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "Instance", "User", "Pwd", "Dblist", "Optype", "SourceDir", "SourceFileNames", "SourceFile", "SavePath" }, new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), txt_instance.Text.Trim(), txt_user.Text.Trim(), txt_pwd.Text.Trim(), dblist, txt_Optype.Text.Trim(), txt_SourceDir.Text.Trim(), files, dir, txt_SavePath.Text.Trim() }, ref ret);
                // On success in edit mode the run flag itself, "edit", is written to standard
                // output for the caller.
                if (ret.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + ret, "信息提示");
            }
            else
            {
                // Used in start mode, and in edit mode when no para element with this FunID
                // exists. A fun node with empty text is appended under /para, with Id set first.
                _remoteobj.CreateNodeValue(filepath, "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp", "Port", "Instance", "User", "Pwd", "Dblist", "Optype", "SourceDir", "SourceFileNames", "SourceFile", "SavePath" }, new string[] { Program.propara.FunID, combox_master.Text.Trim(), txt_port.Text.Trim(), txt_instance.Text.Trim(), txt_user.Text.Trim(), txt_pwd.Text.Trim(), dblist, txt_Optype.Text.Trim(), txt_SourceDir.Text.Trim(), files, dir, txt_SavePath.Text.Trim() }, ref ret);
                // A new node reports "complete" instead of the run flag.
                if (ret.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + ret, "信息提示");
            }
            // The form closes whether or not saving succeeded. After a failure nothing is written
            // to standard output.
            this.Close();
        }

		/// <summary>
		/// The order matters: skin and hiding come first, then the central connection and server
		/// list, then init/relev defaults, then the saved edit values, and finally an unattended
		/// submit.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
            // Skin first, so a form that later closes on an error still shows the configured look.
            pic_logo.Image = img.pic_logo.Image;
            this.panel1.BackgroundImage = img.pic_top.Image;
            this.panel2.BackgroundImage = img.pic_center.Image;
            this.panel5.BackgroundImage = img.pic_button.Image;

            this.Lab_ModTitle.Font = img.lab_title.Font;
            this.Lab_ModTitle.ForeColor = img.lab_title.ForeColor;

            this.lab_exit.Text = img.lab_exit.Text.Trim();
            this.lab_exit.Font = img.lab_exit.Font;
            this.lab_exit.ForeColor = img.lab_exit.ForeColor;
            this.pic_exit.Image = img.pic_exit.Image;

            pic_up.Image = img.pic_up_1.Image;
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;
            this.Icon = img.logoico.Icon;
            // Only the exact lowercase string "false" hides the window. Any other value leaves it
            // visible.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }
			// GetAttribute returns an empty string for a missing attribute, so a missing ModTitle
			// gives an empty caption.
			string modtitle=Program.UiParaOuterXml.GetAttribute("ModTitle");
			this.Text=modtitle.Trim();
			Lab_ModTitle.Text=modtitle.Trim();
            combox_master.Items.Clear();
            string ret = "";
            // ret is shared with the server-list call below, so a non-empty value from either call
            // reaches the error check.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref ret);
            // The host list comes from root\Data\User\<UserId>\Server\Server.zaltaTo.Data, read as
            // serverlist elements keyed by id. With no connection it is an empty list.
            ArrayList alltable = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref ret);
            // A non-empty error string from loading the server list closes the form before any
            // field is filled.
            if (ret.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + ret, "信息提示");
                this.Close();
                return;
            }
            // Each entry is an XML fragment, and its inner text is added as a selectable server
            // address.
            for (int i = 0; i < alltable.Count; i++)
            {
                XmlDocument docxml = new XmlDocument();
                docxml.LoadXml(alltable[i].ToString());
                XmlElement host = docxml.DocumentElement;
                combox_master.Items.Add(host.InnerText.Trim());
            }
			// Each field has a pair of attributes, Name.init and Name.relev, and SetCtlValue
			// decides between them.
			string MasterIp_init=Program.UiParaOuterXml.GetAttribute("MasterIp.init");
			string MasterIp_relev=Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, MasterIp_init, MasterIp_relev);

            string Port_init = Program.UiParaOuterXml.GetAttribute("Port.init");
            string Port_relev = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, Port_init, Port_relev);

            string Instance_init = Program.UiParaOuterXml.GetAttribute("Instance.init");
            string Instance_relev = Program.UiParaOuterXml.GetAttribute("Instance.relev");
            SetCtlValue(txt_instance, Instance_init, Instance_relev);
            // Checking the instance box whenever an instance is preset keeps the Next and test
            // validations requiring it.
            if (txt_instance.Text.Trim() != "")
            {
                checkBox1.Checked = true;
            }
            
            string User_init = Program.UiParaOuterXml.GetAttribute("User.init");
            string User_relev = Program.UiParaOuterXml.GetAttribute("User.relev");
            SetCtlValue(txt_user, User_init, User_relev);

            string Pwd_init = Program.UiParaOuterXml.GetAttribute("Pwd.init");
            string Pwd_relev = Program.UiParaOuterXml.GetAttribute("Pwd.relev");
            SetCtlValue(txt_pwd, Pwd_init, Pwd_relev);

            string Dblist_init = Program.UiParaOuterXml.GetAttribute("Dblist.init");
            string Dblist_relev = Program.UiParaOuterXml.GetAttribute("Dblist.relev");
            // Dblist presets are names separated by sp1, added to the list already checked.
            SetCheckedListBoxCtlValue(checkedListBox1, Dblist_init, Dblist_relev);

            string Optype_init = Program.UiParaOuterXml.GetAttribute("Optype.init");
            string Optype_relev = Program.UiParaOuterXml.GetAttribute("Optype.relev");
            SetCtlValue(txt_Optype, Optype_init, Optype_relev);

            string SourceDir_init = Program.UiParaOuterXml.GetAttribute("SourceDir.init");
            string SourceDir_relev = Program.UiParaOuterXml.GetAttribute("SourceDir.relev");
            SetCtlValue(txt_SourceDir, SourceDir_init, SourceDir_relev);

            string SourceFiles_init = Program.UiParaOuterXml.GetAttribute("SourceFileNames.init");
            string SourceFiles_relev = Program.UiParaOuterXml.GetAttribute("SourceFileNames.relev");
            // At this point the checked items can only be those from the Dblist presets, because
            // no database listing has run yet.
            string dblist="";
            for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
            {
                dblist += checkedListBox1.CheckedItems[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
            }
            if (SourceFiles_init.Trim() != "")
            {
                // Unlike SetCtlValue, here a non-empty .init value wins over .relev for
                // SourceFileNames. Only the databases already checked from Dblist are matched for
                // the source folder.
                Dbhtload(SourceFiles_init, dblist.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries));
            }
            else
            {
                if (SourceFiles_relev.Trim() != "")
                {
                    Dbhtload(SourceFiles_relev, dblist.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries));
                }
            }

            // Save path presets follow the same init/relev rule as the other text fields.
            string SavePath_init = Program.UiParaOuterXml.GetAttribute("SavePath.init");
            string SavePath_relev = Program.UiParaOuterXml.GetAttribute("SavePath.relev");
            SetCtlValue(txt_SavePath, SavePath_init, SavePath_relev);

            // In edit mode the saved task settings override every value from the UI parameters.
            // The database list is rebuilt from the saved Dblist only, with every item checked.
            if (Program.propara.RunFlag == "edit")
            {
                // getxml also returns null when _remoteobj is null, because the resulting
                // exception is caught and logged there.
                XmlElement modpara = getxml();
                if (modpara != null)
                {
                    combox_master.Text = modpara.GetAttribute("MasterIp").Trim();
                    txt_port.Text = modpara.GetAttribute("Port").Trim();
                    txt_instance.Text = modpara.GetAttribute("Instance").Trim();
                    if (txt_instance.Text.Trim() != "")
                    {
                        checkBox1.Checked = true;
                        // The instance field is re-enabled so a saved instance can be edited, even
                        // if a relev preset disabled it.
                        txt_instance.Enabled = true;
                    }
                    txt_user.Text = modpara.GetAttribute("User").Trim();
                    txt_pwd.Text = modpara.GetAttribute("Pwd").Trim();
                    
                    string mdblist = modpara.GetAttribute("Dblist").Trim();
                    string[] mdblist_arr = mdblist.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    checkedListBox1.Items.Clear();
                    for (int i = 0; i < mdblist_arr.Length; i++)
                    {
                        checkedListBox1.Items.Add(mdblist_arr[i].Trim(), true);
                    }
                    txt_Optype.Text = modpara.GetAttribute("Optype").Trim();
                    // Dbhtload just below can replace this saved folder with the directory of a
                    // saved database's first file.
                    txt_SourceDir.Text = modpara.GetAttribute("SourceDir").Trim();
                    string mfiles = modpara.GetAttribute("SourceFileNames").Trim();
                    // This refills DbHt from the saved file names, so Next can find each
                    // database's files without querying the remote server again.
                    Dbhtload(mfiles, mdblist_arr);
                    // The save path is set last, after the file map has been rebuilt.
                    txt_SavePath.Text = modpara.GetAttribute("SavePath").Trim();
                }
            }
            // In unattended mode the form submits at once. Any validation failure still shows a
            // message box and returns without saving.
            if (Program.ExeDisplay == "false")
            {
                // The sender and the event args are null here, so btn_Next_Click must not use
                // either.
                btn_Next_Click(null, null);
            }
		}
        /// <summary>
        /// Parses entries of the form name sp2 file sp2 file … separated by sp1, and stores name →
        /// files, each path followed by sp2. A repeated name overwrites the earlier value, and
        /// empty entries are skipped.
        /// </summary>
        private void Dbhtload(string SourceFileNames, string[] DbList)
        {
            // Entries are split by sp1. A blank or empty input gives no entries and leaves DbHt
            // and txt_SourceDir unchanged.
            string[] files_arr = SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < files_arr.Length; j++)
            {
                // After trimming and splitting by sp2, element 0 is the database name and the rest
                // are its file paths.
                string[] file_str = files_arr[j].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                string filelist = "";
                for (int i = 0; i < DbList.Length; i++)
                {
                    // For an entry whose name is in DbList and that has at least one file, the
                    // source folder becomes that first file's directory. Later matches win.
                    if (DbList[i].Trim() == file_str[0].Trim() && file_str.Length > 1)
                    {
                        // Path.GetDirectoryName keeps only the folder. For example, D:\data\a.mdf
                        // gives D:\data.
                        txt_SourceDir.Text = Path.GetDirectoryName(file_str[1].Trim());
                    }
                }
                // The paths are rebuilt with sp2 after each one, as "f1" sp2 "f2" sp2. A name with
                // no paths maps to an empty string.
                for (int i = 1; i < file_str.Length; i++)
                {
                    filelist += file_str[i].Trim() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                }
                // A new name is added, and an existing one has its file list replaced rather than
                // merged.
                if (!DbHt.ContainsKey(file_str[0].Trim()))
                {
                    DbHt.Add(file_str[0].Trim(), filelist);
                }
                else
                {
                    DbHt[file_str[0].Trim()] = filelist;
                }
            }
        }
		/// <summary>
		/// Returns the first para element whose Id equals FunID after trimming. Returns null when
		/// there is no match, and also after any exception, which is only logged.
		/// </summary>
		private XmlElement getxml()
		{
			string ret="";
			XmlElement funElement=null;
			try
			{
				// Reads every para element of the task parameter file, each returned as XML text
				// that is parsed one by one below.
				ArrayList alltable=_remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\"+Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task.Para"),"para",ref ret);
				for(int i=0;i<alltable.Count;i++)
				{
                    XmlDocument docxml = new XmlDocument();
                    docxml.LoadXml(alltable[i].ToString());
                    XmlElement xmltable = docxml.DocumentElement;
					string funid=xmltable.GetAttribute("Id");
					// Both sides are trimmed, so surrounding spaces in a stored Id still match.
					if(funid.Trim()==Program.propara.FunID.Trim())
					{
						funElement=xmltable;
						break;
					}
				}
			}
			catch(Exception ex)
			{
                // The error is written to the log under the current user and the method carries
                // on, returning null.
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
			}
			return funElement;
		}
        /// <summary>
        /// A non-empty relev value is forced and locks the control. Otherwise the init value is
        /// shown and stays editable. Example: init "1433", relev "" gives an editable "1433".
        /// </summary>
        void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            if (RelevValue.Trim() != "")
            {
                // The relev value is trimmed before it is shown, and disabling the control keeps
                // the user from changing it.
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctl.Text = InitValue.Trim();
        }
        /// <summary>
        /// Only the exact value "1" checks the box; an empty or any other value leaves it
        /// unchecked.
        /// </summary>
        void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            // The start value "0" is always replaced by one of the two branches below.
            string value = "0";
            if (RelevValue.Trim() != "")
            {
                value = RelevValue.Trim();
                // As with text controls, a forced value also locks the checkbox.
                ctl.Enabled = false;
            }
            else
                value = InitValue.Trim();
            if (value == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;

        }
        /// <summary>
        /// Uses the same relev-over-init rule, splits the chosen value by sp1 and appends each
        /// trimmed part as a plain list item without clearing the list.
        /// </summary>
        void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string value = "";
            if (RelevValue.Trim() != "")
            {
                value = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                value = InitValue.Trim();
            string[] table_arr = value.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < table_arr.Length; i++)
            {
                listctl.Items.Add(table_arr[i].Trim());
            }
 
        }
        /// <summary>
        /// Items are appended without clearing and all start checked. A non-empty relev value also
        /// disables the list.
        /// </summary>
        void SetCheckedListBoxCtlValue(CheckedListBox listctl, string InitValue, string RelevValue)
        {
            string value = "";
            if (RelevValue.Trim() != "")
            {
                value = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                value = InitValue.Trim();
            // For example, "A" sp1 "B" adds A and B, both checked. Empty parts between separators
            // are dropped.
            string[] table_arr = value.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < table_arr.Length; i++)
            {
                listctl.Items.Add(table_arr[i].Trim(), true);
            }
        }

        /// <summary>
        /// Outside edit mode, cancelling deletes both the task file and its parameter file on the
        /// central server. In edit mode both are kept.
        /// </summary>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			
			// The task file and its .Para file share the same path, differing only in the suffix.
			if(Program.propara.RunFlag!="edit")
			{
				string ret="";
				_remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\"+Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task"),ref ret);
				_remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\"+Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task.Para"),ref ret);
			}
			// The result of the deletions in ret is not read, so "cancel" is reported whether or
			// not they worked.
			Console.Write("cancel");
			this.Close();
		}

		private void btn_add_Click(object sender, System.EventArgs e)
		{
		}

		private void btn_del_Click(object sender, System.EventArgs e)
		{
		}

		private void checkBox1_Click(object sender, System.EventArgs e)
		{
			// Unchecking also clears the instance name, so the next listing or save uses the bare
			// host.
			if(checkBox1.Checked)txt_instance.Enabled=true;
            else
            {
                txt_instance.Enabled = false;
                txt_instance.Text = "";
            }
		}

		/// <summary>
		/// Lists the user databases on the chosen host and each one's data files, then fills the
		/// list and DbHt. The remote service is reached on CenterRemoteServicePort; txt_port is
		/// only checked for presence here.
		/// </summary>
		private void btn_conntest_Click(object sender, System.EventArgs e)
		{
			// Here ret holds the server address, not error text: the host, or host\instance when
			// an instance is used.
			string ret="";
			if(combox_master.Text.Trim()=="")
			{
				MessageBox.Show("请选择远程IP!","信息提示");
				return;
			}
			// The chosen host becomes the data source for both SQL queries below.
			ret=combox_master.Text.Trim();
			if(txt_port.Text.Trim()=="")
			{
				MessageBox.Show("请填写端口号!","信息提示");
				return;
			}
			if(checkBox1.Checked)
			{
				if(txt_instance.Text.Trim()=="")
				{
					MessageBox.Show("请填写连接实例名!","信息提示");
					return;
				}
				// A named instance is addressed as host\instance.
				ret=ret+"\\"+txt_instance.Text.Trim();
			}
			if(txt_user.Text.Trim()=="")
			{
				MessageBox.Show("请填写数据库用户名!","信息提示");
				return;
			}
			if(txt_pwd.Text.Trim()=="")
			{
				MessageBox.Show("请填写数据库密码!","信息提示");
				return;
			}
			// error collects the error text from the remote calls and from fetching the service.
			string error;
            error = "";
            // The service is fetched from the chosen database host, not the central server. If
            // none is returned, the query below throws inside the try block and the exception is
            // shown.
            brasaRia.RemoteService _rs = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref error);

            ArrayList alltable = new ArrayList();
            try
            {
                // dbid above 4 leaves out the four system databases.
                alltable = _rs.GetMssqlDbFieldValueList(ret, "master", txt_user.Text.Trim(), txt_pwd.Text.Trim(), "SELECT name FROM sysdatabases where dbid>4 ORDER BY name", "name", ref error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.ToString() + error + "port:" + Program.propara.CenterRemoteServicePort);
                return;
                
            }
			// A connection counts as failed if no rows come back or the error string is non-empty.
			if(alltable.Count<=0||error.Trim()!="")
			{
				MessageBox.Show("连接失败!"+error,"信息提示");
				return;
			}
            string dblist = "";
			for(int i=0;i<alltable.Count;i++)
			{
                // A failure on any single database aborts the whole listing. Because the list is
                // cleared only after the loop, the previous list stays intact.
                ArrayList filetable = _rs.GetMssqlDbFieldValueList(ret, alltable[i].ToString(), txt_user.Text.Trim(), txt_pwd.Text.Trim(), "select   filename   from   sysfiles", "filename", ref error);
                // A database that reports no files counts as a failure too, with the same early
                // return.
                if (filetable.Count <= 0 || error.Trim() != "")
                {
                    MessageBox.Show("获取数据文件错误!" + error, "信息提示");
                    return;
                }
                
                // Builds the same name sp2 files… sp1 layout that Dbhtload reads.
                dblist += alltable[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                for (int j = 0; j < filetable.Count; j++)
                {
                    dblist += filetable[j].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                }
                dblist += zaltaToseparate.zaltaToseparate.userapp_sp1;

				
			}
            // The list is rebuilt only after every database has been read without error.
            checkedListBox1.Items.Clear();
            string[] dblistarray = dblist.Split(new string[] {zaltaToseparate.zaltaToseparate.userapp_sp1}, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < dblistarray.Length; i++)
            {
                // Uses the same layout and split as Dbhtload: the name first, then its paths.
                string[] dblist_a = dblistarray[i].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                string files = "";
                for (int j = 1; j < dblist_a.Length; j++)
                {
                    // After the loop the source folder is the directory of the last file of the
                    // last database.
                    txt_SourceDir.Text = Path.GetDirectoryName(dblist_a[j].Trim());
                    files += dblist_a[j].Trim() + zaltaToseparate.zaltaToseparate.userapp_sp2;
                }
                // Fresh items start unchecked. DbHt entries for databases no longer listed are
                // kept.
                checkedListBox1.Items.Add(dblist_a[0].Trim());
                if (!DbHt.ContainsKey(dblist_a[0].Trim()))
                {
                    DbHt.Add(dblist_a[0].Trim(), files);
                }
                else
                {
                    DbHt[dblist_a[0].Trim()] = files;
                }
                
            }
			
			
		}

		
		

		/// <summary>
		/// Both the hidden button and pic_up run this handler. Nothing is saved or deleted before
		/// closing.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
            // Writes the back-step token to standard output before closing.
            Console.Write("upstep[1*sp*1]MssqlOp.exe[1*sp*1]edit");
            this.Close();
		}

        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
           
          
        }

        /// <summary>
        /// Shows the stored files of the clicked database one per line. Clicks on no item are
        /// ignored.
        /// </summary>
        private void checkedListBox1_Click(object sender, EventArgs e)
        {
            if (checkedListBox1.SelectedIndex < 0) return;
            if (DbHt.Contains(checkedListBox1.Items[checkedListBox1.SelectedIndex].ToString()))
            {
                // Each sp2 becomes a line break, so "f1" sp2 "f2" sp2 shows f1 and f2 on separate
                // lines.
                lab_path.Text = DbHt[checkedListBox1.Items[checkedListBox1.SelectedIndex].ToString()].ToString().Replace(zaltaToseparate.zaltaToseparate.userapp_sp2, "\n\r");
            }
        }

        /// <summary>
        /// The _1 images are the resting state and the _2 images the hover state. MouseMove sets
        /// the hover image on each move, and MouseLeave restores the resting one.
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

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag. It records the form position and the mouse
            // screen position for panel1_MouseMove.
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = this.Location;
                mouseOffset = Control.MousePosition;
            }
        }
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            isMouseDown = false;
        }
        /// <summary>
        /// The new position is the start position minus how far the mouse moved. Example: form at
        /// (300,200), mouse from (100,100) to (130,90) gives offset (-30,10), so the form moves to
        /// (330,190).
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _xOffset = 0;
            int _yOffset = 0;
            if (isMouseDown)
            {
                Point offset = Control.MousePosition;
                _xOffset = mouseOffset.X - offset.X;
                _yOffset = mouseOffset.Y - offset.Y;
                this.Location = new Point(FormLocation.X - _xOffset, FormLocation.Y - _yOffset);
            }

        }

	}
}
