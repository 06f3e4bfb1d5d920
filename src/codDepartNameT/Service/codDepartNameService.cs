/*
 * Reads codDepartName through DBHelper.Query and turns each row into a codDepartNameDTO, ordered
 * by dptCode.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using codDepartNameT.Domain.DTOs;
using codDepartNameT.Interface.Service;
using DB.tsbReportsF.DAT;

namespace codDepartNameT.Service
{
    /// <summary>
    /// 組室別 Services: every department, in code order
    /// </summary>
    public class codDepartNameService : IcodDepartNameService
    {
        public IEnumerable<codDepartNameDTO> SelectAllData()
        {
            // ToList reads all rows before returning, so enumerating the result again runs no new
            // query; a null column comes back as null.
            return DBHelper.Query("select dptCode, dptName from codDepartName order by dptCode")
                .AsEnumerable().Select(row => new codDepartNameDTO
                {
                    dptCode = row.Field<string>("dptCode"),
                    dptName = row.Field<string>("dptName")
                }).ToList();
        }
    }
}
