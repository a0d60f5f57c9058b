/*
 * Holds the signed-in user's id, organ, right ids, assignable roles and login time, all filled by
 * Program.SignIn; both lists start empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 当前登录用户
    /// </summary>
    public class User
    {
        public string UserID { get; set; }
        public string OrganID { get; set; }
        /// <summary>用户所属角色的权限（RIGHTID）</summary>
        public List<string> RightList { get; set; } = new List<string>();
        /// <summary>用户可分配的角色：自身角色及其下级角色</summary>
        public List<Role> RoleList { get; set; } = new List<Role>();
        /// <summary>登录时间，CheckTime 据此判断会话是否过期</summary>
        public DateTime LoginTime { get; set; }
    }
}
