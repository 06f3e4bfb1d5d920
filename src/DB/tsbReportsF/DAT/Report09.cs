/*
 * Reads a year's decided grants with how much of each has been paid this season and so far, and
 * the agencies that share each grant. The key columns SelectData returns at the end of each row
 * are the five values SelectShareOrgNameData takes, so a caller can look up the sharers row by
 * row.
 */
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 補(捐)助 撥款情形 by season
    /// </summary>
    public class Report09
    {
        /// <summary>
        /// One row per decided grant, ordered by 分支計畫: 本季 is paid from startMonth to endMonth,
        /// 截至本季累計撥款數 from January to endMonth, by reportType (1 核准日期, 2 過帳日期).
        /// </summary>
        public DataTable SelectData(int year, int startMonth, int endMonth, int season, int reportType)
        {
            // The inner query keeps payments from January 1 of the Gregorian year (ROC year plus
            // 1911) to the end of endMonth, by posting date when reportType is 2 and otherwise by
            // approval date; season sums only those from the first of startMonth. Example: year
            // 115, startMonth 4, endMonth 6 keeps 2026-01-01 up to before 2026-07-01, and season
            // counts from 2026-04-01. The left join with coalesce gives 0 to a grant with no
            // payment in the window.
            return DBHelper.Query(@"
select t.bizName as ""業務計畫"", t.plnPlanName as ""分支計畫"", a.tsbBudget as ""預算數"", a.tsbPurpose as ""捐助事項或用途"",
       a.tsbOrgName as ""捐助對象"", d.tsbDecideAmount as ""本基金核定捐助數"", a.tsbOtherAmount as ""計畫案他機關捐助數"",
       a.tsbSelfAmount as ""計畫案團體自付數"", d.tsbDecideAmount + a.tsbOtherAmount + a.tsbSelfAmount as ""合計"",
       coalesce(e.season, 0) as ""本季"", coalesce(e.total, 0) as ""截至本季累計撥款數"",
       d.tsbYear, d.tsbApplyNo, d.tsbApplySeq, d.tsbDecideNo, d.tsbDecideSeq
from tsbDecide d join tsbApply a using (tsbYear, tsbApplyNo, tsbApplySeq)
join tsbPlanTree t on t.codCodeVer = a.tsbYear and t.plnPlanCode = a.tsbPlanCode
left join (select tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq,
                  sum(case when day >= make_date(@year + 1911, @startMonth, 1) then tsbAmount else 0 end) as season,
                  sum(tsbAmount) as total
           from (select *, case when @reportType = 2 then tsbPostDate else tsbApproveDate end as day from tsbExch) x
           where day >= make_date(@year + 1911, 1, 1) and day < make_date(@year + 1911, @endMonth, 1) + interval '1 month'
           group by tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq) e
     using (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq)
where d.tsbYear = @year and a.tsbKind = 'A'
order by t.plnPlanCode, d.tsbApplyNo, d.tsbApplySeq, d.tsbDecideNo, d.tsbDecideSeq",
                "year", year, "startMonth", startMonth, "endMonth", endMonth, "reportType", reportType);
        }

        /// <summary>
        /// The agencies that share a decided grant.
        /// </summary>
        public DataTable SelectShareOrgNameData(int year, int applyNo, int applySeq, int decideNo, int decideSeq)
        {
            // Matches the full five-part decision key; a grant with no sharers gives an empty
            // table.
            return DBHelper.Query(@"
select tsbShareOrgName from tsbShareOrg
where tsbYear = @year and tsbApplyNo = @applyNo and tsbApplySeq = @applySeq and tsbDecideNo = @decideNo and tsbDecideSeq = @decideSeq
order by tsbShareOrgName", "year", year, "applyNo", applyNo, "applySeq", applySeq, "decideNo", decideNo, "decideSeq", decideSeq);
        }
    }
}
