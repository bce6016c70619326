namespace DriverMonitorDir
{
    partial class Form1
    {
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
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_looksource;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btn_deldir;
        private System.Windows.Forms.Button btn_adddir;
        private System.Windows.Forms.ListBox list_dir;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_looksavepath;
        private System.Windows.Forms.TextBox txt_savepath;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_looksavepath = new System.Windows.Forms.Button();
            this.txt_savepath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.list_dir = new System.Windows.Forms.ListBox();
            this.btn_deldir = new System.Windows.Forms.Button();
            this.btn_adddir = new System.Windows.Forms.Button();
            this.btn_looksource = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btn_help = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_looksavepath);
            this.panel2.Controls.Add(this.txt_savepath);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label2);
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
            // btn_looksavepath
            // 
            this.btn_looksavepath.Location = new System.Drawing.Point(481, 127);
            this.btn_looksavepath.Name = "btn_looksavepath";
            this.btn_looksavepath.Size = new System.Drawing.Size(75, 23);
            this.btn_looksavepath.TabIndex = 33;
            this.btn_looksavepath.Text = "浏览...";
            this.btn_looksavepath.UseVisualStyleBackColor = true;
            this.btn_looksavepath.Click += new System.EventHandler(this.btn_looksavepath_Click);
            // 
            // txt_savepath
            // 
            this.txt_savepath.Location = new System.Drawing.Point(113, 127);
            this.txt_savepath.Name = "txt_savepath";
            this.txt_savepath.Size = new System.Drawing.Size(361, 21);
            this.txt_savepath.TabIndex = 32;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(48, 132);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 31;
            this.label7.Text = "存储路径:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "监控目录列表:";
            // 
            // list_dir
            // 
            this.list_dir.FormattingEnabled = true;
            this.list_dir.ItemHeight = 12;
            this.list_dir.Location = new System.Drawing.Point(113, 33);
            this.list_dir.Name = "list_dir";
            this.list_dir.Size = new System.Drawing.Size(605, 88);
            this.list_dir.TabIndex = 20;
            // 
            // btn_deldir
            // 
            this.btn_deldir.Location = new System.Drawing.Point(643, 6);
            this.btn_deldir.Name = "btn_deldir";
            this.btn_deldir.Size = new System.Drawing.Size(75, 23);
            this.btn_deldir.TabIndex = 19;
            this.btn_deldir.Text = "删除";
            this.btn_deldir.UseVisualStyleBackColor = true;
            this.btn_deldir.Click += new System.EventHandler(this.btn_deldir_Click);
            // 
            // btn_adddir
            // 
            this.btn_adddir.Location = new System.Drawing.Point(562, 6);
            this.btn_adddir.Name = "btn_adddir";
            this.btn_adddir.Size = new System.Drawing.Size(75, 23);
            this.btn_adddir.TabIndex = 18;
            this.btn_adddir.Text = "添加";
            this.btn_adddir.UseVisualStyleBackColor = true;
            this.btn_adddir.Click += new System.EventHandler(this.btn_adddir_Click);
            // 
            // btn_looksource
            // 
            this.btn_looksource.Location = new System.Drawing.Point(481, 6);
            this.btn_looksource.Name = "btn_looksource";
            this.btn_looksource.Size = new System.Drawing.Size(75, 23);
            this.btn_looksource.TabIndex = 17;
            this.btn_looksource.Text = "浏览...";
            this.btn_looksource.UseVisualStyleBackColor = true;
            this.btn_looksource.Click += new System.EventHandler(this.btn_looksource_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(113, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(361, 21);
            this.textBox1.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(41, 10);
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
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
