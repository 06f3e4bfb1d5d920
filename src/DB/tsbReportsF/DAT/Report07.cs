using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 補(捐)助及委辦計畫 明細: per work plan a row, then its cases
    /// </summary>
    public class Report07
    {
        /// <summary>
        /// The year's cases of one audit-office state (type "1" 未申請, "2" 審計部已核准).
        /// </summary>
        public DataTable SelectData(int year, string type)
        {
            return DBHelper.Query(@"
select t.workName || '(' || t.workCode || ')' as ""工作計畫名稱及編號"",
       coalesce(a.tsbOrgName, '') as ""受補助或代辦機關名稱"", a.tsbPurpose as ""捐助事項或用途"",
       sum(a.tsbBudget) as ""預算數"", sum(a.tsbOtherAmount) as ""計畫案他機關捐助數"", sum(a.tsbSelfAmount) as ""計畫案團體自付數""
from tsbApply a join tsbPlanTree t on t.codCodeVer = a.tsbYear and t.plnPlanCode = a.tsbPlanCode
where a.tsbYear = @year and a.tsbAuditState = @type
group by t.workCode, t.workName, rollup ((a.tsbApplyNo, a.tsbApplySeq, a.tsbOrgName, a.tsbPurpose))
order by t.workCode, a.tsbApplyNo nulls first, a.tsbApplySeq", "year", year, "type", type);
        }
    }
}
