namespace WinBackupSetRead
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
            this.txt_timpoint = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label10 = new System.Windows.Forms.Label();
            this.lab_timepoint = new System.Windows.Forms.Label();
            this.txt_path = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.btn_conntest = new System.Windows.Forms.Button();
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
            this.panel2.Controls.Add(this.txt_timpoint);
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
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(322, 267);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(59, 12);
            this.label17.TabIndex = 136;
            this.label17.Text = "选择时间:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(115, 266);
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
            this.txt_stepxs.Location = new System.Drawing.Point(177, 263);
            this.txt_stepxs.Name = "txt_stepxs";
            this.txt_stepxs.Size = new System.Drawing.Size(139, 21);
            this.txt_stepxs.TabIndex = 134;
            // 
            // txt_timepointxs
            // 
            this.txt_timepointxs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_timepointxs.Enabled = false;
            this.txt_timepointxs.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_timepointxs.Location = new System.Drawing.Point(382, 262);
            this.txt_timepointxs.Name = "txt_timepointxs";
            this.txt_timepointxs.Size = new System.Drawing.Size(139, 21);
            this.txt_timepointxs.TabIndex = 133;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(537, 126);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(59, 12);
            this.label15.TabIndex = 132;
            this.label15.Text = "备份步数:";
            // 
            // lab_step
            // 
            this.lab_step.AutoSize = true;
            this.lab_step.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lab_step.Location = new System.Drawing.Point(594, 127);
            this.lab_step.Name = "lab_step";
            this.lab_step.Size = new System.Drawing.Size(17, 12);
            this.lab_step.TabIndex = 131;
            this.lab_step.Text = "无";
            // 
            // btn_xs
            // 
            this.btn_xs.BackColor = System.Drawing.Color.White;
            this.btn_xs.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_xs.Location = new System.Drawing.Point(507, 98);
            this.btn_xs.Name = "btn_xs";
            this.btn_xs.Size = new System.Drawing.Size(95, 21);
            this.btn_xs.TabIndex = 130;
            this.btn_xs.Text = "搜索";
            this.btn_xs.UseVisualStyleBackColor = false;
            this.btn_xs.Click += new System.EventHandler(this.btn_xs_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(310, 101);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(59, 16);
            this.radioButton2.TabIndex = 129;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "时间点";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // txt_step
            // 
            this.txt_step.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_step.Enabled = false;
            this.txt_step.Location = new System.Drawing.Point(170, 98);
            this.txt_step.Name = "txt_step";
            this.txt_step.Size = new System.Drawing.Size(134, 21);
            this.txt_step.TabIndex = 128;
            this.txt_step.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_step_KeyPress);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(121, 101);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(47, 16);
            this.radioButton1.TabIndex = 127;
            this.radioButton1.Text = "步数";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(52, 101);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 12);
            this.label14.TabIndex = 126;
            this.label14.Text = "恢复搜索:";
            this.label14.Visible = false;
            // 
            // txt_timpoint
            // 
            this.txt_timpoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_timpoint.Enabled = false;
            this.txt_timpoint.Location = new System.Drawing.Point(369, 98);
            this.txt_timpoint.Name = "txt_timpoint";
            this.txt_timpoint.Size = new System.Drawing.Size(134, 21);
            this.txt_timpoint.TabIndex = 125;
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(113, 126);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(422, 132);
            this.listView1.TabIndex = 124;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "步数";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "时间点";
            this.columnHeader2.Width = 200;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(537, 153);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 12);
            this.label10.TabIndex = 123;
            this.label10.Text = "参考时间:";
            // 
            // lab_timepoint
            // 
            this.lab_timepoint.AutoSize = true;
            this.lab_timepoint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lab_timepoint.Location = new System.Drawing.Point(594, 153);
            this.lab_timepoint.Name = "lab_timepoint";
            this.lab_timepoint.Size = new System.Drawing.Size(17, 12);
            this.lab_timepoint.TabIndex = 122;
            this.lab_timepoint.Text = "无";
            // 
            // txt_path
            // 
            this.txt_path.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_path.Location = new System.Drawing.Point(226, 13);
            this.txt_path.Name = "txt_path";
            this.txt_path.ReadOnly = true;
            this.txt_path.Size = new System.Drawing.Size(410, 21);
            this.txt_path.TabIndex = 58;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 40);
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
            this.checkedListBox1.Location = new System.Drawing.Point(113, 39);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(686, 50);
            this.checkedListBox1.TabIndex = 53;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.Click += new System.EventHandler(this.checkedListBox1_Click);
            // 
            // btn_conntest
            // 
            this.btn_conntest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_conntest.Location = new System.Drawing.Point(113, 11);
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
            this.Lab_ModTitle.Location = new System.Drawing.Point(38, 53);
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
            this.panel6.Location = new System.Drawing.Point(387, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(444, 45);
            this.panel6.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(26, 6);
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
            this.btn_Cancel.Location = new System.Drawing.Point(244, 6);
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
            this.btn_Next.Location = new System.Drawing.Point(135, 6);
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
            this.pic_next.Location = new System.Drawing.Point(194, 6);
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
            this.pic_cancel.Location = new System.Drawing.Point(317, 6);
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
            this.pic_up.Location = new System.Drawing.Point(71, 6);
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
      
        private System.Windows.Forms.TextBox txt_path;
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
        private System.Windows.Forms.PictureBox pic_exit;
        private System.Windows.Forms.Label lab_exit;
        private System.Windows.Forms.PictureBox pic_logo;
        private System.Windows.Forms.PictureBox pic_next;
        private System.Windows.Forms.PictureBox pic_cancel;
        private System.Windows.Forms.PictureBox pic_up;

    }
}
