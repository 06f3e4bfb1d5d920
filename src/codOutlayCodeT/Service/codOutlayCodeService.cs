/*
 * Loads every outlay code of every code version from codOutlayCode into DTOs, sorted by version
 * and then by code. OutlayCodeController picks one version and depth from this list in memory.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using codOutlayCodeT.Domain.DTOs;
using codOutlayCodeT.Interface.Service;
using DB.tsbReportsF.DAT;

namespace codOutlayCodeT.Service
{
    /// <summary>
    /// 用途別代碼 Services: every code of every code version, in code order
    /// </summary>
    public class codOutlayCodeService : IcodOutlayCodeService
    {
        public IEnumerable<codOutlayCodeDTO> SelectAllData()
        {
            // Field<int> throws on DBNull, so codCodeVer and oulLevel need a value in each row,
            // while a null code or name comes through as null; ToList reads every row before
            // returning.
            return DBHelper.Query("select codCodeVer, oulOutlayCode, oulOutlayName, oulLevel from codOutlayCode order by codCodeVer, oulOutlayCode")
                .AsEnumerable().Select(row => new codOutlayCodeDTO
                {
                    codCodeVer = row.Field<int>("codCodeVer"),
                    oulOutlayCode = row.Field<string>("oulOutlayCode"),
                    oulOutlayName = row.Field<string>("oulOutlayName"),
                    oulLevel = row.Field<int>("oulLevel")
                }).ToList();
        }
    }
}
