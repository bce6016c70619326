namespace SendFiles
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.checkbox_senddel = new System.Windows.Forms.CheckBox();
            this.checkbox_dzfile = new System.Windows.Forms.CheckBox();
            this.btn_lookremote = new System.Windows.Forms.Button();
            this.checkbox_saveroot = new System.Windows.Forms.CheckBox();
            this.txt_remotepath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.list_file = new System.Windows.Forms.ListBox();
            this.btn_deldir = new System.Windows.Forms.Button();
            this.btn_adddir = new System.Windows.Forms.Button();
            this.btn_looksource = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Lab_ModTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.pic_next = new System.Windows.Forms.PictureBox();
            this.pic_cancel = new System.Windows.Forms.PictureBox();
            this.pic_up = new System.Windows.Forms.PictureBox();
            this.pic_exit = new System.Windows.Forms.PictureBox();
            this.lab_exit = new System.Windows.Forms.Label();
            this.pic_logo = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.checkbox_senddel);
            this.panel2.Controls.Add(this.checkbox_dzfile);
            this.panel2.Controls.Add(this.btn_lookremote);
            this.panel2.Controls.Add(this.checkbox_saveroot);
            this.panel2.Controls.Add(this.txt_remotepath);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.list_file);
            this.panel2.Controls.Add(this.btn_deldir);
            this.panel2.Controls.Add(this.btn_adddir);
            this.panel2.Controls.Add(this.btn_looksource);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 118);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 301);
            this.panel2.TabIndex = 5;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button2.Location = new System.Drawing.Point(562, 14);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(113, 23);
            this.button2.TabIndex = 31;
            this.button2.Text = "加载文件列表...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // checkbox_senddel
            // 
            this.checkbox_senddel.AutoSize = true;
            this.checkbox_senddel.Location = new System.Drawing.Point(113, 183);
            this.checkbox_senddel.Name = "checkbox_senddel";
            this.checkbox_senddel.Size = new System.Drawing.Size(150, 16);
            this.checkbox_senddel.TabIndex = 30;
            this.checkbox_senddel.Text = "发送文件后,删除源文件";
            this.checkbox_senddel.UseVisualStyleBackColor = true;
            this.checkbox_senddel.Visible = false;
            // 
            // checkbox_dzfile
            // 
            this.checkbox_dzfile.AutoSize = true;
            this.checkbox_dzfile.Location = new System.Drawing.Point(113, 161);
            this.checkbox_dzfile.Name = "checkbox_dzfile";
            this.checkbox_dzfile.Size = new System.Drawing.Size(192, 16);
            this.checkbox_dzfile.TabIndex = 28;
            this.checkbox_dzfile.Text = "支持独占文件(被打开占用文件)";
            this.checkbox_dzfile.UseVisualStyleBackColor = true;
            this.checkbox_dzfile.Visible = false;
            // 
            // btn_lookremote
            // 
            this.btn_lookremote.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_lookremote.Location = new System.Drawing.Point(481, 131);
            this.btn_lookremote.Name = "btn_lookremote";
            this.btn_lookremote.Size = new System.Drawing.Size(75, 23);
            this.btn_lookremote.TabIndex = 25;
            this.btn_lookremote.Text = "浏览...";
            this.btn_lookremote.UseVisualStyleBackColor = true;
            this.btn_lookremote.Click += new System.EventHandler(this.btn_lookremote_Click);
            // 
            // checkbox_saveroot
            // 
            this.checkbox_saveroot.AutoSize = true;
            this.checkbox_saveroot.Location = new System.Drawing.Point(562, 135);
            this.checkbox_saveroot.Name = "checkbox_saveroot";
            this.checkbox_saveroot.Size = new System.Drawing.Size(132, 16);
            this.checkbox_saveroot.TabIndex = 24;
            this.checkbox_saveroot.Text = "保存在目标路径根级";
            this.checkbox_saveroot.UseVisualStyleBackColor = true;
            this.checkbox_saveroot.Visible = false;
            // 
            // txt_remotepath
            // 
            this.txt_remotepath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_remotepath.Location = new System.Drawing.Point(113, 133);
            this.txt_remotepath.Name = "txt_remotepath";
            this.txt_remotepath.Size = new System.Drawing.Size(361, 21);
            this.txt_remotepath.TabIndex = 23;
            this.txt_remotepath.TextChanged += new System.EventHandler(this.txt_remotepath_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(50, 138);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 22;
            this.label7.Text = "目标路径:";
            // 
            // list_file
            // 
            this.list_file.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.list_file.FormattingEnabled = true;
            this.list_file.ItemHeight = 12;
            this.list_file.Location = new System.Drawing.Point(113, 40);
            this.list_file.Name = "list_file";
            this.list_file.Size = new System.Drawing.Size(643, 86);
            this.list_file.TabIndex = 20;
            // 
            // btn_deldir
            // 
            this.btn_deldir.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_deldir.Location = new System.Drawing.Point(681, 14);
            this.btn_deldir.Name = "btn_deldir";
            this.btn_deldir.Size = new System.Drawing.Size(75, 23);
            this.btn_deldir.TabIndex = 19;
            this.btn_deldir.Text = "删除";
            this.btn_deldir.UseVisualStyleBackColor = true;
            this.btn_deldir.Click += new System.EventHandler(this.btn_deldir_Click);
            // 
            // btn_adddir
            // 
            this.btn_adddir.Location = new System.Drawing.Point(707, 154);
            this.btn_adddir.Name = "btn_adddir";
            this.btn_adddir.Size = new System.Drawing.Size(75, 23);
            this.btn_adddir.TabIndex = 18;
            this.btn_adddir.Text = "添加";
            this.btn_adddir.UseVisualStyleBackColor = true;
            this.btn_adddir.Visible = false;
            this.btn_adddir.Click += new System.EventHandler(this.btn_adddir_Click);
            // 
            // btn_looksource
            // 
            this.btn_looksource.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_looksource.Location = new System.Drawing.Point(481, 13);
            this.btn_looksource.Name = "btn_looksource";
            this.btn_looksource.Size = new System.Drawing.Size(75, 23);
            this.btn_looksource.TabIndex = 17;
            this.btn_looksource.Text = "浏览...";
            this.btn_looksource.UseVisualStyleBackColor = true;
            this.btn_looksource.Click += new System.EventHandler(this.btn_looksource_Click);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(113, 13);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(361, 21);
            this.textBox1.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "源文件路径:";
            // 
            // Lab_ModTitle
            // 
            this.Lab_ModTitle.AutoSize = true;
            this.Lab_ModTitle.BackColor = System.Drawing.Color.Transparent;
            this.Lab_ModTitle.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Lab_ModTitle.ForeColor = System.Drawing.Color.White;
            this.Lab_ModTitle.Location = new System.Drawing.Point(34, 56);
            this.Lab_ModTitle.Name = "Lab_ModTitle";
            this.Lab_ModTitle.Size = new System.Drawing.Size(497, 35);
            this.Lab_ModTitle.TabIndex = 14;
            this.Lab_ModTitle.Text = "请选择应用的客户端及远程IP";
            this.Lab_ModTitle.Click += new System.EventHandler(this.Lab_ModTitle_Click);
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
            this.panel6.Location = new System.Drawing.Point(456, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(375, 45);
            this.panel6.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(40, 8);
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
            this.btn_Cancel.Location = new System.Drawing.Point(258, 8);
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
            this.btn_Next.Location = new System.Drawing.Point(149, 8);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(103, 29);
            this.btn_Next.TabIndex = 0;
            this.btn_Next.Text = "下一步(&N)";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Visible = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // pic_next
            // 
            this.pic_next.BackColor = System.Drawing.Color.Transparent;
            this.pic_next.Image = ((System.Drawing.Image)(resources.GetObject("pic_next.Image")));
            this.pic_next.Location = new System.Drawing.Point(129, 6);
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
            this.pic_cancel.Location = new System.Drawing.Point(252, 6);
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
            this.pic_up.Location = new System.Drawing.Point(6, 6);
            this.pic_up.Name = "pic_up";
            this.pic_up.Size = new System.Drawing.Size(117, 32);
            this.pic_up.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_up.TabIndex = 11;
            this.pic_up.TabStop = false;
            this.pic_up.MouseLeave += new System.EventHandler(this.pic_up_MouseLeave);
            this.pic_up.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_up_MouseMove);
            this.pic_up.Click += new System.EventHandler(this.button1_Click);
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
            this.lab_exit.Location = new System.Drawing.Point(791, 13);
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
            this.pic_logo.Location = new System.Drawing.Point(11, 7);
            this.pic_logo.Name = "pic_logo";
            this.pic_logo.Size = new System.Drawing.Size(25, 24);
            this.pic_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_logo.TabIndex = 25;
            this.pic_logo.TabStop = false;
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
            ((System.ComponentModel.ISupportInitialize)(this.pic_next)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_up)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_exit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private brasaRia.RemoteService _remoteobj = null;
        private System.Windows.Forms.ComboBox combox_master = new System.Windows.Forms.ComboBox();
        private System.Windows.Forms.ComboBox combox_remote = new System.Windows.Forms.ComboBox();
        private System.Windows.Forms.TextBox txt_port = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_RemoteMethod = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_LocalBuffer = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_TaskErrorStop = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_CheckType = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_RemoteCheckMethod = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_CheckON = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txt_ReConnectTime = new System.Windows.Forms.TextBox();
        private zaltaToimg.ImgForm img = new zaltaToimg.ImgForm(); 
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label Lab_ModTitle;
        private System.Windows.Forms.Panel panel1;
      
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Next;
        
        private System.Windows.Forms.Button btn_looksource;
        private System.Windows.Forms.TextBox textBox1;
     

        private System.Windows.Forms.Label label1;
       

        private System.Windows.Forms.Button btn_deldir;
        private System.Windows.Forms.Button btn_adddir;
        
        private System.Windows.Forms.TextBox txt_remotepath;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btn_lookremote;
        private System.Windows.Forms.CheckBox checkbox_saveroot;
        private System.Windows.Forms.ListBox list_file;
        private System.Windows.Forms.CheckBox checkbox_dzfile;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pic_next;
        private System.Windows.Forms.PictureBox pic_cancel;
        private System.Windows.Forms.PictureBox pic_up;
        private System.Windows.Forms.CheckBox checkbox_senddel;
       
        private System.Windows.Forms.PictureBox pic_exit;
        private System.Windows.Forms.Label lab_exit;
        private System.Windows.Forms.PictureBox pic_logo;
        private System.Windows.Forms.Button button2;
    }
}
