/*
 * A city code and name, as returned by OrganData.GetCityList.
 */
namespace SOLMEREN.B2I.CommonLib.Utils
{
    /// <summary>
    /// 市
    /// </summary>
    public class City
    {
        public string CityCode { get; set; }
        public string CityName { get; set; }
    }
}
