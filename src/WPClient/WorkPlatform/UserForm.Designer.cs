namespace SOLMEREN.B2I
{
    partial class UserForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.txtUserRealName = new System.Windows.Forms.TextBox();
            this.txtPwd1 = new System.Windows.Forms.TextBox();
            this.txtPwd2 = new System.Windows.Forms.TextBox();
            this.txtOrgID = new System.Windows.Forms.TextBox();
            this.cmbGender = new System.Windows.Forms.ComboBox();
            this.txtInfoEmail = new System.Windows.Forms.TextBox();
            this.txtInfoTel = new System.Windows.Forms.TextBox();
            this.txtInfoMobile = new System.Windows.Forms.TextBox();
            this.txtInfoQQ = new System.Windows.Forms.TextBox();
            this.cmbRole = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtOrgName = new System.Windows.Forms.TextBox();
            this.comboBoxIfOnline = new System.Windows.Forms.ComboBox();
            this.btnLogOutAll = new System.Windows.Forms.Button();
            this.ICBtn = new System.Windows.Forms.Button();
            this.buttonIcCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxIfIC = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "密码:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "所属机构:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "姓名:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 161);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "性别:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 269);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "E-mail:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 215);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "电话:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 242);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(35, 12);
            this.label9.TabIndex = 8;
            this.label9.Text = "手机:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(24, 188);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 12);
            this.label10.TabIndex = 9;
            this.label10.Text = "QQ:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 301);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 12);
            this.label11.TabIndex = 10;
            this.label11.Text = "是否在线:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(24, 26);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(47, 12);
            this.lblUserID.TabIndex = 14;
            this.lblUserID.Text = "用户ID:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(187, 107);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 12);
            this.label14.TabIndex = 25;
            this.label14.Text = "确认密码:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserID
            // 
            this.txtUserID.Location = new System.Drawing.Point(78, 22);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.ReadOnly = true;
            this.txtUserID.Size = new System.Drawing.Size(168, 21);
            this.txtUserID.TabIndex = 27;
            // 
            // txtUserRealName
            // 
            this.txtUserRealName.Location = new System.Drawing.Point(78, 130);
            this.txtUserRealName.Name = "txtUserRealName";
            this.txtUserRealName.Size = new System.Drawing.Size(170, 21);
            this.txtUserRealName.TabIndex = 28;
            this.txtUserRealName.TextChanged += new System.EventHandler(this.txtUserRealName_TextChanged);
            // 
            // txtPwd1
            // 
            this.txtPwd1.Location = new System.Drawing.Point(78, 103);
            this.txtPwd1.Name = "txtPwd1";
            this.txtPwd1.PasswordChar = '*';
            this.txtPwd1.Size = new System.Drawing.Size(103, 21);
            this.txtPwd1.TabIndex = 29;
            // 
            // txtPwd2
            // 
            this.txtPwd2.Location = new System.Drawing.Point(247, 103);
            this.txtPwd2.Name = "txtPwd2";
            this.txtPwd2.PasswordChar = '*';
            this.txtPwd2.Size = new System.Drawing.Size(103, 21);
            this.txtPwd2.TabIndex = 30;
            // 
            // txtOrgID
            // 
            this.txtOrgID.Location = new System.Drawing.Point(78, 49);
            this.txtOrgID.Name = "txtOrgID";
            this.txtOrgID.ReadOnly = true;
            this.txtOrgID.Size = new System.Drawing.Size(103, 21);
            this.txtOrgID.TabIndex = 31;
            this.txtOrgID.TextChanged += new System.EventHandler(this.txtOrgID_TextChanged);
            // 
            // cmbGender
            // 
            this.cmbGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGender.FormattingEnabled = true;
            this.cmbGender.Location = new System.Drawing.Point(78, 157);
            this.cmbGender.Name = "cmbGender";
            this.cmbGender.Size = new System.Drawing.Size(170, 20);
            this.cmbGender.TabIndex = 32;
            // 
            // txtInfoEmail
            // 
            this.txtInfoEmail.Location = new System.Drawing.Point(78, 265);
            this.txtInfoEmail.Name = "txtInfoEmail";
            this.txtInfoEmail.Size = new System.Drawing.Size(272, 21);
            this.txtInfoEmail.TabIndex = 33;
            // 
            // txtInfoTel
            // 
            this.txtInfoTel.Location = new System.Drawing.Point(78, 211);
            this.txtInfoTel.Name = "txtInfoTel";
            this.txtInfoTel.Size = new System.Drawing.Size(170, 21);
            this.txtInfoTel.TabIndex = 34;
            // 
            // txtInfoMobile
            // 
            this.txtInfoMobile.Location = new System.Drawing.Point(78, 238);
            this.txtInfoMobile.Name = "txtInfoMobile";
            this.txtInfoMobile.Size = new System.Drawing.Size(170, 21);
            this.txtInfoMobile.TabIndex = 35;
            // 
            // txtInfoQQ
            // 
            this.txtInfoQQ.Location = new System.Drawing.Point(78, 184);
            this.txtInfoQQ.Name = "txtInfoQQ";
            this.txtInfoQQ.Size = new System.Drawing.Size(170, 21);
            this.txtInfoQQ.TabIndex = 36;
            // 
            // cmbRole
            // 
            this.cmbRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRole.FormattingEnabled = true;
            this.cmbRole.Location = new System.Drawing.Point(78, 76);
            this.cmbRole.Name = "cmbRole";
            this.cmbRole.Size = new System.Drawing.Size(291, 20);
            this.cmbRole.TabIndex = 38;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 39;
            this.label1.Text = "角色:";
            // 
            // txtOrgName
            // 
            this.txtOrgName.Location = new System.Drawing.Point(187, 49);
            this.txtOrgName.Name = "txtOrgName";
            this.txtOrgName.ReadOnly = true;
            this.txtOrgName.Size = new System.Drawing.Size(182, 21);
            this.txtOrgName.TabIndex = 40;
            // 
            // comboBoxIfOnline
            // 
            this.comboBoxIfOnline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIfOnline.FormattingEnabled = true;
            this.comboBoxIfOnline.Location = new System.Drawing.Point(89, 293);
            this.comboBoxIfOnline.Name = "comboBoxIfOnline";
            this.comboBoxIfOnline.Size = new System.Drawing.Size(121, 20);
            this.comboBoxIfOnline.TabIndex = 41;
            // 
            // btnLogOutAll
            // 
            this.btnLogOutAll.Location = new System.Drawing.Point(216, 293);
            this.btnLogOutAll.Name = "btnLogOutAll";
            this.btnLogOutAll.Size = new System.Drawing.Size(207, 23);
            this.btnLogOutAll.TabIndex = 42;
            this.btnLogOutAll.Text = "将所有用户的在线状态改为离线";
            this.btnLogOutAll.UseVisualStyleBackColor = true;
            this.btnLogOutAll.Click += new System.EventHandler(this.btnLogOutAll_Click);
            // 
            // ICBtn
            // 
            this.ICBtn.Location = new System.Drawing.Point(12, 368);
            this.ICBtn.Name = "ICBtn";
            this.ICBtn.Size = new System.Drawing.Size(140, 23);
            this.ICBtn.TabIndex = 43;
            this.ICBtn.Text = "绑定IC卡";
            this.ICBtn.UseVisualStyleBackColor = true;
            this.ICBtn.Click += new System.EventHandler(this.ICBtn_Click);
            // 
            // buttonIcCancel
            // 
            this.buttonIcCancel.Location = new System.Drawing.Point(172, 368);
            this.buttonIcCancel.Name = "buttonIcCancel";
            this.buttonIcCancel.Size = new System.Drawing.Size(140, 23);
            this.buttonIcCancel.TabIndex = 43;
            this.buttonIcCancel.Text = "取消绑定IC卡";
            this.buttonIcCancel.UseVisualStyleBackColor = true;
            this.buttonIcCancel.Click += new System.EventHandler(this.buttonIcCancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 335);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "是否绑定IC卡:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxIfIC
            // 
            this.textBoxIfIC.Location = new System.Drawing.Point(114, 331);
            this.textBoxIfIC.Name = "textBoxIfIC";
            this.textBoxIfIC.ReadOnly = true;
            this.textBoxIfIC.Size = new System.Drawing.Size(132, 21);
            this.textBoxIfIC.TabIndex = 35;
            // 
            // UserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 427);
            this.Controls.Add(this.buttonIcCancel);
            this.Controls.Add(this.ICBtn);
            this.Controls.Add(this.btnLogOutAll);
            this.Controls.Add(this.comboBoxIfOnline);
            this.Controls.Add(this.txtOrgName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbRole);
            this.Controls.Add(this.txtInfoQQ);
            this.Controls.Add(this.textBoxIfIC);
            this.Controls.Add(this.txtInfoMobile);
            this.Controls.Add(this.txtInfoTel);
            this.Controls.Add(this.txtInfoEmail);
            this.Controls.Add(this.cmbGender);
            this.Controls.Add(this.txtOrgID);
            this.Controls.Add(this.txtPwd2);
            this.Controls.Add(this.txtPwd1);
            this.Controls.Add(this.txtUserRealName);
            this.Controls.Add(this.txtUserID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Name = "UserForm";
            this.TabText = "用户";
            this.Text = "用户";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtUserID;
        private System.Windows.Forms.TextBox txtUserRealName;
        private System.Windows.Forms.TextBox txtPwd1;
        private System.Windows.Forms.TextBox txtPwd2;
        private System.Windows.Forms.TextBox txtOrgID;
        private System.Windows.Forms.ComboBox cmbGender;
        private System.Windows.Forms.TextBox txtInfoEmail;
        private System.Windows.Forms.TextBox txtInfoTel;
        private System.Windows.Forms.TextBox txtInfoMobile;
        private System.Windows.Forms.TextBox txtInfoQQ;
        private System.Windows.Forms.ComboBox cmbRole;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtOrgName;
        private System.Windows.Forms.ComboBox comboBoxIfOnline;
        private System.Windows.Forms.Button btnLogOutAll;
        private System.Windows.Forms.Button ICBtn;
        private System.Windows.Forms.Button buttonIcCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxIfIC;
    }
}
