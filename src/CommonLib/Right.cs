/*
 * A right's id, name, type and comment, one per WBI_RIGHT row loaded by OrganData.RightList.
 */
namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 权限
    /// </summary>
    public class Right
    {
        public string RightID { get; set; }
        public string RightName { get; set; }
        public string RightType { get; set; }
        public string Comment { get; set; }
    }
}
