/*
 * Drives the role form: opening an existing child role, creating roles under a parent node, the
 * menu tree's check rules, moving rights between the two lists, and the refusals on save. The
 * menus and rights offered are those held by both the parent role and the operator; the ticked
 * menus and the selected rights are the role's own. Saves go through the main window's toolbar and
 * return the message boxes shown, so an empty list means success.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
using Xunit;

namespace SOLMEREN.B2I.Tests
{
    public class RoleFormTests
    {
        /// <summary>
        /// Looks only at top-level menus and their direct children. Single throws
        /// InvalidOperationException when no node has that Tag, which is how one test proves a menu
        /// is absent.
        /// </summary>
        private static TreeNode Menu(ChildForm form, string menuID)
        {
            return Ui.Find<TreeView>(form, "tvRoleMenu").Nodes.Cast<TreeNode>()
                .SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Single(n => (string)n.Tag == menuID);
        }

        /// <summary>
        /// Sorted by ID so that comparisons do not depend on list order.
        /// </summary>
        private static string[] Rights(ChildForm form, string listName)
        {
            return Ui.Find<ListBox>(form, listName).Items.Cast<Right>().Select(r => r.RightID).OrderBy(r => r).ToArray();
        }

        [Fact]
        public void OpenedChildRoleShowsItsDataWithinItsParentsMenusAndRights()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "ROLE04");
                Assert.Equal("R004", Ui.Find<TextBox>(form, "txtRoleID").Text);
                // An existing role's ID cannot be edited.
                Assert.False(Ui.Find<TextBox>(form, "txtRoleID").Enabled);
                Assert.Equal("市行管理员", Ui.Find<TextBox>(form, "txtRoleName").Text);
                Assert.Equal("03", Ui.Find<ComboBox>(form, "comboBoxOrganLevel").SelectedValue);
                // the parent R002 holds M01, M0101, M0102, M02, M0201; R004 all but M0101
                Assert.Throws<InvalidOperationException>(() => Menu(form, "M0103"));
                Assert.False(Menu(form, "M0101").Checked);
                Assert.True(Menu(form, "M0102").Checked && Menu(form, "M01").Checked && Menu(form, "M0201").Checked);
                // The parent's rights that the role lacks sit in the unselected list; the ones it
                // holds sit in the selected list.
                Assert.Equal(new[] { "RI_ORGAN_EDIT" }, Rights(form, "listboxUnSelect"));
                Assert.Equal(new[] { "RI_QUERY", "RI_USER_EDIT" }, Rights(form, "listboxSelected"));
            }
        }

        [Fact]
        public void NewRoleOffersOnlyTheMenusAndRightsBothItsParentAndTheOperatorHold()
        {
            // T090 holds R002's RI_ORGAN_EDIT, RI_USER_EDIT and RI_QUERY; the parent R090 holds RI_ROLE_EDIT and RI_QUERYS,
            // M0101 without M01 and M020201 without M0202
            DataOperate.RunSqlGetData1("INSERT INTO WBI_USER (USERID, ORGID) VALUES ('T090', '44**02'); INSERT INTO WBI_USERROLE VALUES ('T090', 'R002');"
                + "INSERT INTO WBI_NODELIST VALUES ('ROLE90', 'ROLES', 'ROLE', 'R090', '测试上级');"
                + "INSERT INTO WBI_ROLEMENU VALUES ('R090', 'M0101'), ('R090', 'M02'), ('R090', 'M020201');"
                + "INSERT INTO WBI_ROLERIGHT VALUES ('R090', 'RI_ROLE_EDIT'), ('R090', 'RI_QUERYS')", "");
            // Traced: the menus shared by the operator's R002 and by R090 are M0101 and M02, and
            // M020201 belongs to R090 only. M0101 is dropped because its parent M01 is not shared,
            // which leaves M02 alone with no children. The rights share nothing, so the unselected
            // list is empty.
            using (MainForm main = Ui.Start("T090"))
            {
                ChildForm form = Ui.New(main, "ROLE90");
                TreeNode menu = Assert.Single(Ui.Find<TreeView>(form, "tvRoleMenu").Nodes.Cast<TreeNode>());
                Assert.Equal("M02", menu.Tag);
                Assert.Empty(menu.Nodes);
                Assert.Empty(Rights(form, "listboxUnSelect"));
            }
        }

        [Fact]
        public void MenuTreeTicksParentsUnticksChildrenSelectsAllAndExpands()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "ROLE04");
                // Unticking a parent unticks its children, and ticking a child ticks its parent.
                Menu(form, "M01").Checked = false;
                Assert.False(Menu(form, "M0102").Checked);
                Menu(form, "M0101").Checked = true;
                Assert.True(Menu(form, "M01").Checked);

                // Ticking select-all ticks every menu, and clearing it unticks every menu.
                Ui.Find<CheckBox>(form, "chkSelectAll").Checked = true;
                Assert.True(new[] { "M01", "M0101", "M0102", "M02", "M0201" }.All(m => Menu(form, m).Checked));
                Ui.Find<CheckBox>(form, "chkSelectAll").Checked = false;
                Assert.True(new[] { "M01", "M0101", "M0102", "M02", "M0201" }.All(m => !Menu(form, m).Checked));

                Ui.Click(form, "btnExpandAll");
                Assert.True(Menu(form, "M01").IsExpanded);
                Ui.Click(form, "btnCollapseAll");
                Assert.False(Menu(form, "M01").IsExpanded);
            }
        }

        [Fact]
        public void RightsMoveBetweenTheListsAndButtonsFollowTheirSides()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "ROLE04");
                ListBox selected = Ui.Find<ListBox>(form, "listboxSelected");
                selected.SelectedIndex = 0;
                string moved = ((Right)selected.SelectedItem).RightID;
                // btnDel moves the selected right from the selected list to the unselected one.
                Ui.Click(form, "btnDel");
                Assert.Contains(moved, Rights(form, "listboxUnSelect"));
                Assert.DoesNotContain(moved, Rights(form, "listboxSelected"));

                Ui.Click(form, "btnAddAll");
                Assert.Empty(Rights(form, "listboxUnSelect"));
                // With the unselected list empty, both add buttons are disabled.
                Assert.False(Ui.Find<Button>(form, "btnAdd").Enabled || Ui.Find<Button>(form, "btnAddAll").Enabled);

                Ui.Click(form, "btnDelAll");
                // All three of the parent's rights return to the unselected list, the delete
                // buttons are disabled and add is enabled again.
                Assert.Equal(3, Rights(form, "listboxUnSelect").Length);
                Assert.False(Ui.Find<Button>(form, "btnDel").Enabled || Ui.Find<Button>(form, "btnDelAll").Enabled);
                Assert.True(Ui.Find<Button>(form, "btnAdd").Enabled);
            }
        }

        [Fact]
        public void NewRoleNeedsALevelIsSavedThenChangedWhenReopened()
        {
            User admin = Program.SignIn("admin");
            // The same User object is passed in so that its role list can be checked after the
            // save.
            using (MainForm main = Ui.Start(admin))
            {
                ChildForm form = Ui.New(main, "ROLE02");
                string roleID = Ui.Find<TextBox>(form, "txtRoleID").Text;
                Assert.StartsWith("R", roleID);
                Ui.Find<TextBox>(form, "txtRoleName").Text = "新角色";
                // A new role starts with no level, and the save is refused without writing a
                // WBI_ROLE row.
                Assert.Equal(-1, Ui.Find<ComboBox>(form, "comboBoxOrganLevel").SelectedIndex);
                Assert.Equal(new[] { "请选择角色所属的级别！" }, Ui.Save(main));
                Assert.Null(DataOperateTests.Scalar("SELECT ROLEID FROM WBI_ROLE WHERE ROLEID = '" + roleID + "'"));

                Ui.Find<ComboBox>(form, "comboBoxOrganLevel").SelectedValue = "03";
                Assert.Empty(Ui.Save(main));
                B2ITreeNode node = main.GetB2ITreeNode("ROLE02").Nodes.Cast<B2ITreeNode>().Single(n => n.Content == roleID);
                Assert.Equal("新角色", node.Text);
                // After the save, the role is added both to the shared OrganData list and to the
                // signed-in user's list.
                Assert.Contains(OrganData.RoleList, r => r.RoleID == roleID);
                Assert.Contains(admin.RoleList, r => r.RoleID == roleID);
                form.Close();
                // Unlike a new item closed unsaved, a saved one keeps its node when its form
                // closes.
                Assert.NotNull(main.GetB2ITreeNode(node.NodeID));

                form = Ui.Open(main, node.NodeID);
                Ui.Find<TextBox>(form, "txtRoleName").Text = "改过的角色";
                Ui.Find<ComboBox>(form, "comboBoxOrganLevel").SelectedValue = "04";
                // Ticking M0102 also ticks its parent M01, so both are stored.
                Menu(form, "M0102").Checked = true;
                Ui.Find<ListBox>(form, "listboxUnSelect").SelectedIndex = 0;
                string right = ((Right)Ui.Find<ListBox>(form, "listboxUnSelect").SelectedItem).RightID;
                Ui.Click(form, "btnAdd");
                Assert.Empty(Ui.Save(main));
                Assert.Equal("改过的角色|04", DataOperateTests.Scalar("SELECT CONCAT(ROLENAME, '|', INFOCOMMENT) FROM WBI_ROLE WHERE ROLEID = '" + roleID + "'"));
                Assert.Equal("M01,M0102", DataOperateTests.Scalar("SELECT GROUP_CONCAT(MENUID ORDER BY MENUID) FROM WBI_ROLEMENU WHERE ROLEID = '" + roleID + "'"));
                Assert.Equal(right, DataOperateTests.Scalar("SELECT GROUP_CONCAT(RIGHTID) FROM WBI_ROLERIGHT WHERE ROLEID = '" + roleID + "'"));
                Assert.Equal("改过的角色", node.Text);
            }
        }

        [Fact]
        public void SaveIsRefusedWithoutTheRightAndPastTheSessionLimit()
        {
            using (MainForm main = Ui.Start("99990001"))
            {
                ChildForm form = Ui.Open(main, "ROLE03");
                Ui.Find<TextBox>(form, "txtRoleName").Text = "不应保存";
                Assert.Equal(new[] { "您不具备编辑、保存权限！" }, Ui.Save(main));
            }
            User admin = Program.SignIn("admin");
            // A login time one day back makes the session count as expired.
            admin.LoginTime = DateTime.Now.AddDays(-1);
            using (MainForm main = Ui.Start(admin))
            {
                ChildForm form = Ui.Open(main, "ROLE03");
                Ui.Find<TextBox>(form, "txtRoleName").Text = "不应保存";
                Assert.Equal(new[] { "登录已超时，请重新登录！" }, Ui.Save(main));
            }
            // Neither refused save changed R003's stored name.
            Assert.Equal("总行查询员", DataOperateTests.Scalar("SELECT ROLENAME FROM WBI_ROLE WHERE ROLEID = 'R003'"));
        }
    }
}
