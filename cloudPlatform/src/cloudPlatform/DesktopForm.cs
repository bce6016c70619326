/*
 * Shows the management console tree and opens the tool or task wizard for a double-clicked node.
 * InitializeComponent builds the fixed console nodes. CommClass adds the engine and task nodes
 * when the form loads and again each time a task wizard closes. Each window it opens gets a new
 * parameter object copied from Program.propara.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using zaltaToProPara;

namespace cloudPlatform
{
    /// <summary>
    /// 控制桌面：管理控制台树，应用管理下是引擎分类、引擎及其任务
    /// </summary>
    public class DesktopForm : Form
    {
        CommClass comm = new CommClass();

        public DesktopForm()
        {
            InitializeComponent();
        }

        private void DesktopForm_Load(object sender, EventArgs e)
        {
            comm.form_format(this);
            comm.LoadTreeStanderdTask(treeView1);
            treeView1.ExpandAll();
        }

        /// <summary>
        /// 给模块和任务向导的参数：中心的地址和当前用户
        /// </summary>
        private ProParaClass Para(string RunFlag, string TaskName)
        {
            // A new object for each window, so the RunFlag and TaskName set for one wizard never
            // change Program.propara or another window's settings.
            ProParaClass para = new ProParaClass();
            para.CenterServiceIP = Program.propara.CenterServiceIP;
            para.CenterServicePort = Program.propara.CenterServicePort;
            para.CenterRemoteServicePort = Program.propara.CenterRemoteServicePort;
            para.CenterAppRootPath = Program.propara.CenterAppRootPath;
            para.UserId = Program.propara.UserId;
            para.RunFlag = RunFlag;
            para.TaskName = TaskName;
            return para;
        }

        /// <summary>
        /// 双击管理控制台下的模块节点打开该模块；双击引擎节点(standerd*引擎名)新建此引擎的任务，
        /// 双击任务节点(task*任务名)修改任务，任务向导关闭后重新加载树
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Module nodes are matched by Name, and the three checks are independent. Their names
            // contain no '*', so the check further down returns for them.
            if (e.Node.Name == "客户端管理")
                new zaltaTo.ClientM.ClientManageForm(Para("", "")).Show();
            if (e.Node.Name == "日志管理")
                new zaltaTo.EventLogM.MainManage(Para("", "")).Show();
            if (e.Node.Name == "用户管理")
                new zaltaTo.LicenseM.MainForm(Para("", "")).Show();
            string[] key = e.Node.Name.Split('*');
            if (key.Length != 2 || (key[0] != "standerd" && key[0] != "task"))
                return;
            // A node named "standerd*X" opens the wizard with RunFlag "start" and TaskName "X";
            // "task*X" uses "edit" instead. Names with more than one '*' are ignored.
            zaltaTo.TaskGuide.Form1 guide = new zaltaTo.TaskGuide.Form1(Para(key[0] == "standerd" ? "start" : "edit", key[1]), true);
            // 向导在后台线程里关闭
            guide.FormClosed += delegate { BeginInvoke((MethodInvoker)delegate { comm.LoadTreeStanderdTask(treeView1); treeView1.ExpandAll(); }); };
            guide.Show();
        }

        private void lab_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows 窗体设计器生成的代码

        private Panel panel1;
        private Label lab_title;
        private Label lab_exit;
        private TreeView treeView1;
        private ImageList imageList1;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.lab_title = new Label();
            this.lab_exit = new Label();
            this.treeView1 = new TreeView();
            this.imageList1 = new ImageList();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.Images.Add("分类", new Bitmap(16, 16));
            this.imageList1.Images.Add("任务", new Bitmap(16, 16));
            this.imageList1.Images.Add("引擎", new Bitmap(16, 16));
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.SteelBlue;
            this.panel1.Controls.Add(this.lab_title);
            this.panel1.Controls.Add(this.lab_exit);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Size = new Size(600, 50);
            // 
            // lab_title
            // 
            this.lab_title.AutoSize = true;
            this.lab_title.ForeColor = Color.White;
            this.lab_title.Location = new Point(15, 26);
            this.lab_title.Text = "控制桌面";
            // 
            // lab_exit
            // 
            this.lab_exit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lab_exit.AutoSize = true;
            this.lab_exit.Cursor = Cursors.Hand;
            this.lab_exit.ForeColor = Color.White;
            this.lab_exit.Location = new Point(550, 26);
            this.lab_exit.Text = "退出";
            this.lab_exit.Click += new EventHandler(this.lab_exit_Click);
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Name = "treeView1";
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            TreeNode console = this.treeView1.Nodes.Add("管理控制台", "管理控制台", "分类", "分类");
            console.Nodes.Add("应用管理", "应用管理", "分类", "分类");
            console.Nodes.Add("客户端管理", "客户端管理", "任务", "任务");
            console.Nodes.Add("日志管理", "日志管理", "任务", "任务");
            console.Nodes.Add("用户管理", "用户管理", "任务", "任务");
            // 
            // DesktopForm
            // 
            this.ClientSize = new Size(600, 500);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DesktopForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "控制桌面";
            this.Load += new EventHandler(this.DesktopForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
