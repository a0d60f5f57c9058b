/*
 * Keeps shared reference data in static fields: menus, rights, roles and provinces are read from
 * the database on the first get, and the same object is returned from then on; the shown code
 * never resets them, so later database changes are not seen. City lists, organ rows and password
 * hashes are produced fresh on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using SOLMEREN.B2I.CommonLib.Utils;

namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 机构公共数据：首次使用时从数据库读取并保留
    /// </summary>
    public static class OrganData
    {
        private static DataSet dsAllMenu;
        private static List<Right> rightList;
        private static List<Role> roleList;
        private static List<Province> provinceCodeList;

        /// <summary>所有菜单（表 WBI_MENU）</summary>
        public static DataSet DsAllMenu
        {
            get
            {
                // Every later access returns this same DataSet, so a caller that changes it
                // changes it for all callers.
                if (dsAllMenu == null)
                {
                    dsAllMenu = DataOperate.RunSqlGetData1("SELECT * FROM WBI_MENU ORDER BY MENUID", "WBI_MENU");
                }
                return dsAllMenu;
            }
        }

        /// <summary>所有权限</summary>
        public static List<Right> RightList
        {
            get
            {
                if (rightList == null)
                {
                    rightList = new List<Right>();
                    // Each WBI_RIGHT row becomes one Right with trimmed fields, in RIGHTID order.
                    foreach (DataRow dr in DataOperate.RunSqlGetData1("SELECT * FROM WBI_RIGHT ORDER BY RIGHTID", "WBI_RIGHT").Tables[0].Rows)
                    {
                        Right right = new Right();
                        right.RightID = dr["RIGHTID"].ToString().Trim();
                        right.RightName = dr["RIGHTNAME"].ToString().Trim();
                        right.RightType = dr["RIGHTTYPE"].ToString().Trim();
                        right.Comment = dr["RIGHTCOMMENT"].ToString().Trim();
                        rightList.Add(right);
                    }
                }
                return rightList;
            }
        }

        /// <summary>所有角色</summary>
        public static List<Role> RoleList
        {
            get
            {
                if (roleList == null)
                {
                    roleList = new List<Role>();
                    // Loaded in ROLEID order; SignIn filters this list, so a user's assignable
                    // roles keep that order.
                    foreach (DataRow dr in DataOperate.RunSqlGetData1("SELECT * FROM WBI_ROLE ORDER BY ROLEID", "WBI_ROLE").Tables[0].Rows)
                    {
                        Role role = new Role();
                        role.RoleID = dr["ROLEID"].ToString().Trim();
                        role.RoleName = dr["ROLENAME"].ToString().Trim();
                        roleList.Add(role);
                    }
                }
                return roleList;
            }
        }

        /// <summary>省市代码，“**”在前</summary>
        public static List<Province> ProvinceCodeList
        {
            get
            {
                if (provinceCodeList == null)
                {
                    provinceCodeList = new List<Province>();
                    foreach (DataRow dr in DataOperate.RunSqlGetData1("SELECT * FROM WBI_PROVINCE ORDER BY PROVCODE", "WBI_PROVINCE").Tables[0].Rows)
                    {
                        Province province = new Province();
                        province.ProvinceCode = dr["PROVCODE"].ToString().Trim();
                        province.ProvinceName = dr["PROVNAME"].ToString().Trim();
                        provinceCodeList.Add(province);
                    }
                }
                return provinceCodeList;
            }
        }

        /// <summary>
        /// 地区代码：“**”在前，其后为该省的地区
        /// </summary>
        public static List<City> GetCityList(string provinceCode)
        {
            List<City> cityList = new List<City>();
            // Not cached: each call returns the rows whose PROVCODE is "**" or the given code,
            // sorted together by CITYCODE, so the "**" entries come with every province.
            foreach (DataRow dr in DataOperate.Query("SELECT * FROM WBI_CITY WHERE PROVCODE IN ('**', @p0) ORDER BY CITYCODE", "WBI_CITY", provinceCode).Tables[0].Rows)
            {
                City city = new City();
                city.CityCode = dr["CITYCODE"].ToString().Trim();
                city.CityName = dr["CITYNAME"].ToString().Trim();
                cityList.Add(city);
            }
            return cityList;
        }

        /// <summary>
        /// 机构节点对应的 WBI_ORG 行；不是机构节点时为空行
        /// </summary>
        public static DataRow GetOrganInfo(string nodeID)
        {
            // Joins node to organ through N.VALUE = O.ORGID and accepts only ORG nodes.
            DataTable dt = DataOperate.Query("SELECT O.* FROM WBI_ORG O, WBI_NODELIST N WHERE N.NODEID = @p0 AND N.TYPEID = 'ORG' AND O.ORGID = N.VALUE", "WBI_ORG", nodeID).Tables[0];
            // With no match the result is a detached row with every WBI_ORG column DBNull, whose
            // ToString gives empty strings.
            return dt.Rows.Count > 0 ? dt.Rows[0] : dt.NewRow();
        }

        /// <summary>
        /// 密码单向加密（SHA-256，十六进制）
        /// </summary>
        public static string EncryptPassword(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // SHA-256 of the UTF-8 bytes; BitConverter writes uppercase hex pairs joined by
                // hyphens, and removing them leaves 64 characters.
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }
    }
}
