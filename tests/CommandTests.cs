/*
 * Loads the TreeControl folder tree from the center's port and walks it down to a folder made
 * under the center's root, expanding one node at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The parts' own clients of the TCP commands, against the center stand-in.</summary>
    [Collection("center")]
    public class CommandTests
    {
        private Center center;

        public CommandTests(Center center)
        {
            this.center = center;
        }

        /// <summary>
        /// Children are matched on Tag, which holds the node's full path; null means no match, and
        /// the walk's NotNull reports it.
        /// </summary>
        private static TreeNode Child(TreeNode node, string path)
        {
            foreach (TreeNode n in node.Nodes)
                if (n.Tag.ToString() == path)
                    return n;
            return null;
        }

        [Fact]
        public void TheFolderTreeListsAFolderThreeLevelsDown()
        {
            string made = Path.Combine(center.Root, "tree", "made");
            Directory.CreateDirectory(made);
            TreeControl.TreeUserControl tree = new TreeControl.TreeUserControl();
            tree.CreateControl();
            tree.load("127.0.0.1", Center.Port);

            // The walk starts at the "/" node under the tree's first root node.
            TreeNode node = Child(((TreeView)tree.Controls[0]).Nodes[0], "/");
            string path = "";
            foreach (string part in made.Substring(1).Split('/'))
            {
                // Each node is expanded before its children are searched. For /tmp/x/tree/made,
                // the parts give /tmp, /tmp/x, /tmp/x/tree and /tmp/x/tree/made in turn.
                node.Expand();
                path += "/" + part;
                node = Child(node, path);
                Assert.NotNull(node);
            }
            // The last node's text is its name with a leading slash.
            Assert.Equal("/made", node.Text);
        }
    }
}
