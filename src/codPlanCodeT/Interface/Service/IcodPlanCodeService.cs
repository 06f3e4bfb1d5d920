/*
 * Contract for reading the plan codes of all code versions as codPlanCodeDTO items.
 */
using System.Collections.Generic;
using codPlanCodeT.Domain.DTOs;

namespace codPlanCodeT.Interface.Service
{
    /// <summary>
    /// 計畫科目代碼 Services
    /// </summary>
    public interface IcodPlanCodeService
    {
        IEnumerable<codPlanCodeDTO> SelectAllData();
    }
}
