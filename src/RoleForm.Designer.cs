#region << Using directives >>
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
#endregion

namespace SOLMEREN.B2I
{
    partial class RoleForm
    {
        private System.Data.DataSet ds;
        private System.Data.DataSet dsMenu = new System.Data.DataSet();
        private string tempRightID = "";
        private System.Windows.Forms.GroupBox gbRoleMenu;
        private System.Windows.Forms.TreeView tvRoleMenu;
        private System.Windows.Forms.GroupBox gbRoleInfo;
        private System.Windows.Forms.TextBox txtRoleName;
        private System.Windows.Forms.TextBox txtRoleID;
        private System.Windows.Forms.Label lblRoleName;
        private System.Windows.Forms.Label lblRoleID;
        private System.Windows.Forms.Button btnCollapseAll;
        private System.Windows.Forms.Button btnExpandAll;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.GroupBox gbRoleRight;
        private ListBox listboxUnSelect;
        private Button btnAdd;
        private ListBox listboxSelected;
        private Button btnDel;
        private Button btnAddAll;
        private Button btnDelAll;
        System.Collections.Generic.List<Right> rightUnSelect = new System.Collections.Generic.List<Right>();//未选择的Right集合
        System.Collections.Generic.List<Right> rightSelected = new System.Collections.Generic.List<Right>();//已经选择的Right集合

        private ComboBox comboBoxOrganLevel;
        private Label label2;

        private SOLMEREN.B2I.CommonLib.UIComponents.B2ITreeNode selNode = null;

