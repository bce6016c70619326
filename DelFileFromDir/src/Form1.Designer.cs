namespace DelFileFromDir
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
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.checkbox_deldir = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.combox_filetype = new System.Windows.Forms.ComboBox();
            this.radio_filetype = new System.Windows.Forms.RadioButton();
            this.radio_zdfile = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.list_files = new System.Windows.Forms.ListBox();
            this.btn_deldir = new System.Windows.Forms.Button();
            this.btn_adddir = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkbox_delbk = new System.Windows.Forms.CheckBox();
            this.btn_lookpath = new System.Windows.Forms.Button();
            this.txt_path = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btn_help = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.radio_filetype);
            this.panel2.Controls.Add(this.radio_zdfile);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.checkbox_delbk);
            this.panel2.Controls.Add(this.btn_lookpath);
            this.panel2.Controls.Add(this.txt_path);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 104);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(831, 301);
            this.panel2.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 35;
            this.label1.Text = "指定文件:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.checkbox_deldir);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.combox_filetype);
            this.groupBox2.Location = new System.Drawing.Point(111, 161);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(611, 64);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(273, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(155, 12);
            this.label9.TabIndex = 34;
            this.label9.Text = "注:不同文件类型用逗号隔开";
            // 
            // checkbox_deldir
            // 
            this.checkbox_deldir.AutoSize = true;
            this.checkbox_deldir.Location = new System.Drawing.Point(9, 42);
            this.checkbox_deldir.Name = "checkbox_deldir";
            this.checkbox_deldir.Size = new System.Drawing.Size(108, 16);
            this.checkbox_deldir.TabIndex = 33;
            this.checkbox_deldir.Text = "支持子目录删除";
            this.checkbox_deldir.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(187, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 12);
            this.label8.TabIndex = 32;
            this.label8.Text = "支持文件类型:";
            // 
            // combox_filetype
            // 
            this.combox_filetype.FormattingEnabled = true;
            this.combox_filetype.Location = new System.Drawing.Point(9, 16);
            this.combox_filetype.Name = "combox_filetype";
            this.combox_filetype.Size = new System.Drawing.Size(172, 20);
            this.combox_filetype.TabIndex = 31;
            this.combox_filetype.Text = "*.*";
            // 
            // radio_filetype
            // 
            this.radio_filetype.AutoSize = true;
            this.radio_filetype.Checked = true;
            this.radio_filetype.Location = new System.Drawing.Point(114, 147);
            this.radio_filetype.Name = "radio_filetype";
            this.radio_filetype.Size = new System.Drawing.Size(107, 16);
            this.radio_filetype.TabIndex = 33;
            this.radio_filetype.TabStop = true;
            this.radio_filetype.Text = "按类型清理方式";
            this.radio_filetype.UseVisualStyleBackColor = true;
            this.radio_filetype.Click += new System.EventHandler(this.radio_filetype_Click);
            // 
            // radio_zdfile
            // 
            this.radio_zdfile.AutoSize = true;
            this.radio_zdfile.Location = new System.Drawing.Point(114, 34);
            this.radio_zdfile.Name = "radio_zdfile";
            this.radio_zdfile.Size = new System.Drawing.Size(227, 16);
            this.radio_zdfile.TabIndex = 32;
            this.radio_zdfile.Text = "指定某个文件清理方式(只填文件名称)";
            this.radio_zdfile.UseVisualStyleBackColor = true;
            this.radio_zdfile.Click += new System.EventHandler(this.radio_zdfile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.list_files);
            this.groupBox1.Controls.Add(this.btn_deldir);
            this.groupBox1.Controls.Add(this.btn_adddir);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Location = new System.Drawing.Point(111, 46);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(611, 99);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            // 
            // list_files
            // 
            this.list_files.FormattingEnabled = true;
            this.list_files.ItemHeight = 12;
            this.list_files.Location = new System.Drawing.Point(9, 41);
            this.list_files.Name = "list_files";
            this.list_files.Size = new System.Drawing.Size(593, 52);
            this.list_files.TabIndex = 26;
            // 
            // btn_deldir
            // 
            this.btn_deldir.Location = new System.Drawing.Point(265, 13);
            this.btn_deldir.Name = "btn_deldir";
            this.btn_deldir.Size = new System.Drawing.Size(75, 23);
            this.btn_deldir.TabIndex = 25;
            this.btn_deldir.Text = "删除";
            this.btn_deldir.UseVisualStyleBackColor = true;
            this.btn_deldir.Click += new System.EventHandler(this.btn_deldir_Click);
            // 
            // btn_adddir
            // 
            this.btn_adddir.Location = new System.Drawing.Point(184, 13);
            this.btn_adddir.Name = "btn_adddir";
            this.btn_adddir.Size = new System.Drawing.Size(75, 23);
            this.btn_adddir.TabIndex = 24;
            this.btn_adddir.Text = "添加";
            this.btn_adddir.UseVisualStyleBackColor = true;
            this.btn_adddir.Click += new System.EventHandler(this.btn_adddir_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(9, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(172, 21);
            this.textBox1.TabIndex = 22;
            // 
            // checkbox_delbk
            // 
            this.checkbox_delbk.AutoSize = true;
            this.checkbox_delbk.Location = new System.Drawing.Point(113, 229);
            this.checkbox_delbk.Name = "checkbox_delbk";
            this.checkbox_delbk.Size = new System.Drawing.Size(120, 16);
            this.checkbox_delbk.TabIndex = 29;
            this.checkbox_delbk.Text = "删除前，备份副本";
            this.checkbox_delbk.UseVisualStyleBackColor = true;
            // 
            // btn_lookpath
            // 
            this.btn_lookpath.Location = new System.Drawing.Point(482, 7);
            this.btn_lookpath.Name = "btn_lookpath";
            this.btn_lookpath.Size = new System.Drawing.Size(75, 23);
            this.btn_lookpath.TabIndex = 25;
            this.btn_lookpath.Text = "浏览...";
            this.btn_lookpath.UseVisualStyleBackColor = true;
            this.btn_lookpath.Click += new System.EventHandler(this.btn_lookremote_Click);
            // 
            // txt_path
            // 
            this.txt_path.Location = new System.Drawing.Point(114, 8);
            this.txt_path.Name = "txt_path";
            this.txt_path.Size = new System.Drawing.Size(361, 21);
            this.txt_path.TabIndex = 23;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(51, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 22;
            this.label7.Text = "清理路径:";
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
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("黑体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(35, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(497, 35);
            this.label6.TabIndex = 14;
            this.label6.Text = "请选择应用的客户端及远程IP";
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
            this.panel1.Controls.Add(this.label6);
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
            this.button1.TabIndex = 2;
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
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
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

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btn_help;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Button btn_lookpath;
        private System.Windows.Forms.TextBox txt_path;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkbox_delbk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox list_files;
        private System.Windows.Forms.Button btn_deldir;
        private System.Windows.Forms.Button btn_adddir;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RadioButton radio_zdfile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkbox_deldir;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox combox_filetype;
        private System.Windows.Forms.RadioButton radio_filetype;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
    }
}
