/*
 * Checks the main window as it opens and the sign-in data behind it: the tree built from
 * WBI_NODELIST, the company list, and each user's rights and roles. It also checks that a new node
 * closed unsaved is removed.
 */
using System.Linq;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;
using Xunit;

namespace SOLMEREN.B2I.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartsSignedInWithTheSeededTreeAndTheUsersRightsAndRoles()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                // Ui.Start signs in before opening the window, and signing in marks admin online.
                Assert.Equal("1", DataOperateTests.Scalar("SELECT INFOCOMMENT FROM WBI_USER WHERE USERID = 'admin'"));
                Assert.Equal("总行", main.GetTreeNodeDisplayNameByNodeID("ORG01"));
                Assert.Equal("USERS01", ((B2ITreeNode)main.GetB2ITreeNode("USER01").Parent).NodeID);
                Assert.Equal("C01", Assert.Single(main.GetCompanyList()).Content);
            }
            User admin = Program.SignIn("admin");
            Assert.Contains("RI_ROLE_EDIT", admin.RightList);
            Assert.Subset(admin.RoleList.Select(r => r.RoleID).ToHashSet(), new[] { "R001", "R002", "R003", "R004", "R005", "R006" }.ToHashSet());
            User query = Program.SignIn("99990001");
            Assert.Equal(new[] { "RI_QUERY" }, query.RightList);
            Assert.Equal("R003", Assert.Single(query.RoleList).RoleID);
            // An unknown user ID yields null rather than throwing.
            Assert.Null(Program.SignIn("nobody"));
        }

        [Fact]
        public void NewItemClosedUnsavedLeavesNoNode()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                int count = main.GetB2ITreeNode("ROLE01").Nodes.Count;
                ChildForm form = Ui.New(main, "ROLE01");
                Assert.True(form.IsNew);
                // NewItem adds the new node to the tree at once, and closing the unsaved form must
                // remove it again.
                Assert.Equal(count + 1, main.GetB2ITreeNode("ROLE01").Nodes.Count);
                form.Close();
                Assert.Equal(count, main.GetB2ITreeNode("ROLE01").Nodes.Count);
            }
        }
    }
}
