using System;

namespace ShareFunc
{
    /// <summary>
    /// 資料型別轉換
    /// </summary>
    public static class DBConvert
    {
        /// <summary>
        /// The value as T, or defaultValue when it is null, DBNull or does not convert.
        /// </summary>
        public static T ToConvert<T>(object value, T defaultValue)
        {
            if (value == null || value == DBNull.Value)
                return defaultValue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// The first ("1") or last ("2") day of a month of a ROC year.
        /// </summary>
        public static DateTime MonthToDate(object month, int rocYear, string dayType)
        {
            DateTime first = new DateTime(rocYear + 1911, ToConvert<int>(month, 1), 1);
            return dayType == "2" ? first.AddMonths(1).AddDays(-1) : first;
        }
    }
}
