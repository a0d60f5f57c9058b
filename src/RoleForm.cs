/*
 * Edits one role: its ID, name and level, the menus it may open and the rights it holds. On load
 * it reads the parent role's menu IDs and right IDs from the database, and the current user's
 * right IDs, each as a comma-joined string of quoted IDs such as "'A','B'". The menu tree and the
 * list of offered rights are filtered by plain substring tests against these strings. The user
 * edits through the tree's check boxes and the two list boxes. Save checks the user may edit, then
 * SaveData writes the edits back into the WBI_ROLE, WBI_ROLEMENU and WBI_ROLERIGHT tables of ds
 * before DataOperate sends ds on.
 */
#region << Using directives >>
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
#endregion

namespace SOLMEREN.B2I
{
    #region << 角色权限管理类 >>
    /// <summary>
    /// 角色权限管理类
    /// </summary>
    public partial class RoleForm : ChildForm, IChildForm
    {
        #region << 构造和析构 >>
        /// <summary>
        /// 构造函数
        /// </summary>
        public RoleForm()
        {
            // Only builds the controls; ds stays unset, so LoadData cannot run on a form made this
            // way.
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="iMainForm">主窗体接口</param>
        /// <param name="nodeID">节点标识</param>
        /// <param name="user">当前用户</param>
        /// <param name="isNew">是否新建</param>
        public RoleForm(IMainForm iMainForm, DataSet ds, string nodeID, User user,bool isNew)
            : base(iMainForm, nodeID, user, isNew)
        {
            InitializeComponent(); 

            // ds holds the role being edited, with its WBI_ROLE, WBI_ROLEMENU and WBI_ROLERIGHT
            // tables; LoadData reads it and SaveData writes back into it.
            this.ds = ds;

            //设置权限    所有菜单
            dsMenu = OrganData.DsAllMenu;
        }
        #endregion

        # region << 窗体加载 >>
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void RoleForm_Load(object sender, EventArgs e)
        {
            // selNode must be set before the two parent lookups below, because both start from
            // selNode.Content.
            selNode = iMainForm.GetB2ITreeNode(nodeID);

            // Both parent strings must exist before LoadData, which uses them to filter menus and
            // rights.
            parentRoleMenuRight = GetParentRoleMenuRight(nodeID);
            parentRoleRight = GetParentRoleRight(nodeID);
            currentUserRoleRight = GetCurrentUserRoleRight();

            // The combo is filled before LoadData so that setting SelectedValue from INFOCOMMENT
            // can match an item.
            ComboBoxDataBinder.BindItems(comboBoxOrganLevel, "ORGLEVEL");

            if (isNew)   //初始化角色菜单
            {
                // A new role defaults to the first level, so the SelectedIndex check in Save
                // passes unless the user clears it.
                comboBoxOrganLevel.SelectedIndex = 0;
            }

            LoadData();
            // Runs after the list boxes are filled, so the arrow buttons match the starting item
            // counts.
            CheckRightButtonState();
        }
        # endregion

        #region << 数据导入 >>
        /// <summary>
        /// 数据导入
        /// </summary>
        private void LoadData()
        {
            try
            {
                DataTable dtROLE = ds.Tables["WBI_ROLE"];

                if (dtROLE != null)
                {
                    // Only the first row is read; Rows[0] throws if the table has no rows.
                    DataRow dr = dtROLE.Rows[0];
                    if (dr != null)
                    {
                        txtRoleID.Text = dr["ROLEID"].ToString().Trim();
                        // The ID box is locked whenever a role row exists.
                        txtRoleID.Enabled = false;
                        txtRoleName.Text = dr["ROLENAME"].ToString().Trim();
                        comboBoxOrganLevel.SelectedValue =dr["INFOCOMMENT"].ToString().Trim();
                    }
                }

                DataTable dtMenu = dsMenu.Tables["WBI_MENU"];
                if (dtMenu != null)
                {
                    // Root menus are the rows whose parent ID is the literal '#'; each subtree is
                    // built by LoadChildsNode.
                    DataRow[] drp = dtMenu.Select("MENUPARENTID = '#'");
                    foreach (DataRow r in drp)
                    {
                        TreeNode tn = new TreeNode();
                        tn.Text = r["MENUDISPLAYNAME"].ToString().Trim();
                        tn.Tag = r["MENUID"].ToString().Trim();

                        // The quotes stop partial matches: with "'M010'" in the string, tag M01 is
                        // skipped, because "'M01'" is not found.
                        if (!parentRoleMenuRight.Contains("'" + tn.Tag.ToString().Trim() + "'"))
                        { 
                            continue; 
                        }

                        if (parentRoleMenuRight.Contains(tn.Tag.ToString().Trim()))
                        {

                            if (ds != null && ds.Tables["WBI_ROLEMENU"] != null)
                            {
                                //设置权限的checkbox
                                tn.Checked = (ds.Tables["WBI_ROLEMENU"].Select("MENUID = '" + tn.Tag.ToString() + "'").Length > 0);
                            }

                            // Checked is set before the node joins the tree, so no AfterCheck
                            // fires and parents are not checked by the handler while loading.
                            tvRoleMenu.Nodes.Add(tn);
                            LoadChildsNode(tn);
                        }
                    }
                }

                //取得当前用户及上级角色都具有的权限 
                for (int i = 0; i < OrganData.RightList.Count; i++)
                {
                    // A right is offered only if both the current user and the parent role hold
                    // it. Example: user "'R1','R2'" and parent "'R2','R3'" leaves only R2.
                    string rightID = "'" + OrganData.RightList[i].RightID.Trim() + "'";
                    if (currentUserRoleRight.Contains(rightID) && parentRoleRight.Contains(rightID))
                    {
                        Right right = new Right();
                        right.RightID = OrganData.RightList[i].RightID;
                        right.RightName = OrganData.RightList[i].RightName;
                        right.RightType = OrganData.RightList[i].RightType;
                        right.Comment = OrganData.RightList[i].Comment;
                        rightUnSelect.Add(right);
                    }

                }

                //左右Right装载实现
                DataTable dtRight = ds.Tables["WBI_ROLERIGHT"];
                if (dtRight != null)
                {
                    for (int i = 0; i < dtRight.Rows.Count; i++)
                    {
                        // FindRightByID reads tempRightID, so it must be set before each Find. A
                        // right the role holds that is not among the offered ones is not found and
                        // does not appear.
                        tempRightID = dtRight.Rows[i]["RIGHTID"].ToString().Trim();
                        Right right = rightUnSelect.Find(FindRightByID);
                        if (right != null)
                        {
                            rightUnSelect.Remove(right);  //注销集合中的此权限
                            rightSelected.Add(right);       //添加到已选择集合中  
                        }
                    }
                }

                // Items are Right objects, and each list box shows their RightName.
                listboxUnSelect.DisplayMember = "RightName";
                listboxSelected.DisplayMember = "RightName";
                for (int i = 0; i < rightUnSelect.Count; i++)
                {
                    listboxUnSelect.Items.Add(rightUnSelect[i]);
                }

                for (int i = 0; i < rightSelected.Count; i++)
                {
                    listboxSelected.Items.Add(rightSelected[i]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取上级角色菜单权限
        /// </summary>
        /// <param name="nodeid"></param>
        /// <returns></returns>
        private string GetParentRoleMenuRight(string nodeid)
        {
            // Result has the form "'M1','M2'"; it stays empty if the role has no menu rows, and
            // then every menu is hidden.
            string result = "";

            string roleid = "";
            // Single quotes in the node ID are doubled so the value cannot end the SQL string
            // literal early.
            string strSql = "SELECT * FROM WBI_NODELIST WHERE TYPEID = 'ROLE' AND  NODEID IN (SELECT PARENTID FROM WBI_NODELIST WHERE TYPEID = 'ROLE' AND NODEID = '" + (nodeID ?? "").Replace("'", "''") + "')";
            DataSet dsa = DataOperate.RunSqlGetData1(strSql, "WBI_NODELIST");

            // The role ID defaults to the selected node's content. A NODELIST parent row's VALUE
            // overrides it, and for a new role the parent tree node's content overrides both.
            roleid = selNode.Content;

            //临时处理，配置表中查找,角色父ID
            if (dsa != null && dsa.Tables[0].Rows.Count > 0)
            {
                roleid = dsa.Tables[0].Rows[0]["VALUE"].ToString().Trim();
            }

            if (IsNew)
            {
                roleid = iMainForm.GetB2ITreeNode(selNode.ParentID).Content;
            }
            // With roleid null this queries an empty ROLEID.
            strSql = "SELECT * FROM WBI_ROLEMENU WHERE ROLEID = '" + (roleid ?? "").Replace("'", "''") + "'";
            DataSet dsT = DataOperate.RunSqlGetData1(strSql, "");
            if (dsT != null)
            {
                for (int i = 0; i < dsT.Tables[0].Rows.Count; i++)
                {
                    if (result == "")
                    {
                        result = "'" + dsT.Tables[0].Rows[i]["MENUID"].ToString().Trim() + "'";
                    }
                    else
                    {
                        result = result + ",'" + dsT.Tables[0].Rows[i]["MENUID"].ToString().Trim() + "'";
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 获取当前用户的参照ROLEID的ROLERIGHT权限
        /// </summary>
        /// <returns></returns>
        private string GetCurrentUserRoleRight()
        {
            // Joins the user's right IDs as "'A','B'"; an empty list gives "", so no right passes
            // the filter in LoadData.
            string result = "";

            for (int i = 0; i < user.RightList.Count; i++)
            {
                if (result == "")
                {
                    result = "'" + user.RightList[i].Trim() + "'";
                }
                else
                {
                    result = result + ",'" + user.RightList[i].Trim() + "'";
                }
            }
            return result;
        }

        /// <summary>
        /// 获取上级角色权限
        /// </summary>
        /// <param name="nodeid"></param>
        /// <returns></returns>
        private string GetParentRoleRight(string nodeid)
        {
            string result = "";

            string roleid = "";
            string strSql = "SELECT * FROM WBI_NODELIST WHERE TYPEID = 'ROLE' AND  NODEID IN (SELECT PARENTID FROM WBI_NODELIST WHERE TYPEID = 'ROLE' AND NODEID = '" + (nodeID ?? "").Replace("'", "''") + "')";
            DataSet dsa = DataOperate.RunSqlGetData1(strSql, "WBI_NODELIST");

            // Finds the parent role the same way as GetParentRoleMenuRight, but reads rights from
            // WBI_ROLERIGHT.
            roleid = selNode.Content;

            //临时处理，配置表中查找,角色父ID
            if (dsa != null && dsa.Tables[0].Rows.Count > 0)
            {
                roleid = dsa.Tables[0].Rows[0]["VALUE"].ToString().Trim();
            }

            if (IsNew)
            {
                roleid = iMainForm.GetB2ITreeNode(selNode.ParentID).Content;
            }
            strSql = "SELECT * FROM WBI_ROLERIGHT WHERE ROLEID = '" + (roleid ?? "").Replace("'", "''") + "'";
            DataSet dsr = DataOperate.RunSqlGetData1(strSql, "");
            if (dsr != null)
            {
                for (int i = 0; i < dsr.Tables[0].Rows.Count; i++)
                {
                    if (result == "")
                    {
                        result = "'" + dsr.Tables[0].Rows[i]["RIGHTID"].ToString().Trim() + "'";
                    }
                    else
                    {
                        result = result + ",'" + dsr.Tables[0].Rows[i]["RIGHTID"].ToString().Trim() + "'";
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// 加载菜单下级节点
        /// </summary>
        /// <param name="parentNode"></param>
        private void LoadChildsNode(TreeNode parentNode)
        {
            try
            {
                // Recursion goes depth-first. A child missing from the parent role's menus is
                // skipped with its whole subtree, because the recursive call only follows nodes
                // that were added.
                DataRow[] drp = dsMenu.Tables["WBI_MENU"].Select("MENUPARENTID = '" + parentNode.Tag.ToString() + "'");

                foreach (DataRow r in drp)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = r["MENUDISPLAYNAME"].ToString().Trim();
                    tn.Tag = r["MENUID"].ToString().Trim();

                    if (!parentRoleMenuRight.Contains("'" + tn.Tag.ToString().Trim() + "'"))
                    {
                        continue;
                    }

                    // Checked is set before the node is added to its parent, so loading raises no
                    // AfterCheck.
                    if (ds != null && ds.Tables["WBI_ROLEMENU"] != null)
                    {
                        //设置权限的checkbox
                        tn.Checked = (ds.Tables["WBI_ROLEMENU"].Select("MENUID = '" + tn.Tag.ToString() + "'").Length > 0);
                    }

                    parentNode.Nodes.Add(tn);
                    LoadChildsNode(tn);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region << 数据导出 >>
        /// <summary>
        /// 数据导出
        /// </summary>
        private void SaveData()
        {
            try
            {
                //角色表
                DataTable dtROLE = ds.Tables["WBI_ROLE"];
                if (dtROLE != null)
                {
                    //创建新行存储数据onlyrow
                    DataRow drROLE = dtROLE.Rows[0];
                    if (drROLE != null)
                    {
                        drROLE["ROLEID"] = txtRoleID.Text.Trim();
                        drROLE["ROLENAME"] = txtRoleName.Text.Trim();
                        // SelectedValue is not null here because Save refuses to call this while
                        // no level is selected.
                        drROLE["INFOCOMMENT"] = comboBoxOrganLevel.SelectedValue.ToString().Trim();
                    }
                }


                // The role is added to OrganData.RoleList when data is written; Save later adds a
                // second copy to the user's role list.
                if (isNew)      //更新OrganData中的结构
                {
                    //为了界面清晰，在对OrganData类中的RoleList的添加，新建角色判断挪到此处
                    Role role = new Role();
                    role.RoleID = txtRoleID.Text.Trim();
                    role.RoleName = txtRoleName.Text.Trim();
                    OrganData.RoleList.Add(role);
                }

                //菜单权限
                DataTable dtROLEMENU = ds.Tables["WBI_ROLEMENU"];
                if (dtROLEMENU != null)
                {
                    // The role's menu rows are rebuilt from the tree on every save, so an
                    // unchecked node leaves no row.
                    dtROLEMENU.Rows.Clear();        //删除此角色原所有菜单

                    foreach (TreeNode sRoleMenuNode in tvRoleMenu.Nodes)
                    {
                        if (sRoleMenuNode.Checked)
                        {
                            DataRow nROW = dtROLEMENU.NewRow();
                            nROW["ROLEID"] = txtRoleID.Text.Trim();
                            nROW["MENUID"] = sRoleMenuNode.Tag.ToString();
                            dtROLEMENU.Rows.Add(nROW);

                            // Only descends under checked nodes. A checked child under an
                            // unchecked root is not saved; AfterCheck normally keeps ancestors
                            // checked.
                            SaveRoleMenu(dtROLEMENU, sRoleMenuNode);
                        }
                    }
                }

                //角色权限
                DataTable dtROLERIGHT = ds.Tables["WBI_ROLERIGHT"];
                if (dtROLERIGHT != null)
                {
                    // Rights are rebuilt from the right-hand list box, not from rightSelected,
                    // which is not updated after loading.
                    dtROLERIGHT.Rows.Clear();       //删除此角色原所有权限
                    
                    SaveRoleRight(dtROLERIGHT);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 菜单权限处理
        /// </summary>
        /// <param name="dtROLEMENU"></param>
        /// <param name="pTreeNode"></param>
        private void SaveRoleMenu(DataTable dtROLEMENU, TreeNode pTreeNode)
        {
            // Same rule as the roots in SaveData: each checked node adds one row, and only checked
            // nodes are searched further.
            foreach (TreeNode sRoleMenuNode in pTreeNode.Nodes)
            {
                if (sRoleMenuNode.Checked)
                {
                    DataRow nROW = dtROLEMENU.NewRow();
                    nROW["ROLEID"] = txtRoleID.Text.Trim();
                    nROW["MENUID"] = sRoleMenuNode.Tag.ToString();
                    dtROLEMENU.Rows.Add(nROW);

                    SaveRoleMenu(dtROLEMENU, sRoleMenuNode);
                }
            }
        }

        /// <summary>
        /// Adds one WBI_ROLERIGHT row per item in the selected list box, in display order.
        /// </summary>
        private void SaveRoleRight(DataTable dtROLERIGHT)
        {
            for (int i = 0; i < listboxSelected.Items.Count; i++)
            {
                Right right = (Right)listboxSelected.Items[i];
                DataRow drRight = dtROLERIGHT.NewRow();
                drRight["ROLEID"] = txtRoleID.Text.Trim();
                drRight["RIGHTID"] = right.RightID;
                dtROLERIGHT.Rows.Add(drRight);
            }
        }
        #endregion

        #region << 保存 >>
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="item">对象</param>
        /// <returns>保存成功（1）,失败（0）</returns>
        public override int Save(object item)
        {
            try
            {
                // Returns 0 and saves nothing when CheckTime fails, when the user lacks
                // RI_ROLE_EDIT, or when no level is chosen, in that order.
                if (!CheckTime())
                {
                    return 0;
                }

                //判断权限
                if (!user.RightList.Contains("RI_ROLE_EDIT"))
                {
                    MessageBox.Show("您不具备编辑、保存权限！");
                    return 0;
                }

                //判断角色等级是否选择，非正确数据都被挡在客户端
                if (comboBoxOrganLevel.SelectedIndex < 0)
                {
                    MessageBox.Show("请选择角色所属的级别！");
                    return 0;
                }

                // Edits go into ds first, and the DataSet returned by the update then replaces ds.
                SaveData();

                DataOperate dop = DataOperate.GetInstance(user.UserID);
                ds = dop.UpdateB2IDataItem(null, ds, isNew, user.OrganID, null);

                
                //新建赋值
                if (isNew)
                {   
                    //角色数据对象在当前用户中新建一份副本
                    Role role = new Role();
                    role.RoleID = txtRoleID.Text.Trim();
                    role.RoleName = txtRoleName.Text.Trim();
                    user.RoleList.Add(role);
                    newSign = true;
                }
                else
                {
                    newSign = false;
                }
                // Cleared after the first save, so later saves update the role rather than create
                // it again.
                isNew = false;
                // Refreshes the tree node with the saved name and ID.
                iMainForm.UpdateTreeNode(txtRoleName.Text.Trim(), txtRoleID.Text.Trim());  

                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region << 操作 >>
        /// <summary>
        /// 全部折叠
        /// </summary>
        private void btnCollapseAll_Click(object sender, EventArgs e)
        {
            tvRoleMenu.CollapseAll();
        }

        /// <summary>
        /// 全部展开
        /// </summary>
        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            tvRoleMenu.ExpandAll();
        }

        /// <summary>
        /// 菜单选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvRoleMenu_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode currNode = e.Node;
            // Checking a node checks all its ancestors; unchecking one unchecks all its
            // descendants. Setting Checked in code raises AfterCheck again for each node it
            // changes.
            if (currNode.Checked)
            {
                SetParentNodeCheckStat(currNode, currNode.Checked);
            }
            else
            {
                //设置子节点的CheckBox
                SetChildNodeCheckStat(currNode, currNode.Checked);
            }
        }

        /// <summary>
        /// 设置父节点的CheckStat（父节点及视图最高节点只支持被选操作）
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="bCheckStat"></param>
        private void SetParentNodeCheckStat(TreeNode cn, bool bCheckStat)
        {
            // Climbs one level per call and stops at a root node, whose Parent is null.
            if (cn.Parent != null)
            {
                cn.Parent.Checked = bCheckStat;
                SetParentNodeCheckStat(cn.Parent, bCheckStat);
            }
        }

        /// <summary>
        /// 设置子节点的CheckStat
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="bCheckStat"></param>
        private void SetChildNodeCheckStat(TreeNode cn, bool bCheckStat)
        {
            // Visits every descendant depth-first; a leaf has an empty Nodes collection and ends
            // the recursion.
            foreach (TreeNode sChildrenNode in cn.Nodes)
            {
                sChildrenNode.Checked = bCheckStat;
                SetChildNodeCheckStat(sChildrenNode, bCheckStat);
            }
        }

        /// <summary>
        /// 菜单全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every root node and all its descendants to the box's state.
            foreach (TreeNode sRoleMenuNode in tvRoleMenu.Nodes)
            {
                sRoleMenuNode.Checked = chkSelectAll.Checked;
                //遍历节点及子节点并设置CheckStat
                SetChildNodeCheckStat(sRoleMenuNode, chkSelectAll.Checked);
            }
        }

        private void txtRoleName_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 根据RightID寻找对应Right
        /// </summary>
        /// <returns></returns>
        private bool FindRightByID(Right right)
        {
            try
            {

                // Used as the predicate for List.Find; matches by exact, case-sensitive equality
                // with tempRightID, which LoadData sets first. Example: tempRightID "R2" matches
                // only a Right whose RightID is "R2".
                if (rightUnSelect != null && rightUnSelect.Count > 0 && tempRightID != null)
                {
                    if (right.RightID == tempRightID)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        private void CheckRightButtonState()
        {
            //左边按钮状态
            if (listboxUnSelect.Items.Count == 0)
            {
                btnAdd.Enabled = false;
                btnAddAll.Enabled = false;
            }
            else
            {
                btnAdd.Enabled = true;
                btnAddAll.Enabled = true;
            }
            //右边按钮状态
            if (listboxSelected.Items.Count == 0)
            {
                btnDel.Enabled = false;
                btnDelAll.Enabled = false;
            }
            else
            {
                btnDel.Enabled = true;
                btnDelAll.Enabled = true;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            //添加
            for (int i = listboxUnSelect.SelectedItems.Count; i > 0; i--)
            {
                // Index 0 is read each time because each move drops that item from the selection.
                // The count is taken once at the start, so 3 selected items give 3 moves.
                Right right = (Right)listboxUnSelect.SelectedItems[0];
                listboxUnSelect.Items.Remove(right);
                listboxSelected.Items.Add(right);
            }
            CheckRightButtonState();
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            //添加
            for (int i = listboxUnSelect.Items.Count; i > 0; i--)
            {
                // Moves every item, always taking the current first one, until the left list is
                // empty.
                Right right = (Right)listboxUnSelect.Items[0];
                listboxUnSelect.Items.Remove(right);
                listboxSelected.Items.Add(right);
            }
            CheckRightButtonState();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            //删除
            for (int i = listboxSelected.SelectedItems.Count; i > 0; i--)
            {
                // Works like btnAdd_Click in reverse: the first selected item moves back to the
                // offered list each time.
                Right right = (Right)listboxSelected.SelectedItems[0];
                listboxSelected.Items.Remove(right);
                listboxUnSelect.Items.Add(right);
            }
            CheckRightButtonState();
        }

        private void btnDelAll_Click(object sender, EventArgs e)
        {
            for (int i = listboxSelected.Items.Count; i > 0; i--)
            {
                // Empties the selected list into the offered list; the role then keeps no rights
                // when saved.
                Right right = (Right)listboxSelected.Items[0];
                listboxSelected.Items.Remove(right);
                listboxUnSelect.Items.Add(right);
            }

            CheckRightButtonState();

        }
        #endregion
    }
    #endregion

}
