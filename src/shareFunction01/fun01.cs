using System;

namespace shareFunction01
{
    /// <summary>
    /// 日期處理
    /// </summary>
    public static class fun01
    {
        /// <summary>
        /// The date in ROC text: 2026-12-31 gives "115/12/31".
        /// </summary>
        public static string Converto_ROCstring(DateTime date)
        {
            return string.Format("{0}/{1:00}/{2:00}", date.Year - 1911, date.Month, date.Day);
        }
    }
}
