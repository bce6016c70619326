/*
 * Lets the user check folders on a remote host. It first uses TreeUserControl, and if that lists
 * nothing under its first node, it uses a checkbox tree filled from the remote service. Folders in
 * that tree load on demand: an expandable node gets an empty placeholder child, which BeforeExpand
 * replaces with the real list. On OK, the checked paths from whichever tree was used go into
 * pathlist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TreeControl;

/// <summary>
/// 选择远程目录：列出主机 ip 的驱动器和目录，确定后 pathlist 为勾选的路径。
/// port 是主机代理的命令端口时由 TreeUserControl 列出；那里没有列出驱动器时
/// (port 是远程服务端口)，改由 tcp://ip:port/RemoteService 的 GetDriverList/GetDirList 列出。
/// </summary>
public class RemoteDirForm : Form
{
    public string ip = "";
    public string port = "";
    public List<string> pathlist = new List<string>();

    /// <summary>
    /// Stays null while TreeUserControl is in use; btn_ok_Click relies on this to decide which tree
    /// to read.
    /// </summary>
    private brasaRia.RemoteService remote = null;

    public RemoteDirForm()
    {
        InitializeComponent();
    }

    private void RemoteDirForm_Load(object sender, EventArgs e)
    {
        Text = "选择目录 - " + ip;
        treeUserControl1.load(ip, port);
        // If the control's first child, read as a TreeView, has any node under its first node,
        // that tree is kept and the remote service is not contacted.
        if (((TreeView)treeUserControl1.Controls[0]).Nodes[0].Nodes.Count > 0)
            return;
        string error = "";
        try
        {
            remote = new zaltaToCheckCenterNet.GetRemoteServiceConnecter().GetRemoteService(ip, port, ref error);
            // Drives are always given a placeholder child so they can be expanded.
            AddDirs(tvw.Nodes, remote.GetDriverList(ref error), true);
            treeUserControl1.Visible = false;
            tvw.Visible = true;
        }
        catch (Exception ex)
        {
            MessageBox.Show("对不起,无法与服务器通信!" + ex.Message, "信息提示");
        }
    }

    /// <summary>
    /// 每个路径一个节点，驱动器和标有 [exists_dir_o] 的目录先挂一个空子节点，展开时再列出
    /// </summary>
    private void AddDirs(TreeNodeCollection nodes, string list, bool drives)
    {
        foreach (string item in list.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries))
        {
            // The marker only flags a folder that has subfolders; it is removed before the path
            // goes into Tag.
            string path = item.Replace("[exists_dir_o]", "").Trim();
            // Trailing slashes are cut so a folder shows its last name; a drive such as C:\ then
            // gives an empty name and shows its full path instead.
            string name = System.IO.Path.GetFileName(path.TrimEnd('\\', '/'));
            TreeNode node = nodes.Add(name == "" ? path : name);
            node.Tag = path;
            if (drives || item.IndexOf("[exists_dir_o]") >= 0)
                node.Nodes.Add("");
        }
    }

    private void tvw_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
        // Only a node whose single child is the untagged placeholder gets loaded; after filling,
        // its children carry Tags, so the node is not listed again.
        if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
            return;
        e.Node.Nodes.Clear();
        string error = "";
        AddDirs(e.Node.Nodes, remote.GetDirList(e.Node.Tag.ToString(), ref error), false);
    }

    private void FindCheckNode(TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            // Placeholders have no Tag and are skipped, and the recursion collects checked nodes
            // at every depth.
            if (node.Checked && node.Tag != null)
                pathlist.Add(node.Tag.ToString());
            FindCheckNode(node.Nodes);
        }
    }

    private void btn_ok_Click(object sender, EventArgs e)
    {
        if (remote == null)
            pathlist = treeUserControl1.getListNodes();
        else
            FindCheckNode(tvw.Nodes);
        // List.Remove drops only the first entry equal to "IpAddress" and does nothing when there
        // is none.
        pathlist.Remove("IpAddress");
        Close();
    }

    private void btn_cancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    #region Windows 窗体设计器生成的代码

    private TreeUserControl treeUserControl1;
    private TreeView tvw;
    private Panel panel1;
    private Button btn_ok;
    private Button btn_cancel;

    private void InitializeComponent()
    {
        this.treeUserControl1 = new TreeUserControl();
        this.tvw = new TreeView();
        this.panel1 = new Panel();
        this.btn_ok = new Button();
        this.btn_cancel = new Button();
        this.SuspendLayout();
        // 
        // treeUserControl1
        // 
        this.treeUserControl1.Dock = DockStyle.Fill;
        this.treeUserControl1.Name = "treeUserControl1";
        // 
        // tvw
        // 
        this.tvw.CheckBoxes = true;
        this.tvw.Dock = DockStyle.Fill;
        this.tvw.Name = "tvw";
        this.tvw.Visible = false;
        this.tvw.BeforeExpand += new TreeViewCancelEventHandler(this.tvw_BeforeExpand);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.btn_ok);
        this.panel1.Controls.Add(this.btn_cancel);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Size = new System.Drawing.Size(376, 40);
        // 
        // btn_ok
        // 
        this.btn_ok.Location = new System.Drawing.Point(200, 8);
        this.btn_ok.Name = "btn_ok";
        this.btn_ok.Size = new System.Drawing.Size(75, 25);
        this.btn_ok.Text = "确定(&O)";
        this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
        // 
        // btn_cancel
        // 
        this.btn_cancel.Location = new System.Drawing.Point(285, 8);
        this.btn_cancel.Name = "btn_cancel";
        this.btn_cancel.Size = new System.Drawing.Size(75, 25);
        this.btn_cancel.Text = "取消(&C)";
        this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
        // 
        // RemoteDirForm
        // 
        this.ClientSize = new System.Drawing.Size(376, 400);
        this.Controls.Add(this.tvw);
        this.Controls.Add(this.treeUserControl1);
        this.Controls.Add(this.panel1);
        this.Name = "RemoteDirForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Load += new EventHandler(this.RemoteDirForm_Load);
        this.ResumeLayout(false);
    }

    #endregion
}
