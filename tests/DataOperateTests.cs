/*
 * Exercises the data layer directly. Each test builds a DataSet shaped like the one the main
 * window hands to UpdateB2IDataItem, saves it as new, edits it and saves it again, then reads the
 * stored rows back through Scalar with plain SQL. NewItem, NewOrgan and NewUser build the input
 * sets. The tests also check what the save adds by itself, such as generated IDs, a USERS child
 * node and the node's display name. They rely on rows the database already holds, such as ROLE01,
 * ORG01, USERS01, ****01, C01, R003 and user 99990001.
 */
using System;
using System.Data;
using System.Linq;
using SOLMEREN.B2I.CommonLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLMEREN.B2I.Tests
{
    /// <summary>
    /// The save rules and data calls the three windows rest on, against b2i_test.
    /// </summary>
    public class DataOperateTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so GetInstance is called once per test with
        /// "admin".
        /// </summary>
        private readonly DataOperate dop = DataOperate.GetInstance("admin");

        /// <summary>A DataSet for a new node, as the main window builds one: its node row and the item's empty tables.</summary>
        private static DataSet NewItem(string type, string parentNodeID, params string[] tables)
        {
            // WHERE 1 = 0 returns no rows but the full column schema, which gives an empty table
            // with the right columns to fill.
            DataSet ds = DataOperate.RunSqlGetData1("SELECT * FROM WBI_NODELIST WHERE 1 = 0", "WBI_NODELIST");
            // The five values fill the node columns in table order: a fresh 32-digit hex NODEID,
            // the parent node, the type, and empty VALUE and DISPLAYNAME. The role test expects
            // the save to fill the last two from the role's ID and name.
            ds.Tables[0].Rows.Add(Guid.NewGuid().ToString("N"), parentNodeID, type, "", "");
            foreach (string table in tables)
            {
                DataTable dt = DataOperate.RunSqlGetData1("SELECT * FROM " + table + " WHERE 1 = 0", table).Tables[0];
                // A DataTable can belong to only one DataSet, and adding it to ds while it is
                // still in the set returned by RunSqlGetData1 throws, so it is detached first.
                dt.DataSet.Tables.Remove(dt);
                ds.Tables.Add(dt);
            }
            return ds;
        }

        /// <summary>
        /// Returns null when the query yields no row, so callers can tell a missing row from an
        /// empty value. A NULL column comes back as an empty string through DBNull.ToString.
        /// </summary>
        internal static string Scalar(string sql)
        {
            DataTable dt = DataOperate.RunSqlGetData1(sql, "T").Tables[0];
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0].ToString();
        }

        [Fact]
        public void RoleIsSavedNewThenChangedWithItsMenusAndRights()
        {
            DataSet ds = NewItem("ROLE", "ROLE01", "WBI_ROLE", "WBI_ROLEMENU", "WBI_ROLERIGHT");
            ds.Tables["WBI_ROLE"].Rows.Add("R900", "测试角色", "02");
            ds.Tables["WBI_ROLEMENU"].Rows.Add("R900", "M02");
            ds.Tables["WBI_ROLEMENU"].Rows.Add("R900", "M0201");
            ds.Tables["WBI_ROLERIGHT"].Rows.Add("R900", "RI_QUERY");
            // Passing true saves the set as a new item. The returned DataSet carries the generated
            // NODEID read below, and the same set is saved again later as a change with false.
            ds = dop.UpdateB2IDataItem(null, ds, true, "****01", null);
            string nodeID = ds.Tables["WBI_NODELIST"].Rows[0]["NODEID"].ToString();
            Assert.Equal("R900|测试角色", Scalar("SELECT CONCAT(VALUE, '|', DISPLAYNAME) FROM WBI_NODELIST WHERE NODEID = '" + nodeID + "'"));

            ds.Tables["WBI_ROLE"].Rows[0]["ROLENAME"] = "改名角色";
            // The stored menus and rights are expected to match the replaced and emptied tables
            // exactly. The save must therefore drop stored child rows that the set no longer
            // holds.
            ds.Tables["WBI_ROLEMENU"].Rows.Clear();
            ds.Tables["WBI_ROLEMENU"].Rows.Add("R900", "M01");
            ds.Tables["WBI_ROLERIGHT"].Rows.Clear();
            dop.UpdateB2IDataItem(null, ds, false, "****01", null);
            Assert.Equal("改名角色|02", Scalar("SELECT CONCAT(ROLENAME, '|', INFOCOMMENT) FROM WBI_ROLE WHERE ROLEID = 'R900'"));
            Assert.Equal("M01", Scalar("SELECT GROUP_CONCAT(MENUID) FROM WBI_ROLEMENU WHERE ROLEID = 'R900'"));
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM WBI_ROLERIGHT WHERE ROLEID = 'R900'"));
            Assert.Equal("改名角色", Scalar("SELECT DISPLAYNAME FROM WBI_NODELIST WHERE NODEID = '" + nodeID + "'"));
        }

        private DataSet NewOrgan(string level, string prov, string city, string code)
        {
            DataSet ds = NewItem("ORG", "ORG01", "WBI_ORG", "WBI_ORGCO");
            DataRow dr = ds.Tables["WBI_ORG"].NewRow();
            // This ORGID is only province + city + level; the save builds the final one. For
            // example, 31, ** and 02 stay 31**02, while 44, 01 and 05 with code 0777 come back as
            // 4401050777.
            dr["ORGID"] = prov + city + level;
            dr["ORGNAME"] = "测试机构" + prov + city + code;
            dr["ORGLEVEL"] = level;
            dr["PROVCODE"] = prov;
            dr["CITYCODE"] = city;
            dr["ORGCODE"] = code;
            ds.Tables["WBI_ORG"].Rows.Add(dr);
            // The company link copies the provisional ORGID, so the save must rewrite it too, as
            // the second organ's WBI_ORGCO assertion shows.
            ds.Tables["WBI_ORGCO"].Rows.Add(dr["ORGID"], "C01");
            return ds;
        }

        [Fact]
        public void NewOrganGetsItsOrgIDUsersFolderAndCompanyLinksThenIsChanged()
        {
            DataSet ds = dop.UpdateB2IDataItem(null, NewOrgan("02", "31", "**", "31"), true, "****01", null);
            Assert.Equal("31**02", ds.Tables["WBI_ORG"].Rows[0]["ORGID"]);
            string nodeID = ds.Tables["WBI_NODELIST"].Rows[0]["NODEID"].ToString();
            // A new organ gets a child node of type USERS under its own node.
            Assert.Equal("USERS", Scalar("SELECT TYPEID FROM WBI_NODELIST WHERE PARENTID = '" + nodeID + "'"));
            Assert.Equal("C01", Scalar("SELECT COID FROM WBI_ORGCO WHERE ORGID = '31**02'"));

            ds.Tables["WBI_ORG"].Rows[0]["ORGNAME"] = "上海市分行";
            dop.UpdateB2IDataItem(null, ds, false, "****01", null);
            Assert.Equal("上海市分行", Scalar("SELECT ORGNAME FROM WBI_ORG WHERE ORGID = '31**02'"));
            Assert.Equal("上海市分行", Scalar("SELECT DISPLAYNAME FROM WBI_NODELIST WHERE NODEID = '" + nodeID + "'"));

            ds = dop.UpdateB2IDataItem(null, NewOrgan("05", "44", "01", "0777"), true, "****01", null);
            Assert.Equal("4401050777", ds.Tables["WBI_ORG"].Rows[0]["ORGID"]);
            Assert.Equal("4401050777", ds.Tables["WBI_ORGCO"].Rows[0]["ORGID"]);
        }

        [Theory]
        [InlineData("02", "44", "**", "44", "**01**")]
        [InlineData("03", "44", "01", "01", "**02**")]
        [InlineData("04", "44", "01", "0001", "**03**")]
        public void DuplicateOrganIsRefused(string level, string prov, string city, string code, string message)
        {
            // Each case collides with an organ the database already holds for that level and
            // place. The message must contain the given fragment, and the count below shows that
            // nothing was written.
            Exception ex = Assert.ThrowsAny<Exception>(() => dop.UpdateB2IDataItem(null, NewOrgan(level, prov, city, code), true, "****01", null));
            Assert.Contains(message, ex.Message);
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM WBI_ORG WHERE ORGNAME = '测试机构" + prov + city + code + "'"));
        }

        private DataSet NewUser(string loginName)
        {
            DataSet ds = NewItem("USER", "USERS01", "WBI_USER", "WBI_USERROLE");
            DataRow dr = ds.Tables["WBI_USER"].NewRow();
            // This USERID is a prefix; the save appends the next free four-digit number.
            dr["USERID"] = "9999";
            dr["USERLOGINNAME"] = loginName;
            dr["ORGID"] = "****01";
            dr["USERREALNAME"] = "张三";
            ds.Tables["WBI_USER"].Rows.Add(dr);
            ds.Tables["WBI_USERROLE"].Rows.Add(loginName, "R003");
            return ds;
        }

        [Fact]
        public void NewUserGetsTheNextFreeNumberAndItsRoleThenIsChanged()
        {
            // MySQL SUBSTRING is 1-based, so position 5 takes the last four digits of IDs shaped
            // 9999nnnn. If the highest is 99990007, the new user must become 99990008. At least
            // one such user must exist, or int.Parse receives an empty string.
            int next = int.Parse(Scalar("SELECT MAX(SUBSTRING(USERID, 5)) FROM WBI_USER WHERE USERID LIKE '9999____'")) + 1;
            DataSet ds = dop.UpdateB2IDataItem(null, NewUser("zhangsan"), true, "****01", null);
            string userID = "9999" + next.ToString("0000");
            Assert.Equal(userID, ds.Tables["WBI_USER"].Rows[0]["USERID"]);
            Assert.Equal("R003", Scalar("SELECT ROLEID FROM WBI_USERROLE WHERE USERID = '" + userID + "'"));

            ds.Tables["WBI_USER"].Rows[0]["USERREALNAME"] = "李四";
            dop.UpdateB2IDataItem(null, ds, false, "****01", null);
            Assert.Equal("李四|zhangsan", Scalar("SELECT CONCAT(USERREALNAME, '|', USERLOGINNAME) FROM WBI_USER WHERE USERID = '" + userID + "'"));

            // A second user with the same login name is refused, even though it would get a new
            // number.
            Exception ex = Assert.ThrowsAny<Exception>(() => dop.UpdateB2IDataItem(null, NewUser("zhangsan"), true, "****01", null));
            Assert.Contains("USERID IS EXISTED!", ex.Message);
        }

        [Fact]
        public void RolesByLevelAreThoseOfTheOrgansLevel()
        {
            // Organ 44**02 is of level 02, so every role returned carries 02 in INFOCOMMENT.
            DataTable dt = dop.GetRolesByLevel("44**02").Tables[0];
            Assert.Contains(dt.Rows.Cast<DataRow>(), r => r["ROLEID"].ToString() == "R002");
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Equal("02", r["INFOCOMMENT"]));
        }

        [Fact]
        public void LogOutAllSetsEveryUserOffline()
        {
            // Signing in marks the user online by setting INFOCOMMENT to 1; LogOutAlluser resets
            // it to 0 on every row.
            Program.SignIn("admin");
            Assert.Equal("1", Scalar("SELECT INFOCOMMENT FROM WBI_USER WHERE USERID = 'admin'"));
            dop.LogOutAlluser();
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM WBI_USER WHERE INFOCOMMENT <> '0'"));
        }

        [Fact]
        public void IcCardIsBoundAndUnbound()
        {
            // Binding stores the card number in USERCTRLMASK and unbinding empties it. An unknown
            // USERID returns false rather than throwing.
            Assert.True(dop.BindUserIC("99990001", "C123456"));
            Assert.Equal("C123456", Scalar("SELECT USERCTRLMASK FROM WBI_USER WHERE USERID = '99990001'"));
            Assert.True(dop.UnBindUserIC("99990001"));
            Assert.Equal("", Scalar("SELECT USERCTRLMASK FROM WBI_USER WHERE USERID = '99990001'"));
            Assert.False(dop.BindUserIC("nobody", "C1"));
        }
    }
}
