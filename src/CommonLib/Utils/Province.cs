/*
 * A province code and name, as listed by OrganData.ProvinceCodeList.
 */
namespace SOLMEREN.B2I.CommonLib.Utils
{
    /// <summary>
    /// 省
    /// </summary>
    public class Province
    {
        public string ProvinceCode { get; set; }
        public string ProvinceName { get; set; }
    }
}
