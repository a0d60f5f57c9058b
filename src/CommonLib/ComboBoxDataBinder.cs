/*
 * Fills a ComboBox with the WBI_CODELIST rows of one code type, in CODEORDER order, showing
 * CODENAME and returning CODE as the selected value.
 */
using System.Windows.Forms;

namespace SOLMEREN.B2I.CommonLib
{
    /// <summary>
    /// 代码表绑定
    /// </summary>
    public static class ComboBoxDataBinder
    {
        public static void BindItems(ComboBox comboBox, string type)
        {
            // Single quotes in type are doubled so the value stays inside the SQL string literal.
            comboBox.DataSource = DataOperate.RunSqlGetData1("SELECT CODE, CODENAME FROM WBI_CODELIST WHERE CODETYPE = '"
                + type.Replace("'", "''") + "' ORDER BY CODEORDER", "WBI_CODELIST").Tables[0];
            comboBox.DisplayMember = "CODENAME";
            comboBox.ValueMember = "CODE";
        }
    }
}
