/*
 * Shows a checkable list of the files that a remote service reports for one folder on one host,
 * and records whether the user confirmed. The caller sets masterip and sourcepath before the form
 * loads, then reads ok and the checked items of checkedListBox1 after it closes.
 */
using System;
using System.Windows.Forms;

namespace SendFiles
{
    /// <summary>
    /// 选择源文件：列出主机 masterip 上 sourcepath 目录中的文件，确定后 ok 为 1，
    /// 勾选的文件在 checkedListBox1 中
    /// </summary>
    public class SelectFilesForm : Form
    {
        public string masterip = "";
        public string sourcepath = "";
        /// <summary>
        /// Set to 1 only by the OK button; closing the form any other way leaves it at 0.
        /// </summary>
        public int ok = 0;

        public SelectFilesForm()
        {
            InitializeComponent();
        }

        private void SelectFilesForm_Load(object sender, EventArgs e)
        {
            Text = "选择文件 - " + masterip + " " + sourcepath;
            string error = "";
            try
            {
                // The connection call and the list call both report problems through error, and an
                // exception is put into the same variable, so a single check after the try covers
                // all three.
                brasaRia.RemoteService remote = Program.remotenet.GetRemoteService(masterip, Program.propara.CenterRemoteServicePort, ref error);
                string files = remote.GetFileList(sourcepath, ref error);
                // File names arrive as one string joined by the shared separator, and empty pieces
                // are dropped.
                foreach (string f in files.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries))
                    checkedListBox1.Items.Add(f);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            if (error.Trim() != "")
                MessageBox.Show("获取文件列表错误!" + error, "信息提示");
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            ok = 1;
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows 窗体设计器生成的代码

        public CheckedListBox checkedListBox1;
        private Panel panel1;
        private Button btn_ok;
        private Button btn_cancel;

        private void InitializeComponent()
        {
            this.checkedListBox1 = new CheckedListBox();
            this.panel1 = new Panel();
            this.btn_ok = new Button();
            this.btn_cancel = new Button();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Dock = DockStyle.Fill;
            this.checkedListBox1.Name = "checkedListBox1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_ok);
            this.panel1.Controls.Add(this.btn_cancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new System.Drawing.Size(400, 40);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(224, 8);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 25);
            this.btn_ok.Text = "确定(&O)";
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(309, 8);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 25);
            this.btn_cancel.Text = "取消(&C)";
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // SelectFilesForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 360);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.panel1);
            this.Name = "SelectFilesForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.SelectFilesForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
