/*
 * Shows a checkable tree of a remote server's directories in a WinForms control. load stores the
 * server address and port, adds a root node and fills it with the top-level directories from a
 * "freqRootDir" request, then loads each one's children with "freqDir". Expanding a node loads the
 * next level for its children, with one TCP connection per request, and SubDirectoriesAdded stops
 * a node being loaded twice. getListNodes returns the server paths kept in the Tag of checked
 * nodes. The icon helpers cache one shell icon per file extension in ht.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TreeControl
{
    /// <summary>
    /// SubDirectoriesAdded is set by AddSubDirs so a node's grandchildren are requested only once.
    /// </summary>
    public class DirNode : TreeNode
    {
        // Keeps track if this FileSystem node has had 
        // its subdirectories added to it.
        public bool SubDirectoriesAdded;

        // Default constructor
        public DirNode() : base() { }

        // Overloaded constructor that takes in Node info
        public DirNode(string text) : base(text) { }
    }

	
    public class TreeUserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Maps a file extension to its image index in imageList1 and is filled by GetFileIcon.
        /// </summary>
        Hashtable ht = new Hashtable();     //先创建HashTable
        /// <summary>
        /// Next free image index: InitializeComponent puts five placeholder images at 0 to 4, so
        /// new icons start at 5.
        /// </summary>
        int num = 5;                       //每次从5开始头像

        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string szDisplayName;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string szTypeName;

            /// <summary>
            /// The argument is unused; the constructor only lets the code create the struct with
            /// every field set.
            /// </summary>
            public SHFILEINFO(bool b)
            {
                hIcon = IntPtr.Zero; iIcon = 0; dwAttributes = 0; szDisplayName = ""; szTypeName = "";
            }
        };

        private enum SHGFI
        {
            SmallIcon = 0x00000001,
            LargeIcon = 0x00000000,
            Icon = 0x00000100,
            DisplayName = 0x00000200,
            Typename = 0x00000400,
            SysIconIndex = 0x00004000,
            UseFileAttributes = 0x00000010
        }

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern uint GetDriveType(string name);

        [DllImport("Shell32.dll")]
        private static extern int SHGetFileInfo(
            string pszPath,
            uint dwFileAttributes,
            out SHFILEINFO psfi,
            uint cbfileInfo,
            SHGFI uFlags);

        #region Component Designer generated code
        /// <summary>
        /// Static, so every instance shares one server address, and load on any instance overwrites
        /// it.
        /// </summary>
        public static zaltaToProPara.ProParaClass propara = new zaltaToProPara.ProParaClass();
        
        
        private NetTran TranClient = new NetTran();
        private System.Windows.Forms.TreeView tvw;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private Public_Function buff_process = new Public_Function();
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Images 0 to 4 are blank 16x16 bitmaps keyed "0.ico" to "4.ico"; the root uses index 0
        /// and the directories use 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeUserControl));
            this.tvw = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tvw
            // 
            this.tvw.CheckBoxes = true;
            this.tvw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvw.ImageIndex = 0;
            this.tvw.ImageList = this.imageList1;
            this.tvw.Location = new System.Drawing.Point(0, 0);
            this.tvw.Name = "tvw";
            this.tvw.SelectedImageIndex = 0;
            this.tvw.Size = new System.Drawing.Size(376, 360);
            this.tvw.TabIndex = 0;
            this.tvw.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvw_BeforeExpand);
            this.tvw.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvw_AfterSelect);
            // 
            // imageList1
            // 
            for (int i = 0; i < 5; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "0.ico");
            this.imageList1.Images.SetKeyName(1, "1.ico");
            this.imageList1.Images.SetKeyName(2, "2.ico");
            this.imageList1.Images.SetKeyName(3, "3.ico");
            this.imageList1.Images.SetKeyName(4, "4.ico");
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TreeUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvw);
            this.Name = "TreeUserControl";
            this.Size = new System.Drawing.Size(376, 360);
            this.Load += new System.EventHandler(this.TreeUserControl_Load);
            this.ResumeLayout(false);

        }

        #endregion
        public TreeUserControl()
        {
            InitializeComponent();
        }

        private void TreeUserControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The address values are trimmed before use, and the root node exists after FillDirTree
        /// even when the server can't be reached, so Nodes[0] is always there to expand.
        /// </summary>
        public void load(string CenterServiceIP,string CenterRemoteServicePort)
        {
            propara.CenterServiceIP = CenterServiceIP.Trim();
            propara.CenterRemoteServicePort = CenterRemoteServicePort.Trim();
            
            FillDirTree();
            tvw.Nodes[0].Expand(); 
        }

        private void FillDirTree()
        {
            string tit = "";
            TreeNode md_Node = new TreeNode(tit);
            // The "IpAddress" tag lets tvw_BeforeExpand skip the root, which is a plain TreeNode
            // and would fail the cast to DirNode.
            md_Node.Tag = "IpAddress";
            md_Node.ImageIndex = 0;
            md_Node.SelectedImageIndex = 0;
            tvw.Nodes.Add(md_Node);      

            TcpClient tcpc_md = TranClient.ConnectNet(propara.CenterServiceIP, propara.CenterRemoteServicePort);

            if (!tcpc_md.Connected)
            {
                MessageBox.Show("对不起,无法与服务器通信!", "信息提示");
                  
            }
            else
            {

                string err_md = "";
                // The directory list is taken from the second reply read on this connection, not
                // from the reply to the request itself.
                string rstr_md = TranClient.Get_Info(tcpc_md, NetTran.FormatTitleInfo("[ExecFun]", "freqRootDir" + zaltaToseparate.zaltaToseparate.system_sp1 + "system" + zaltaToseparate.zaltaToseparate.system_sp1 + "system" + zaltaToseparate.zaltaToseparate.system_sp1 + "1" + zaltaToseparate.zaltaToseparate.system_sp1 + "/"), ref err_md);
                string heard_md = TranClient.Get_Info(tcpc_md, ref err_md);
                // Empty entries are dropped, so an empty reply adds no children.
                string[] Value_md = heard_md.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                int icon_md = 2;
                for (int i = 0; i < Value_md.Length; i++)
                {
                    DirNode md = new DirNode(Value_md[i]);
                    md.Tag = Value_md[i];
                    md.ImageIndex = icon_md;
                    md.SelectedImageIndex = icon_md;
                    tvw.Nodes[0].Nodes.Add(md);
                    // Each top-level directory gets its children at once over its own connection,
                    // so it can be expanded.
                    AddDirs(md);
                }
            }    
            tcpc_md.Close();
        }

        private void AddDirs(TreeNode node)
        {
            // Any exception is swallowed, leaving the node with whatever children were added
            // before it.
            try
            {
                string currPath = node.Tag.ToString();

                string err_md = "";
                TcpClient tcpc_md = TranClient.ConnectNet(propara.CenterServiceIP, propara.CenterRemoteServicePort);

                if (!tcpc_md.Connected)
                {
                    MessageBox.Show("对不起,无法与服务器通信!", "信息提示");
                    return;
                }
                else
                {

                    string rstr_md = TranClient.Get_Info(tcpc_md, NetTran.FormatTitleInfo("[ExecFun]", "freqDir" + zaltaToseparate.zaltaToseparate.system_sp1 + "system" + zaltaToseparate.zaltaToseparate.system_sp1 + "system" + zaltaToseparate.zaltaToseparate.system_sp1 + "1" + zaltaToseparate.zaltaToseparate.system_sp1 + currPath), ref err_md);
                    string heard_md = TranClient.Get_Info(tcpc_md, ref err_md);
                    string[] Value_md = heard_md.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < Value_md.Length; i++)
                    {
                        // Example: with currPath "D:\data" and entry "D:\data\logs[exists_dir_o]"
                        // the text becomes "logs" and the Tag becomes "D:\data\logs".
                        string dirName = Value_md[i].Trim().Replace(currPath + "\\", "").Replace(currPath, "").Replace("[exists_dir_o]", "");
                        string path_md = Value_md[i].Trim().Replace("[exists_dir_o]", "");

                        DirNode md = new DirNode(dirName);
                        md.ImageIndex = 2; md.SelectedImageIndex = 2;
                        md.Tag = path_md;
                        node.Nodes.Add(md);
                    }
                    tcpc_md.Close();
                }   
            }
            catch { }
        }
        /// <summary>
        /// Walks every root depth first and collects the Tag of each checked node, parents before
        /// children; a checked parent does not add unchecked children.
        /// </summary>
        public List<string> getListNodes()
        {
            List<string> listNodes = new List<string>();
            foreach (TreeNode node in tvw.Nodes)
            {
                FindCheckNode(node, listNodes);
            }
            return listNodes;
        }
        private void FindCheckNode(TreeNode node, List<string> listNodes)
        {
            if (node.Checked)
            {
                // A checked root would add its "IpAddress" tag to the list.
                listNodes.Add(node.Tag.ToString());
            }
            foreach (TreeNode cNode in node.Nodes)
            {
                FindCheckNode(cNode, listNodes);
            }
        }
        //初始化tip资源管理器中文件的图标
        private void initFileImage(DirNode fdn, string newName)
        {
            // The first node with an extension fetches a shell icon, appends it, and takes index
            // num, which GetFileIcon stores in ht just before the increment. The first ".txt" gets
            // 5, the next new extension 6, and later ".txt" nodes read 5 from ht.
            string ext = System.IO.Path.GetExtension(newName);         //取得新建文件的后缀
            if (!ht.Contains(ext))                                     //判断当ht中不包括新建文件的扩展名时
            {
                System.Drawing.Icon ic = GetFileIcon(newName, true, ext);//建立新图标
                imageList1.Images.Add(ic);  //进入集合                  
                fdn.ImageIndex = num++;  //加入该节点头像顺序
                fdn.SelectedImageIndex = fdn.ImageIndex;
            }
            else
            {
                // getHtValue returns 0 for a missing key, which would select the first placeholder
                // image.
                fdn.ImageIndex = (int)getHtValue(ext);//通过后戳取得其头像位置                     
                fdn.SelectedImageIndex = fdn.ImageIndex;
            }
        }

        #region 获取文件节点全路径
        /// <summary>
        /// 创建独有路径
        /// </summary>
        /// <param name="node">传递进来的节点</param>
        /// <returns></returns>
        private string GetPathFromNode(TreeNode node)
        {
            // Joins node texts from the root down with no separator; the root's text is empty.
            if (node.Parent == null)
            {
                return node.Text;
            }
            else
            {
                return GetPathFromNode(node.Parent) + node.Text;
            }
        }
        #endregion
        #region 请求子节点
        private void tvw_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Tag.ToString() == "IpAddress") return;
 
                // Get node
                DirNode node = (DirNode)e.Node;
                // Add subdirectories to the node if it has not been done already
                if (!node.SubDirectoriesAdded) AddSubDirs(node);        
        }

        /// <summary>
        /// A node's own children were loaded when it was added, so this loads the children's
        /// children to show their expand boxes.
        /// </summary>
        private void AddSubDirs(DirNode node)
        {
            // 遍历每一个子节点并加载它的子节点
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                AddDirs(node.Nodes[i]);
            }

            // 目录已经被添加到树
            node.SubDirectoriesAdded = true;
        }
        #endregion

        #region hashtable取值
        /// <summary>
        /// Scans every entry and compares keys by their ToString text; it returns the stored index,
        /// or 0 if none matches.
        /// </summary>
        private object getHtValue(Object key)
        {
            IDictionaryEnumerator Hashenumerator = ht.GetEnumerator();      //申明Hashtable类的对象
            while (Hashenumerator.MoveNext())                           //枚举Hashtable对象中的元素
            {
                DictionaryEntry entry = (DictionaryEntry)Hashenumerator.Current;
                if (entry.Key.ToString() == key.ToString())
                {
                    return entry.Value;
                }
            }
            return 0;
        }
        #endregion

        #region 通过文件路径取得该类型文件的图标
        //通过文件路径得到图标                         
        Icon GetFileIcon(string fileName, bool largeIcon, string en)
        {
            // Hashtable.Add throws on a duplicate key; initFileImage calls this only when ht lacks
            // the extension.
            ht.Add(en, num);              //加入集合

            SHFILEINFO info = new SHFILEINFO(true);//创建对象
            int cbFileInfo = Marshal.SizeOf(info);
            SHGFI flags;
            if (largeIcon)
                flags = SHGFI.Icon | SHGFI.LargeIcon | SHGFI.UseFileAttributes;
            else
                flags = SHGFI.Icon | SHGFI.SmallIcon | SHGFI.UseFileAttributes;

            // With UseFileAttributes the shell picks the icon from the name and extension, so the
            // file need not exist locally.
            SHGetFileInfo(fileName, 256, out info, (uint)cbFileInfo, flags);

            return Icon.FromHandle(info.hIcon);
        }
        #endregion
        private void tvw_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }
    }
}
