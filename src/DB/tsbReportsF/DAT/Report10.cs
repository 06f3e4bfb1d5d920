using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 受捐助單位 撥款彙總
    /// </summary>
    public class Report10
    {
        /// <summary>
        /// Per recipient of a grant (A) case, paid (by 核准日期) from startMonth to endMonth and from January to endMonth;
        /// isExchNo and tsbIsAudit filter when not empty.
        /// </summary>
        public DataTable SelectData(int year, int startMonth, int endMonth, string isExchNo, string tsbIsAudit)
        {
            return DBHelper.Query(@"
select tsbPayeeName as ""受捐助單位名稱"",
       sum(case when tsbApproveDate >= make_date(@year + 1911, @startMonth, 1) then tsbAmount else 0 end) as ""本季金額"",
       sum(tsbAmount) as ""累計金額""
from tsbExch join tsbApply a using (tsbYear, tsbApplyNo, tsbApplySeq)
where tsbYear = @year and a.tsbKind = 'A' and tsbApproveDate >= make_date(@year + 1911, 1, 1)
  and tsbApproveDate < make_date(@year + 1911, @endMonth, 1) + interval '1 month'
  and (@isExchNo = '' or isExchNo = @isExchNo) and (@tsbIsAudit = '' or tsbIsAudit = @tsbIsAudit)
group by tsbPayeeName
order by tsbPayeeName", "year", year, "startMonth", startMonth, "endMonth", endMonth, "isExchNo", isExchNo, "tsbIsAudit", tsbIsAudit);
        }
    }
}
