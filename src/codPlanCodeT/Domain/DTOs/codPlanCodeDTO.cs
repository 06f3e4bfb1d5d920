/*
 * One plan code: its code version, code, name, and the level that PlanCodeController compares with
 * its maximum.
 */
namespace codPlanCodeT.Domain.DTOs
{
    /// <summary>
    /// 計畫科目代碼
    /// </summary>
    public class codPlanCodeDTO
    {
        public int codCodeVer { get; set; }
        public string plnPlanCode { get; set; }
        public string plnPlanName { get; set; }
        public int plnLevel { get; set; }
    }
}
