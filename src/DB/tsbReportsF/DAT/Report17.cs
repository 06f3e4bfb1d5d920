/*
 * Lists the year's funding decisions with their plan, outlay code, department and recipient,
 * narrowed by the page's search values and sorted by decision date, then 文號.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 核定 明細
    /// </summary>
    public class Report17
    {
        /// <summary>
        /// The year's decisions, filtered by 組室別, decision-date range, plan code (the list's and
        /// the typed one, each as a prefix), outlay code and 文號 (contains).
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year)
        {
            // Both plan-code filters must hold: with the list's tsbPlanCode "01" and a typed
            // PlanCode "0102", only codes beginning 0102 remain, while an empty value leaves its
            // filter open for codes that have a value. A missing or unreadable DateStart or
            // DateEnd widens to DateTime.MinValue or the maximum date. The inner join to tsbApply
            // drops decisions that have no matching case.
            return DBHelper.Query(@"
select d.tsbWordNum as ""文號"", rocDate(d.tsbDecideDate) as ""核定日期"",
       a.tsbPlanCode || ' ' || coalesce(p.plnPlanName, '') as ""計畫科目"",
       a.tsbOutlayCode || ' ' || coalesce(o.oulOutlayName, '') as ""用途別科目"", dp.dptName as ""組室別"",
       a.tsbOrgName as ""受補助或代辦機關名稱"", d.tsbDecideAmount as ""本基金核定捐助數""
from tsbDecide d join tsbApply a using (tsbYear, tsbApplyNo, tsbApplySeq)
left join codPlanCode p on p.codCodeVer = a.tsbYear and p.plnPlanCode = a.tsbPlanCode
left join codOutlayCode o on o.codCodeVer = a.tsbYear and o.oulOutlayCode = a.tsbOutlayCode
left join codDepartName dp on dp.dptCode = a.dptCode
where d.tsbYear = @year and d.tsbDecideDate between @dateStart and @dateEnd
  and (@dptCode = '' or a.dptCode = @dptCode) and starts_with(a.tsbPlanCode, @planCode)
  and starts_with(a.tsbPlanCode, @typedPlanCode) and starts_with(a.tsbOutlayCode, @outlayCode)
  and strpos(d.tsbWordNum, @wordNum) > 0
order by d.tsbDecideDate, d.tsbWordNum",
                "year", year,
                "dateStart", DBHelper.RocDate(DBHelper.Value(search, "DateStart"), DateTime.MinValue),
                "dateEnd", DBHelper.RocDate(DBHelper.Value(search, "DateEnd"), DateTime.MaxValue.Date),
                "dptCode", DBHelper.Value(search, "codDepartName"), "planCode", DBHelper.Value(search, "tsbPlanCode"),
                "typedPlanCode", DBHelper.Value(search, "PlanCode"), "outlayCode", DBHelper.Value(search, "OutlayCode"),
                "wordNum", DBHelper.Value(search, "tsbWordNum"));
        }
    }
}
