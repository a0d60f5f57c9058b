/*
 * Builds the navigation tree from WBI_NODELIST, starting at rows whose PARENTID is "#", and opens
 * MDI child forms for user, organ and role nodes. Opening or creating a node loads a DataSet with
 * the node row plus the item's tables from ItemTables, selected by the node's VALUE. The child
 * form edits and saves it through DataOperate, then calls UpdateTreeNode here to refresh the node.
 * New acts on the selected node and Save on the active child.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
using SOLMEREN.B2I.Organ;

namespace SOLMEREN.B2I
{
    /// <summary>
    /// 主窗体：WBI_NODELIST 的树，打开、新建、保存机构、用户和角色
    /// </summary>
    public class MainForm : Form, IMainForm
    {
        /// <summary>各类项目的数据表，以 TYPEID + "ID" 列关联</summary>
        private static readonly Dictionary<string, string[]> ItemTables = new Dictionary<string, string[]>
        {
            { "USER", new string[] { "WBI_USER", "WBI_USERROLE" } },
            { "ORG", new string[] { "WBI_ORG", "WBI_ORGCO" } },
            { "ROLE", new string[] { "WBI_ROLE", "WBI_ROLEMENU", "WBI_ROLERIGHT" } },
        };

        private User user;
        private TreeView tvMain;
        private ToolStrip toolStrip;
        private ToolStripButton btnNew;
        private ToolStripButton btnSave;

        /// <summary>
        /// user must be set before InitializeComponent, which puts user.UserID in the title; the
        /// whole tree is loaded once here.
        /// </summary>
        public MainForm(User user)
        {
            this.user = user;
            InitializeComponent();
            AddChildNodes(tvMain.Nodes, "#", AllNodes());
            tvMain.ExpandAll();
        }

        private void InitializeComponent()
        {
            this.tvMain = new TreeView();
            this.toolStrip = new ToolStrip();
            this.btnNew = new ToolStripButton();
            this.btnSave = new ToolStripButton();

            this.tvMain.Dock = DockStyle.Left;
            this.tvMain.HideSelection = false;
            this.tvMain.Name = "tvMain";
            this.tvMain.Width = 260;
            this.tvMain.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvMain_NodeMouseDoubleClick);

            this.btnNew.Name = "btnNew";
            this.btnNew.Text = "新建";
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btnNew, this.btnSave });
            this.toolStrip.Name = "toolStrip";

            this.ClientSize = new System.Drawing.Size(1100, 700);
            this.Controls.Add(this.tvMain);
            this.Controls.Add(this.toolStrip);
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Text = "B2I 工作平台 - " + user.UserID;
        }

        #region << 树 >>
        private static DataTable AllNodes()
        {
            return DataOperate.RunSqlGetData1("SELECT * FROM WBI_NODELIST ORDER BY NODEID", "WBI_NODELIST").Tables[0];
        }

        /// <summary>
        /// Depth first: each row whose PARENTID equals parentID is added, then its own children
        /// from the same table, before the next sibling; single quotes are doubled to keep the id
        /// inside the filter literal.
        /// </summary>
        private static void AddChildNodes(TreeNodeCollection nodes, string parentID, DataTable dtNode)
        {
            foreach (DataRow dr in dtNode.Select("PARENTID = '" + parentID.Replace("'", "''") + "'"))
            {
                B2ITreeNode node = AddNode(nodes, dr);
                AddChildNodes(node.Nodes, node.NodeID, dtNode);
            }
        }

        /// <summary>
        /// WBI_NODELIST 的一行加入树
        /// </summary>
        private static B2ITreeNode AddNode(TreeNodeCollection nodes, DataRow dr)
        {
            B2ITreeNode node = new B2ITreeNode();
            node.NodeID = dr["NODEID"].ToString().Trim();
            node.ParentID = dr["PARENTID"].ToString().Trim();
            node.TypeID = dr["TYPEID"].ToString().Trim();
            node.Content = dr["VALUE"].ToString().Trim();
            node.DisplayName = dr["DISPLAYNAME"].ToString().Trim();
            node.Text = node.DisplayName;
            nodes.Add(node);
            return node;
        }

        private static List<B2ITreeNode> FindNodes(TreeNodeCollection nodes, Predicate<B2ITreeNode> match, List<B2ITreeNode> found)
        {
            // Pre-order walk that collects every match; the foreach cast needs every tree node to
            // be a B2ITreeNode.
            foreach (B2ITreeNode node in nodes)
            {
                if (match(node))
                {
                    found.Add(node);
                }
                FindNodes(node.Nodes, match, found);
            }
            return found;
        }

        public B2ITreeNode GetB2ITreeNode(string nodeID)
        {
            List<B2ITreeNode> found = FindNodes(tvMain.Nodes, n => n.NodeID == nodeID, new List<B2ITreeNode>());
            return found.Count > 0 ? found[0] : null;
        }

        public string GetTreeNodeDisplayNameByNodeID(string nodeID)
        {
            B2ITreeNode node = GetB2ITreeNode(nodeID);
            return node == null ? "" : node.DisplayName;
        }

        public List<B2ITreeNode> GetCompanyList()
        {
            return FindNodes(tvMain.Nodes, n => n.TypeID == "COMPANY", new List<B2ITreeNode>());
        }

        /// <summary>
        /// 保存后更新当前窗体的节点；新机构随之显示其用户目录
        /// </summary>
        public void UpdateTreeNode(string displayName, string content)
        {
            // Uses the node of the active MDI child, so this must be called while the saving form
            // is active; a missing node throws on the next line.
            B2ITreeNode node = GetB2ITreeNode(((ChildForm)ActiveMdiChild).nodeID);
            node.DisplayName = displayName;
            node.Text = displayName;
            node.Content = content;
            // A childless node gets its children reloaded from the database, which after a new
            // organ is saved shows the USERS node that UpdateB2IDataItem inserted.
            if (node.Nodes.Count == 0)
            {
                AddChildNodes(node.Nodes, node.NodeID, AllNodes());
            }
        }
        #endregion

        #region << 打开、新建、保存 >>
        /// <summary>
        /// 节点及其项目的数据集
        /// </summary>
        private static DataSet LoadItem(string nodeID, string typeID, string content)
        {
            DataSet ds = DataOperate.Query("SELECT * FROM WBI_NODELIST WHERE NODEID = @p0", "WBI_NODELIST", nodeID);
            foreach (string table in ItemTables[typeID])
            {
                // Rows are selected by the column typeID plus "ID"; a new item passes "", giving
                // empty tables that still carry the columns for the form.
                DataTable dt = DataOperate.Query("SELECT * FROM " + table + " WHERE " + typeID + "ID = @p0", table, content).Tables[0];
                // A DataTable can belong to only one DataSet, so it leaves the one Query created
                // before joining ds.
                dt.DataSet.Tables.Remove(dt);
                ds.Tables.Add(dt);
            }
            return ds;
        }

        /// <summary>
        /// 打开用户、机构或角色节点
        /// </summary>
        public void OpenNode(B2ITreeNode node)
        {
            // Only USER, ORG and ROLE nodes open a form; other types do nothing.
            if (ItemTables.ContainsKey(node.TypeID))
            {
                ShowChildForm(node, LoadItem(node.NodeID, node.TypeID, node.Content), false);
            }
        }

        /// <summary>
        /// 新建：机构下建下级机构，用户目录下建用户，角色下建下级角色
        /// </summary>
        public void NewItem(B2ITreeNode parent)
        {
            // A USERS folder creates users; other nodes create an item of their own type, and
            // types outside ItemTables, such as COMPANY, do nothing.
            string type = parent.TypeID == "USERS" ? "USER" : parent.TypeID;
            if (!ItemTables.ContainsKey(type))
            {
                return;
            }
            string nodeID = DataOperate.NewNodeID();
            DataSet ds = LoadItem(nodeID, type, "");
            // Rows.Add maps values by position, so WBI_NODELIST must begin with NODEID, PARENTID,
            // TYPEID, VALUE, DISPLAYNAME; the node appears now but is stored only when the form
            // saves.
            B2ITreeNode node = AddNode(parent.Nodes, ds.Tables["WBI_NODELIST"].Rows.Add(nodeID, parent.NodeID, type, "", "新建"));
            if (type == "ROLE")
            {
                DataRow dr = ds.Tables["WBI_ROLE"].NewRow();
                // Next role id is the highest number after the first character plus one, padded to
                // three digits: with R012 highest it is R013, with no roles R001.
                dr["ROLEID"] = "R" + (Convert.ToInt32(DataOperate.RunSqlGetData1("SELECT IFNULL(MAX(CAST(SUBSTRING(ROLEID, 2) AS UNSIGNED)), 0) + 1 FROM WBI_ROLE", "WBI_ROLE").Tables[0].Rows[0][0])).ToString("000");
                ds.Tables["WBI_ROLE"].Rows.Add(dr);
            }
            if (type == "ORG")
            {
                DataRow drParent = OrganData.GetOrganInfo(parent.NodeID);
                DataRow dr = ds.Tables["WBI_ORG"].NewRow();
                // One level below the parent, "03" becoming "04", with the parent's ORGID
                // recorded; the parent must be an ORG node for its level to parse.
                dr["ORGLEVEL"] = (int.Parse(drParent["ORGLEVEL"].ToString()) + 1).ToString("00");
                dr["PARENTORGID"] = drParent["ORGID"];
                ds.Tables["WBI_ORG"].Rows.Add(dr);
            }
            ShowChildForm(node, ds, true);
        }

        private void ShowChildForm(B2ITreeNode node, DataSet ds, bool isNew)
        {
            ChildForm form;
            if (node.TypeID == "USER")
            {
                form = new UserForm(this, ds, node.NodeID, user, isNew);
            }
            else if (node.TypeID == "ORG")
            {
                form = new OrganForm(this, ds, node.NodeID, user, isNew);
            }
            else
            {
                form = new RoleForm(this, ds, node.NodeID, user, isNew);
            }
            // An invalid form is discarded and its node removed from the tree, not from the
            // database.
            if (form.isInvalid)
            {
                node.Remove();
                form.Dispose();
                return;
            }
            form.MdiParent = this;
            // 未保存就关闭的新项目，去掉其节点
            form.FormClosed += delegate { if (form.IsNew) node.Remove(); };
            // IsNew is read at close time, so only a form whose isNew is still true then loses its
            // node.
            form.Show();
        }

        private void tvMain_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            OpenNode((B2ITreeNode)e.Node);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            if (tvMain.SelectedNode != null)
            {
                NewItem((B2ITreeNode)tvMain.SelectedNode);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only an active child implementing IChildForm is saved; ChildForm itself does not
            // declare it.
            IChildForm form = ActiveMdiChild as IChildForm;
            if (form != null)
            {
                form.Save(null);
            }
        }
        #endregion
    }
}
