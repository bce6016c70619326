/*
 * A user administration window made of a user tree and a field panel. On load, CommClass fills the
 * tree. The user buttons call CommClass.UserOp with a tree node, an old name, a new name and an
 * operation flag of "new", "edit" or "del". The three parameter buttons share ParaOp, which sends
 * the selected user's name, four trimmed text box values and the same kind of flag to UserParaOp.
 * SelectedUser guards every action on an existing user. The panel's labels, boxes and buttons are
 * built in code through AddText and AddButton.
 */
using System;
using System.Windows.Forms;
using zaltaToProPara;

namespace zaltaTo.LicenseM
{
    /// <summary>
    /// 用户管理：用户树，新建、改名、删除用户，新增、修改、删除选中用户的参数
    /// </summary>
    public class MainForm : Form
    {
        CommClass comm = new CommClass();

        public MainForm(ProParaClass _para)
        {
            // Program.propara is assigned before the controls are built, so CommClass can read
            // these parameters as soon as Load fires.
            Program.propara = _para;
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            comm.loadUserList();
            treeView1.ExpandAll();
        }

        /// <summary>
        /// 选中的用户节点，没有选中用户时为空
        /// </summary>
        private TreeNode SelectedUser()
        {
            TreeNode tn = treeView1.SelectedNode;
            // A node counts as a user only when its Name starts with "user*". Any other node, or
            // no selection, gives a warning and null, so callers only test for null.
            if (tn == null || !tn.Name.StartsWith("user*"))
            {
                MessageBox.Show("请选择用户!", "信息提示");
                return null;
            }
            return tn;
        }

        private void btn_new_Click(object sender, EventArgs e)
        {
            string error = "";
            // A new user is added under Nodes[0].Nodes[0], the "users" node below the root. A
            // blank or all-space name is ignored without a message.
            if (txt_user.Text.Trim() != "")
                comm.UserOp(treeView1.Nodes[0].Nodes[0], txt_user.Text.Trim(), "", "new", ref error);
        }

        private void btn_edit_Click(object sender, EventArgs e)
        {
            string error = "";
            TreeNode tn = SelectedUser();
            // For a rename, the old name is the node's current text and the new name is the
            // trimmed text box value. Both a selected user and a non-blank new name are needed.
            if (tn != null && txt_user.Text.Trim() != "")
                comm.UserOp(tn, tn.Text, txt_user.Text.Trim(), "edit", ref error);
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
            string error = "";
            TreeNode tn = SelectedUser();
            // For a delete, only the node and its current name are passed, with an empty second
            // name.
            if (tn != null)
                comm.UserOp(tn, tn.Text, "", "del", ref error);
        }

        private void ParaOp(string OpFlag)
        {
            string error = "";
            TreeNode tn = SelectedUser();
            // A parameter name is required. The value, description and type may be empty and are
            // sent as empty strings.
            if (tn != null && txt_key.Text.Trim() != "")
                comm.UserParaOp(tn.Text, txt_key.Text.Trim(), txt_value.Text.Trim(), txt_property.Text.Trim(), txt_type.Text.Trim(), OpFlag, ref error);
        }

        private void btn_paranew_Click(object sender, EventArgs e)
        {
            ParaOp("new");
        }

        private void btn_paraedit_Click(object sender, EventArgs e)
        {
            ParaOp("edit");
        }

        private void btn_paradel_Click(object sender, EventArgs e)
        {
            ParaOp("del");
        }

        #region Windows 窗体设计器生成的代码

        private Panel panel4;
        private TreeView treeView1;
        private Panel panel1;
        private TextBox txt_user;
        private TextBox txt_key;
        private TextBox txt_value;
        private TextBox txt_property;
        private TextBox txt_type;

        /// <summary>
        /// The button is added to panel1, so this must run only after panel1 exists. At 75 px wide,
        /// buttons placed at x = 10, 95 and 180 leave 10 px gaps.
        /// </summary>
        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button b = new Button();
            b.Location = new System.Drawing.Point(x, y);
            b.Size = new System.Drawing.Size(75, 25);
            b.Text = text;
            b.Click += click;
            panel1.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// The label sits 3 px lower than its box. For y = 100, the label is placed at (10,103) and
        /// the text box at (75,100).
        /// </summary>
        private TextBox AddText(string label, int y)
        {
            Label l = new Label();
            l.Location = new System.Drawing.Point(10, y + 3);
            l.Size = new System.Drawing.Size(60, 20);
            l.Text = label;
            TextBox t = new TextBox();
            t.Location = new System.Drawing.Point(75, y);
            t.Size = new System.Drawing.Size(150, 20);
            panel1.Controls.Add(l);
            panel1.Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.panel4 = new Panel();
            this.treeView1 = new TreeView();
            this.panel1 = new Panel();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Dock = DockStyle.Left;
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(180, 330);
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.Add("用户管理").Nodes.Add("users", "用户");
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Fill;
            this.txt_user = AddText("用户名:", 10);
            this.txt_user.Name = "txt_user";
            AddButton("新建用户", 10, 40, new EventHandler(this.btn_new_Click)).Name = "btn_new";
            AddButton("改名", 95, 40, new EventHandler(this.btn_edit_Click)).Name = "btn_edit";
            AddButton("删除用户", 180, 40, new EventHandler(this.btn_del_Click)).Name = "btn_del";
            this.txt_key = AddText("参数名:", 100);
            this.txt_value = AddText("参数值:", 130);
            this.txt_property = AddText("说明:", 160);
            this.txt_type = AddText("类型:", 190);
            AddButton("新增参数", 10, 225, new EventHandler(this.btn_paranew_Click));
            AddButton("修改参数", 95, 225, new EventHandler(this.btn_paraedit_Click));
            AddButton("删除参数", 180, 225, new EventHandler(this.btn_paradel_Click));
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(460, 330);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "用户管理";
            this.Load += new EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
