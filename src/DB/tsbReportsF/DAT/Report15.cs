/*
 * Builds the voucher query and its filter values in one place, so the detail list here and the
 * per-code totals of Report16 select the same rows; SelectData only adds the sort.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 動支傳票 明細
    /// </summary>
    public class Report15
    {
        /// <summary>
        /// The year's vouchers, filtered by 組室別, 傳票日期 range, tsbIsAudit, plan and outlay code
        /// (prefix), payee and trust/subsidy name (contains). Shared with Report16.
        /// </summary>
        internal const string Sql = @"
select rocDate(e.tsbVoucherDate) as ""傳票日期"", e.tsbVoucherNo as ""傳票號碼"", e.tsbExchNo as ""動支編號"",
       e.tsbPlanCode || ' ' || coalesce(p.plnPlanName, '') as ""計畫科目"",
       e.tsbOutlayCode || ' ' || coalesce(o.oulOutlayName, '') as ""用途別科目"", d.dptName as ""組室別"",
       e.tsbPayeeName as ""債權人或支付對象"", e.tsbTrustSubsidyName as ""委辦補助名稱"", e.tsbSummary as ""摘要"", e.tsbAmount as ""金額""
from tsbExch e
left join codPlanCode p on p.codCodeVer = e.tsbYear and p.plnPlanCode = e.tsbPlanCode
left join codOutlayCode o on o.codCodeVer = e.tsbYear and o.oulOutlayCode = e.tsbOutlayCode
left join codDepartName d on d.dptCode = e.dptCode
where e.tsbYear = @year and e.tsbVoucherDate between @dateStart and @dateEnd
  and (@dptCode = '' or e.dptCode = @dptCode) and (@tsbIsAudit = '' or e.tsbIsAudit = @tsbIsAudit)
  and starts_with(e.tsbPlanCode, @planCode) and starts_with(e.tsbOutlayCode, @outlayCode)
  and strpos(e.tsbPayeeName, @payeeName) > 0 and strpos(e.tsbTrustSubsidyName, @trustSubsidyName) > 0";

        /// <summary>
        /// A missing or unreadable DateStart falls back to DateTime.MinValue and DateEnd to the
        /// maximum date, so only "115/01/01" as DateStart gives 2026-01-01 up to the maximum. An
        /// empty text filter lets through every row whose column has a value, since starts_with and
        /// strpos both match an empty string. The search keys differ from the SQL names:
        /// codDepartName feeds dptCode and OutlayCode feeds outlayCode.
        /// </summary>
        internal static object[] Parameters(Dictionary<string, string> search, int year)
        {
            return new object[] { "year", year,
                "dateStart", DBHelper.RocDate(DBHelper.Value(search, "DateStart"), DateTime.MinValue),
                "dateEnd", DBHelper.RocDate(DBHelper.Value(search, "DateEnd"), DateTime.MaxValue.Date),
                "dptCode", DBHelper.Value(search, "codDepartName"), "tsbIsAudit", DBHelper.Value(search, "tsbIsAudit"),
                "planCode", DBHelper.Value(search, "tsbPlanCode"), "outlayCode", DBHelper.Value(search, "OutlayCode"),
                "payeeName", DBHelper.Value(search, "tsbPayeeName"), "trustSubsidyName", DBHelper.Value(search, "tsbTrustSubsidyName") };
        }

        public DataTable SelectData(Dictionary<string, string> search, int year)
        {
            // Sql ends in its where clause, so the sort by voucher date, then number, is appended
            // directly.
            return DBHelper.Query(Sql + " order by e.tsbVoucherDate, e.tsbVoucherNo", Parameters(search, year));
        }
    }
}
