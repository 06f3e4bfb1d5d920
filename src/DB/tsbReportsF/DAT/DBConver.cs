/*
 * Turns database cell values into numbers for reports, falling back to zero through DBConvert, and
 * formats amounts as whole numbers with separators.
 */
using ShareFunc;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 報表數值轉換
    /// </summary>
    public static class DBConver
    {
        public static decimal ToDecimal(object value)
        {
            return DBConvert.ToConvert<decimal>(value, 0);
        }

        public static int ToInt(object value)
        {
            return DBConvert.ToConvert<int>(value, 0);
        }

        /// <summary>
        /// The amount with thousands separators: 1234567 gives "1,234,567".
        /// </summary>
        public static string ToMoney(decimal value)
        {
            // The fraction is rounded away: 1234.5 gives "1,235", and -1234 gives "-1,234".
            return value.ToString("#,##0");
        }
    }
}
