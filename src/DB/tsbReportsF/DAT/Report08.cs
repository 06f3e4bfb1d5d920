using System;
using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 補(捐)助 執行情形 by city
    /// </summary>
    public class Report08
    {
        /// <summary>
        /// Per 業務計畫, 分支計畫 and 縣市別, the grant (A) cases that have vouchers between fromDate and toDate
        /// by search["ReportType"] ("1" 核准日期, "2" 過帳日期), with those vouchers' sums.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year, DateTime fromDate, DateTime toDate)
        {
            return DBHelper.Query(@"
select t.bizName as ""業務計畫"", t.plnPlanName as ""分支計畫"", c.tsbCityName as ""縣市別"",
       sum(a.tsbBudget) as ""預算數"", sum(e.paid) as ""實支數"", sum(e.advance) as ""暫付數"", sum(a.tsbExecAmount) as ""受補助機關累計執行數"",
       sum(case when a.tsbBudgetType = '1' then a.tsbBudget else 0 end) as ""納入預算"",
       sum(case when a.tsbBudgetType = '2' then a.tsbBudget else 0 end) as ""代收代付""
from tsbApply a
join (select tsbYear, tsbApplyNo, tsbApplySeq,
             sum(case when tsbExchKind = '1' then tsbAmount else 0 end) as paid,
             sum(case when tsbExchKind = '2' then tsbAmount else 0 end) as advance
      from tsbExch
      where (case when @reportType = '2' then tsbPostDate else tsbApproveDate end) between @fromDate and @toDate
      group by tsbYear, tsbApplyNo, tsbApplySeq) e using (tsbYear, tsbApplyNo, tsbApplySeq)
join tsbPlanTree t on t.codCodeVer = a.tsbYear and t.plnPlanCode = a.tsbPlanCode
join tsbCity c on c.tsbCityCode = a.tsbCityCode
where a.tsbYear = @year and a.tsbKind = 'A'
group by t.bizCode, t.bizName, t.plnPlanCode, t.plnPlanName, c.tsbCityCode, c.tsbCityName
order by t.bizCode, t.plnPlanCode, c.tsbCityCode",
                "year", year, "reportType", DBHelper.Value(search, "ReportType"), "fromDate", fromDate, "toDate", toDate);
        }

        /// <summary>
        /// Every city's tsbCityName, in code order.
        /// </summary>
        public DataTable SelectCityData()
        {
            return DBHelper.Query("select tsbCityName from tsbCity order by tsbCityCode");
        }
    }
}
