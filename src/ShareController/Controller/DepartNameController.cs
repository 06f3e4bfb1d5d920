using System.Collections.Generic;
using codDepartNameT.Domain.DTOs;
using codDepartNameT.Interface.Service;
using codDepartNameT.Service;

namespace ShareController.Controller
{
    /// <summary>
    /// 組室別 下拉選單
    /// </summary>
    public class DepartNameController
    {
        private readonly IcodDepartNameService service = new codDepartNameService();

        /// <summary>
        /// An empty item (no filter), then every department. The flag keeps the callers' form;
        /// the pages pass false and the list does not vary on it.
        /// </summary>
        public List<codDepartNameDTO> GetAllList(bool flag)
        {
            var list = new List<codDepartNameDTO> { new codDepartNameDTO { dptCode = "", dptName = "....." } };
            list.AddRange(service.SelectAllData());
            return list;
        }
    }
}
