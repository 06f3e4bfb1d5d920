using System.Collections.Generic;
using System.Data;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 估列應付費用 明細
    /// </summary>
    public class Report14
    {
        /// <summary>
        /// The estimated payables of a cut-off up to a pass month: by reportType 1 the month their
        /// voucher (tsbExchNo) was approved, by 2 the month they were posted. Shared with Report13.
        /// </summary>
        internal const string Sql = @"
select t.bizName as ""業務計畫名稱"", t.workName as ""工作計畫名稱"", t.plnPlanName as ""子計畫名稱"", d.dptName as ""組室別"",
       e.tsbPayeeName as ""債權人或支付對象"", e.tsbSummary as ""摘要"", o.oulOutlayName as ""用途別科目"",
       rocDate(e.tsbVoucherDate) as ""傳票日期"", e.tsbVoucherNo as ""傳票號碼"", e.tsbExchNo as ""動支編號"",
       e.tsbEstimateAmount as ""估列應付費用金額"", e.tsbPrepayAmount as ""預付費用金額"",
       e.tsbPrepayOffAmount as ""預付費用沖銷金額"", e.tsbPrepayReturnAmount as ""預付費用賸餘款繳回"",
       e.tsbPrepayAmount - e.tsbPrepayOffAmount - e.tsbPrepayReturnAmount as ""預付費用沖銷情形_餘額"",
       e.tsbPayableAmount as ""應付未付金額"", e.tsbPayAmount as ""支出金額"", e.tsbOverAmount as ""應付費用高估"",
       e.tsbPayableAmount - e.tsbPayAmount - e.tsbOverAmount as ""應付未付沖銷情形_餘額"",
       e.tsbPrepayAmount - e.tsbPrepayOffAmount - e.tsbPrepayReturnAmount
         + e.tsbPayableAmount - e.tsbPayAmount - e.tsbOverAmount as ""估列應付費用餘額""
from tsbEstimate e join tsbPlanTree t on t.codCodeVer = e.tsbYear and t.plnPlanCode = e.tsbPlanCode
left join codDepartName d on d.dptCode = e.dptCode
left join codOutlayCode o on o.codCodeVer = e.tsbYear and o.oulOutlayCode = e.tsbOutlayCode
left join tsbExch x on x.tsbExchNo = e.tsbExchNo
where e.tsbYear = @year and e.tsbEstimateType = @estimateType
  and (case when @reportType = 2 then e.tsbPassMonth else extract(month from x.tsbApproveDate) end) <= @passMonth";

        /// <summary>
        /// One row per estimated payable, sorted by 業務計畫名稱, 工作計畫名稱, 子計畫名稱.
        /// </summary>
        public DataTable SelectData(Dictionary<string, string> search, int year, string estimateType, int passMonth, int reportType)
        {
            return DBHelper.Query(Sql + @"
order by ""業務計畫名稱"", ""工作計畫名稱"", ""子計畫名稱"", e.tsbVoucherDate, e.tsbVoucherNo",
                "year", year, "estimateType", estimateType, "passMonth", passMonth, "reportType", reportType);
        }
    }
}
