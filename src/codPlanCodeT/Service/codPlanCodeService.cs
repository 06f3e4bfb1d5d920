/*
 * Loads every plan code of every code version from codPlanCode into DTOs, sorted by version and
 * then by code. PlanCodeController picks one version and depth from this list in memory.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using codPlanCodeT.Domain.DTOs;
using codPlanCodeT.Interface.Service;
using DB.tsbReportsF.DAT;

namespace codPlanCodeT.Service
{
    /// <summary>
    /// 計畫科目代碼 Services: every code of every code version, in code order
    /// </summary>
    public class codPlanCodeService : IcodPlanCodeService
    {
        public IEnumerable<codPlanCodeDTO> SelectAllData()
        {
            // Field<int> throws on DBNull, so codCodeVer and plnLevel need a value in each row,
            // while a null code or name passes as null; ToList reads every row before returning.
            return DBHelper.Query("select codCodeVer, plnPlanCode, plnPlanName, plnLevel from codPlanCode order by codCodeVer, plnPlanCode")
                .AsEnumerable().Select(row => new codPlanCodeDTO
                {
                    codCodeVer = row.Field<int>("codCodeVer"),
                    plnPlanCode = row.Field<string>("plnPlanCode"),
                    plnPlanName = row.Field<string>("plnPlanName"),
                    plnLevel = row.Field<int>("plnLevel")
                }).ToList();
        }
    }
}
