/*
 * Lets child forms reach the main window's tree, and lets the main window ask the active child to
 * save.
 */
using System.Collections.Generic;
using SOLMEREN.B2I.CommonLib.UIComponents;

namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 主窗体接口
    /// </summary>
    public interface IMainForm
    {
        /// <summary>
        /// Null when no tree node has this NODEID.
        /// </summary>
        B2ITreeNode GetB2ITreeNode(string nodeID);
        /// <summary>更新正在保存的窗体所对应节点的显示名和内容</summary>
        void UpdateTreeNode(string displayName, string content);
        /// <summary>所有公司节点</summary>
        List<B2ITreeNode> GetCompanyList();
        /// <summary>
        /// Empty string when the node is not found.
        /// </summary>
        string GetTreeNodeDisplayNameByNodeID(string nodeID);
    }

    /// <summary>
    /// 子窗体接口
    /// </summary>
    public interface IChildForm
    {
        /// <returns>保存成功（1）,失败（0）</returns>
        int Save(object item);
    }
}