        private string parentRoleMenuRight = "";
        private string parentRoleRight = "";        
        private string currentUserRoleRight = "";

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.gbRoleMenu = new System.Windows.Forms.GroupBox();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnCollapseAll = new System.Windows.Forms.Button();
            this.btnExpandAll = new System.Windows.Forms.Button();
            this.tvRoleMenu = new System.Windows.Forms.TreeView();
            this.gbRoleInfo = new System.Windows.Forms.GroupBox();
            this.txtRoleName = new System.Windows.Forms.TextBox();
            this.txtRoleID = new System.Windows.Forms.TextBox();
            this.lblRoleName = new System.Windows.Forms.Label();
            this.lblRoleID = new System.Windows.Forms.Label();
            this.gbRoleRight = new System.Windows.Forms.GroupBox();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.listboxSelected = new System.Windows.Forms.ListBox();
            this.listboxUnSelect = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxOrganLevel = new System.Windows.Forms.ComboBox();
            this.gbRoleMenu.SuspendLayout();
            this.gbRoleInfo.SuspendLayout();
            this.gbRoleRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRoleMenu
            // 
            this.gbRoleMenu.Controls.Add(this.chkSelectAll);
            this.gbRoleMenu.Controls.Add(this.btnCollapseAll);
            this.gbRoleMenu.Controls.Add(this.btnExpandAll);
            this.gbRoleMenu.Controls.Add(this.tvRoleMenu);
            this.gbRoleMenu.Location = new System.Drawing.Point(394, 12);
            this.gbRoleMenu.Name = "gbRoleMenu";
            this.gbRoleMenu.Size = new System.Drawing.Size(374, 424);
            this.gbRoleMenu.TabIndex = 3;
            this.gbRoleMenu.TabStop = false;
            this.gbRoleMenu.Text = "菜单权限";
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(9, 26);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(48, 16);
            this.chkSelectAll.TabIndex = 3;
            this.chkSelectAll.Text = "全选";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Location = new System.Drawing.Point(215, 20);
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(69, 23);
            this.btnCollapseAll.TabIndex = 2;
            this.btnCollapseAll.Text = "全部折叠";
            this.btnCollapseAll.UseVisualStyleBackColor = true;
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Location = new System.Drawing.Point(290, 20);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(69, 23);
            this.btnExpandAll.TabIndex = 1;
            this.btnExpandAll.Text = "全部展开";
            this.btnExpandAll.UseVisualStyleBackColor = true;
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // tvRoleMenu
            // 
            this.tvRoleMenu.CheckBoxes = true;
            this.tvRoleMenu.Location = new System.Drawing.Point(9, 49);
            this.tvRoleMenu.Name = "tvRoleMenu";
            this.tvRoleMenu.Size = new System.Drawing.Size(350, 369);
            this.tvRoleMenu.TabIndex = 0;
            this.tvRoleMenu.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvRoleMenu_AfterCheck);
            // 
            // gbRoleInfo
            // 
            this.gbRoleInfo.Controls.Add(this.comboBoxOrganLevel);
            this.gbRoleInfo.Controls.Add(this.label2);
            this.gbRoleInfo.Controls.Add(this.txtRoleName);
            this.gbRoleInfo.Controls.Add(this.txtRoleID);
            this.gbRoleInfo.Controls.Add(this.lblRoleName);
            this.gbRoleInfo.Controls.Add(this.lblRoleID);
            this.gbRoleInfo.Location = new System.Drawing.Point(14, 7);
            this.gbRoleInfo.Name = "gbRoleInfo";
            this.gbRoleInfo.Size = new System.Drawing.Size(374, 111);
            this.gbRoleInfo.TabIndex = 2;
            this.gbRoleInfo.TabStop = false;
            this.gbRoleInfo.Text = "角色基本信息";
            // 
            // txtRoleName
            // 
            this.txtRoleName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRoleName.Location = new System.Drawing.Point(76, 46);
            this.txtRoleName.Name = "txtRoleName";
            this.txtRoleName.Size = new System.Drawing.Size(292, 21);
            this.txtRoleName.TabIndex = 3;
            this.txtRoleName.TextChanged += new System.EventHandler(this.txtRoleName_TextChanged);
            // 
            // txtRoleID
            // 
            this.txtRoleID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRoleID.Location = new System.Drawing.Point(76, 19);
            this.txtRoleID.Name = "txtRoleID";
            this.txtRoleID.Size = new System.Drawing.Size(292, 21);
            this.txtRoleID.TabIndex = 2;
            // 
            // lblRoleName
            // 
            this.lblRoleName.AutoSize = true;
            this.lblRoleName.Location = new System.Drawing.Point(6, 49);
            this.lblRoleName.Name = "lblRoleName";
            this.lblRoleName.Size = new System.Drawing.Size(35, 12);
            this.lblRoleName.TabIndex = 1;
            this.lblRoleName.Text = "名称:";
            // 
            // lblRoleID
            // 
            this.lblRoleID.AutoSize = true;
            this.lblRoleID.Location = new System.Drawing.Point(6, 22);
            this.lblRoleID.Name = "lblRoleID";
            this.lblRoleID.Size = new System.Drawing.Size(23, 12);
            this.lblRoleID.TabIndex = 0;
            this.lblRoleID.Text = "ID:";
            // 
            // gbRoleRight
            // 
            this.gbRoleRight.Controls.Add(this.btnDelAll);
            this.gbRoleRight.Controls.Add(this.btnDel);
            this.gbRoleRight.Controls.Add(this.btnAddAll);
            this.gbRoleRight.Controls.Add(this.btnAdd);
            this.gbRoleRight.Controls.Add(this.listboxSelected);
            this.gbRoleRight.Controls.Add(this.listboxUnSelect);
            this.gbRoleRight.Location = new System.Drawing.Point(14, 135);
            this.gbRoleRight.Name = "gbRoleRight";
            this.gbRoleRight.Size = new System.Drawing.Size(374, 301);
            this.gbRoleRight.TabIndex = 4;
            this.gbRoleRight.TabStop = false;
            this.gbRoleRight.Text = "角色权限分配";
            // 
            // btnDelAll
            // 
            this.btnDelAll.Location = new System.Drawing.Point(173, 192);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Size = new System.Drawing.Size(28, 23);
            this.btnDelAll.TabIndex = 5;
            this.btnDelAll.Text = "<<";
            this.btnDelAll.UseVisualStyleBackColor = true;
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(173, 153);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(28, 23);
            this.btnDel.TabIndex = 4;
            this.btnDel.Text = "<";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Location = new System.Drawing.Point(173, 106);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(28, 23);
            this.btnAddAll.TabIndex = 3;
            this.btnAddAll.Text = ">>";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(173, 68);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(28, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // listboxSelected
            // 
            this.listboxSelected.FormattingEnabled = true;
            this.listboxSelected.ItemHeight = 12;
            this.listboxSelected.Location = new System.Drawing.Point(204, 29);
            this.listboxSelected.Name = "listboxSelected";
            this.listboxSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listboxSelected.Size = new System.Drawing.Size(164, 280);
            this.listboxSelected.TabIndex = 1;
            // 
            // listboxUnSelect
            // 
            this.listboxUnSelect.FormattingEnabled = true;
            this.listboxUnSelect.ItemHeight = 12;
            this.listboxUnSelect.Location = new System.Drawing.Point(6, 29);
            this.listboxUnSelect.Name = "listboxUnSelect";
            this.listboxUnSelect.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listboxUnSelect.Size = new System.Drawing.Size(164, 280);
            this.listboxUnSelect.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "所属级别:";
            // 
            // comboBoxOrganLevel
            // 
            this.comboBoxOrganLevel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxOrganLevel.FormattingEnabled = true;
            this.comboBoxOrganLevel.Location = new System.Drawing.Point(76, 73);
            this.comboBoxOrganLevel.Name = "comboBoxOrganLevel";
            this.comboBoxOrganLevel.Size = new System.Drawing.Size(125, 20);
            this.comboBoxOrganLevel.TabIndex = 7;
            // 
            // RoleForm
            // 
            this.ClientSize = new System.Drawing.Size(760, 466);
            this.Controls.Add(this.gbRoleRight);
            this.Controls.Add(this.gbRoleMenu);
            this.Controls.Add(this.gbRoleInfo);
            this.MinimumSize = new System.Drawing.Size(354, 493);
            this.Name = "RoleForm";
            this.TabText = "角色定义";
            this.Text = "角色定义";
            this.Load += new System.EventHandler(this.RoleForm_Load);
            this.gbRoleMenu.ResumeLayout(false);
            this.gbRoleMenu.PerformLayout();
            this.gbRoleInfo.ResumeLayout(false);
            this.gbRoleInfo.PerformLayout();
            this.gbRoleRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
