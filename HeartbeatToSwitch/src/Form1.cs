/*
 * Edits the heartbeat switch parameters of one task function and stores them as an entry keyed by
 * FunID in the task's .zaltaTo.Task.Para file on the central server. Form1_Load applies the
 * ImgForm skin, connects through Program.remotenet and fills the client and heartbeat lists. It
 * then applies values from Program.UiParaOuterXml and, in edit mode, the saved entry that getxml
 * finds. btn_Next_Click checks the fields and either edits that entry or appends a new one, while
 * btn_Cancel_Click and pic_up_Click leave without saving. When ExeDisplay is "false", Load submits
 * the page by itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using LogProcessCenter;
using brasaRia;
using zaltaToimg;
using zaltaToseparate;

namespace HeartbeatToSwitch
{
	/// <summary>
	/// 心跳检测切换参数配置页面
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Next;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox combox_master;
		private System.Windows.Forms.TextBox txt_zwym;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txt_wg;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox combox_heart;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox combox_remote;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox combox_swichtype;
		private System.Windows.Forms.Label Lab_ModTitle;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.PictureBox pic_exit;
		private System.Windows.Forms.Label lab_exit;
		private System.Windows.Forms.PictureBox pic_logo;
		private System.Windows.Forms.PictureBox pic_next;
		private System.Windows.Forms.PictureBox pic_cancel;
		private System.Windows.Forms.PictureBox pic_up;

		/// <summary>
		/// Form location and screen mouse position captured at the left press on panel1; the drag
		/// is measured from these.
		/// </summary>
		private Point FormLocation;    //form的location
		private Point mouseOffset;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		//远端服务实现对象（中心服务器）
		RemoteService _remoteobj = null; 
		/// <summary>
		/// Form1 reads its skin images, fonts and icon from this instance; nothing here shows it.
		/// </summary>
		ImgForm img = new ImgForm();

		/// <summary>
		/// Set by a left press on panel1 and cleared on release; panel1_MouseMove moves the form
		/// only while it is set.
		/// </summary>
		private bool isMouseDown = false;//mousedown

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.combox_swichtype = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.combox_heart = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.combox_remote = new System.Windows.Forms.ComboBox();
			this.txt_wg = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_zwym = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.combox_master = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pic_exit = new System.Windows.Forms.PictureBox();
			this.lab_exit = new System.Windows.Forms.Label();
			this.pic_logo = new System.Windows.Forms.PictureBox();
			this.Lab_ModTitle = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_Next = new System.Windows.Forms.Button();
			this.panel6 = new System.Windows.Forms.Panel();
			this.pic_next = new System.Windows.Forms.PictureBox();
			this.pic_cancel = new System.Windows.Forms.PictureBox();
			this.pic_up = new System.Windows.Forms.PictureBox();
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
			this.panel2.Controls.Add(this.checkBox1);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.combox_swichtype);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.combox_heart);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.combox_remote);
			this.panel2.Controls.Add(this.txt_wg);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.txt_zwym);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.combox_master);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 118);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(831, 301);
			this.panel2.TabIndex = 5;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(113, 91);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(498, 16);
			this.checkBox1.TabIndex = 41;
			this.checkBox1.Text = "选中将切换IP  (说明:如果选中将进行IP切换，如果不选中只切换相关服务不进行IP切换)";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(48, 67);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(59, 12);
			this.label8.TabIndex = 40;
			this.label8.Text = "切换方式:";
			this.label8.Visible = false;
			// 
			// combox_swichtype
			// 
			this.combox_swichtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combox_swichtype.FormattingEnabled = true;
			this.combox_swichtype.Items.AddRange(new object[] {
            "自动切换",
            "手动切换"});
			this.combox_swichtype.Location = new System.Drawing.Point(113, 64);
			this.combox_swichtype.Name = "combox_swichtype";
			this.combox_swichtype.Size = new System.Drawing.Size(172, 20);
			this.combox_swichtype.TabIndex = 39;
			this.combox_swichtype.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(48, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 12);
			this.label2.TabIndex = 37;
			this.label2.Text = "心跳次数:";
			// 
			// combox_heart
			// 
			this.combox_heart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combox_heart.FormattingEnabled = true;
			this.combox_heart.Location = new System.Drawing.Point(113, 38);
			this.combox_heart.Name = "combox_heart";
			this.combox_heart.Size = new System.Drawing.Size(172, 20);
			this.combox_heart.TabIndex = 36;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(412, 86);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(83, 12);
			this.label3.TabIndex = 35;
			this.label3.Text = "目标客户端IP:";
			this.label3.Visible = false;
			// 
			// combox_remote
			// 
			this.combox_remote.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combox_remote.FormattingEnabled = true;
			this.combox_remote.Location = new System.Drawing.Point(501, 82);
			this.combox_remote.Name = "combox_remote";
			this.combox_remote.Size = new System.Drawing.Size(172, 20);
			this.combox_remote.TabIndex = 34;
			this.combox_remote.Visible = false;
			// 
			// txt_wg
			// 
			this.txt_wg.Location = new System.Drawing.Point(501, 108);
			this.txt_wg.Name = "txt_wg";
			this.txt_wg.Size = new System.Drawing.Size(172, 21);
			this.txt_wg.TabIndex = 32;
			this.txt_wg.Visible = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(436, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(59, 12);
			this.label7.TabIndex = 31;
			this.label7.Text = "网关设置:";
			this.label7.Visible = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(424, 61);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(71, 12);
			this.label4.TabIndex = 21;
			this.label4.Text = "源客户端IP:";
			this.label4.Visible = false;
			// 
			// txt_zwym
			// 
			this.txt_zwym.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_zwym.Location = new System.Drawing.Point(113, 13);
			this.txt_zwym.Name = "txt_zwym";
			this.txt_zwym.Size = new System.Drawing.Size(172, 21);
			this.txt_zwym.TabIndex = 16;
			this.txt_zwym.Text = "255.255.255.0";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(48, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 12);
			this.label1.TabIndex = 12;
			this.label1.Text = "子网掩码:";
			// 
			// combox_master
			// 
			this.combox_master.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combox_master.FormattingEnabled = true;
			this.combox_master.Location = new System.Drawing.Point(501, 57);
			this.combox_master.Name = "combox_master";
			this.combox_master.Size = new System.Drawing.Size(172, 20);
			this.combox_master.TabIndex = 10;
			this.combox_master.Visible = false;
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
			this.lab_exit.Location = new System.Drawing.Point(791, 12);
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
			this.pic_logo.Location = new System.Drawing.Point(11, 6);
			this.pic_logo.Name = "pic_logo";
			this.pic_logo.Size = new System.Drawing.Size(25, 24);
			this.pic_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pic_logo.TabIndex = 28;
			this.pic_logo.TabStop = false;
			// 
			// Lab_ModTitle
			// 
			this.Lab_ModTitle.AutoSize = true;
			this.Lab_ModTitle.BackColor = System.Drawing.Color.Transparent;
			this.Lab_ModTitle.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Lab_ModTitle.ForeColor = System.Drawing.Color.White;
			this.Lab_ModTitle.Location = new System.Drawing.Point(20, 57);
			this.Lab_ModTitle.Name = "Lab_ModTitle";
			this.Lab_ModTitle.Size = new System.Drawing.Size(497, 35);
			this.Lab_ModTitle.TabIndex = 16;
			this.Lab_ModTitle.Text = "请选择应用的客户端及远程IP";
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.Control;
			this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
			this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel5.Controls.Add(this.btn_Cancel);
			this.panel5.Controls.Add(this.btn_Next);
			this.panel5.Controls.Add(this.panel6);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 407);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(831, 45);
			this.panel5.TabIndex = 7;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.ForeColor = System.Drawing.Color.Black;
			this.btn_Cancel.Location = new System.Drawing.Point(327, 9);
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
			this.btn_Next.Location = new System.Drawing.Point(218, 9);
			this.btn_Next.Name = "btn_Next";
			this.btn_Next.Size = new System.Drawing.Size(103, 29);
			this.btn_Next.TabIndex = 0;
			this.btn_Next.Text = "下一步(&N)";
			this.btn_Next.UseVisualStyleBackColor = false;
			this.btn_Next.Visible = false;
			this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.Transparent;
			this.panel6.Controls.Add(this.pic_up);
			this.panel6.Controls.Add(this.pic_next);
			this.panel6.Controls.Add(this.pic_cancel);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel6.Location = new System.Drawing.Point(414, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(417, 45);
			this.panel6.TabIndex = 0;
			// 
			// pic_next
			// 
			this.pic_next.BackColor = System.Drawing.Color.Transparent;
			this.pic_next.Image = ((System.Drawing.Image)(resources.GetObject("pic_next.Image")));
			this.pic_next.Location = new System.Drawing.Point(165, 6);
			this.pic_next.Name = "pic_next";
			this.pic_next.Size = new System.Drawing.Size(117, 32);
			this.pic_next.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pic_next.TabIndex = 11;
			this.pic_next.TabStop = false;
			this.pic_next.MouseLeave += new System.EventHandler(this.pic_next_MouseLeave);
			this.pic_next.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_next_MouseMove);
			this.pic_next.Click += new System.EventHandler(this.btn_Next_Click);
			// 
			// pic_cancel
			// 
			this.pic_cancel.BackColor = System.Drawing.Color.Transparent;
			this.pic_cancel.Image = ((System.Drawing.Image)(resources.GetObject("pic_cancel.Image")));
			this.pic_cancel.Location = new System.Drawing.Point(288, 6);
			this.pic_cancel.Name = "pic_cancel";
			this.pic_cancel.Size = new System.Drawing.Size(117, 32);
			this.pic_cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pic_cancel.TabIndex = 12;
			this.pic_cancel.TabStop = false;
			this.pic_cancel.MouseLeave += new System.EventHandler(this.pic_cancel_MouseLeave);
			this.pic_cancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_cancel_MouseMove);
			this.pic_cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// pic_up
			// 
			this.pic_up.BackColor = System.Drawing.Color.Transparent;
			this.pic_up.Image = ((System.Drawing.Image)(resources.GetObject("pic_up.Image")));
			this.pic_up.Location = new System.Drawing.Point(42, 6);
			this.pic_up.Name = "pic_up";
			this.pic_up.Size = new System.Drawing.Size(117, 32);
			this.pic_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pic_up.TabIndex = 15;
			this.pic_up.TabStop = false;
			this.pic_up.MouseLeave += new System.EventHandler(this.pic_up_MouseLeave);
			this.pic_up.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_up_MouseMove);
			this.pic_up.Click += new System.EventHandler(this.pic_up_Click);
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

		#region 按钮事件处理模块---------------------------------

		/// <summary>
		/// Runs from btn_Next, from pic_next, and directly from Form1_Load with null arguments when
		/// the page is hidden; sender and e are not read.
		/// </summary>
		private void btn_Next_Click(object sender, System.EventArgs e)
		{			
			// The remote calls fill this by ref, and the code treats an empty result as success.
			string returnval = "";

            // Each check returns before anything is written to the central server, so a failed
            // check leaves the parameter file as it was.
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择源客户端IP!", "信息提示");
                return;
            }

            // The designer hides combox_master and combox_remote, so the user cannot pick them;
            // these checks pass only with init, relev or saved values.
            if (combox_remote.Text.Trim() == "")
            {
                MessageBox.Show("请选择目录客户端IP!", "信息提示");
                return;
            }

            if (txt_zwym.Text.Trim() == "")
            {
                MessageBox.Show("请填写子网掩码!", "信息提示");
                return;
            }

            if (combox_heart.Text.Trim() == "")
            {
                MessageBox.Show("请选择心跳检测次数!", "信息提示");
                return;
            }

            // _remoteobj is set only in Form1_Load, so null here means the connection made there
            // returned nothing.
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }

            // The stored Autoswich value comes only from checkBox1: checked gives 自动切换, unchecked
            // gives 不切换IP.
            string Swichtype = "自动切换";

            // An unchecked box stores 不切换IP, a value that combox_swichtype does not list.
            if (checkBox1.Checked == false)
                Swichtype = "不切换IP";

            // Edit mode updates the saved entry only when one with this FunID exists. Otherwise a
            // new "fun" node is appended, so an edit whose entry is missing adds a fresh one.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                // Sets five attributes on the para element whose Id is FunID. The attribute names
                // and values are paired by position in the two arrays, so both arrays must keep
                // the same order.
                _remoteobj.EditAttrFromAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "RemoteIp", "SubnetMask", "HeartBeat", "Autoswich" }, 
                    new string[] { combox_master.Text.Trim(), combox_remote.Text.Trim(), txt_zwym.Text.Trim(), combox_heart.Text.Trim(), Swichtype }, ref returnval);

                // This branch needs RunFlag "edit", so a successful edit writes "edit".
                if (returnval.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + returnval, "信息提示");
            }
            else
            {
                // This path string is built the same way in getxml and btn_Cancel_Click. All of
                // them must name the same file.
                _remoteobj.CreateNodeValue(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "/para",
                   new string[] {}, "fun", "", new string[] { "Id", "MasterIp", "RemoteIp", "SubnetMask", "HeartBeat", "Autoswich" }, 
                    new string[] { Program.propara.FunID.Trim(), combox_master.Text.Trim(), combox_remote.Text.Trim(), txt_zwym.Text.Trim(), combox_heart.Text.Trim(), Swichtype }, ref returnval);

                // Each way out writes a distinct token to the console: "complete" here, the
                // RunFlag on edit, "cancel", or the upstep line.
                if (returnval.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + returnval, "信息提示");
            }

            // The form also closes after a save error, once the message box is dismissed, and then
            // no token is written.
            this.Close();
		}

	    #endregion 按钮事件处理模块-----------------------------------


		#region 页面初始化模块--------------------------------------

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The skin images and fonts from ImgForm replace the designer resources.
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

            // When the page is not to be displayed it is hidden here and submitted at the end of
            // Load.
            if (Program.ExeDisplay == "false")
            {
                ////将此页面隐藏
                this.Hide();
                this.ShowInTaskbar = false;
            }

            string ModTitleval, ErrorInfo;

            //中心程序主名称标题
            ModTitleval = Program.UiParaOuterXml.GetAttribute("ModTitle");
            // GetAttribute gives an empty string for a missing ModTitle, so the caption and the
            // header both become empty.
            this.Text = ModTitleval.Trim();
            Lab_ModTitle.Text = ModTitleval.Trim();

            //远端服务实现对象（中心服务器）
            ErrorInfo = "";
            // The same ErrorInfo is passed to both this call and ErgodicToString, and the check
            // below reads it after both.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref ErrorInfo);

            //加载全部客户端路径
            ArrayList Serverlist = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref ErrorInfo);

            // A load error closes the page before any control is filled.
            if (ErrorInfo.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + ErrorInfo, "信息提示");
                // Returning here keeps the rest of Load, including the hidden auto-submit, from
                // running; no console token is written on this path.
                this.Close();
                return;
            }

            // Each entry is an XML fragment whose inner text is a client. Both lists get the same
            // entries, so source and target offer the same choices.
            for (int i=0;i<Serverlist.Count;i++)
            {
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.LoadXml(Serverlist[i].ToString());
                XmlElement XmlEle = XmlDoc.DocumentElement;

                combox_master.Items.Add(XmlEle.InnerText.Trim());
                combox_remote.Items.Add(XmlEle.InnerText.Trim());
            }

            //心跳次数
            combox_heart.Items.Clear();

            // Heartbeat choices are 1 to 200. The combo boxes are drop-down lists, so a configured
            // or saved value appears only if it matches a listed item. That is why the items are
            // filled before SetCtlValue runs.
            for (int i = 1; i <= 200; i++)
            {
                combox_heart.Items.Add(i.ToString());
            }

            //选择客户端UI控件初始化值
            string InitValValue = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string RelevValue = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");

            SetCtlValue(combox_master, InitValValue, RelevValue);

            //选择目标客户端初始化值
            InitValValue = Program.UiParaOuterXml.GetAttribute("RemoteIp.init");
            RelevValue = Program.UiParaOuterXml.GetAttribute("RemoteIp.relev");

            SetCtlValue(combox_remote, InitValValue, RelevValue);

            //子网掩码初始化值
            InitValValue = Program.UiParaOuterXml.GetAttribute("SubnetMask.init");
            RelevValue = Program.UiParaOuterXml.GetAttribute("SubnetMask.relev");

            SetCtlValue(txt_zwym, InitValValue, RelevValue);

            //心跳次数初始化值
            InitValValue = Program.UiParaOuterXml.GetAttribute("HeartBeat.init");
            RelevValue = Program.UiParaOuterXml.GetAttribute("HeartBeat.relev");

            SetCtlValue(combox_heart, InitValValue, RelevValue);

            //切换方式
            InitValValue = Program.UiParaOuterXml.GetAttribute("Autoswich.init");
            RelevValue = Program.UiParaOuterXml.GetAttribute("Autoswich.relev");

            // combox_swichtype stays hidden and only carries the init or relev value on to
            // checkBox1. A relev value locks the hidden combo box but leaves checkBox1 enabled.
            SetCtlValue(combox_swichtype, InitValValue, RelevValue);
            // Only the exact text 自动切换 checks the box; no selection, or 手动切换, leaves it unchecked.
            checkBox1.Checked = (combox_swichtype.Text == "自动切换");

            ////文件修改模式
            if (Program.propara.RunFlag == "edit")
            {
                // The saved entry is applied after the init/relev values, so it overrides them,
                // even on controls that relev has disabled.
                XmlElement XmlEle = getxml();

                if (XmlEle != null)
                {
                    combox_master.Text = XmlEle.GetAttribute("MasterIp").Trim();
                    combox_remote.Text = XmlEle.GetAttribute("RemoteIp").Trim();
                    txt_zwym.Text = XmlEle.GetAttribute("SubnetMask").Trim();
                    combox_heart.Text = XmlEle.GetAttribute("HeartBeat").Trim();
                    combox_swichtype.Text = XmlEle.GetAttribute("Autoswich").Trim();
                    // The box follows the saved Autoswich text directly. A saved 不切换IP cannot be
                    // selected in combox_swichtype, yet it still unchecks the box correctly.
                    checkBox1.Checked = (XmlEle.GetAttribute("Autoswich").Trim() == "自动切换");
                }
            }

            ////不显示界面时直接提交
            if (Program.ExeDisplay == "false")
            {
                // The page is not displayed, so it submits at once. This must stay last in Load,
                // after the combo boxes are filled and the config or saved values are applied;
                // otherwise the empty-field checks in btn_Next_Click stop the save.
                btn_Next_Click(null, null);
            }
        }

       /// <summary>
       /// Returns the first para element whose trimmed Id equals FunID. It returns null when none
       /// matches, or when any step throws; the exception is logged, not rethrown. Every call
       /// fetches the list from the server again.
       /// </summary>
       private XmlElement getxml()
        {
            string Errors = "";
            XmlElement XmlFileEle = null;

            try
            {
                //加载文件参数列表
                ArrayList FileParalist = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref Errors);

                for (int i = 0; i < FileParalist.Count; i++)
                {
                    XmlDocument XmlDoc = new XmlDocument();
                    XmlDoc.LoadXml(FileParalist[i].ToString());
                    XmlElement XmlEle = XmlDoc.DocumentElement;

                    string Id = XmlEle.GetAttribute("Id");

                    // Both sides are trimmed, so an Id stored with padding still matches; the loop
                    // stops at the first match, so later duplicates are ignored.
                    if (Id.Trim() == Program.propara.FunID.Trim())
                    {
                        XmlFileEle = XmlEle;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }

            return XmlFileEle;
        }

       /// <summary>
       /// A non-empty relev value wins and locks the control. Otherwise the init value is used, and
       /// an empty init clears the text.
       /// </summary>
       private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
       {
           string CtlValue = "";

           if (RelevValue.Trim() != "")
           {
               CtlValue = RelevValue.Trim();
               ctl.Text = CtlValue.Trim();
               ctl.Enabled = false;
           }
           else
               ctl.Text = InitValue.Trim();
       }

       /// <summary>
       /// Only "1" checks the box. Any other value, including empty, leaves it unchecked.
       /// </summary>
       private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
       {
           string CtlValue = "0";

           // As in SetCtlValue, a non-empty relev value locks the control and the init value is
           // then ignored.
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
       /// Entries are split on the shared separator with empty pieces dropped. They are appended
       /// without clearing the list.
       /// </summary>
       private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
       {
           string CtlValue = "";

           if (RelevValue.Trim() != "")
           {
               CtlValue = RelevValue.Trim();
               listctl.Enabled = false;
           }
           else
               CtlValue = InitValue.Trim();

           // Example: with separator S, the value "a S S b" gives the two entries "a" and "b".
           string[] CtlValueList = CtlValue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);

           for (int i = 0; i < CtlValueList.Length; i++)
           {
               listctl.Items.Add(CtlValueList[i].Trim());
           }
       }
	   #endregion 页面初始化模块--------------------------------------

        #region---------------按钮特效事件---------------

        /// <summary>
        /// Only a new task has its .Task and .Task.Para files deleted; in edit mode the existing
        /// files are kept. The exit picture, the exit label and the cancel picture also route here.
        /// </summary>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            if (Program.propara.RunFlag != "edit")
            {
                //彻底删除配置文档
                string returnval = "";
                // The .Task file is deleted first, then its .Task.Para. returnval is reused and
                // not read afterwards, so a failed delete still ends with the cancel token.
                _remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task"), ref returnval);
                _remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), ref returnval);
            }

            Console.Write("cancel");
            this.Close();
        }

        /// <summary>
        /// Each hover pair swaps between the _1 image, shown at rest, and the _2 image, shown while
        /// the mouse is over the picture; Form1_Load starts all three on _1.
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
        /// Only a left press starts a drag. It records where the form and the mouse were at that
        /// moment.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = this.Location;
                mouseOffset = Control.MousePosition;
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag, but only a left press starts one.
            isMouseDown = false;
        }

        /// <summary>
        /// Moves the form by how far the mouse has travelled since the press, using screen
        /// coordinates. Example: form at (100,100), press at (500,300), mouse now at (520,290):
        /// offset (-20,10), new location (120,90).
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _xOffset = 0;
            int _yOffset = 0;

            if (isMouseDown)
            {
                Point newPoint = Control.MousePosition;
                _xOffset = mouseOffset.X - newPoint.X;
                _yOffset = mouseOffset.Y - newPoint.Y;
                this.Location = new Point(FormLocation.X - _xOffset, FormLocation.Y - _yOffset);
            }
        }

        /// <summary>
        /// Goes back a step without saving. The token names this program and edit mode, joined by
        /// the [1*sp*1] separator.
        /// </summary>
        private void pic_up_Click(object sender, EventArgs e)
        {
            Console.Write("upstep[1*sp*1]HeartbeatToSwitch.exe[1*sp*1]edit");
            this.Close();
        }
        #endregion
    }
}
