/*
 * Each call opens its own connection from the B2I connection string and binds positional arguments
 * as @p0, @p1 and so on. Queries return disconnected DataSets. Saving an item runs on one
 * connection and one transaction, in this order: fix the item's id (generated for new organs and
 * users), rewrite each item table by delete-then-insert, rewrite the node row, commit, then accept
 * the DataSet's changes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 数据库操作（MariaDB，连接串见 App.config 中的 B2I）
    /// </summary>
    public class DataOperate
    {
        /// <summary>各类项目写入节点 DISPLAYNAME 的列</summary>
        private static readonly Dictionary<string, string> NameColumns = new Dictionary<string, string>
        {
            { "ROLE", "ROLENAME" },
            { "ORG", "ORGNAME" },
            { "USER", "USERREALNAME" },
        };

        public static DataOperate GetInstance(string userID)
        {
            return new DataOperate();
        }

        #region << 基本操作 >>
        /// <summary>
        /// The caller owns the returned open connection and disposes it with a using block.
        /// </summary>
        private static MySqlConnection OpenConnection()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["B2I"].ConnectionString);
            conn.Open();
            return conn;
        }

        private static MySqlCommand Command(MySqlConnection conn, MySqlTransaction tx, string sql, params object[] args)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn, tx);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        /// <summary>
        /// 查询，结果表命名为 tableName
        /// </summary>
        public static DataSet RunSqlGetData1(string sql, string tableName)
        {
            return Query(sql, tableName);
        }

        /// <summary>
        /// 带参数（@p0, @p1 …）的查询
        /// </summary>
        internal static DataSet Query(string sql, string tableName, params object[] args)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection conn = OpenConnection())
            {
                // The rows stay in the DataSet after the connection is disposed; a null or empty
                // tableName names the result table "Table".
                new MySqlDataAdapter(Command(conn, null, sql, args)).Fill(ds, string.IsNullOrEmpty(tableName) ? "Table" : tableName);
            }
            return ds;
        }

        /// <summary>
        /// 带参数（@p0, @p1 …）的更新，返回涉及的行数
        /// </summary>
        internal static int Execute(string sql, params object[] args)
        {
            using (MySqlConnection conn = OpenConnection())
            {
                return Command(conn, null, sql, args).ExecuteNonQuery();
            }
        }

        internal static string NewNodeID()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static bool Exists(MySqlConnection conn, MySqlTransaction tx, string sql, params object[] args)
        {
            // The SQL must return one count such as COUNT(*); any value above zero means a match.
            return Convert.ToInt64(Command(conn, tx, sql, args).ExecuteScalar()) > 0;
        }

        private static void Insert(MySqlConnection conn, MySqlTransaction tx, DataRow dr)
        {
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            object[] args = new object[dr.Table.Columns.Count];
            for (int i = 0; i < args.Length; i++)
            {
                columns.Add(dr.Table.Columns[i].ColumnName);
                names.Add("@p" + i);
                // Columns and parameters are built in the same order, so column i takes @pi;
                // DBNull values are written as "" rather than NULL.
                args[i] = dr[i] == DBNull.Value ? "" : dr[i];
            }
            // The target is the row's DataTable.TableName, so WBI_ORG with columns ORGID, ORGNAME
            // gives INSERT INTO WBI_ORG (ORGID, ORGNAME) VALUES (@p0, @p1).
            Command(conn, tx, "INSERT INTO " + dr.Table.TableName + " (" + string.Join(", ", columns) + ") VALUES ("
                + string.Join(", ", names) + ")", args).ExecuteNonQuery();
        }
        #endregion

        #region << 保存项目 >>
        /// <summary>
        /// 在一个事务中保存项目（角色、机构、用户）的各表及其节点，返回确定了标识的数据集
        /// </summary>
        public DataSet UpdateB2IDataItem(object item, DataSet ds, bool isNew, string organID, object tag)
        {
            // The first node row decides the type: TYPEID "ORG" gives key "ORGID" and main row
            // from table "WBI_ORG", so that table must exist with at least one row.
            DataRow node = ds.Tables["WBI_NODELIST"].Rows[0];
            string type = node["TYPEID"].ToString().Trim();
            string key = type + "ID";
            DataRow dr = ds.Tables["WBI_" + type].Rows[0];

            // Every statement below shares this transaction; if any step throws, it is disposed
            // without Commit and nothing is kept.
            using (MySqlConnection conn = OpenConnection())
            using (MySqlTransaction tx = conn.BeginTransaction())
            {
                // Roles and existing items keep the key in the main row; new organs and users get
                // a generated one, and those helpers' checks can throw and abort the save.
                string id = dr[key].ToString().Trim();
                if (isNew && type == "ORG")
                {
                    id = NewOrganID(conn, tx, dr);
                }
                if (isNew && type == "USER")
                {
                    id = NewUserID(conn, tx, dr);
                }

                // 项目各表：删除原有行，写入数据集中的行
                foreach (DataTable dt in ds.Tables)
                {
                    if (dt.TableName == "WBI_NODELIST")
                    {
                        continue;
                    }
                    // Each non-node table loses all rows for this key and is refilled from the
                    // DataSet, with the key written into every row, so each such table needs that
                    // column.
                    Command(conn, tx, "DELETE FROM " + dt.TableName + " WHERE " + key + " = @p0", id).ExecuteNonQuery();
                    foreach (DataRow r in dt.Rows)
                    {
                        r[key] = id;
                        Insert(conn, tx, r);
                    }
                }

                // 节点
                node["VALUE"] = id;
                // NameColumns covers only ROLE, ORG and USER; any other type throws
                // KeyNotFoundException here.
                node["DISPLAYNAME"] = dr[NameColumns[type]].ToString().Trim();
                Command(conn, tx, "DELETE FROM WBI_NODELIST WHERE NODEID = @p0", node["NODEID"]).ExecuteNonQuery();
                Insert(conn, tx, node);
                if (isNew && type == "ORG")
                {
                    // A new organ also gets a USERS child node holding the organ id as VALUE;
                    // NewItem creates users under that node.
                    Command(conn, tx, "INSERT INTO WBI_NODELIST (NODEID, PARENTID, TYPEID, VALUE, DISPLAYNAME) VALUES (@p0, @p1, 'USERS', @p2, '用户')",
                        NewNodeID(), node["NODEID"], id).ExecuteNonQuery();
                }
                tx.Commit();
            }
            // Reached only after a commit, so marking rows unchanged matches the database.
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// 新机构标识：窗体给出的 ORGID，支行、网点再加机构代码；省、市级机构与号码不得重复
        /// </summary>
        private static string NewOrganID(MySqlConnection conn, MySqlTransaction tx, DataRow dr)
        {
            string level = dr["ORGLEVEL"].ToString().Trim();
            string provCode = dr["PROVCODE"].ToString().Trim();
            string id = dr["ORGID"].ToString().Trim();
            // Levels 04 and 05 append ORGCODE: ORGID "1101" with ORGCODE "07" gives "110107".
            if (level == "04" || level == "05")
            {
                id += dr["ORGCODE"].ToString().Trim();
            }
            // A level 02 organ must be the only one for its PROVCODE, a level 03 organ the only
            // one for its PROVCODE and CITYCODE; at every level the id must be new to WBI_ORG.
            if (level == "02" && Exists(conn, tx, "SELECT COUNT(*) FROM WBI_ORG WHERE ORGLEVEL = '02' AND PROVCODE = @p0", provCode))
            {
                throw new Exception("**01** PROVINCE ORGAN IS EXISTED!");
            }
            if (level == "03" && Exists(conn, tx, "SELECT COUNT(*) FROM WBI_ORG WHERE ORGLEVEL = '03' AND PROVCODE = @p0 AND CITYCODE = @p1",
                provCode, dr["CITYCODE"].ToString().Trim()))
            {
                throw new Exception("**02** CITY ORGAN IS EXISTED!");
            }
            if (Exists(conn, tx, "SELECT COUNT(*) FROM WBI_ORG WHERE ORGID = @p0", id))
            {
                throw new Exception("**03** ORGID IS EXISTED!");
            }
            return id;
        }

        /// <summary>
        /// 新用户标识：窗体给出的四位前缀加下一个空闲的四位号码；登录名不得重复
        /// </summary>
        private static string NewUserID(MySqlConnection conn, MySqlTransaction tx, DataRow dr)
        {
            // The login name is checked before any id is generated; the exception aborts the
            // caller's transaction.
            if (Exists(conn, tx, "SELECT COUNT(*) FROM WBI_USER WHERE USERLOGINNAME = @p0", dr["USERLOGINNAME"].ToString().Trim()))
            {
                throw new Exception("USERID IS EXISTED!");
            }
            string prefix = dr["USERID"].ToString().Trim();
            // LIKE with four underscores matches the prefix plus exactly four characters; the
            // number is read from the fifth character on.
            object max = Command(conn, tx, "SELECT MAX(CAST(SUBSTRING(USERID, 5) AS UNSIGNED)) FROM WBI_USER WHERE USERID LIKE @p0", prefix + "____").ExecuteScalar();
            // A null MAX starts numbering at 1: prefix "0101" with "01010003" present gives
            // "01010004", with none "01010001".
            return prefix + ((max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 1).ToString("0000");
        }
        #endregion

        #region << 角色、用户 >>
        /// <summary>
        /// 与机构级别相同的角色
        /// </summary>
        public DataSet GetRolesByLevel(string orgID)
        {
            // Compares WBI_ROLE.INFOCOMMENT with the organ's ORGLEVEL; an unknown orgID makes the
            // subquery NULL and the result empty.
            return Query("SELECT * FROM WBI_ROLE WHERE INFOCOMMENT = (SELECT ORGLEVEL FROM WBI_ORG WHERE ORGID = @p0)", "WBI_ROLE", orgID);
        }

        /// <summary>
        /// 是否启用IC卡（App.config 中的 ValidateIC）
        /// </summary>
        public bool ValidateIC()
        {
            // Only the exact string "true" enables it; a missing key gives false.
            return ConfigurationManager.AppSettings["ValidateIC"] == "true";
        }

        /// <summary>
        /// 所有用户置为离线
        /// </summary>
        public void LogOutAlluser()
        {
            // INFOCOMMENT is the online flag that SignIn sets to '1'.
            Execute("UPDATE WBI_USER SET INFOCOMMENT = '0'");
        }

        public bool BindUserIC(string userID, string cardNumber)
        {
            // Returns true when the update counted at least one row for the USERID.
            return Execute("UPDATE WBI_USER SET USERCTRLMASK = @p0 WHERE USERID = @p1", cardNumber, userID) > 0;
        }

        public bool UnBindUserIC(string userID)
        {
            return Execute("UPDATE WBI_USER SET USERCTRLMASK = '' WHERE USERID = @p0", userID) > 0;
        }
        #endregion
    }
}
