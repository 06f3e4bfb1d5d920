/*
 * Contract for reading the outlay codes of all code versions as codOutlayCodeDTO items.
 */
using System.Collections.Generic;
using codOutlayCodeT.Domain.DTOs;

namespace codOutlayCodeT.Interface.Service
{
    /// <summary>
    /// 用途別代碼 Services
    /// </summary>
    public interface IcodOutlayCodeService
    {
        IEnumerable<codOutlayCodeDTO> SelectAllData();
    }
}
