/*
 * A role's id and name from WBI_ROLE; RoleDisplayName returns the name for list display.
 */
namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 角色
    /// </summary>
    public class Role
    {
        public string RoleID { get; set; }
        public string RoleName { get; set; }
        /// <summary>列表中显示的文字</summary>
        public string RoleDisplayName { get { return RoleName; } }
    }
}
