/*
 * Shows and edits one organization record held in a DataSet. The constructor takes the
 * organization and organization-company tables, fills the pick lists in LoadParameters, and then
 * fills the controls in LoadData. For a new record, LoadData takes the level, the parent and
 * locked province and city choices from the parent organization. Save checks the time and the edit
 * right, then SaveData copies the controls back into row 0 of WBI_ORG and rebuilds WBI_ORGCO.
 * SaveData also validates the province, city and 4-digit code for each level and composes an
 * identification code. Save then sends the whole set through DataOperate and turns known error
 * markers into messages. Every method works on the first row of dtOrg and on the Checked flags of
 * companyNodeList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
using System.Data.SqlClient;
using SOLMEREN.B2I.CommonLib.Utils;

namespace SOLMEREN.B2I.Organ
{
    /// <summary>
    /// Child document form for one organization, driven by the main form through IMainForm and
    /// saved through the Save override.
    /// </summary>
    public class OrganForm : ChildForm, IChildForm
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblCode;
        private Label lblName;
        private Label lblShortName;
        private Label lblParent;
        private Label lblLevel;
        private Label lblClass;
        private Label lblAddr;
        private Label lblTel;
        private Label lblPostCode;
        private TextBox txtCode;
        private TextBox txtOrganCode;
        private Label lblComment;
        private TextBox txtName;
        private TextBox txtShortName;
        private TextBox txtPOrgID;
        private ComboBox cmbLevel;
        private ComboBox cmbClass;
        private TextBox txtAddr;
        private TextBox txtTel;
        private TextBox txtPostCode;
        private TextBox txtComment;
        private Label lblProvCode;
        private Label lblCityCode;
        private ComboBox cmbCityCode;
        private ComboBox cmbProvCode;
        private TextBox txtPOrgName;
        private TabControl tcMain;
        private TabPage tpOrgInfo;
        private Label lblOrganCode;
        private TextBox textOriginalCode;
        private Label labelBankNo;
        private Label labelLength;
        /// <summary>
        /// The data set being edited; Save replaces it with the set returned by UpdateB2IDataItem.
        /// </summary>
        private System.Data.DataSet ds;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCode = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblShortName = new System.Windows.Forms.Label();
            this.lblParent = new System.Windows.Forms.Label();
            this.lblLevel = new System.Windows.Forms.Label();
            this.lblClass = new System.Windows.Forms.Label();
            this.lblAddr = new System.Windows.Forms.Label();
            this.lblTel = new System.Windows.Forms.Label();
            this.lblPostCode = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtShortName = new System.Windows.Forms.TextBox();
            this.txtPOrgID = new System.Windows.Forms.TextBox();
            this.cmbLevel = new System.Windows.Forms.ComboBox();
            this.cmbClass = new System.Windows.Forms.ComboBox();
            this.txtAddr = new System.Windows.Forms.TextBox();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.txtPostCode = new System.Windows.Forms.TextBox();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.lblProvCode = new System.Windows.Forms.Label();
            this.lblCityCode = new System.Windows.Forms.Label();
            this.cmbCityCode = new System.Windows.Forms.ComboBox();
            this.cmbProvCode = new System.Windows.Forms.ComboBox();
            this.txtPOrgName = new System.Windows.Forms.TextBox();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpOrgInfo = new System.Windows.Forms.TabPage();
            this.labelLength = new System.Windows.Forms.Label();
            this.textOriginalCode = new System.Windows.Forms.TextBox();
            this.labelBankNo = new System.Windows.Forms.Label();
            this.txtOrganCode = new System.Windows.Forms.TextBox();
            this.lblOrganCode = new System.Windows.Forms.Label();
            this.tcMain.SuspendLayout();
            this.tpOrgInfo.SuspendLayout();
            this.SuspendLayout();

            this.lblCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblCode.Location = new System.Drawing.Point(17, 14);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(35, 21);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "编码:";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblName.Location = new System.Drawing.Point(17, 41);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 21);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "名称:";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblShortName.Location = new System.Drawing.Point(17, 68);
            this.lblShortName.Name = "lblShortName";
            this.lblShortName.Size = new System.Drawing.Size(35, 21);
            this.lblShortName.TabIndex = 2;
            this.lblShortName.Text = "简称:";
            this.lblShortName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblParent.Location = new System.Drawing.Point(17, 95);
            this.lblParent.Name = "lblParent";
            this.lblParent.Size = new System.Drawing.Size(35, 21);
            this.lblParent.TabIndex = 3;
            this.lblParent.Text = "上级:";
            this.lblParent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblLevel.Location = new System.Drawing.Point(17, 123);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(61, 21);
            this.lblLevel.TabIndex = 4;
            this.lblLevel.Text = "机构级别:";
            this.lblLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblClass.Location = new System.Drawing.Point(250, 123);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(62, 21);
            this.lblClass.TabIndex = 5;
            this.lblClass.Text = "机构类别:";
            this.lblClass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblClass.Visible = false;

            this.lblAddr.Location = new System.Drawing.Point(17, 266);
            this.lblAddr.Name = "lblAddr";
            this.lblAddr.Size = new System.Drawing.Size(35, 21);
            this.lblAddr.TabIndex = 6;
            this.lblAddr.Text = "地址:";
            this.lblAddr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblTel.Location = new System.Drawing.Point(17, 212);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(35, 21);
            this.lblTel.TabIndex = 7;
            this.lblTel.Text = "电话:";
            this.lblTel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblPostCode.Location = new System.Drawing.Point(17, 239);
            this.lblPostCode.Name = "lblPostCode";
            this.lblPostCode.Size = new System.Drawing.Size(35, 21);
            this.lblPostCode.TabIndex = 8;
            this.lblPostCode.Text = "邮编:";
            this.lblPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.txtCode.Location = new System.Drawing.Point(58, 14);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(195, 21);
            this.txtCode.TabIndex = 18;

            this.lblComment.Location = new System.Drawing.Point(17, 293);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(35, 21);
            this.lblComment.TabIndex = 19;
            this.lblComment.Text = "备注:";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblComment.Visible = false;

            this.txtName.Location = new System.Drawing.Point(58, 41);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(402, 21);
            this.txtName.TabIndex = 20;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);

            this.txtShortName.Location = new System.Drawing.Point(58, 68);
            this.txtShortName.Name = "txtShortName";
            this.txtShortName.Size = new System.Drawing.Size(195, 21);
            this.txtShortName.TabIndex = 21;

            this.txtPOrgID.Location = new System.Drawing.Point(58, 95);
            this.txtPOrgID.Name = "txtPOrgID";
            this.txtPOrgID.ReadOnly = true;
            this.txtPOrgID.Size = new System.Drawing.Size(131, 21);
            this.txtPOrgID.TabIndex = 22;

            this.cmbLevel.Enabled = false;
            this.cmbLevel.FormattingEnabled = true;
            this.cmbLevel.Location = new System.Drawing.Point(84, 123);
            this.cmbLevel.Name = "cmbLevel";
            this.cmbLevel.Size = new System.Drawing.Size(142, 20);
            this.cmbLevel.TabIndex = 23;

            this.cmbClass.FormattingEnabled = true;
            this.cmbClass.Location = new System.Drawing.Point(318, 123);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Size = new System.Drawing.Size(142, 20);
            this.cmbClass.TabIndex = 24;
            this.cmbClass.Visible = false;

            this.txtAddr.Location = new System.Drawing.Point(58, 264);
            this.txtAddr.Name = "txtAddr";
            this.txtAddr.Size = new System.Drawing.Size(402, 21);
            this.txtAddr.TabIndex = 25;

            this.txtTel.Location = new System.Drawing.Point(58, 210);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(195, 21);
            this.txtTel.TabIndex = 26;

            this.txtPostCode.Location = new System.Drawing.Point(58, 237);
            this.txtPostCode.Name = "txtPostCode";
            this.txtPostCode.Size = new System.Drawing.Size(195, 21);
            this.txtPostCode.TabIndex = 27;

            this.txtComment.Location = new System.Drawing.Point(58, 291);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(402, 21);
            this.txtComment.TabIndex = 28;
            this.txtComment.Visible = false;

            this.lblProvCode.Location = new System.Drawing.Point(17, 151);
            this.lblProvCode.Name = "lblProvCode";
            this.lblProvCode.Size = new System.Drawing.Size(61, 21);
            this.lblProvCode.TabIndex = 29;
            this.lblProvCode.Text = "省市代码:";
            this.lblProvCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblCityCode.Location = new System.Drawing.Point(250, 151);
            this.lblCityCode.Name = "lblCityCode";
            this.lblCityCode.Size = new System.Drawing.Size(62, 21);
            this.lblCityCode.TabIndex = 30;
            this.lblCityCode.Text = "地区代码:";
            this.lblCityCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.cmbCityCode.FormattingEnabled = true;
            this.cmbCityCode.Location = new System.Drawing.Point(318, 151);
            this.cmbCityCode.Name = "cmbCityCode";
            this.cmbCityCode.Size = new System.Drawing.Size(142, 20);
            this.cmbCityCode.TabIndex = 31;
            this.cmbCityCode.SelectedIndexChanged += new System.EventHandler(this.cmbCityCode_SelectedIndexChanged);

            this.cmbProvCode.FormattingEnabled = true;
            this.cmbProvCode.Location = new System.Drawing.Point(84, 151);
            this.cmbProvCode.Name = "cmbProvCode";
            this.cmbProvCode.Size = new System.Drawing.Size(142, 20);
            this.cmbProvCode.TabIndex = 32;
            this.cmbProvCode.SelectedIndexChanged += new System.EventHandler(this.cmbProvCode_SelectedIndexChanged);

            this.txtPOrgName.Location = new System.Drawing.Point(195, 95);
            this.txtPOrgName.Name = "txtPOrgName";
            this.txtPOrgName.ReadOnly = true;
            this.txtPOrgName.Size = new System.Drawing.Size(265, 21);
            this.txtPOrgName.TabIndex = 33;

            this.tcMain.Controls.Add(this.tpOrgInfo);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(522, 347);
            this.tcMain.TabIndex = 34;

            this.tpOrgInfo.Controls.Add(this.labelLength);
            this.tpOrgInfo.Controls.Add(this.textOriginalCode);
            this.tpOrgInfo.Controls.Add(this.labelBankNo);
            this.tpOrgInfo.Controls.Add(this.txtOrganCode);
            this.tpOrgInfo.Controls.Add(this.lblOrganCode);
            this.tpOrgInfo.Controls.Add(this.lblCode);
            this.tpOrgInfo.Controls.Add(this.txtPOrgName);
            this.tpOrgInfo.Controls.Add(this.lblName);
            this.tpOrgInfo.Controls.Add(this.cmbProvCode);
            this.tpOrgInfo.Controls.Add(this.lblShortName);
            this.tpOrgInfo.Controls.Add(this.cmbCityCode);
            this.tpOrgInfo.Controls.Add(this.lblParent);
            this.tpOrgInfo.Controls.Add(this.lblCityCode);
            this.tpOrgInfo.Controls.Add(this.lblLevel);
            this.tpOrgInfo.Controls.Add(this.lblProvCode);
            this.tpOrgInfo.Controls.Add(this.lblClass);
            this.tpOrgInfo.Controls.Add(this.txtComment);
            this.tpOrgInfo.Controls.Add(this.lblAddr);
            this.tpOrgInfo.Controls.Add(this.txtPostCode);
            this.tpOrgInfo.Controls.Add(this.lblTel);
            this.tpOrgInfo.Controls.Add(this.txtTel);
            this.tpOrgInfo.Controls.Add(this.lblPostCode);
            this.tpOrgInfo.Controls.Add(this.txtAddr);
            this.tpOrgInfo.Controls.Add(this.txtCode);
            this.tpOrgInfo.Controls.Add(this.cmbClass);
            this.tpOrgInfo.Controls.Add(this.lblComment);
            this.tpOrgInfo.Controls.Add(this.cmbLevel);
            this.tpOrgInfo.Controls.Add(this.txtName);
            this.tpOrgInfo.Controls.Add(this.txtPOrgID);
            this.tpOrgInfo.Controls.Add(this.txtShortName);
            this.tpOrgInfo.Location = new System.Drawing.Point(4, 21);
            this.tpOrgInfo.Name = "tpOrgInfo";
            this.tpOrgInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tpOrgInfo.Size = new System.Drawing.Size(514, 322);
            this.tpOrgInfo.TabIndex = 0;
            this.tpOrgInfo.Text = "基本信息";
            this.tpOrgInfo.UseVisualStyleBackColor = true;
            this.tpOrgInfo.Click += new System.EventHandler(this.tpOrgInfo_Click_1);

            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(419, 186);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(59, 12);
            this.labelLength.TabIndex = 38;
            this.labelLength.Text = "(4位数字)";

            this.textOriginalCode.Location = new System.Drawing.Point(276, 177);
            this.textOriginalCode.Name = "textOriginalCode";
            this.textOriginalCode.Size = new System.Drawing.Size(130, 21);
            this.textOriginalCode.TabIndex = 37;

            this.labelBankNo.AutoSize = true;
            this.labelBankNo.Location = new System.Drawing.Point(220, 186);
            this.labelBankNo.Name = "labelBankNo";
            this.labelBankNo.Size = new System.Drawing.Size(59, 12);
            this.labelBankNo.TabIndex = 36;
            this.labelBankNo.Text = "支行代码:";

            this.txtOrganCode.Location = new System.Drawing.Point(84, 177);
            this.txtOrganCode.Name = "txtOrganCode";
            this.txtOrganCode.Size = new System.Drawing.Size(130, 21);
            this.txtOrganCode.TabIndex = 35;

            this.lblOrganCode.AutoSize = true;
            this.lblOrganCode.Location = new System.Drawing.Point(17, 186);
            this.lblOrganCode.Name = "lblOrganCode";
            this.lblOrganCode.Size = new System.Drawing.Size(71, 12);
            this.lblOrganCode.TabIndex = 34;
            this.lblOrganCode.Text = "机构标识码:";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 347);
            this.Controls.Add(this.tcMain);
            this.Name = "OrganForm";
            this.TabText = "机构";
            this.Text = "机构";
            this.tcMain.ResumeLayout(false);
            this.tpOrgInfo.ResumeLayout(false);
            this.tpOrgInfo.PerformLayout();
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Holds the Clone() results of the main form's company nodes; a node's Checked flag marks
        /// a company linked to this organization, and SaveData writes one WBI_ORGCO row per checked
        /// node.
        /// </summary>
        private List<B2ITreeNode> companyNodeList = new List<B2ITreeNode>();

        /// <summary>
        /// Only builds the controls; ds, dtOrg and dtOrgCo stay null, so the null-guarded branches
        /// in LoadData and SaveData do nothing.
        /// </summary>
        public OrganForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only row 0 of this table is ever read or written, so callers must supply at least one
        /// row.
        /// </summary>
        protected System.Data.DataTable dtOrg = null;
        protected System.Data.DataTable dtOrgCo = null;

        /// <summary>
        /// The order matters: controls must exist before anything else touches them, and the tables
        /// are taken before LoadParameters and LoadData, because both, directly or through the
        /// combo handlers, read the first row of dtOrg.
        /// </summary>
        public OrganForm(IMainForm iMainForm, System.Data.DataSet ds, string nodeID, User user, bool isNew)
            : base(iMainForm, nodeID, user, isNew)
        {
            InitializeComponent();
            this.ds = ds;
            this.dtOrg = ds.Tables["WBI_ORG"];
            this.dtOrgCo = ds.Tables["WBI_ORGCO"];

            // Province and city start editable only for a new record; LoadData and SetUIByOrgLevel
            // may lock them again.
            this.cmbProvCode.Enabled = this.isNew;
            this.cmbCityCode.Enabled = this.isNew;
            LoadParameters();
			LoadData();

			// For an existing record, the branch or outlet code is locked once it holds exactly
			// four characters after trimming (for example "0123" loaded for level 04 or 05);
			// otherwise the user may still enter it.
			if (!IsNew)
			{
				if (textOriginalCode.Text.Trim().Length  == 4)
				{
					textOriginalCode.ReadOnly = true;
					return;
				}
				else
				{
					textOriginalCode.ReadOnly = false;
					return;
				}
			}
		}

		/// <summary>
		/// 读取参数
		/// </summary>
		private void LoadParameters()
		{
			// Fills the level, province and company lists that LoadData then selects from, so it
			// has to run first.
			try
			{
				//组织级别
				ComboBoxDataBinder.BindItems(this.cmbLevel,"ORGLEVEL");

                // 省市代码。
                this.cmbProvCode.DataSource = OrganData.ProvinceCodeList;
                // The province combo shows ProvinceName but yields ProvinceCode as SelectedValue,
                // which SaveData stores in PROVCODE.
                this.cmbProvCode.DisplayMember = "ProvinceName";
                this.cmbProvCode.ValueMember = "ProvinceCode";

                //公司。
                List<B2ITreeNode> tmpCoList = this.iMainForm.GetCompanyList();
                // A null or empty company list from the main form leaves companyNodeList empty,
                // and no WBI_ORGCO rows are written later.
                if (tmpCoList != null && tmpCoList.Count > 0)
                {
                    foreach (B2ITreeNode node in tmpCoList)
                    {
                        B2ITreeNode cloneNode = node.Clone();
                        companyNodeList.Add(cloneNode);
                    }
                }
                // Starts with no company marked; LoadData re-marks the linked companies for an
                // existing record.
                foreach (B2ITreeNode n in companyNodeList)
                {
                    n.Checked = false;
                }

				// The identification code is never typed; SaveData composes it from the level,
				// province, city and branch or outlet code.
				this.txtOrganCode.ReadOnly = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // 根据机构级别来决定是否可编辑。
        private void SetUIByOrgLevel(string orgLevel)
        {
            //総行。
            if (orgLevel.CompareTo("01") == 0)
            {
                // Level "01" locks both province and city; level "02" leaves only the province
                // open; any other level leaves the Enabled state as it already was.
                this.cmbProvCode.Enabled = false;
                this.cmbCityCode.Enabled = false;
            }

            // 省级。只有省级可编辑。
            if (orgLevel.CompareTo("02") == 0)
            {
                this.cmbProvCode.Enabled = true;
                this.cmbCityCode.Enabled = false;
            }
        }

        // 数据加载
        private void LoadData()
        {
            try
            {
                // A new record takes its level, parent and location from the parent organization;
                // an existing record fills every control from its own row.
                if (this.isNew)
                {
                    // 基本信息。
                    if (this.dtOrg != null)
                    {
                        // The new-record row must already hold ORGLEVEL.
                        DataRow dr = this.dtOrg.Rows[0];
                        //组织级别。
                        string orgLevel = dr["ORGLEVEL"].ToString().Trim();
                        // Only "01" to "05" are accepted as string comparisons: "06" or "1"
                        // compare outside the range, so the form is flagged invalid and a message
                        // is shown, but loading carries on.
                        if (orgLevel == null || orgLevel.CompareTo("01") < 0 || orgLevel.CompareTo("05") > 0)
                        {
                            MessageBox.Show(this, "不能建立错误级别的机构！");
                            this.isInvalid = true;
                        }
                        else
                        {
                            // The combo items are assumed to be in level order, so "03" selects
                            // index 2.
                            this.cmbLevel.SelectedIndex = int.Parse(orgLevel) - 1;

                            SetUIByOrgLevel(orgLevel);
                        }
                        #region 按机构级别显示代码

                        // Levels up to "03" hide the 4-digit code; "04" and "05" show it with a
                        // different caption, because SaveData requires it for those two levels.
                        if (orgLevel.CompareTo("03") <= 0)
                        {
                            labelBankNo.Visible = false;
                            labelLength.Visible = false;
                            textOriginalCode.Visible = false;
                        }
                        if (orgLevel == "04")
                        {
                            labelBankNo.Visible = true;
                            labelLength.Visible = true;
                            textOriginalCode.Visible = true;
                            labelBankNo.Text = "支行代码:";
                        }
                        if (orgLevel == "05")
                        {
                            labelBankNo.Visible = true;
                            labelLength.Visible = true;
                            textOriginalCode.Visible = true;
                            labelBankNo.Text = "网点代码:";
                        }



                        #endregion

                        //上级。
                        string parentNodeID = this.ds.Tables["WBI_NODELIST"].Rows[0]["PARENTID"].ToString().Trim();

                        B2ITreeNode tmpNode = iMainForm.GetB2ITreeNode(parentNodeID);
                        this.txtPOrgID.Text = tmpNode.Content.Trim();

                        // 上级名称。
                        this.txtPOrgName.Text = this.GetTabText(this.iMainForm.GetTreeNodeDisplayNameByNodeID(parentNodeID).Trim());
                        // The parent's level decides how much of the location is inherited: from
                        // level 2 up the province is fixed, and from level 3 up the city is fixed
                        // as well.
                        DataRow drOrg = OrganData.GetOrganInfo(parentNodeID);

                        string orgLv = drOrg["ORGLEVEL"].ToString().Trim();
                        string provCode = drOrg["PROVCODE"].ToString().Trim();
                        string cityCode = drOrg["CITYCODE"].ToString().Trim();
                        if (int.Parse(orgLv) >= 2)
                        {
                            // Steps through the items until the value contains the parent's code;
                            // each step raises cmbProvCode_SelectedIndexChanged, which rebinds the
                            // city list. The city scan below therefore runs over the parent
                            // province's cities. If nothing matches, the last item stays selected
                            // and the combo stays enabled.
                            for (int i = 0; i < cmbProvCode.Items.Count; i++)
                            {
                                this.cmbProvCode.SelectedIndex = i;
                                string pCode = this.cmbProvCode.SelectedValue.ToString();
                                // IndexOf is a containment test, not equality, so the first item
                                // whose code contains provCode wins.
                                if (pCode.IndexOf(provCode) >= 0)
                                {
                                    this.cmbProvCode.Enabled = false;
                                    break;
                                }
                            }
                        }

                        if (int.Parse(orgLv) >= 3)
                        {
                            for (int i = 0; i < cmbCityCode.Items.Count; i++)
                            {
                                this.cmbCityCode.SelectedIndex = i;
                                string cCode = this.cmbCityCode.SelectedValue.ToString();
                                if (cCode.IndexOf(cityCode) >= 0)
                                {
                                    this.cmbCityCode.Enabled = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // 基本信息。
                    if (this.dtOrg != null)
                    {
                        // Existing record: controls are filled straight from the row, and the
                        // 4-digit code is loaded only for levels "04" and "05".
                        DataRow dr = this.dtOrg.Rows[0];
                        if (dr != null)
                        {
                            string orgLevel = dr["ORGLEVEL"].ToString().Trim();
                            if (orgLevel.CompareTo("03") <= 0)
                            {
                                labelBankNo.Visible = false;
                                labelLength.Visible = false;
                                textOriginalCode.Visible = false;
                            }
                            if (orgLevel == "04")
                            {
                                labelBankNo.Visible = true;
                                labelLength.Visible = true;
                                textOriginalCode.Visible = true;
                                labelBankNo.Text = "支行代码:";
                                textOriginalCode.Text = dr["ORGCODE"].ToString().Trim();
                            }
                            if (orgLevel == "05")
                            {
                                labelBankNo.Visible = true;
                                labelLength.Visible = true;
                                textOriginalCode.Visible = true;
                                labelBankNo.Text = "网点代码:";
                                textOriginalCode.Text = dr["ORGCODE"].ToString().Trim();
                            }
                            this.txtCode.Text = dr["ORGID"].ToString().Trim();
                            this.txtName.Text = dr["ORGNAME"].ToString().Trim();
                            // INFOCOMMENT holds the composed identification code, as SaveData
                            // writes it there last.
                            this.txtOrganCode.Text = dr["INFOCOMMENT"].ToString().Trim();
                            this.txtShortName.Text = dr["ORGSHORTNAME"].ToString().Trim();
                            //上级。
                            string parentNodeID = this.ds.Tables["WBI_NODELIST"].Rows[0]["PARENTID"].ToString().Trim();
                            B2ITreeNode tmpNode = iMainForm.GetB2ITreeNode(parentNodeID);
                            // When the tree has no node for the parent, the parent's ID and name
                            // are read from OrganData instead.
                            if (tmpNode == null)
                            {
                                DataRow parOrg = OrganData.GetOrganInfo(parentNodeID);
                                this.txtPOrgID.Text = parOrg["ORGID"].ToString();
                                this.txtPOrgName.Text = parOrg["ORGNAME"].ToString();
                            }
                            else
                            {
                                this.txtPOrgID.Text = tmpNode.Content.Trim();
                                this.txtPOrgName.Text = this.GetTabText(this.iMainForm.GetTreeNodeDisplayNameByNodeID(parentNodeID).Trim());
                            }

                            #region 上级机构名称以数据表中的值为准
                            // If the parent is also a row of dtOrg, its ORGNAME there overrides
                            // the tree display name.
                            DataRow[] parOrgRows = this.dtOrg.Select("ORGID='" + this.txtPOrgID.Text + "'");
                            if (parOrgRows != null && parOrgRows.Length > 0)
                            {
                                this.txtPOrgName.Text = parOrgRows[0]["ORGNAME"].ToString().Trim();
                            }
                            #endregion
                            this.cmbLevel.SelectedValue = dr["ORGLEVEL"].ToString().Trim();
                            // Setting the province first raises its handler, which loads that
                            // province's cities, so the city value set next can be found.
                            this.cmbProvCode.SelectedValue = dr["PROVCODE"].ToString().Trim();
                            this.cmbCityCode.SelectedValue = dr["CITYCODE"].ToString().Trim();

                            this.txtAddr.Text = dr["INFOADDR"].ToString().Trim();
                            this.txtTel.Text = dr["INFOTELEPHONE"].ToString().Trim();
                            this.txtPostCode.Text = dr["INFOPOSTCODE"].ToString().Trim();
                            this.txtComment.Text = dr["INFOCOMMENT"].ToString().Trim();
                        }
                    }

                    // 共有公司。
                    if (this.dtOrgCo != null)
                    {
                        // A node ends up checked only if some WBI_ORGCO row has its COID. A
                        // non-matching row sets Checked false, and a later match sets it true and
                        // stops the inner loop.
                        if (this.dtOrgCo.Rows.Count > 0)
                        {
                            if (companyNodeList != null)
                            {
                                foreach (B2ITreeNode node in companyNodeList)
                                {
                                    foreach (DataRow dr in dtOrgCo.Rows)
                                    {
                                        if (node.Content == dr["COID"].ToString())
                                        {
                                            node.Checked = true;
                                            break;
                                        }
                                        else
                                        {
                                            node.Checked = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the text after the first ']' when ']' is not the first character: "[A]Name"
        /// gives i = 2 and Substring(3, 4) = "Name". Text without ']' is returned as it is.
        /// </summary>
        private string GetTabText(string str)
        {
            string tabText = str;
            int i = tabText.IndexOf("]");
            if (tabText.IndexOf("]") > 0)
            {
                tabText = tabText.Substring(i + 1, tabText.Length - i - 1);
            }
            return tabText;
        }

        // save the data to local datatable.
        private int SaveData()
        {
            // Returns 1 when the row and the company links are written, and 0 after showing a
            // message for a validation failure. The row fields above the switch are already
            // overwritten when 0 is returned.
            try
            {
                // 基本信息。
                if (this.dtOrg != null)
                {
					DataRow dr = this.dtOrg.Rows[0];
					if (dr != null)
					{
						dr["ORGNAME"] = this.txtName.Text.Trim();
						dr["ORGSHORTNAME"] = this.txtShortName.Text.Trim();
						// A combo with nothing selected stores an empty string rather than null.
						dr["ORGLEVEL"] = this.cmbLevel.SelectedValue == null ? "" : this.cmbLevel.SelectedValue.ToString();
						dr["PROVCODE"] = this.cmbProvCode.SelectedValue == null ? "" : this.cmbProvCode.SelectedValue.ToString();
						dr["CITYCODE"] = this.cmbCityCode.SelectedValue == null ? "" : this.cmbCityCode.SelectedValue.ToString();
						dr["ORGCTRLMASK"] = "--------";
						dr["INFOADDR"] = this.txtAddr.Text.Trim();
						dr["INFOTELEPHONE"] = this.txtTel.Text.Trim();
						dr["INFOPOSTCODE"] = this.txtPostCode.Text.Trim();
						// This value is replaced at the end by the composed identification code,
						// so the hidden comment box does not survive a save.
						dr["INFOCOMMENT"] = this.txtComment.Text.Trim();	//机构标识码。
						dr["PARENTORGID"] = this.txtPOrgID.Text.Trim();

						//新增时，产生唯一一个机构ID。
						if (isNew)
						{
							// A new ID is province plus city plus level, for example "11" + "01" +
							// "03" = "110103". Save later reads the ID back from the row the
							// server returns.
							txtCode.Text = dr["PROVCODE"].ToString()+dr["CITYCODE"].ToString()+dr["ORGLEVEL"].ToString();
							dr["ORGID"] = txtCode.Text;
						}
						string orgLevel = dr["ORGLEVEL"].ToString().Trim();
						// Composes the identification code as a level digit followed by location
						// codes and a fixed tail or the 4-digit code. For example, level "04",
						// province "11", city "01" and code "0123" give "411010123". A level
						// outside "01" to "05" leaves the text unchanged.
						switch(orgLevel)
						{
							case "01":
								txtOrganCode.Text = "199999999";
								break;
							case "02":
                                // A province value of "**" counts as no choice and stops the save.
                                if (dr["PROVCODE"].ToString() == "**")
                                {
                                    MessageBox.Show(this, "省级机构，必须选择省市代码！");
                                    return 0;
                                }
                                txtOrganCode.Text = "2" + cmbProvCode.SelectedValue.ToString().Trim() + "999999";
								break;
							case "03":
								bool bSelect;
                                // Levels "03" to "05" need both a province and a city other than
                                // "**".
                                if (dr["PROVCODE"].ToString() == "**")
                                {
                                    bSelect = false;
                                }
                                else
                                {
                                    bSelect = (dr["CITYCODE"].ToString() != "**");
                                }
                                
								if (!bSelect)
								{
									MessageBox.Show("该机构必须选择所属省市代码和地区代码！");
									return 0;
								}
								txtOrganCode.Text = "3" + cmbProvCode.SelectedValue.ToString().Trim() + cmbCityCode.SelectedValue.ToString().Trim() + "9999";
								break;
							case "04":
								bool bBankSelect;
                                if (dr["PROVCODE"].ToString() == "**")
                                {
                                    bBankSelect = false;
                                }
                                else
                                {
                                    bBankSelect = (dr["CITYCODE"].ToString() != "**");
                                }
								if (!bBankSelect)
								{
									MessageBox.Show("该机构必须选择所属省市代码和地区代码！");
									return 0;
								}
								try
								{
                                    // The code must be exactly four characters after trimming and
                                    // must parse as Int32; any failure, including the thrown
                                    // exception, ends in the same message and a return of 0.
                                    if (textOriginalCode.Text.Trim().Length == 0 || textOriginalCode.Text.Trim().Length != 4)
                                    {
                                        throw new Exception();
                                    }
                                    Int32.Parse(textOriginalCode.Text.Trim());
								}
								catch
								{
								    MessageBox.Show("请输入4位合法支行代码");
									return 0;
								}
								txtOrganCode.Text = "4" + cmbProvCode.SelectedValue.ToString().Trim() + cmbCityCode.SelectedValue.ToString().Trim() + textOriginalCode.Text.Trim();
								break;
							case "05":
								bool bNetSelect;
                                if (dr["PROVCODE"].ToString() == "**")
                                {
                                    bNetSelect = false;
                                }
                                else
                                {
                                    bNetSelect = (dr["CITYCODE"].ToString() != "**");
                                }
								if (!bNetSelect)
								{
									MessageBox.Show("该机构必须选择所属省市代码和地区代码！");
									return 0;
								}
                                try
                                {
                                    if (textOriginalCode.Text.Trim().Length == 0 || textOriginalCode.Text.Trim().Length != 4)
                                    {
                                        throw new Exception();
                                    }
                                    Int32.Parse(textOriginalCode.Text.Trim());
                                }
                                catch
                                {
                                    MessageBox.Show("请输入4位合法网点代码");
                                    return 0;
                                }
                                txtOrganCode.Text = "5" + cmbProvCode.SelectedValue.ToString().Trim() + cmbCityCode.SelectedValue.ToString().Trim() + textOriginalCode.Text.Trim();
								break;
						} //switch

                        // ORGCODE is written for every level, including levels whose code box is
                        // hidden.
                        dr["ORGCODE"] = this.textOriginalCode.Text.Trim();
                        dr["INFOCOMMENT"] = this.txtOrganCode.Text.Trim();

					}
				}
				#region 公司机构
				if (dtOrgCo != null)
				{
					// Links are rebuilt rather than merged: every old row is removed and one row
					// is added for each checked company, keyed by the current ID in txtCode.
					dtOrgCo.Rows.Clear();
					if (this.companyNodeList != null)
					{
						foreach (B2ITreeNode node in companyNodeList)
						{
							if (node.Checked)
							{
								DataRow dataRow = this.dtOrgCo.NewRow();
								dataRow["ORGID"] = txtCode.Text.Trim();
								dataRow["COID"] = node.Content.Trim();
								dtOrgCo.Rows.Add(dataRow);
							}
						}
					}
				}
				#endregion
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // save the data to db.
        public override int Save(object item)
        {
            try
            {
				// Returns 0 without saving when CheckTime fails or the user lacks RI_ORGAN_EDIT.
				if (!this.CheckTime())
					return 0;
				#region 权限校验
				if (!user.RightList.Contains("RI_ORGAN_EDIT"))
				{
					MessageBox.Show("您不具备编辑、保存权限！");
					return 0;
				}
				#endregion

                // 保存数据到本地数据。
                int ret = SaveData();
                // A validation failure in SaveData has already shown its message, so the save just
                // stops.
                if (ret == 0) return 0;


                DataOperate dop = DataOperate.GetInstance(this.user.UserID);

                try
                {
                    // The server returns the data set to keep; dtOrg and dtOrgCo are taken from it
                    // again so that later edits go to the returned tables.
                    this.ds = dop.UpdateB2IDataItem(null, this.ds, this.isNew, this.user.OrganID, null);
                    // refresh data.
                    this.dtOrg = this.ds.Tables["WBI_ORG"];
                    this.dtOrgCo = this.ds.Tables["WBI_ORGCO"];


                }
                catch (Exception ex)
                {
                    // On failure the composed code is cleared, and the three markers in the
                    // message each get their own duplicate message. Any other error is rethrown.
                    this.txtOrganCode.Text = "";
					//If Error...
					if (ex.Message.IndexOf("**01**") >= 0)
					{
						// The selected item is cast to Province, the type of the bound list items.
						MessageBox.Show("省级机构: " + ((Province)cmbProvCode.SelectedItem).ProvinceName + " 已经存在！");
						return 0;
					}
	
					if (ex.Message.IndexOf("**02**") >= 0)
					{
						MessageBox.Show("市级机构:" + ((City)cmbCityCode.SelectedItem).CityName + " 已经存在！");
						return 0;
					}

                    if (ex.Message.IndexOf("**03**") >= 0)
                    {
                        MessageBox.Show("号码 " + textOriginalCode.Text+ " 已经存在请更换！");
                        return 0;
                    }
                    throw ex;
                }
				// After the first successful save, the form takes the stored ORGID, sets newSign,
				// and leaves new mode, so the next Save updates the record instead of inserting
				// it.
				if (this.isNew)
				{
					if (this.dtOrg != null)
					{
						DataRow dr = this.dtOrg.Rows[0];
						if (dr != null)
						{
							txtCode.Text = dr["ORGID"].ToString();
						}
						this.newSign = true;
						// 保存后不再是新增状态。
						this.isNew = false;
					}
				}
				else
				{
					this.newSign = false;
				}
				// Any successful save locks the 4-digit code, matching the constructor's rule for
				// existing records.
				this.textOriginalCode.ReadOnly = true;

                // 更新显示名。
                this.iMainForm.UpdateTreeNode(this.txtName.Text.Trim(), this.txtCode.Text.Trim());
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }





        /// <summary>
        /// The city list is rebound only when the chosen province has cities; an empty or null list
        /// keeps the previous cities.
        /// </summary>
        private void cmbProvCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbProvCode.SelectedValue != null)
            {
                List<City> cList = OrganData.GetCityList(cmbProvCode.SelectedValue.ToString());
                if (cList != null && cList.Count > 0)
                {
                    cmbCityCode.DataSource = cList;
                    cmbCityCode.DisplayMember = "CityName";
                    cmbCityCode.ValueMember = "CityCode";
                }
            }
			// For a level "02" record the province code is also copied into the hidden code box.
			// This handler needs dtOrg to have a first row.
			DataRow dr = this.dtOrg.Rows[0];
			string orgLevel = dr["ORGLEVEL"].ToString().Trim();
			if (orgLevel == "02")
			{
				textOriginalCode.Text = ((Province)cmbProvCode.SelectedItem).ProvinceCode;
			}
		}

        private void tpOrgInfo_Click(object sender, EventArgs e)
        {

        }

		private void tpOrgInfo_Click_1(object sender, EventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private void txtName_TextChanged(object sender, EventArgs e)
		{

		}

        private void cmbCityCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For a level "03" record the selected city code is copied into the hidden code box.
            DataRow dr = dtOrg.Rows[0];
            string orgLevel = dr["ORGLEVEL"].ToString().Trim();
            if (orgLevel == "03")
            {
                textOriginalCode.Text = ((City)cmbCityCode.SelectedItem).CityCode;
            }
        }

    }
}
