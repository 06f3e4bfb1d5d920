using System.Collections.Generic;
using System.Linq;
using codOutlayCodeT.Domain.DTOs;
using codOutlayCodeT.Interface.Service;
using codOutlayCodeT.Service;

namespace ShareController.Controller
{
    /// <summary>
    /// 用途別代碼 下拉選單
    /// </summary>
    public class OutlayCodeController
    {
        private readonly IcodOutlayCodeService service = new codOutlayCodeService();

        /// <summary>
        /// An empty item (no filter), then the outlay codes of that code version down to level.
        /// The two flags keep the callers' form; the pages pass false and the list does not vary on them.
        /// </summary>
        public List<codOutlayCodeDTO> GetListBycodCodeVer(int codCodeVer, bool flag1, bool flag2, int level)
        {
            var list = new List<codOutlayCodeDTO> { new codOutlayCodeDTO { oulOutlayCode = "", oulOutlayName = "....." } };
            list.AddRange(service.SelectAllData().Where(x => x.codCodeVer == codCodeVer && x.oulLevel <= level));
            return list;
        }
    }
}
