/*
 * Drives the organ form through the main window: opening existing organs, creating province, city
 * and branch organs under a chosen parent, and saving through the toolbar. Each save returns the
 * message boxes shown, so an empty list means the save went through and a single message means it
 * was refused. The refusals cover each level's required codes and uniqueness within a province, a
 * city or the branch numbers. The form takes the level and the locked province and city codes from
 * the parent node, and fills the organ codes on save.
 */
using SOLMEREN.B2I.CommonLib.UIComponents;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SOLMEREN.B2I.Tests
{
    public class OrganFormTests
    {
        /// <summary>
        /// Both helpers take the first control with that name anywhere under the form, nested
        /// containers included.
        /// </summary>
        private static string Text(Control form, string name)
        {
            return Ui.Find<TextBox>(form, name).Text;
        }

        private static ComboBox Combo(Control form, string name)
        {
            return Ui.Find<ComboBox>(form, name);
        }

        [Fact]
        public void OpenedOrganShowsItsDataAndTheBranchCodeOnlyForBranches()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "ORG02");
                Assert.Equal(new[] { "44**02", "广东省分行", "广东分行", "****01", "总行", "广州市天河区", "020-38000000", "510620", "244999999" },
                    new[] { "txtCode", "txtName", "txtShortName", "txtPOrgID", "txtPOrgName", "txtAddr", "txtTel", "txtPostCode", "txtOrganCode" }
                    .Select(n => Text(form, n)));
                Assert.Equal(new object[] { "02", "44", "**" }, new[] { "cmbLevel", "cmbProvCode", "cmbCityCode" }.Select(n => Combo(form, n).SelectedValue));
                // The branch code box is hidden for a level 02 organ. It is shown, read-only, for
                // the opened level 04 organ.
                Assert.False(Ui.Find<TextBox>(form, "textOriginalCode").Visible);

                form = Ui.Open(main, "ORG04");
                Assert.Equal(new object[] { "04", "44", "01" }, new[] { "cmbLevel", "cmbProvCode", "cmbCityCode" }.Select(n => Combo(form, n).SelectedValue));
                Assert.True(Ui.Find<TextBox>(form, "textOriginalCode").Visible);
                Assert.Equal("0001", Text(form, "textOriginalCode"));
                Assert.True(Ui.Find<TextBox>(form, "textOriginalCode").ReadOnly);
            }
        }

        [Fact]
        public void NewProvinceOrganNeedsAProvinceAndIsUniqueInIt()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                // A child of the head office node defaults to level 02.
                ChildForm form = Ui.New(main, "ORG01");
                Assert.Equal("02", Combo(form, "cmbLevel").SelectedValue);
                Ui.Find<TextBox>(form, "txtName").Text = "北京市分行";
                // Without a province code, the save stops with this single message.
                Assert.Equal(new[] { "省级机构，必须选择省市代码！" }, Ui.Save(main));
                Combo(form, "cmbProvCode").SelectedValue = "11";
                Assert.Empty(Ui.Save(main));
                // The code joins province, city and level: 11, ** and 02 give 11**02.
                Assert.Equal("11**02", Text(form, "txtCode"));
                Assert.Equal("211999999", Text(form, "txtOrganCode"));
                // The saved organ appears under ORG01 with its ORGID as Content and its name as
                // text, and it gets a USERS child node.
                B2ITreeNode node = main.GetB2ITreeNode("ORG01").Nodes.Cast<B2ITreeNode>().Single(n => n.Content == "11**02");
                Assert.Equal("北京市分行", node.Text);
                Assert.Equal("USERS", ((B2ITreeNode)node.Nodes[0]).TypeID);

                form = Ui.New(main, "ORG01");
                Combo(form, "cmbProvCode").SelectedValue = "11";
                // A second level 02 organ in the same province is refused.
                Assert.Equal(new[] { "省级机构: 北京 已经存在！" }, Ui.Save(main));
            }
        }

        [Fact]
        public void NewCityOrganKeepsItsParentsProvinceNeedsACityAndIsUniqueInIt()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.New(main, "ORG02");
                // Under a level 02 parent, the province comes from the parent and is locked; only
                // the city stays open.
                Assert.Equal("44", Combo(form, "cmbProvCode").SelectedValue);
                Assert.False(Combo(form, "cmbProvCode").Enabled);
                Assert.Equal(new[] { "**", "01", "03" }, Combo(form, "cmbCityCode").Items.Cast<CommonLib.Utils.City>().Select(c => c.CityCode));
                Assert.Equal(new[] { "该机构必须选择所属省市代码和地区代码！" }, Ui.Save(main));
                Combo(form, "cmbCityCode").SelectedValue = "03";
                Assert.Empty(Ui.Save(main));
                // Province 44, city 03 and level 03 give 440303.
                Assert.Equal("440303", Text(form, "txtCode"));
                Assert.Equal("344039999", Text(form, "txtOrganCode"));

                form = Ui.New(main, "ORG02");
                Combo(form, "cmbCityCode").SelectedValue = "03";
                Assert.Equal(new[] { "市级机构:深圳 已经存在！" }, Ui.Save(main));
            }
        }

        [Fact]
        public void NewBranchKeepsItsParentsCodesNeedsFourDigitsAndAFreeNumber()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.New(main, "ORG03");
                Assert.Equal(new object[] { "04", "44", "01" }, new[] { "cmbLevel", "cmbProvCode", "cmbCityCode" }.Select(n => Combo(form, n).SelectedValue));
                Assert.False(Combo(form, "cmbProvCode").Enabled || Combo(form, "cmbCityCode").Enabled);
                Ui.Find<TextBox>(form, "textOriginalCode").Text = "12";
                // A branch number must be exactly four digits, so 12 is refused.
                Assert.Equal(new[] { "请输入4位合法支行代码" }, Ui.Save(main));
                Ui.Find<TextBox>(form, "textOriginalCode").Text = "0042";
                Assert.Empty(Ui.Save(main));
                // Province 44, city 01, level 04 and number 0042 give 4401040042.
                Assert.Equal("4401040042", Text(form, "txtCode"));
                Assert.Contains(main.GetB2ITreeNode("ORG03").Nodes.Cast<B2ITreeNode>(), n => n.Content == "4401040042");

                form = Ui.New(main, "ORG03");
                Ui.Find<TextBox>(form, "textOriginalCode").Text = "0042";
                // A second branch with the number 0042 is refused.
                Assert.Equal(new[] { "号码 0042 已经存在请更换！" }, Ui.Save(main));
            }
        }

        [Fact]
        public void EditedOrganIsSavedAndKeepsItsCompanyLinks()
        {
            using (MainForm main = Ui.Start("admin"))
            {
                ChildForm form = Ui.Open(main, "ORG01");
                Ui.Find<TextBox>(form, "txtShortName").Text = "总行本部";
                Ui.Find<TextBox>(form, "txtAddr").Text = "北京市东城区";
                Ui.Find<TextBox>(form, "txtTel").Text = "010-12345678";
                // Saving an opened organ with changed fields succeeds. The checks below also
                // expect its level and INFOCOMMENT to be unchanged and its company link to be
                // kept.
                Assert.Empty(Ui.Save(main));
            }
            Assert.Equal("总行本部|北京市东城区|010-12345678|01|199999999",
                DataOperateTests.Scalar("SELECT CONCAT_WS('|', ORGSHORTNAME, INFOADDR, INFOTELEPHONE, ORGLEVEL, INFOCOMMENT) FROM WBI_ORG WHERE ORGID = '****01'"));
            Assert.Equal("C01", DataOperateTests.Scalar("SELECT GROUP_CONCAT(COID) FROM WBI_ORGCO WHERE ORGID = '****01'"));
        }

        [Fact]
        public void SaveWithoutTheRightAndAChildOfAnOutletAreRefused()
        {
            // User 99990001 holds only RI_QUERY, so it can open the organ but cannot save it.
            using (MainForm main = Ui.Start("99990001"))
            {
                Ui.Open(main, "ORG03");
                Assert.Equal(new[] { "您不具备编辑、保存权限！" }, Ui.Save(main));
            }
            using (MainForm main = Ui.Start("admin"))
            {
                int count = main.GetB2ITreeNode("ORG05").Nodes.Count;
                // NewItem on ORG05 refuses the child level before any form opens, so no child
                // window and no new node remain.
                Assert.Equal(new[] { "不能建立错误级别的机构！" }, Ui.Messages(() => main.NewItem(main.GetB2ITreeNode("ORG05"))));
                Assert.Null(main.ActiveMdiChild);
                Assert.Equal(count, main.GetB2ITreeNode("ORG05").Nodes.Count);
            }
        }
    }
}
