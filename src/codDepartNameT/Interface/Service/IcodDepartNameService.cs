/*
 * Contract for reading the department list as codDepartNameDTO items.
 */
using System.Collections.Generic;
using codDepartNameT.Domain.DTOs;

namespace codDepartNameT.Interface.Service
{
    /// <summary>
    /// 組室別 Services
    /// </summary>
    public interface IcodDepartNameService
    {
        IEnumerable<codDepartNameDTO> SelectAllData();
    }
}
