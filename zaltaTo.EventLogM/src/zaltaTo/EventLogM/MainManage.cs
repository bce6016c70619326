/*
 * A log browser window with a user tree on the left and a query bar with a result list on the
 * right. On load, CommClass fills the tree and the tree is fully expanded. Picking a user node
 * refills the IP and task boxes for that user. The query button sends the date range, IP, user,
 * task and log type text to CommClass.SearchLog, which fills listView1. The export button hands
 * that same list view to ExportLog.
 */
using System;
using System.Windows.Forms;
using zaltaToProPara;

namespace zaltaTo.EventLogM
{
    /// <summary>
    /// 日志管理：左边是用户树，右边按类型、日期、主机、用户、任务查询日志，可导出
    /// </summary>
    public class MainManage : Form
    {
        CommClass comm = new CommClass();

        public MainManage(ProParaClass _para)
        {
            Program.propara = _para;
            InitializeComponent();
        }

        private void MainManage_Load(object sender, EventArgs e)
        {
            // The tree is expanded only after loadUserList has run, so the user nodes it adds are
            // shown open.
            comm.loadUserList();
            treeView1.ExpandAll();
        }

        /// <summary>
        /// 选中用户后列出其客户端和任务
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // User nodes are told apart by a Name starting with "user*". The root, console and
            // users nodes fail this test and leave the boxes unchanged.
            if (!e.Node.Name.StartsWith("user*"))
                return;
            string error = "";
            string user = e.Node.Text;
            com_ip.Items.Clear();
            // Both lists are cleared first, so switching users never mixes their IPs or tasks.
            // Each task entry keeps only the part before the first system_sp2 separator.
            com_ip.Items.AddRange(comm.GetClientIPList(user, ref error));
            com_task.Items.Clear();
            foreach (string task in comm.GetUserTaskList(user, ref error))
                com_task.Items.Add(task.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp2 }, StringSplitOptions.None)[0]);
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            // With no user node selected, for example the console node, the query runs for the
            // logged-in Program.propara.UserId.
            string user = treeView1.SelectedNode != null && treeView1.SelectedNode.Name.StartsWith("user*") ? treeView1.SelectedNode.Text : Program.propara.UserId;
            listView1.Items.Clear();
            // Dates are sent as yyyy-MM-dd text, for example 2024-03-05, and the other filters are
            // trimmed. An empty box is passed on as an empty string.
            comm.SearchLog(listView1, time1.Value.ToString("yyyy-MM-dd"), time2.Value.ToString("yyyy-MM-dd"), com_ip.Text.Trim(), user, com_task.Text.Trim(), com_type.Text.Trim());
        }

        private void btn_export_Click(object sender, EventArgs e)
        {
            comm.ExportLog(listView1);
        }

        #region Windows 窗体设计器生成的代码

        private Panel panel4;
        private TreeView treeView1;
        private Panel panel1;
        private ComboBox com_type;
        private DateTimePicker time1;
        private DateTimePicker time2;
        private ComboBox com_ip;
        private ComboBox com_task;
        private Button btn_search;
        private Button btn_export;
        private ListView listView1;

        private void InitializeComponent()
        {
            this.panel4 = new Panel();
            this.treeView1 = new TreeView();
            this.panel1 = new Panel();
            this.com_type = new ComboBox();
            this.time1 = new DateTimePicker();
            this.time2 = new DateTimePicker();
            this.com_ip = new ComboBox();
            this.com_task = new ComboBox();
            this.btn_search = new Button();
            this.btn_export = new Button();
            this.listView1 = new ListView();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Dock = DockStyle.Left;
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(160, 400);
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Name = "treeView1";
            TreeNode root = this.treeView1.Nodes.Add("日志管理");
            root.Nodes.Add("console", "控制台");
            root.Nodes.Add("users", "用户");
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.com_type);
            this.panel1.Controls.Add(this.time1);
            this.panel1.Controls.Add(this.time2);
            this.panel1.Controls.Add(this.com_ip);
            this.panel1.Controls.Add(this.com_task);
            this.panel1.Controls.Add(this.btn_search);
            this.panel1.Controls.Add(this.btn_export);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(560, 70);
            // 
            // com_type
            // 
            this.com_type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.com_type.Items.AddRange(new object[] { "控制台", "客户端", "用户日志" });
            this.com_type.Location = new System.Drawing.Point(10, 8);
            this.com_type.Name = "com_type";
            this.com_type.SelectedIndex = 0;
            this.com_type.Size = new System.Drawing.Size(90, 20);
            // 
            // time1
            // 
            this.time1.Format = DateTimePickerFormat.Short;
            this.time1.Location = new System.Drawing.Point(110, 8);
            this.time1.Name = "time1";
            this.time1.Size = new System.Drawing.Size(110, 20);
            // 
            // time2
            // 
            this.time2.Format = DateTimePickerFormat.Short;
            this.time2.Location = new System.Drawing.Point(230, 8);
            this.time2.Name = "time2";
            this.time2.Size = new System.Drawing.Size(110, 20);
            // 
            // com_ip
            // 
            this.com_ip.Location = new System.Drawing.Point(10, 40);
            this.com_ip.Name = "com_ip";
            this.com_ip.Size = new System.Drawing.Size(130, 20);
            // 
            // com_task
            // 
            this.com_task.Location = new System.Drawing.Point(150, 40);
            this.com_task.Name = "com_task";
            this.com_task.Size = new System.Drawing.Size(130, 20);
            // 
            // btn_search
            // 
            this.btn_search.Location = new System.Drawing.Point(350, 6);
            this.btn_search.Name = "btn_search";
            this.btn_search.Size = new System.Drawing.Size(75, 25);
            this.btn_search.Text = "查询";
            this.btn_search.Click += new EventHandler(this.btn_search_Click);
            // 
            // btn_export
            // 
            this.btn_export.Location = new System.Drawing.Point(350, 38);
            this.btn_export.Name = "btn_export";
            this.btn_export.Size = new System.Drawing.Size(75, 25);
            this.btn_export.Text = "导出";
            this.btn_export.Click += new EventHandler(this.btn_export_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.Add("来源", 100);
            this.listView1.Columns.Add("内容", 260);
            this.listView1.Columns.Add("类型", 80);
            this.listView1.Columns.Add("时间", 120);
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.Name = "listView1";
            this.listView1.View = View.Details;
            // 
            // MainManage
            // 
            this.ClientSize = new System.Drawing.Size(720, 400);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Name = "MainManage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "日志管理";
            this.Load += new EventHandler(this.MainManage_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
