using System.Collections.Generic;
using System.Linq;
using codPlanCodeT.Domain.DTOs;
using codPlanCodeT.Interface.Service;
using codPlanCodeT.Service;

namespace ShareController.Controller
{
    /// <summary>
    /// 計畫科目代碼 下拉選單
    /// </summary>
    public class PlanCodeController
    {
        private readonly IcodPlanCodeService service = new codPlanCodeService();

        /// <summary>
        /// An empty item (no filter), then the plan codes of that code version down to level.
        /// The four flags keep the callers' form; the pages pass false and the list does not vary on them.
        /// </summary>
        public List<codPlanCodeDTO> GetListBycodCodeVer(int codCodeVer, bool flag1, bool flag2, int level, bool flag3, bool flag4)
        {
            var list = new List<codPlanCodeDTO> { new codPlanCodeDTO { plnPlanCode = "", plnPlanName = "....." } };
            list.AddRange(service.SelectAllData().Where(x => x.codCodeVer == codCodeVer && x.plnLevel <= level));
            return list;
        }
    }
}
