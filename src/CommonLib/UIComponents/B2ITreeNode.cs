/*
 * A TreeNode carrying the columns of one WBI_NODELIST row, with its DisplayName shown as Text.
 */
using System.Windows.Forms;

namespace SOLMEREN.B2I.CommonLib.UIComponents
{
    /// <summary>
    /// 主窗体树节点（WBI_NODELIST 的一行）
    /// </summary>
    public class B2ITreeNode : TreeNode
    {
        public string NodeID { get; set; }
        public string ParentID { get; set; }
        public string TypeID { get; set; }
        /// <summary>节点内容（VALUE）</summary>
        public string Content { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Hides TreeNode.Clone rather than overriding it, so it runs only through a B2ITreeNode
        /// reference; it copies Text and the five row fields but no child nodes.
        /// </summary>
        public new B2ITreeNode Clone()
        {
            B2ITreeNode node = new B2ITreeNode();
            node.Text = Text;
            node.NodeID = NodeID;
            node.ParentID = ParentID;
            node.TypeID = TypeID;
            node.Content = Content;
            node.DisplayName = DisplayName;
            return node;
        }
    }
}
