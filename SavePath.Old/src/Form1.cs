/*
 * Collects a client IP, a port and a remote save directory, and stores them as attributes of one
 * function entry in a task parameter file kept by a remote service. Form1_Load skins the
 * borderless form from ImgForm and connects to the service. It then fills the fields from the
 * init/relev attributes of Program.UiParaOuterXml and, in edit runs, from the entry getxml finds.
 * btn_Next_Click checks the fields and either edits the matching entry or appends a new one.
 * Saving, cancelling and stepping back each write a result word to standard output for the calling
 * process, then close the form. The header panel's mouse handlers let the user drag the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using zaltaToProPara;
using zaltaToseparate;
using System.IO;
using zaltaToimg;

namespace SavePath
{
    /// <summary>
    /// One wizard step. Each way out calls Console.Write before Close, so the caller learns the
    /// outcome of the step from this process's standard output.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel2;
        private Label Lab_ModTitle;
        private Panel panel1;
        private Panel panel5;
        private Panel panel6;
        private Button btn_Cancel;
        private Button btn_Next;
        private Button btn_lookremote;
        private TextBox txt_remotepath;
        private Label label7;
        private Button button1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set once in Form1_Load and left null if GetRemoteService fails. Each remote call is
        /// preceded by a null check or runs inside getxml's try block.
        /// </summary>
        private brasaRia.RemoteService _remoteobj = null;
        /// <summary>
        /// Created here rather than in InitializeComponent and placed on no panel. Its Text comes
        /// from the MasterIp attributes or the saved entry, and it is what the checks and the save
        /// read.
        /// </summary>
        private ComboBox combox_master = new ComboBox();
        /// <summary>
        /// Like combox_master, built outside InitializeComponent and placed on no panel. It is
        /// filled from the Port attributes or the saved entry.
        /// </summary>
        private TextBox txt_port = new TextBox();
        /// <summary>
        /// Source of the skin images, fonts, icon and the normal/hover picture pairs. Form1_Load
        /// and the mouse-over handlers copy from it.
        /// </summary>
        private ImgForm img = new ImgForm();
        private PictureBox pic_exit;
        private Label lab_exit;
        private PictureBox pic_logo;
        private PictureBox pic_next;
        private PictureBox pic_cancel;
        private PictureBox pic_up;
        /// <summary>
        /// Drag state shared by the three panel1 mouse handlers: the form position and the cursor
        /// position at the press, plus whether a left-button drag is in progress.
        /// </summary>
        private Point FormLocation;
        private Point mouseOffset;
        private bool isMouseDown = false;
        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The visible Next, Cancel and previous-step controls are the picture
        /// boxes in panel6. The btn_ and button1 buttons are created hidden and share their click
        /// handlers. The images loaded from resources here are replaced in Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_lookremote = new System.Windows.Forms.Button();
            this.txt_remotepath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Lab_ModTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.pic_exit = new System.Windows.Forms.PictureBox();
            this.lab_exit = new System.Windows.Forms.Label();
            this.pic_logo = new System.Windows.Forms.PictureBox();
            this.pic_next = new System.Windows.Forms.PictureBox();
            this.pic_cancel = new System.Windows.Forms.PictureBox();
            this.pic_up = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).BeginInit();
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
            this.panel2.Controls.Add(this.btn_lookremote);
            this.panel2.Controls.Add(this.txt_remotepath);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 118);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 301);
            this.panel2.TabIndex = 5;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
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
            // txt_remotepath
            // 
            this.txt_remotepath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_remotepath.Location = new System.Drawing.Point(117, 16);
            this.txt_remotepath.Name = "txt_remotepath";
            this.txt_remotepath.Size = new System.Drawing.Size(361, 21);
            this.txt_remotepath.TabIndex = 23;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(54, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 22;
            this.label7.Text = "保存路径:";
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
            this.panel6.Location = new System.Drawing.Point(384, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(447, 45);
            this.panel6.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(14, 9);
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
            this.btn_Cancel.Location = new System.Drawing.Point(232, 9);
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
            this.btn_Next.Location = new System.Drawing.Point(123, 9);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(103, 29);
            this.btn_Next.TabIndex = 0;
            this.btn_Next.Text = "下一步(&N)";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Visible = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // pic_exit
            // 
            this.pic_exit.BackColor = System.Drawing.Color.Transparent;
            this.pic_exit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_exit.Image = ((System.Drawing.Image)(resources.GetObject("pic_exit.Image")));
            this.pic_exit.Location = new System.Drawing.Point(765, 6);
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
            this.lab_exit.Location = new System.Drawing.Point(791, 13);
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
            this.pic_logo.Location = new System.Drawing.Point(11, 7);
            this.pic_logo.Name = "pic_logo";
            this.pic_logo.Size = new System.Drawing.Size(25, 24);
            this.pic_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_logo.TabIndex = 28;
            this.pic_logo.TabStop = false;
            // 
            // pic_next
            // 
            this.pic_next.BackColor = System.Drawing.Color.Transparent;
            this.pic_next.Image = ((System.Drawing.Image)(resources.GetObject("pic_next.Image")));
            this.pic_next.Location = new System.Drawing.Point(191, 6);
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
            this.pic_cancel.Location = new System.Drawing.Point(314, 6);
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
            this.pic_up.Location = new System.Drawing.Point(68, 6);
            this.pic_up.Name = "pic_up";
            this.pic_up.Size = new System.Drawing.Size(117, 32);
            this.pic_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_up.TabIndex = 14;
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
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Checks run in order: client IP, port, path, then the service connection. The first
        /// failure shows a message and returns with the form still open. Once all checks pass, the
        /// form closes even if the save reports an error, because the message box comes before
        /// Close.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            string error = "";
            // 2判断
            if (this.combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;
            }
            if (this.txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
           
            if (this.txt_remotepath.Text.Trim() == "")
            {
                MessageBox.Show("请选择目标路径!", "信息提示");
                return;
            }

            if (this._remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }
            // 3执行
            string tosavedirpath;
            string tosaveroot;

            // Trimmed here, so spaces around a path chosen or typed do not reach the saved
            // RemoteDir attribute.
            tosavedirpath = this.txt_remotepath.Text.Trim();
            // SaveRoot is always written as "0". The SaveRoot.init and SaveRoot.relev values read
            // at load never reach the saved parameters.
            tosaveroot = "0";

           
          
            // An edit run updates the existing element whose Id matches FunID. If no match is
            // found, or getxml fails and returns null, the code falls through and appends a new
            // "fun" node instead.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                _remoteobj.EditAttrFromAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"),
                "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "RemoteDir", "SaveRoot" },
                new string[] { this.combox_master.Text.Trim(), this.txt_port.Text.Trim(), tosavedirpath, tosaveroot }, ref error);
                // The step reports its outcome on standard output: the run flag when editing,
                // "complete" when it creates a node; a failed save reports nothing.
                if (error.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + error, "信息提示");
            }
            else
            {
                // Appends a fun element under /para with Id first. The name and value arrays each
                // hold five entries paired by position, and FunID is trimmed before it is written.
                _remoteobj.CreateNodeValue(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"),
                    "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp", "Port", "RemoteDir", "SaveRoot" }, new string[] { Program.propara.FunID.Trim(), this.combox_master.Text.Trim(), this.txt_port.Text.Trim(), tosavedirpath, tosaveroot }, ref error);
                if (error.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + error, "信息提示");
            }
           
            // 4关闭
            Close();
        }

        /// <summary>
        /// Steps run in a fixed order: skin, title, connection, field defaults, saved values and
        /// then the automatic submit. Each later step reads what the earlier ones set.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // These ImgForm assignments replace the designer resource images, so the skin is
            // decided by ImgForm at run time.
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

            // Hide is called here, in Load. The automatic submit further down relies on the form
            // already being hidden.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }
            // GetAttribute gives an empty string when ModTitle is missing, so both the window
            // caption and the header label are then blank.
            string ModTitle = Program.UiParaOuterXml.GetAttribute("ModTitle");
            this.Text = ModTitle.Trim();
            Lab_ModTitle.Text = ModTitle.Trim();
            
            // 连接服务
            string error;
            error = "";
            // Any connection error text is not checked here. A null service is caught later by
            // btn_Next_Click, and btn_Cancel_Click skips its deletes when the service is null.
            this._remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort,
                 ref error);
            
            string InitmasterValue = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
           string RelevmasterValue = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            // Each field applies the same precedence. A non-empty relev value is used and locks
            // the control, otherwise the init value is used.
            this.SetCtlValue(this.combox_master, InitmasterValue, RelevmasterValue);
            string InitportValue = Program.UiParaOuterXml.GetAttribute("Port.init");
            string RelevportValue = Program.UiParaOuterXml.GetAttribute("Port.relev");
            this.SetCtlValue(this.txt_port, InitportValue, RelevportValue);
            string InitremotepathValue = Program.UiParaOuterXml.GetAttribute("RemoteDir.init");
            string RelevremotepathValue = Program.UiParaOuterXml.GetAttribute("RemoteDir.relev");
            this.SetCtlValue(this.txt_remotepath, InitremotepathValue, RelevremotepathValue);
            string InitsaverootValue = Program.UiParaOuterXml.GetAttribute("SaveRoot.init");
            string RelevsaverootValue = Program.UiParaOuterXml.GetAttribute("SaveRoot.relev");

            // Saved values override the init/relev defaults set just above. They also override
            // locked relev values, although the control stays disabled.
            if (Program.propara.RunFlag == "edit")
            {
                XmlElement paraxml;
                // getxml asks the service a second time during a hidden edit run, because
                // btn_Next_Click calls it again before choosing edit or append.
                paraxml = getxml();
                if (paraxml != null)
                {
                    combox_master.Text = paraxml.GetAttribute("MasterIp").Trim();
                    txt_port.Text = paraxml.GetAttribute("Port").Trim();
                    txt_remotepath.Text = paraxml.GetAttribute("RemoteDir").Trim();
                }
            }

            // When the step runs hidden, Next is triggered automatically. This must stay after the
            // connection attempt and after the fields are filled, or the checks in btn_Next_Click
            // see empty values. A failed check still opens a message box and returns without
            // closing the form.
            if (Program.ExeDisplay == "false")
            {
                btn_Next_Click(null, null);
            }
 
        }

        /// <summary>
        /// Returns the element whose trimmed Id equals FunID, or null if none matches. Any failure,
        /// including a null _remoteobj, is logged and also yields null.
        /// </summary>
        private XmlElement getxml()
        {
            XmlElement fun_el = null;
            string error = "";
            try
            {
                // Each item in the returned list is turned into text with ToString and parsed as
                // its own XML document.
                System.Collections.ArrayList funList = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para",
                     ref error);
                for(int funindex=0; funindex<funList.Count;++funindex)
                {
                    XmlDocument itemxml = new XmlDocument();
                    // A malformed item makes LoadXml throw. The catch below then ends the search
                    // and null is returned, even if a later item would have matched.
                    itemxml.LoadXml(funList[funindex].ToString());
                    XmlElement itemnode = itemxml.DocumentElement;
                    string Id = itemnode.GetAttribute("Id");
                    // Both sides are trimmed, so an Id of " 7" matches a FunID of "7". The first
                    // match ends the loop.
                    if(Id.Trim()==Program.propara.FunID.Trim())
                    {
                        fun_el = itemnode;
                        break;
                    }

                }

            }
            catch (System.Exception ex)
            {

                // The full exception text is logged under the current UserId. The caller only sees
                // null.
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);
            }

            return fun_el;



        }

        /// <summary>
        /// A non-empty relev value wins and locks the control. Otherwise the init value is used.
        /// GetAttribute returns an empty string for a missing attribute, so Trim is never called on
        /// null here.
        /// </summary>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctl.Text = InitValue.Trim();
        }
        /// <summary>
        /// Applies the relev-over-init rule of SetCtlValue to a check box and locks it when relev
        /// is set.
        /// </summary>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            // The starting "0" is always replaced by one of the two branches below.
            string ctlvalue = "0";
            if (RelevValue.Trim() != "")
            {
                ctlvalue = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctlvalue = InitValue.Trim();

            // Only the exact value "1" checks the box. An empty or any other value leaves it
            // unchecked.
            if (ctlvalue == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;

        }
        /// <summary>
        /// Applies the relev-over-init rule to a list box, where the chosen value holds several
        /// items joined by zaltaToseparate.userapp_sp1.
        /// </summary>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string ctlvalue = "";
            if (RelevValue.Trim() != "")
            {
                ctlvalue = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                ctlvalue = InitValue.Trim();
            string[] items;
            // Empty segments are dropped, so "a" + separator + separator + "b" adds two items. New
            // items are appended, and existing entries are not cleared.
            items = ctlvalue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                listctl.Items.Add(items[i].Trim());
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Only a new task has its task file and parameter file deleted. An edit run leaves
            // both in place. The exit picture, exit label and cancel picture also route here.
            if (Program.propara.RunFlag != "edit" && _remoteobj != null)
            {
                string error = "";
                // Pathxml is the task file and ParaPathxml is its parameter file. Both sit in the
                // same Task folder, and they differ only by the .Para suffix.
                string Pathxml = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string ParaPathxml = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");

                // Both deletes share one error variable and nothing reads it afterwards, so the
                // second delete runs whatever the first one reports.
                _remoteobj.DelFile(Pathxml, ref error);
                _remoteobj.DelFile(ParaPathxml, ref error);
            }
            // "cancel" is written in every case, including edit runs and runs where the service
            // never connected.
            Console.Write("cancel");
            Close();
        }

        /// <summary>
        /// Opens the remote directory browser for the current IP and port. Both are checked first
        /// because RemoteDirForm is given them before it opens.
        /// </summary>
        private void btn_lookremote_Click(object sender, EventArgs e)
        {
            RemoteDirForm remoteDir;
            if (this.combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择服务端IP!", "信息提示");
                return;
            }
            if (this.txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            remoteDir = new RemoteDirForm();
            remoteDir.ip = this.combox_master.Text.Trim();
            remoteDir.port = this.txt_port.Text.Trim();
            // ShowDialog is modal, so pathlist is read only after the user closes the browser.
            remoteDir.ShowDialog();
            // Only the first selected path is used. Closing the dialog with nothing selected
            // clears any path entered before.
            if (remoteDir.pathlist.Count > 0)
            {
                this.txt_remotepath.Text = remoteDir.pathlist[0].ToString().Trim();
            }
            else
                this.txt_remotepath.Text = "";
        }

        /// <summary>
        /// Reached from the visible pic_up as well as the hidden button1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Requests the previous step on standard output instead of saving anything.
            Console.Write("upstep[1*sp*1]SavePath.exe[1*sp*1]edit");
            Close();
        }

        /// <summary>
        /// Empty handler wired to panel2.Paint in InitializeComponent. Removing the method also
        /// requires removing that subscription.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

      

        #region 标签变色Mouse事件

        /// <summary>
        /// Each picture button has a normal _1 image and a hover _2 image. MouseMove sets the hover
        /// image on every movement over the picture, and MouseLeave restores the normal image.
        /// </summary>
        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
            pic_next.Image = img.pic_next_1.Image;
        }

        /// <summary>
        /// Hover image for Next.
        /// </summary>
        private void pic_next_MouseMove(object sender, MouseEventArgs e)
        {
            pic_next.Image = img.pic_next_2.Image;
        }

        private void pic_cancel_MouseLeave(object sender, EventArgs e)
        {
            pic_cancel.Image = img.pic_cancel_1.Image;
        }

        /// <summary>
        /// Hover image for Cancel. pic_cancel_MouseLeave restores pic_cancel_1.
        /// </summary>
        private void pic_cancel_MouseMove(object sender, MouseEventArgs e)
        {
            pic_cancel.Image = img.pic_cancel_2.Image;
        }

        private void pic_up_MouseLeave(object sender, EventArgs e)
        {
            pic_up.Image = img.pic_up_1.Image;
        }
        /// <summary>
        /// Hover image for the previous-step picture. pic_up_MouseLeave restores pic_up_1.
        /// </summary>
        private void pic_up_MouseMove(object sender, MouseEventArgs e)
        {
            pic_up.Image = img.pic_up_2.Image;
        }

        #endregion

        #region 鼠标移动
        /// <summary>
        /// Only the left button starts a drag. Other buttons leave isMouseDown unchanged.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isMouseDown = true;
                this.FormLocation = Location;
                // Both the form location and the cursor are captured in screen coordinates when
                // the button is pressed. Later moves are measured against these two points.
                this.mouseOffset = Control.MousePosition;
            }
        }

        /// <summary>
        /// Releasing any button ends the drag, so later moves over panel1 no longer reposition the
        /// form.
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseDown)
            {
                int offsetX = 0;
                int offsetY = 0;
                // Control.MousePosition is in screen coordinates, like the stored mouseOffset and
                // FormLocation, so the three can be compared directly.
                Point point = Control.MousePosition;
                offsetX = this.mouseOffset.X - point.X;
                offsetY = this.mouseOffset.Y - point.Y;
                // Example: pressed at (500,300) with the form at (100,50). After the cursor moves
                // to (520,310), the offset is (-20,-10) and the form moves to (120,60).
                Location = new Point(this.FormLocation.X - offsetX, this.FormLocation.Y - offsetY);
            }
        }
        #endregion
    }
}
