/*
 * Lists each case of a year that has vouchers, with its payment total and its voucher dates and
 * numbers stacked as lines in one cell each.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 補(捐)助 傳票明細
    /// </summary>
    public class Report11
    {
        /// <summary>
        /// Per case, its vouchers' dates and numbers each in one cell, one per line;
        /// search["tsbIsAudit"] filters the vouchers.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year)
        {
            // Both string_agg calls use the same order, so the nth date line belongs to the nth
            // number line. The inner join drops cases with no matching voucher, and an empty
            // tsbIsAudit lets vouchers of every flag through.
            return DBHelper.Query(@"
select t.bizName as ""業務計畫"", t.plnPlanName as ""分支計畫"", a.tsbOrgName as ""受補助或代辦機關名稱"",
       a.tsbPurpose as ""捐助事項或用途"", a.tsbBudget as ""預算數"", sum(e.tsbAmount) as ""撥款數"",
       string_agg(rocDate(e.tsbVoucherDate), @newLine order by e.tsbVoucherDate, e.tsbVoucherNo) as ""傳票日期"",
       string_agg(e.tsbVoucherNo, @newLine order by e.tsbVoucherDate, e.tsbVoucherNo) as ""傳票號碼""
from tsbApply a join tsbExch e using (tsbYear, tsbApplyNo, tsbApplySeq)
join tsbPlanTree t on t.codCodeVer = a.tsbYear and t.plnPlanCode = a.tsbPlanCode
where a.tsbYear = @year and (@tsbIsAudit = '' or e.tsbIsAudit = @tsbIsAudit)
group by a.tsbYear, a.tsbApplyNo, a.tsbApplySeq, t.plnPlanCode, t.bizName, t.plnPlanName
order by t.plnPlanCode, a.tsbApplyNo, a.tsbApplySeq",
                "year", year, "tsbIsAudit", DBHelper.Value(search, "tsbIsAudit"), "newLine", Environment.NewLine);
        }
    }
}
