/*
 * Configures one directory-monitoring function of a task, stored as an element in the task's
 * parameter file on a central server reached through a remote service. Form1_Load fills the
 * controls from the UI parameter attributes, where an init value is a default and a non-empty
 * relev value fixes the value and disables the control. In edit mode, Form1_Load then overwrites
 * them with the saved element that getxml finds by FunID. Next checks the inputs and either edits
 * that element or creates a new "fun" node, writes a result token to standard output, and closes.
 * Cancel and back-step also write tokens, and in hidden mode loading submits at once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using zaltaToseparate;
using LogProcessCenter;

namespace MonitorDir
{
	/// <summary>
	/// Form1 的摘要说明。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label Lab_ModTitle;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button btn_help;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Next;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn_looksource;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button btn_deldir;
		private System.Windows.Forms.Button btn_adddir;
		private System.Windows.Forms.CheckBox checkbox_savelist;
		private System.Windows.Forms.ListBox list_dir;
		private System.Windows.Forms.CheckBox checkbox_subdir;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBox_del;
		private System.Windows.Forms.CheckBox checkBox_rename;
		private System.Windows.Forms.CheckBox checkBox_change;
		private System.Windows.Forms.CheckBox checkbox_create;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Dispose frees this container only when it is not null; InitializeComponent here never
		/// assigns it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Created here rather than in InitializeComponent and never added to a panel; their text
		/// comes only from the UI parameters or the saved task in Form1_Load.
		/// </summary>
		private System.Windows.Forms.ComboBox combox_master=new System.Windows.Forms.ComboBox();
		private System.Windows.Forms.TextBox txt_port=new System.Windows.Forms.TextBox();
		private System.Windows.Forms.TextBox txt_Optype=new System.Windows.Forms.TextBox();

		/// <summary>
		/// Set once in Form1_Load. While it is null, Next refuses to save, Cancel skips the file
		/// deletions, and getxml returns null through its catch.
		/// </summary>
		private brasaRia.RemoteService _remoteobj=null;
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
			// Contained components are released only on an explicit Dispose, not from the
			// finalizer path.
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
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox_del = new System.Windows.Forms.CheckBox();
			this.checkBox_rename = new System.Windows.Forms.CheckBox();
			this.checkBox_change = new System.Windows.Forms.CheckBox();
			this.checkbox_create = new System.Windows.Forms.CheckBox();
			this.checkbox_subdir = new System.Windows.Forms.CheckBox();
			this.checkbox_savelist = new System.Windows.Forms.CheckBox();
			this.list_dir = new System.Windows.Forms.ListBox();
			this.btn_deldir = new System.Windows.Forms.Button();
			this.btn_adddir = new System.Windows.Forms.Button();
			this.btn_looksource = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.Lab_ModTitle = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btn_help = new System.Windows.Forms.Button();
			this.panel6 = new System.Windows.Forms.Panel();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_Next = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel6.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Controls.Add(this.checkbox_subdir);
			this.panel2.Controls.Add(this.checkbox_savelist);
			this.panel2.Controls.Add(this.list_dir);
			this.panel2.Controls.Add(this.btn_deldir);
			this.panel2.Controls.Add(this.btn_adddir);
			this.panel2.Controls.Add(this.btn_looksource);
			this.panel2.Controls.Add(this.textBox1);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 104);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(831, 301);
			this.panel2.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 12);
			this.label2.TabIndex = 30;
			this.label2.Text = "监控目录列表:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox_del);
			this.groupBox1.Controls.Add(this.checkBox_rename);
			this.groupBox1.Controls.Add(this.checkBox_change);
			this.groupBox1.Controls.Add(this.checkbox_create);
			this.groupBox1.Location = new System.Drawing.Point(113, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(605, 63);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "支持事件类型";
			// 
			// checkBox_del
			// 
			this.checkBox_del.AutoSize = true;
			this.checkBox_del.Location = new System.Drawing.Point(324, 32);
			this.checkBox_del.Name = "checkBox_del";
			this.checkBox_del.Size = new System.Drawing.Size(72, 16);
			this.checkBox_del.TabIndex = 33;
			this.checkBox_del.Text = "删除事件";
			this.checkBox_del.UseVisualStyleBackColor = true;
			// 
			// checkBox_rename
			// 
			this.checkBox_rename.AutoSize = true;
			this.checkBox_rename.Location = new System.Drawing.Point(223, 32);
			this.checkBox_rename.Name = "checkBox_rename";
			this.checkBox_rename.Size = new System.Drawing.Size(84, 16);
			this.checkBox_rename.TabIndex = 32;
			this.checkBox_rename.Text = "重命名事件";
			this.checkBox_rename.UseVisualStyleBackColor = true;
			// 
			// checkBox_change
			// 
			this.checkBox_change.AutoSize = true;
			this.checkBox_change.Location = new System.Drawing.Point(129, 32);
			this.checkBox_change.Name = "checkBox_change";
			this.checkBox_change.Size = new System.Drawing.Size(72, 16);
			this.checkBox_change.TabIndex = 31;
			this.checkBox_change.Text = "修改事件";
			this.checkBox_change.UseVisualStyleBackColor = true;
			// 
			// checkbox_create
			// 
			this.checkbox_create.AutoSize = true;
			this.checkbox_create.Location = new System.Drawing.Point(40, 32);
			this.checkbox_create.Name = "checkbox_create";
			this.checkbox_create.Size = new System.Drawing.Size(72, 16);
			this.checkbox_create.TabIndex = 30;
			this.checkbox_create.Text = "新建事件";
			this.checkbox_create.UseVisualStyleBackColor = true;
			// 
			// checkbox_subdir
			// 
			this.checkbox_subdir.AutoSize = true;
			this.checkbox_subdir.Location = new System.Drawing.Point(113, 150);
			this.checkbox_subdir.Name = "checkbox_subdir";
			this.checkbox_subdir.Size = new System.Drawing.Size(120, 16);
			this.checkbox_subdir.TabIndex = 28;
			this.checkbox_subdir.Text = "支持监控子级目录";
			this.checkbox_subdir.UseVisualStyleBackColor = true;
			// 
			// checkbox_savelist
			// 
			this.checkbox_savelist.AutoSize = true;
			this.checkbox_savelist.Location = new System.Drawing.Point(113, 128);
			this.checkbox_savelist.Name = "checkbox_savelist";
			this.checkbox_savelist.Size = new System.Drawing.Size(180, 16);
			this.checkbox_savelist.TabIndex = 24;
			this.checkbox_savelist.Text = "将监控的事件保存在内存队列";
			this.checkbox_savelist.UseVisualStyleBackColor = true;
			// 
			// list_dir
			// 
			this.list_dir.FormattingEnabled = true;
			this.list_dir.ItemHeight = 12;
			this.list_dir.Location = new System.Drawing.Point(113, 34);
			this.list_dir.Name = "list_dir";
			this.list_dir.Size = new System.Drawing.Size(605, 88);
			this.list_dir.TabIndex = 20;
			// 
			// btn_deldir
			// 
			this.btn_deldir.Location = new System.Drawing.Point(643, 7);
			this.btn_deldir.Name = "btn_deldir";
			this.btn_deldir.Size = new System.Drawing.Size(75, 23);
			this.btn_deldir.TabIndex = 19;
			this.btn_deldir.Text = "删除";
			this.btn_deldir.UseVisualStyleBackColor = true;
			this.btn_deldir.Click += new System.EventHandler(this.btn_deldir_Click);
			// 
			// btn_adddir
			// 
			this.btn_adddir.Location = new System.Drawing.Point(562, 7);
			this.btn_adddir.Name = "btn_adddir";
			this.btn_adddir.Size = new System.Drawing.Size(75, 23);
			this.btn_adddir.TabIndex = 18;
			this.btn_adddir.Text = "添加";
			this.btn_adddir.UseVisualStyleBackColor = true;
			this.btn_adddir.Click += new System.EventHandler(this.btn_adddir_Click);
			// 
			// btn_looksource
			// 
			this.btn_looksource.Location = new System.Drawing.Point(481, 7);
			this.btn_looksource.Name = "btn_looksource";
			this.btn_looksource.Size = new System.Drawing.Size(75, 23);
			this.btn_looksource.TabIndex = 17;
			this.btn_looksource.Text = "浏览...";
			this.btn_looksource.UseVisualStyleBackColor = true;
			this.btn_looksource.Click += new System.EventHandler(this.btn_looksource_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(113, 7);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(361, 21);
			this.textBox1.TabIndex = 16;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(41, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 12);
			this.label1.TabIndex = 12;
			this.label1.Text = "源目录路径:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.SystemColors.Control;
			this.label5.ForeColor = System.Drawing.SystemColors.AppWorkspace;
			this.label5.Location = new System.Drawing.Point(-544, 286);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(1859, 12);
			this.label5.TabIndex = 9;
			this.label5.Text = resources.GetString("label5.Text");
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 87);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(831, 17);
			this.panel3.TabIndex = 6;
			// 
			// Lab_ModTitle
			// 
			this.Lab_ModTitle.AutoSize = true;
			this.Lab_ModTitle.BackColor = System.Drawing.Color.Transparent;
			this.Lab_ModTitle.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Lab_ModTitle.ForeColor = System.Drawing.Color.White;
			this.Lab_ModTitle.Location = new System.Drawing.Point(35, 28);
			this.Lab_ModTitle.Name = "Lab_ModTitle";
			this.Lab_ModTitle.Size = new System.Drawing.Size(497, 35);
			this.Lab_ModTitle.TabIndex = 14;
			this.Lab_ModTitle.Text = "请选择应用的客户端及远程IP";
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(619, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(180, 137);
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.Lab_ModTitle);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(831, 87);
			this.panel1.TabIndex = 4;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.Control;
			this.panel5.Controls.Add(this.btn_help);
			this.panel5.Controls.Add(this.panel6);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 407);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(831, 45);
			this.panel5.TabIndex = 7;
			// 
			// btn_help
			// 
			this.btn_help.BackColor = System.Drawing.SystemColors.Control;
			this.btn_help.ForeColor = System.Drawing.Color.Black;
			this.btn_help.Location = new System.Drawing.Point(12, 5);
			this.btn_help.Name = "btn_help";
			this.btn_help.Size = new System.Drawing.Size(103, 29);
			this.btn_help.TabIndex = 2;
			this.btn_help.Text = "帮助(&H)";
			this.btn_help.UseVisualStyleBackColor = false;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.button1);
			this.panel6.Controls.Add(this.btn_Cancel);
			this.panel6.Controls.Add(this.btn_Next);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel6.Location = new System.Drawing.Point(456, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(375, 45);
			this.panel6.TabIndex = 0;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
			this.btn_Cancel.Location = new System.Drawing.Point(237, 5);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(103, 29);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "取消(&C)";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_Next
			// 
			this.btn_Next.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Next.ForeColor = System.Drawing.Color.Black;
			this.btn_Next.Location = new System.Drawing.Point(128, 5);
			this.btn_Next.Name = "btn_Next";
			this.btn_Next.Size = new System.Drawing.Size(103, 29);
			this.btn_Next.TabIndex = 0;
			this.btn_Next.Text = "下一步(&N)";
			this.btn_Next.UseVisualStyleBackColor = false;
			this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.ForeColor = System.Drawing.Color.Black;
			this.button1.Location = new System.Drawing.Point(19, 5);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(103, 29);
			this.button1.TabIndex = 4;
			this.button1.Text = "上一步(&U)";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(831, 452);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "应用客户端及服务配置";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		

		/// <summary>
		/// The checks run in a fixed order, client IP, directory list, port, operation type, then
		/// the remote connection. The first failure shows its message and returns before anything
		/// is written, so a partial element is never saved. Both save branches target
		/// CenterAppRootPath combined with Data\User\UserId\Task\TaskName.zaltaTo.Task.Para.
		/// </summary>
		private void btn_Next_Click(object sender, System.EventArgs e)
		{		
				// Passed by ref to the remote call; it stays empty on success, and any text marks
				// a failed save.
				string errMsg="";

				if(this.combox_master.Text.Trim()== "")
				{
					MessageBox.Show("请选择客户端IP!","信息提示");
					return;
				}

				if(this.list_dir.Items.Count<=0)
				{
					MessageBox.Show("请添加源目录路径!","信息提示");
					return;
				}
	
				if(this.txt_port.Text.Trim()== "")
				{
					MessageBox.Show("请填写端口号!","信息提示");
					return;
				}

				if(this.txt_Optype.Text.Trim()== "")
				{
					MessageBox.Show("请填监控操作类型!","信息提示");
					return;
				}
				
				// Tested last, so field errors are reported even when the center is unreachable.
				if(this._remoteobj==null)
				{
					MessageBox.Show("无法连接中心服务器!","信息提示");
					return;
				}

				string source="";
				for(int i=0; i<this.list_dir.Items.Count; i++)
				{
					// Every directory is followed by the separator, so two entries give "dir1" sp
					// "dir2" sp. Readers split with RemoveEmptyEntries, which drops the trailing
					// empty piece.
					source=source+this.list_dir.Items[i].ToString()+ zaltaToseparate.zaltaToseparate.userapp_sp1;
				}
				
				// Flags are stored as "0" or "1"; Form1_Load treats only "1" as checked.
				string savelist="0";
				if(this.checkbox_savelist.Checked==true )savelist="1";

				string subdir="0";
				if(this.checkbox_subdir.Checked==true )subdir="1";

				string create="0";
				if(this.checkbox_create.Checked==true )create="1";

				string change="0";
				if(this.checkBox_change.Checked==true )change="1";

				string rename="0";
				if(this.checkBox_rename.Checked==true )rename="1";

				string del="0";
				if(this.checkBox_del.Checked==true )del="1";
				
				// An edit whose element cannot be found falls through to the create branch, so a
				// new "fun" node is added instead.
				if(Program.propara.RunFlag=="edit" &&(this.getxml()!=null))
				{
					// The attribute names must match those read back by Form1_Load and matched by
					// getxml, or saved values will not reload.
					this._remoteobj.EditAttrFromAllXmlElement(System.IO.Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\" + Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task.Para"),"para","Id",Program.propara.FunID,new string[]{"MasterIp","Port","SourceDir","SaveList","SubDir","Create","Change","Rename","Del","Optype"},new string[]{this.combox_master.Text.Trim(),this.txt_port.Text.Trim(),source,savelist,subdir,create,change,rename,del,this.txt_Optype.Text.Trim()},ref errMsg);
					// The outcome is reported on standard output: the run flag here, "complete",
					// "cancel", or the back-step string.
					if (errMsg.Trim() == "") System.Console.Write(Program.propara.RunFlag.Trim());
					else MessageBox.Show("保存参数错误!" + errMsg, "信息提示");
					
				}
				else
				{
					
					// Id is written first and trimmed; getxml compares the trimmed Id to FunID.
					this._remoteobj.CreateNodeValue(System.IO.Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\" + Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task.Para"),"/para",new string[]{},"fun","",new string[]{"Id","MasterIp","Port","SourceDir","SaveList","SubDir","Create","Change","Rename","Del","Optype"},new string[]{Program.propara.FunID.Trim(),this.combox_master.Text.Trim(),this.txt_port.Text.Trim(),source,savelist,subdir,create,change,rename,del,this.txt_Optype.Text.Trim()},ref errMsg);
					// A newly created function reports "complete", while an edit reports the run
					// flag, "edit".
					if (errMsg.Trim() == "") System.Console.Write("complete");
					else MessageBox.Show("保存参数错误!" + errMsg, "信息提示");
				}
				// Runs whether the save succeeded or not. After a failure the message box has been
				// shown and nothing was written to standard output.
				this.Close();
		}

		/// <summary>
		/// The order of steps matters: hide, set the titles, connect, apply the UI defaults,
		/// overlay the saved values, then submit when hidden. The connection must come before the
		/// edit overlay, because getxml needs the remote service.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// In hidden mode the form is never shown, and the loaded values are submitted by the
			// call at the end of this method.
			if(Program.ExeDisplay=="false")
			{
				this.Hide();
				this.ShowInTaskbar=false;
			}
			
			// The same attribute supplies both the window caption and the large header label.
			string ModTitle=Program.UiParaOuterXml.GetAttribute("ModTitle");
			this.Text=ModTitle.Trim();
			this.Lab_ModTitle.Text= ModTitle.Trim();

			string msg="";
			// Next refuses to save while this is null.
			this._remoteobj= Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP,Program.propara.CenterRemoteServicePort, ref msg);

			string master_init=Program.UiParaOuterXml.GetAttribute("MasterIp.init");
			string master_relev=Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
			this.SetCtlValue(this.combox_master,master_init,master_relev);
			
			string port_init=Program.UiParaOuterXml.GetAttribute("Port.init");
			string port_relev=Program.UiParaOuterXml.GetAttribute("Port.relev");
			this.SetCtlValue(this.txt_port,port_init,port_relev);
			
			string source_init=Program.UiParaOuterXml.GetAttribute("SourceDir.init");
			string source_relev=Program.UiParaOuterXml.GetAttribute("SourceDir.relev");
			// Here the directory list starts empty, so the appended defaults are its only entries.
			this.SetListCtlValue(this.list_dir,source_init,source_relev);
						
			string savelist_init=Program.UiParaOuterXml.GetAttribute("SaveList.init");
			string savelist_relev=Program.UiParaOuterXml.GetAttribute("SaveList.relev");
			this.SetCheckBoxCtlValue(this.checkbox_savelist,savelist_init,savelist_relev);
			
			string subdir_init=Program.UiParaOuterXml.GetAttribute("SubDir.init");
			string subdir_relev=Program.UiParaOuterXml.GetAttribute("SubDir.relev");
			this.SetCheckBoxCtlValue(this.checkbox_subdir,subdir_init,subdir_relev);
			
			string create_init=Program.UiParaOuterXml.GetAttribute("Create.init");
			string create_relev=Program.UiParaOuterXml.GetAttribute("Create.relev");
			this.SetCheckBoxCtlValue(this.checkbox_create,create_init,create_relev);
			
			string change_init=Program.UiParaOuterXml.GetAttribute("Change.init");
			string change_relev=Program.UiParaOuterXml.GetAttribute("Change.relev");
			this.SetCheckBoxCtlValue(this.checkBox_change,change_init,change_relev);
			
			string rename_init=Program.UiParaOuterXml.GetAttribute("Rename.init");
			string rename_relev=Program.UiParaOuterXml.GetAttribute("Rename.relev");
			this.SetCheckBoxCtlValue(this.checkBox_rename,rename_init,rename_relev);
			
			string del_init=Program.UiParaOuterXml.GetAttribute("Del.init");
			string del_relev=Program.UiParaOuterXml.GetAttribute("Del.relev");
			this.SetCheckBoxCtlValue(this.checkBox_del,del_init,del_relev);

			string optype_init=Program.UiParaOuterXml.GetAttribute("Optype.init");
			string optype_relev=Program.UiParaOuterXml.GetAttribute("Optype.relev");
			this.SetCtlValue(this.txt_Optype,optype_init,optype_relev);


			// Saved task values are applied after the init/relev defaults, so they override them.
			// A control locked by a relev value stays disabled.
			if(Program.propara.RunFlag=="edit")
			{
				// This queries the remote file again and returns null when no element has this
				// FunID, leaving the defaults in place.
				System.Xml.XmlElement funelement=this.getxml();
				if(funelement!=null)
				{
					// Text is set directly, so saved values replace relev values, but Enabled is
					// not reset.
					this.combox_master.Text=funelement.GetAttribute("MasterIp").Trim();
					this.txt_port.Text=funelement.GetAttribute("Port").Trim();

					string savelist=funelement.GetAttribute("SaveList").Trim();
					this.checkbox_savelist.Checked =(savelist.Trim()=="1");

					string subdir=funelement.GetAttribute("SubDir").Trim();
					this.checkbox_subdir.Checked =(subdir.Trim()=="1");

					string create=funelement.GetAttribute("Create").Trim();
					this.checkbox_create.Checked =(create.Trim()=="1");

					string change=funelement.GetAttribute("Change").Trim();
					this.checkBox_change.Checked =(change.Trim()=="1");
					
					string rename=funelement.GetAttribute("Rename").Trim();
					this.checkBox_rename.Checked =(rename.Trim()=="1");

					string del=funelement.GetAttribute("Del").Trim();
					this.checkBox_del.Checked =(del.Trim()=="1");
					
					// The saved string is split by the same separator that Next appends after each
					// directory, so the round trip keeps the order of the entries.
					string[] alllist=funelement.GetAttribute("SourceDir").Trim().Split(new string[]{zaltaToseparate.zaltaToseparate.userapp_sp1},StringSplitOptions.RemoveEmptyEntries);
					// The list already holds the defaults from SetListCtlValue, so it is cleared
					// before the saved directories are loaded.
					this.list_dir.Items.Clear();
					for(int i=0; i<alllist.Length; i++)
					{
						this.list_dir.Items.Add(alllist[i].Trim());
					}
					this.txt_Optype.Text=funelement.GetAttribute("Optype").Trim();

				}
			}

			// Runs the same checks as the button. A failed check still shows its message box, and
			// then nothing is saved.
			if(Program.ExeDisplay=="false")
			{
				// The null sender and args are not used by the handler, which reads only the
				// controls and Program state.
				this.btn_Next_Click(null,null);
			}
		}
		/// <summary>
		/// Returns the task's "para" element whose Id matches FunID, or null when none matches. Any
		/// exception is logged and also returns null, including when there is no remote service.
		/// </summary>
		private System.Xml.XmlElement getxml()
		{
				string msg="";
				System.Xml.XmlElement funelement=null;
				try
				{
					// Each list item is the text of one element. It is parsed into its own
					// document so its attributes can be read.
					System.Collections.ArrayList alllist=this._remoteobj.GetAllXmlElement(System.IO.Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\" + Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task.Para"),"para",ref msg);
					for(int i=0; i<alllist.Count; i++)
					{
						System.Xml.XmlDocument xmldoc=new System.Xml.XmlDocument();
						// Malformed element text throws here, and the catch below turns that into
						// a null result.
						xmldoc.LoadXml(alllist[i].ToString());

						System.Xml.XmlElement xmlele=xmldoc.DocumentElement;
						string id=xmlele.GetAttribute("Id");
						// Both sides are trimmed, so an Id of " 3 " matches a FunID of "3".
						if(id.Trim()==Program.propara.FunID.Trim())
						{
							funelement=xmlele;
							break;
						}
					}
				}
				catch(System.Exception ex)
				{
					// The full exception text is logged under the current user, and the method
					// then returns whatever match was found before the failure.
					LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(),Program.propara.UserId);
				}
				return funelement;
		}
		/// <summary>
		/// A non-empty relev value wins and locks the control. Otherwise the init value is used.
		/// Missing attributes arrive as empty strings from XmlElement.GetAttribute.
		/// </summary>
		private void SetCtlValue(System.Windows.Forms.Control ctl ,string InitValue,string RelevValue)
		{
			// With init "8000" and relev "", the box shows 8000 and stays editable. With relev
			// "9000", it shows 9000 and is disabled.
			if(RelevValue.Trim()!="")
			{
				ctl.Text=RelevValue.Trim();
				ctl.Enabled=false;
			}
			else ctl.Text=InitValue.Trim();

		}
		/// <summary>
		/// Any value other than "1", including empty, leaves the box unchecked.
		/// </summary>
		private void SetCheckBoxCtlValue(System.Windows.Forms.CheckBox ctl ,string InitValue,string RelevValue)
		{
			// For example, init "1" with relev "" gives a checked, editable box, and relev "0"
			// gives an unchecked, disabled one.
			string curvalue="0";
			if(RelevValue.Trim()!="")
			{
				curvalue=RelevValue.Trim();
				ctl.Enabled=false;
			}
			else curvalue=InitValue.Trim();

			if(curvalue=="1")ctl.Checked =true;
			else ctl.Checked =false;

		}
		/// <summary>
		/// Entries are appended, not replaced. Callers that need a fresh list must clear it first.
		/// </summary>
		private void SetListCtlValue(System.Windows.Forms.ListBox listctl ,string InitValue,string RelevValue)
		{
			string curvalue="";
			if(RelevValue.Trim()!="")
			{
				curvalue=RelevValue.Trim();
				listctl.Enabled=false;
			}
			else curvalue=InitValue.Trim();

			// A value of dirA, separator, dirB, separator yields two items. Empty pieces,
			// including the one after the trailing separator, are dropped.
			string[] alllist=curvalue.Split(new string[]{zaltaToseparate.zaltaToseparate.userapp_sp1},StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<alllist.Length; i++)
			{
				listctl.Items.Add(alllist[i].Trim());
			}
		}

		/// <summary>
		/// Writes "cancel" even when the deletions fail; their errors are collected in msg but not
		/// shown.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Only a task created in this run is removed, both the task file and its parameter
			// file. Cancelling an edit keeps the existing task; without the center nothing can be
			// removed, and the cancel is still reported.
			if( Program.propara.RunFlag!="edit" && this._remoteobj!=null)
			{
				string msg="";
				// The task file and its parameter file share the task-name prefix and differ only
				// in suffix.
				this._remoteobj.DelFile(System.IO.Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\" + Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task"),ref msg);
				this._remoteobj.DelFile(System.IO.Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\" + Program.propara.UserId+"\\Task\\"+Program.propara.TaskName+".zaltaTo.Task.Para"),ref msg);
			}

			System.Console.Write("cancel");
			this.Close();
		}

		private void btn_adddir_Click(object sender, System.EventArgs e)
		{
			// Only trimmed, non-empty text is added, so a blank box does nothing.
			if(this.textBox1.Text.Trim()=="")return;
			// Duplicates are rejected by exact, case-sensitive string match.
			if(this.list_dir.Items.Contains(this.textBox1.Text.Trim()))return;

			list_dir.Items.Add(this.textBox1.Text.Trim());
		}

		private void btn_deldir_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected.
			if(list_dir.SelectedIndex<0)return;
			// The item is removed by index, so only the selected entry goes even if equal text
			// appears elsewhere.
			list_dir.Items.RemoveAt(list_dir.SelectedIndex);
		}

		private void btn_looksource_Click(object sender, System.EventArgs e)
		{
					// These two checks match the first checks of Next. The port must be non-empty,
					// although the browser itself uses the central port.
					if(this.combox_master.Text.Trim()== "")
					{
						MessageBox.Show("请选择客户端IP!","信息提示");
						return;
					}


					if(this.txt_port.Text.Trim()== "")
					{
						MessageBox.Show("请填写端口号!","信息提示");
						return;
					}

					// The dialog is modal, so pathlist is read only after the user closes it.
					RemoteDirForm dirform=new RemoteDirForm();
					dirform.ip=this.combox_master.Text.Trim();
					// The browser connects on the central service port, not the port typed in this
					// form.
					dirform.port=Program.propara.CenterRemoteServicePort.Trim();
					dirform.ShowDialog();
					// Only the first chosen path is used. Choosing none clears the text box.
					if(dirform.pathlist.Count>0)
					{
						this.textBox1.Text=dirform.pathlist[0].ToString().Trim();

					}
					else this.textBox1.Text="";
		
		}

		/// <summary>
		/// Nothing is saved or deleted. The token names the target program and the edit flag,
		/// joined by the separator.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// The back-step request goes to standard output as a separator-delimited string.
			System.Console.Write("upstep[1*sp*1]MonitorDir.exe[1*sp*1]edit");
			// Closing after the write lets the caller read the back-step token from the finished
			// process.
			this.Close();
		}
	}
}
