using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 補(捐)助 核定及撥款餘額
    /// </summary>
    public class Report12
    {
        /// <summary>
        /// Per decided grant, the decided amount, paid so far and what remains; with
        /// search["tsbIsAudit"] only the vouchers of that flag count, and only grants that have one.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year)
        {
            return DBHelper.Query(@"
select t.bizName as ""業務計畫"", t.plnPlanName as ""分支計畫"", a.tsbOrgName as ""捐助對象"", a.tsbPurpose as ""捐助事項或用途"",
       d.tsbWordNum as ""文號"", d.tsbDecideAmount as ""本基金核定捐助數"", coalesce(e.paid, 0) as ""已撥款數"",
       d.tsbDecideAmount - coalesce(e.paid, 0) as ""未撥款數""
from tsbDecide d join tsbApply a using (tsbYear, tsbApplyNo, tsbApplySeq)
join tsbPlanTree t on t.codCodeVer = a.tsbYear and t.plnPlanCode = a.tsbPlanCode
left join (select tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq, sum(tsbAmount) as paid
           from tsbExch where @tsbIsAudit = '' or tsbIsAudit = @tsbIsAudit
           group by tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq) e
     using (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq)
where d.tsbYear = @year and a.tsbKind = 'A' and (@tsbIsAudit = '' or e.paid is not null)
order by t.plnPlanCode, d.tsbApplyNo, d.tsbApplySeq, d.tsbDecideNo, d.tsbDecideSeq",
                "year", year, "tsbIsAudit", DBHelper.Value(search, "tsbIsAudit"));
        }
    }
}
