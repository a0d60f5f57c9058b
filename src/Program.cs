/*
 * Signs in the user named by the first argument, or admin, and runs the main form; with no
 * matching WBI_USER row it shows a message and exits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;

namespace SOLMEREN.B2I
{
    /// <summary>
    /// 程序入口
    /// </summary>
    public static class Program
    {
        /// <param name="args">args[0]：登录用户的 USERID（缺省为 admin）</param>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            User user = SignIn(args.Length > 0 ? args[0] : "admin");
            if (user == null)
            {
                MessageBox.Show("用户不存在！");
                return;
            }
            Application.Run(new MainForm(user));
        }

        /// <summary>
        /// 登录（口令由客户端之外的认证负责）：读取用户的机构、权限及可分配的角色，并置为在线
        /// </summary>
        /// <returns>用户不存在时为 null</returns>
        public static User SignIn(string userID)
        {
            DataTable dtUser = DataOperate.Query("SELECT ORGID FROM WBI_USER WHERE USERID = @p0", "WBI_USER", userID).Tables[0];
            if (dtUser.Rows.Count == 0)
            {
                return null;
            }
            User user = new User();
            user.UserID = userID;
            user.OrganID = dtUser.Rows[0]["ORGID"].ToString().Trim();
            user.LoginTime = DateTime.Now;

            // Rights are the distinct RIGHTIDs across all of the user's roles.
            foreach (DataRow dr in DataOperate.Query("SELECT DISTINCT RIGHTID FROM WBI_ROLERIGHT WHERE ROLEID IN (SELECT ROLEID FROM WBI_USERROLE WHERE USERID = @p0)", "", userID).Tables[0].Rows)
            {
                user.RightList.Add(dr["RIGHTID"].ToString().Trim());
            }

            // 自身角色及角色树中其下的所有角色
            List<string> roleIDs = new List<string>();
            foreach (DataRow dr in DataOperate.Query("SELECT ROLEID FROM WBI_USERROLE WHERE USERID = @p0", "", userID).Tables[0].Rows)
            {
                roleIDs.Add(dr["ROLEID"].ToString().Trim());
            }
            DataTable dtRoleNode = DataOperate.RunSqlGetData1("SELECT NODEID, PARENTID, VALUE FROM WBI_NODELIST WHERE TYPEID = 'ROLE'", "WBI_NODELIST").Tables[0];
            // roleIDs grows while it is walked and Count is read each pass, so children of added
            // roles are visited too; Contains keeps each id once, which ends the walk. Roles R001
            // with child nodes R002, R003, and R004 under R002, give R001, R002, R003, R004.
            for (int i = 0; i < roleIDs.Count; i++)
            {
                foreach (DataRow node in dtRoleNode.Select("VALUE = '" + roleIDs[i] + "'"))
                {
                    foreach (DataRow child in dtRoleNode.Select("PARENTID = '" + node["NODEID"] + "'"))
                    {
                        if (!roleIDs.Contains(child["VALUE"].ToString().Trim()))
                        {
                            roleIDs.Add(child["VALUE"].ToString().Trim());
                        }
                    }
                }
            }
            // Keeps only ids present in WBI_ROLE, in ROLEID order rather than tree order.
            foreach (Role role in OrganData.RoleList)
            {
                if (roleIDs.Contains(role.RoleID))
                {
                    user.RoleList.Add(role);
                }
            }

            // Marks the user online; LogOutAlluser resets the flag for every user.
            DataOperate.Execute("UPDATE WBI_USER SET INFOCOMMENT = '1' WHERE USERID = @p0", userID);
            return user;
        }
    }
}
