/*
 * Shows and edits one user record, held in a DataSet passed in by the caller, as a docked child
 * form. The constructor's order matters: LoadParameters fills the combo lists, LoadData copies the
 * first WBI_USER and WBI_USERROLE rows into the controls, and CheckUserRight then reads those
 * control values to decide what may be edited. Save checks the input, SaveData writes the controls
 * back into the same rows, and DataOperate sends the DataSet to the server and replaces it with
 * the one returned. The IC card buttons and the log-out-all button act on the server directly
 * without touching the DataSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
using MidTran_Security_Wrap;
namespace SOLMEREN.B2I
{
    public partial class UserForm : ChildForm, IChildForm
    {
        /// <summary>
        /// Shared by all members through dtUser and dtUserRole; Save replaces it with the DataSet
        /// returned by UpdateB2IDataItem, so the table properties read the new tables afterwards.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Yields null instead of throwing when no DataSet was supplied, and every caller tests for
        /// null before using the table.
        /// </summary>
        protected DataTable dtUser
        {
            get
            {
                return ds == null ? null : ds.Tables["WBI_USER"];
            }
        }
        protected DataTable dtUserRole
        {
            get
            {
                return ds == null ? null : ds.Tables["WBI_USERROLE"];
            }
        }

        /// <summary>
        /// The ds passed in is stored before LoadData runs, because LoadData and CheckUserRight
        /// read its tables through dtUser, dtUserRole and ds.
        /// </summary>
        public UserForm(IMainForm iMainForm, DataSet ds, string nodeID, User user, bool isNew)
            : base(iMainForm, nodeID, user, isNew)
        {
            InitializeComponent();
            this.ds = ds;
            // LoadParameters must come first so that cmbGender, comboBoxIfOnline and cmbRole
            // already have items when LoadData sets their SelectedValue.
            LoadParameters();
            LoadData();
            // CheckUserRight compares the logged-in user with txtUserID.Text and reads
            // cmbRole.SelectedValue, so it needs LoadData to have filled both.
            CheckUserRight();
            // Comes after CheckUserRight and overrides the Enabled state it gave comboBoxIfOnline,
            // so only the "admin" and "initial" accounts can change the online flag.
            if (this.user.UserID == "admin" || this.user.UserID == "initial")
            {
                comboBoxIfOnline.Enabled = true;
                btnLogOutAll.Visible = true;
                
            }
            else
            {
                comboBoxIfOnline.Enabled = false;
                btnLogOutAll.Visible = false;
            }
            // A new record has no saved USERID yet, so binding is hidden here; Save shows the
            // button after the first successful save if ValidateIC allows it.
            if (IsNew)
            {
                ICBtn.Visible = false;
            }
            else
            {
                DataOperate dop = DataOperate.GetInstance(this.user.UserID);
                if (dop.ValidateIC())
                {
                    ICBtn.Visible = true;
                }
                else
                {
                    ICBtn.Visible = false;
                }
            }
        }
        /// <summary>
        /// Editing rights come from the RI_USER_EDIT right, except that a user editing their own
        /// record may always change their personal fields and passwords. The role list is narrowed
        /// to roles the logged-in user holds that are also returned for the organisation's level.
        /// </summary>
        private void CheckUserRight()
        {
            bool isPermitted = false;
            if (user.RightList.Contains("RI_USER_EDIT"))
            {
                isPermitted = true;
            }
            cmbRole.Enabled = isPermitted;
            txtUserRealName.Enabled = isPermitted;
            cmbGender.Enabled = isPermitted;
            txtInfoQQ.Enabled = isPermitted;
            txtInfoTel.Enabled = isPermitted;
            txtInfoMobile.Enabled = isPermitted;
            txtInfoEmail.Enabled = isPermitted;
            comboBoxIfOnline.Enabled = isPermitted;
            // The self-edit branch does not enable cmbRole; its state is set further down by the
            // role logic.
            if (user.UserID != txtUserID.Text.Trim())
            {
                txtPwd1.Enabled = isPermitted;
                txtPwd2.Enabled = isPermitted;
            }
            else
            {
                txtPwd1.Enabled = true;
                txtPwd2.Enabled = true;
                txtUserRealName.Enabled = true;
                cmbGender.Enabled = true;
                txtInfoQQ.Enabled = true;
                txtInfoTel.Enabled = true;
                txtInfoMobile.Enabled = true;
                txtInfoEmail.Enabled = true;
                comboBoxIfOnline.Enabled = true;
            }

            bool IsContained = false;
            string orgID;
            string curRoleID = "";
            // The organisation ID is the Content of the parent of the tree node named by PARENTID
            // in the first WBI_NODELIST row, the same node that LoadData writes into ORGID.
            string parentID = ds.Tables["WBI_NODELIST"].Rows[0]["PARENTID"].ToString().Trim();
            orgID = (iMainForm.GetB2ITreeNode(parentID).Parent as B2ITreeNode).Content;
            DataOperate dop = DataOperate.GetInstance("");
            DataSet dsRole = dop.GetRolesByLevel(orgID);
            List<Role> roleList = new List<Role>();
            // Builds the intersection of the logged-in user's roles with the ROLEID column of the
            // first result table. A role that matches several rows is added once per match.
            for (int i = 0; i < user.RoleList.Count; i++)
            {
                for (int j = 0; j < dsRole.Tables[0].Rows.Count; j++)
                {
                    if (user.RoleList[i].RoleID == dsRole.Tables[0].Rows[j]["ROLEID"].ToString().Trim())
                    {
                        Role role = new Role();
                        role.RoleID = user.RoleList[i].RoleID;
                        role.RoleName = user.RoleList[i].RoleName;
                        roleList.Add(role);
                    }
                }
            }
            // curRoleID is still empty on this path, so a new record always gets the first allowed
            // role, or no selection if the list is empty.
            if (IsNew)
            {
                cmbRole.DataSource = null;
                cmbRole.DataSource = roleList;
                cmbRole.DisplayMember = "RoleDisplayName";
                cmbRole.ValueMember = "RoleID";
                if (curRoleID.Length > 0)
                {
                    cmbRole.SelectedValue = curRoleID;
                }
                else if (roleList.Count > 0)
                {
                    cmbRole.SelectedIndex = 0;
                }
                cmbRole.Enabled = true;
            }
            else
            {
                // The value read here is the role LoadData selected from WBI_USERROLE, so it is
                // the edited user's current role.
                if (cmbRole.SelectedValue != null)
                {
                    curRoleID = cmbRole.SelectedValue.ToString().Trim();
                    for (int i = 0; i < user.RoleList.Count; i++)
                    {
                        if (user.RoleList[i].RoleID == curRoleID)
                        {
                            IsContained = true;
                            break;
                        }
                    }
                }
                else
                {
                    IsContained = true;
                }
                // The role list is only narrowed when the logged-in user holds the edited user's
                // current role, or when no role is selected. Otherwise the role and both password
                // boxes are locked, so a role the editor does not hold cannot be changed or
                // replaced.
                if (IsContained)
                {
                    cmbRole.DataSource = null;
                    cmbRole.DataSource = roleList;
                    cmbRole.DisplayMember = "RoleDisplayName";
                    cmbRole.ValueMember = "RoleID";
                    if (curRoleID.Length > 0)
                    {
                        cmbRole.SelectedValue = curRoleID;
                    }
                    else if (roleList.Count > 0)
                    {
                        cmbRole.SelectedIndex = 0;
                    }
                    cmbRole.Enabled = true;
                }
                else
                {
                    cmbRole.Enabled = false;
                    txtPwd1.Enabled = false;
                    txtPwd2.Enabled = false;
                }
            }
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        private void LoadParameters()
        {
            // Fills the gender and online-flag combos by their keys and selects the first online
            // option as the default. cmbRole starts bound to the full OrganData.RoleList so
            // LoadData can select any stored role before CheckUserRight narrows the list.
            ComboBoxDataBinder.BindItems(cmbGender, "GENDER");
            ComboBoxDataBinder.BindItems(comboBoxIfOnline, "IfOnline");
            comboBoxIfOnline.SelectedIndex = 0;
            cmbRole.DataSource = OrganData.RoleList;
            cmbRole.DisplayMember = "RoleDisplayName";
            cmbRole.ValueMember = "RoleID";
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // For a new record a blank row is added to WBI_USER with gender "M" and online flag
            // "0", and the ID box is left writable. For an existing record the first row is used
            // and the ID stays read-only.
            try
            {
                DataRow dr;
                if (dtUser != null)
                {
                    if (isNew)
                    {
                        dr = dtUser.NewRow();
                        dr["USERID"] = "";
                        dr["USERREALNAME"] = "";
                        dr["INFOGENDER"] = "M";
                        dr["INFOQQ"] = "";
                        dr["INFOTELEPHONE"] = "";
                        dr["INFOMOBILE"] = "";
                        dr["INFOEMAIL"] = "";
                        dr["INFOCOMMENT"] = "0";
                        dtUser.Rows.Add(dr);
                        txtUserID.ReadOnly = false;
                    }
                    else
                    {
                        dr = dtUser.Rows[0];
                        txtUserID.ReadOnly = true;
                    }
                    // Walks two levels up the tree from the PARENTID node: that node's ParentID
                    // gives the organisation node, whose Content becomes ORGID and whose display
                    // name becomes txtOrgName.
                    string parentID = ds.Tables["WBI_NODELIST"].Rows[0]["PARENTID"].ToString().Trim();
                    B2ITreeNode b2iNode = iMainForm.GetB2ITreeNode(parentID);
                    B2ITreeNode parent = iMainForm.GetB2ITreeNode(b2iNode.ParentID);
                    dr["ORGID"] = parent.Content.Trim();
                    txtOrgName.Text = GetTabText(parent.DisplayName.Trim());
                    if (dr != null)
                    {
                        txtUserID.Text = dr["USERID"].ToString().Trim();
                        txtOrgID.Text = dr["ORGID"].ToString().Trim();
                        txtUserRealName.Text = dr["USERREALNAME"].ToString().Trim();
                        cmbGender.SelectedValue = dr["INFOGENDER"].ToString().Trim();
                        txtInfoQQ.Text = dr["INFOQQ"].ToString().Trim();
                        txtInfoTel.Text = dr["INFOTELEPHONE"].ToString().Trim();
                        txtInfoMobile.Text = dr["INFOMOBILE"].ToString().Trim();
                        txtInfoEmail.Text = dr["INFOEMAIL"].ToString().Trim();
                        comboBoxIfOnline.SelectedValue = dr["INFOCOMMENT"].ToString().Trim();
                        // A DataRow indexer returns DBNull rather than null for a missing value,
                        // and DBNull.ToString() is empty, so a null mask also shows "否" through
                        // the length test.
                        if (dr["USERCTRLMASK"] != null)
                        {
                            if (dr["USERCTRLMASK"].ToString().Trim().Length > 0)
                            {
                                textBoxIfIC.Text = "是";
                            }
                            else
                            {
                                textBoxIfIC.Text = "否";
                            }
                        }
                        else
                        {
                            textBoxIfIC.Text = "否";
                        }
                    }
                }
                // Only the first user-role row is used, so the form shows and edits a single role
                // per user.
                if (dtUserRole != null)
                {
                    if (dtUserRole.Rows.Count > 0)
                    {
                        dr = dtUserRole.Rows[0];
                        cmbRole.SelectedValue = dr["ROLEID"].ToString().Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Drops everything up to and including the first ']' when that character is past index 0.
        /// For example, "[01]Sales" has ']' at index 3 and gives "Sales". A string with no ']', or
        /// one starting with ']', is returned unchanged.
        /// </summary>
        private string GetTabText(string str)
        {
            string strTxt = str;
            int intIndex = strTxt.IndexOf("]");
            if (strTxt.IndexOf("]") > 0)
            {
                strTxt = strTxt.Substring(intIndex + 1, strTxt.Length - intIndex - 1);
            }
            return strTxt;
        }

        /// <summary>
        /// 更新数据集
        /// </summary>
        private void SaveData()
        {
            // Writes the controls back into the first WBI_USER row and the first WBI_USERROLE row,
            // or creates that role row. Nothing is sent to the server here.
            DataRow dr;
            if (dtUser != null)
            {
                if (dtUser.Rows.Count > 0)
                {
                    dr = dtUser.Rows[0];
                    if (isNew)
                    {
                        // A new USERID is the first four characters of the organisation ID with
                        // '*' turned into '9', for example "12*4567" gives "1294". The ID box's
                        // text goes into USERLOGINNAME. An organisation ID shorter than four
                        // characters makes Substring throw.
                        dr["USERID"] = txtOrgID.Text.Trim().Substring(0, 4).Replace('*', '9');
                        dr["USERLOGINNAME"] = txtUserID.Text.Trim();
                    }
                    dr["ORGID"] = txtOrgID.Text.Trim();
                    dr["USERREALNAME"] = txtUserRealName.Text.Trim();
                    dr["INFOGENDER"] = cmbGender.SelectedValue.ToString();
                    dr["INFOQQ"] = txtInfoQQ.Text.Trim();
                    dr["INFOTELEPHONE"] = txtInfoTel.Text.Trim();
                    dr["INFOMOBILE"] = txtInfoMobile.Text.Trim();
                    dr["INFOEMAIL"] = txtInfoEmail.Text.Trim();
                    dr["INFOCOMMENT"] = comboBoxIfOnline.SelectedValue.ToString().Trim();
                    // An existing user's password changes only when both boxes are non-empty. A
                    // new user always gets one, because Save fills in a default when the box is
                    // left blank.
                    if (!isNew)
                    {
                        if (txtPwd1.Text.Trim().Length > 0 && txtPwd2.Text.Trim().Length > 0)
                            dr["USERPASSWORD"] = OrganData.EncryptPassword(txtPwd1.Text);
                    }
                    else
                    {
                        dr["USERPASSWORD"] = OrganData.EncryptPassword(txtPwd1.Text);
                    }
                }
            }
            if (dtUserRole != null)
            {
                if (dtUserRole.Rows.Count > 0)
                {
                    dr = dtUserRole.Rows[0];
                    dr["ROLEID"] = cmbRole.SelectedValue.ToString();
                }
                else
                {
                    // The new role row takes its USERID from txtUserID, which for a new record
                    // still holds the text typed into that box.
                    DataRow newdr = dtUserRole.NewRow();
                    newdr["USERID"] = txtUserID.Text.Trim();
                    newdr["ROLEID"] = cmbRole.SelectedValue.ToString();
                    dtUserRole.Rows.Add(newdr);
                }
            }
        }
        /// <summary>
        /// 保存数据到数据库
        /// </summary>
        /// <param name="item">当前选中节点的内容</param>
        /// <returns>0失败，1成功</returns>
        public override int Save(object item)
        {
            try
            {
                // Returns 0 at the first failed check, so SaveData and the server call run only
                // after every check has passed.
                if (!CheckTime())
                    return 0;
                if (!IsNew)
                {
                    // The edit right is checked only when an existing record belongs to someone
                    // else; users may always save their own record.
                    if (txtUserID.Text.Trim() != user.UserID)
                    {
                        if (!user.RightList.Contains("RI_USER_EDIT"))
                        {
                            MessageBox.Show("您不具备编辑、保存权限！");
                            return 0;
                        }
                    }
                }
                if (txtUserRealName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "请填写“姓名”选项");
                    txtUserRealName.Focus();
                    return 0;
                }
                if (cmbRole.SelectedValue == null)
                {
                    MessageBox.Show(this, "请选择“角色”选项");
                    return 0;
                }
                // A new user with no password typed gets "111111" in both boxes, so the mismatch
                // check below passes and SaveData stores it.
                if (isNew && txtPwd1.Text.Trim().Length == 0)
                {
                    txtPwd1.Text = "111111";
                    txtPwd2.Text = "111111";
                }
                // Mismatch is only checked when both boxes hold text; if one is blank the check is
                // skipped.
                if (txtPwd1.Text != null && txtPwd1.Text.Trim().Length > 0 && txtPwd2.Text != null && txtPwd2.Text.Trim().Length > 0)
                {
                    if (txtPwd1.Text != txtPwd2.Text)
                    {
                        MessageBox.Show(this, "两次输入的密码不符，请再次输入！");
                        txtPwd1.Focus();
                        return 0;
                    }
                }
                SaveData();
                DataOperate dataOperate = DataOperate.GetInstance(user.UserID);
                try
                {
                    // The returned DataSet replaces ds, so the USERID read below and any later
                    // edits come from the server's copy.
                    ds = dataOperate.UpdateB2IDataItem(null, ds, isNew, user.OrganID, null);
                }
                catch (Exception ex)
                {
                    // A duplicate ID is recognised only by this text inside the exception message;
                    // any other failure shows the raw message. Either way the form stays in its
                    // current state.
                    if (ex.Message.Trim().IndexOf("USERID IS EXISTED!") >= 0)
                    {
                        MessageBox.Show("抱歉，用户ID“" + txtUserID.Text.Trim() + "”已经存在，请使用其他名称。");
                        txtUserID.Focus();
                        return 0;
                    }
                    else
                    {
                        MessageBox.Show(ex.Message);
                        return 0;
                    }
                }
                if (isNew)
                {
                    txtUserID.Text = ds.Tables["WBI_USER"].Rows[0]["USERID"].ToString().Trim();
                    newSign = true;
                }
                else
                {
                    newSign = false;
                }
                // Clearing isNew makes later saves on this form update the record instead of
                // inserting it again, and locks the ID box to match.
                isNew = false;
                iMainForm.UpdateTreeNode(txtUserRealName.Text.Trim(), txtUserID.Text.Trim());
                txtUserID.ReadOnly = true;
                if (dataOperate.ValidateIC())
                {
                    ICBtn.Visible = true;
                }
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void txtUserRealName_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// LogOutAll
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogOutAll_Click(object sender, EventArgs e)
        {
            // Acts on every user through the server in one call, independent of the record on this
            // form; the success message is shown whenever no exception is thrown.
            DataOperate dataOperate = DataOperate.GetInstance("");
            dataOperate.LogOutAlluser();
            MessageBox.Show("操作成功！");
        }

        /// <summary>
        /// Opens the card reader, reads the card into two 128-character buffers, closes the reader
        /// on both the success and error paths, then binds the card number to this row's USERID. A
        /// non-zero return from the reader calls counts as failure.
        /// </summary>
        private void ICBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (dtUser != null)
                {
                    if (dtUser.Rows.Count > 0)
                    {
                        DataRow dr = dtUser.Rows[0];
                        int i = MidTranSecuritySign_Win32API.IC_Open();
                        if (i != 0)
                        {
                            MessageBox.Show("请插入IC卡");
                            return;
                        }
                        StringBuilder pcDic = new StringBuilder(128);
                        StringBuilder puiCardNum = new StringBuilder(128);
                        i = MidTranSecuritySign_Win32API.IC_GetInfo(pcDic, puiCardNum);
                        if (i != 0)
                        {
                            MidTranSecuritySign_Win32API.IC_Close();
                            MessageBox.Show("读取IC错误，请检查IC卡");
                            return;
                        }
                        MidTranSecuritySign_Win32API.IC_Close();
                        DataOperate dataOperate = DataOperate.GetInstance("");
                        if (dataOperate.BindUserIC(dr["USERID"].ToString(), puiCardNum.ToString()))
                        {
                            textBoxIfIC.Text = "是";
                            MessageBox.Show("操作成功");
                        }
                    }
                }
                else
                {
                    // Shown only when the user table is missing; an empty table skips binding
                    // without a message.
                    MessageBox.Show("用户信息丢失，请重新打开用户编辑窗口");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("操作异常" + ex.Message);
            }
        }

        private void txtOrgID_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The display switches to "否" only when UnBindUserIC reports success; a missing table or
        /// row does nothing.
        /// </summary>
        private void buttonIcCancel_Click(object sender, EventArgs e)
        {
            DataOperate dataOperate = DataOperate.GetInstance("");
            if (dtUser != null)
            {
                if (dtUser.Rows.Count > 0)
                {
                    DataRow dr = dtUser.Rows[0];
                    if (dataOperate.UnBindUserIC(dr["USERID"].ToString()))
                    {
                        textBoxIfIC.Text = "否";
                        MessageBox.Show("操作成功");
                    }
                }
            }
        }


    }
}
