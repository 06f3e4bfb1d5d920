using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 補(捐)助及委辦計畫 彙總: a roll-up over kind, plans, outlay and case
    /// </summary>
    public class Report07F
    {
        /// <summary>
        /// 層 "1" 業務計畫, "2" 工作計畫, "3" 分支計畫, "4" 用途別, "5" case, each level's row before
        /// the rows under it, A補助 before B委辦; type is the audit-office state.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year, string type)
        {
            return DBHelper.Query(@"
select case a.tsbKind when 'A' then 'A補助' else 'B委辦' end as ""區分"",
       case when grouping(t.workCode) = 1 then '1' when grouping(t.plnPlanCode) = 1 then '2'
            when grouping(a.tsbOutlayCode) = 1 then '3' when grouping(a.tsbApplyNo) = 1 then '4' else '5' end as ""層"",
       t.bizName as ""業務計畫名稱"", t.workName as ""工作計畫名稱"", t.plnPlanName as ""分支計畫名稱"", o.oulOutlayName as ""用途別"",
       a.tsbOrgName as ""受補助或代辦機關名稱"", sum(a.tsbBudget) as ""補助計畫金額""
from tsbApply a join tsbPlanTree t on t.codCodeVer = a.tsbYear and t.plnPlanCode = a.tsbPlanCode
left join codOutlayCode o on o.codCodeVer = a.tsbYear and o.oulOutlayCode = a.tsbOutlayCode
where a.tsbYear = @year and a.tsbAuditState = @type
group by a.tsbKind, rollup ((t.bizCode, t.bizName), (t.workCode, t.workName), (t.plnPlanCode, t.plnPlanName),
                           (a.tsbOutlayCode, o.oulOutlayName), (a.tsbApplyNo, a.tsbApplySeq, a.tsbOrgName))
having grouping(t.bizCode) = 0
order by a.tsbKind, t.bizCode, t.workCode nulls first, t.plnPlanCode nulls first, a.tsbOutlayCode nulls first,
         a.tsbApplyNo nulls first, a.tsbApplySeq", "year", year, "type", type);
        }
    }
}
