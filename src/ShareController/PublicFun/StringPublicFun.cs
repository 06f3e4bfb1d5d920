using System;
using System.Linq;

namespace ShareController.PublicFun
{
    /// <summary>
    /// 字串處理
    /// </summary>
    public class StringPublicFun
    {
        /// <summary>
        /// Joins the items with separator, perLine items to a line, the lines joined by new lines.
        /// </summary>
        public string inPairsString(string[] items, int perLine, string separator)
        {
            return string.Join(Environment.NewLine, items
                .Select((item, index) => new { item, line = index / perLine })
                .GroupBy(x => x.line, x => x.item)
                .Select(line => string.Join(separator, line)));
        }
    }
}
