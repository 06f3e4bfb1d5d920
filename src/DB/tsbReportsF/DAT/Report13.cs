using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 估列應付費用 by 組室別
    /// </summary>
    public class Report13
    {
        /// <summary>
        /// FrmReport14's estimated payables of the cut-off (estimateType "0" June 30 up to month 6,
        /// else December 31 up to month 12) summed per 組室別.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year, string estimateType, int reportType)
        {
            return DBHelper.Query(@"
select ""組室別"", sum(""估列應付費用金額"") as ""估列應付費用金額"", sum(""預付費用金額"") as ""預付費用金額"",
       sum(""預付費用沖銷金額"") as ""預付費用沖銷金額"", sum(""預付費用賸餘款繳回"") as ""預付費用賸餘款繳回"",
       sum(""預付費用沖銷情形_餘額"") as ""預付費用沖銷情形_餘額"", sum(""應付未付金額"") as ""應付未付金額"",
       sum(""支出金額"") as ""支出金額"", sum(""應付費用高估"") as ""應付費用高估"",
       sum(""應付未付沖銷情形_餘額"") as ""應付未付沖銷情形_餘額"", sum(""估列應付費用餘額"") as ""估列應付費用餘額""
from (" + Report14.Sql + @") r
group by ""組室別""
order by ""組室別""",
                "year", year, "estimateType", estimateType, "passMonth", estimateType == "0" ? 6 : 12, "reportType", reportType);
        }
    }
}
