using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 動支傳票 by plan and outlay code
    /// </summary>
    public class Report16
    {
        /// <summary>
        /// Report15's vouchers for the same filters, summed per plan code and outlay code.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year)
        {
            return DBHelper.Query(@"
select ""計畫科目"", ""用途別科目"", sum(""金額"") as ""金額"" from (" + Report15.Sql + @") r
group by ""計畫科目"", ""用途別科目""
order by ""計畫科目"", ""用途別科目""", Report15.Parameters(search, year));
        }
    }
}
