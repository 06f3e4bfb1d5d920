/*
 * Number parsing that never throws on bad text: invariant culture, sign, commas and a point are
 * allowed, and anything else gives 0.
 */
using System;
using System.Globalization;

namespace ToolsFun
{
    /// <summary>
    /// 字串轉數值; text that is no number counts 0
    /// </summary>
    public static class StrFun
    {
        public static int atoi(this string value)
        {
            decimal result;
            // The text is parsed as decimal and then truncated, so "1,234.9" gives 1234 and "-2.5"
            // gives -2.
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? (int)result : 0;
        }

        public static int atoi(object value)
        {
            // Convert.ToString turns null into "", which gives 0.
            return atoi(Convert.ToString(value));
        }

        public static double atof(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int GetInt(this string value)
        {
            return atoi(value);
        }
    }
}
