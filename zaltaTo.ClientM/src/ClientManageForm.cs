/*
 * A window for managing clients, built on one CommClass instance. The list and delete buttons hand
 * the whole job to CommClass. The host-resource button takes the text of the first selected list
 * item and asks CommClass for that host's resources on the center service port. It then shows the
 * result, followed by any error text, in one message box.
 */
using System;
using System.Windows.Forms;
using zaltaToProPara;
using zaltaTo.LicenseM;

namespace zaltaTo.ClientM
{
    /// <summary>
    /// 客户端管理：列出用户的客户端，删除选中的客户端，查看主机资源
    /// </summary>
    public class ClientManageForm : Form
    {
        CommClass comm = new CommClass();

        public ClientManageForm(ProParaClass _para)
        {
            // Program.propara is set before InitializeComponent, so the process-wide parameters
            // hold this form's values before any CommClass call needs them.
            Program.propara = _para;
            InitializeComponent();
        }

        private void btn_list_Click(object sender, EventArgs e)
        {
            comm.loadClientList();
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
            comm.delClient();
        }

        private void btn_source_Click(object sender, EventArgs e)
        {
            // With nothing selected, SelectedItems[0] would throw, so the form warns and returns
            // instead.
            if (listView1.SelectedItems.Count <= 0)
            {
                MessageBox.Show("请选择客户端!", "信息提示");
                return;
            }
            string error = "";
            // The error starts empty and is appended to the result, so a clean call shows only the
            // result.
            string result = comm.getCoreServerSource(listView1.SelectedItems[0].Text, Program.propara.CenterServicePort, ref error);
            MessageBox.Show(result + error, "主机资源");
        }

        #region Windows 窗体设计器生成的代码

        private Panel panel1;
        private Panel panel2;
        private ListView listView1;
        private Button btn_list;
        private Button btn_del;
        private Button btn_source;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.listView1 = new ListView();
            this.btn_list = new Button();
            this.btn_del = new Button();
            this.btn_source = new Button();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_list);
            this.panel1.Controls.Add(this.btn_del);
            this.panel1.Controls.Add(this.btn_source);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(500, 40);
            // 
            // btn_list
            // 
            this.btn_list.Location = new System.Drawing.Point(10, 8);
            this.btn_list.Size = new System.Drawing.Size(90, 25);
            this.btn_list.Text = "客户端列表";
            this.btn_list.Click += new EventHandler(this.btn_list_Click);
            // 
            // btn_del
            // 
            this.btn_del.Location = new System.Drawing.Point(110, 8);
            this.btn_del.Size = new System.Drawing.Size(90, 25);
            this.btn_del.Text = "删除客户端";
            this.btn_del.Click += new EventHandler(this.btn_del_Click);
            // 
            // btn_source
            // 
            this.btn_source.Location = new System.Drawing.Point(210, 8);
            this.btn_source.Size = new System.Drawing.Size(90, 25);
            this.btn_source.Text = "主机资源";
            this.btn_source.Click += new EventHandler(this.btn_source_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listView1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // listView1
            // 
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.Name = "listView1";
            this.listView1.View = View.List;
            // 
            // ClientManageForm
            // 
            this.ClientSize = new System.Drawing.Size(500, 360);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ClientManageForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "客户端管理";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
