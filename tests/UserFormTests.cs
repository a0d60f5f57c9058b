/*
 * Drives the user form: showing an existing user, the roles it offers, creating users, what an
 * operator without the edit right may change, setting every user offline, and binding an IC card
 * from the reader. Saves and clicks go through Ui and return the message boxes shown, so an empty
 * list means success. The card reader stub reads the B2I_IC_CARD environment variable, which the
 * card test sets and clears.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
using Xunit;

namespace SOLMEREN.B2I.Tests
{
    public class UserFormTests
    {
        private static TextBox Box(Control form, string name)
        {
            return Ui.Find<TextBox>(form, name);
        }

        /// <summary>
        /// Returns the role IDs in the order the combo box lists them.
        /// </summary>
        private static string[] Roles(Control form)
        {
            return Ui.Find<ComboBox>(form, "cmbRole").Items.Cast<Role>().Select(r => r.RoleID).ToArray();
        }

        [Fact]
        public void OpenedUserShowsItsDataAndRole()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "USER02");
                Assert.Equal(new[] { "99990001", "****01", "总行", "查询员", "否" },
                    new[] { "txtUserID", "txtOrgID", "txtOrgName", "txtUserRealName", "textBoxIfIC" }.Select(n => Box(form, n).Text));
                // An existing user's ID is read-only.
                Assert.True(Box(form, "txtUserID").ReadOnly);
                Assert.Equal("F", Ui.Find<ComboBox>(form, "cmbGender").SelectedValue);
                Assert.Equal("R003", Ui.Find<ComboBox>(form, "cmbRole").SelectedValue);
                // The online combo mirrors INFOCOMMENT, which signing in and logging everyone out
                // change, so the expected value is read from the table rather than fixed.
                Assert.Equal(DataOperateTests.Scalar("SELECT INFOCOMMENT FROM WBI_USER WHERE USERID = '99990001'"), Ui.Find<ComboBox>(form, "comboBoxIfOnline").SelectedValue);
            }
        }

        [Fact]
        public void RoleListHoldsTheOrgansLevelsRolesTheOperatorMayHandOut()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                // Every role offered for a new user under USERS02 carries level 02.
                string[] roles = Roles(Ui.New(main, "USERS02"));
                Assert.Contains("R002", roles);
                Assert.All(roles, r => Assert.Equal("02", DataOperateTests.Scalar("SELECT INFOCOMMENT FROM WBI_ROLE WHERE ROLEID = '" + r + "'")));
            }
            using (MainForm main = Ui.Start("99990001"))
            {
                // An operator whose only role is R003 can offer only R003.
                Assert.Equal(new[] { "R003" }, Roles(Ui.Open(main, "USER02")));
            }
            // R002 and the roles below it are none of the head office's level
            DataOperate.RunSqlGetData1("INSERT INTO WBI_USER (USERID, ORGID) VALUES ('T091', '44**02'); INSERT INTO WBI_USERROLE VALUES ('T091', 'R002')", "");
            using (MainForm main = Ui.Start("T091"))
            {
                // An operator holding R002 gets no roles for a head office user, so the save is
                // refused for lack of a role.
                ChildForm form = Ui.New(main, "USERS01");
                Assert.Empty(Roles(form));
                Box(form, "txtUserRealName").Text = "赵六";
                Assert.Equal(new[] { "请选择“角色”选项" }, Ui.Save(main));
            }
        }

        [Fact]
        public void NewUserNeedsANameMatchingPasswordsAndAFreeLoginName()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.New(main, "USERS01");
                // For a new user the ID box is editable. What is typed becomes the login name, and
                // the save replaces the box's text with the generated 9999nnnn ID.
                Assert.False(Box(form, "txtUserID").ReadOnly);
                Box(form, "txtUserID").Text = "wangwu";
                Assert.Equal(new[] { "请填写“姓名”选项" }, Ui.Save(main));
                Box(form, "txtUserRealName").Text = "王五";
                Box(form, "txtPwd1").Text = "abc";
                Box(form, "txtPwd2").Text = "abd";
                Assert.Equal(new[] { "两次输入的密码不符，请再次输入！" }, Ui.Save(main));
                Box(form, "txtPwd1").Text = "";
                Box(form, "txtPwd2").Text = "";
                // With both password boxes empty, the stored password is 111111 encrypted and the
                // stored role is R001.
                Assert.Empty(Ui.Save(main));
                string userID = Box(form, "txtUserID").Text;
                Assert.Matches("^9999[0-9]{4}$", userID);
                Assert.Contains(main.GetB2ITreeNode("USERS01").Nodes.Cast<B2ITreeNode>(), n => n.Content == userID && n.Text == "王五");
                Assert.Equal(OrganData.EncryptPassword("111111") + "|wangwu|R001", DataOperateTests.Scalar(
                    "SELECT CONCAT_WS('|', USERPASSWORD, USERLOGINNAME, ROLEID) FROM WBI_USER U, WBI_USERROLE R WHERE U.USERID = R.USERID AND U.USERID = '" + userID + "'"));

                // A second user with the same login name is refused.
                form = Ui.New(main, "USERS01");
                Box(form, "txtUserID").Text = "wangwu";
                Box(form, "txtUserRealName").Text = "王五";
                Assert.Equal(new[] { "抱歉，用户ID“wangwu”已经存在，请使用其他名称。" }, Ui.Save(main));
            }
        }

        [Fact]
        public void OperatorWithoutTheRightEditsOnlyThemselvesAndThePasswordNeedsBothBoxes()
        {
            using (MainForm main = Ui.Start("99990001"))
            {
                ChildForm form = Ui.Open(main, "USER01");
                // Without the edit right, another user's record is locked and its save is refused,
                // while the operator's own record stays editable.
                Assert.False(Box(form, "txtUserRealName").Enabled || Box(form, "txtPwd1").Enabled);
                Assert.Equal(new[] { "您不具备编辑、保存权限！" }, Ui.Save(main));

                form = Ui.Open(main, "USER02");
                Assert.True(Box(form, "txtUserRealName").Enabled && Box(form, "txtPwd1").Enabled);
                Box(form, "txtInfoQQ").Text = "10001";
                // With only the first password box filled, the save succeeds but the stored
                // password stays the encrypted 111111. Both boxes must hold the new password to
                // change it.
                Box(form, "txtPwd1").Text = "secret";
                Assert.Empty(Ui.Save(main));
                Assert.Equal("10001|query|" + OrganData.EncryptPassword("111111"),
                    DataOperateTests.Scalar("SELECT CONCAT_WS('|', INFOQQ, USERLOGINNAME, USERPASSWORD) FROM WBI_USER WHERE USERID = '99990001'"));
                Box(form, "txtPwd2").Text = "secret";
                Assert.Empty(Ui.Save(main));
                Assert.Equal(OrganData.EncryptPassword("secret"), DataOperateTests.Scalar("SELECT USERPASSWORD FROM WBI_USER WHERE USERID = '99990001'"));
                // The log-out-all button is hidden for this operator.
                Assert.False(Ui.Find<Button>(form, "btnLogOutAll").Visible);
            }
        }

        [Fact]
        public void AdminSetsEveryUserOffline()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "USER02");
                // Logging everyone out reports success and sets INFOCOMMENT to 0 for every user.
                Assert.Equal(new[] { "操作成功！" }, Ui.Click(form, "btnLogOutAll"));
                Assert.Equal("0", DataOperateTests.Scalar("SELECT COUNT(*) FROM WBI_USER WHERE INFOCOMMENT <> '0'"));
            }
        }

        [Fact]
        public void IcCardIsBoundFromTheReaderAndUnbound()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "USER01");
                Assert.True(Ui.Find<Button>(form, "ICBtn").Visible);
                // The variable is cleared first so that a card left in the environment cannot make
                // the no-card case pass.
                Environment.SetEnvironmentVariable("B2I_IC_CARD", null);
                Assert.Equal(new[] { "请插入IC卡" }, Ui.Click(form, "ICBtn"));
                Environment.SetEnvironmentVariable("B2I_IC_CARD", "6222000011112222");
                Assert.Equal(new[] { "操作成功" }, Ui.Click(form, "ICBtn"));
                Assert.Equal("是", Box(form, "textBoxIfIC").Text);
                // The bound card number is stored in USERCTRLMASK, and cancelling empties it and
                // shows the card as unbound again.
                Assert.Equal("6222000011112222", DataOperateTests.Scalar("SELECT USERCTRLMASK FROM WBI_USER WHERE USERID = 'admin'"));
                Assert.Equal(new[] { "操作成功" }, Ui.Click(form, "buttonIcCancel"));
                Assert.Equal("否", Box(form, "textBoxIfIC").Text);
                Assert.Equal("", DataOperateTests.Scalar("SELECT USERCTRLMASK FROM WBI_USER WHERE USERID = 'admin'"));
            }
            // The variable is cleared so that later tests find the reader empty.
            Environment.SetEnvironmentVariable("B2I_IC_CARD", null);
        }
    }
}
