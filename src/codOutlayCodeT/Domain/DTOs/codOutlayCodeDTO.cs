/*
 * One outlay code: its code version, code, name, and the level that OutlayCodeController compares
 * with a maximum.
 */
namespace codOutlayCodeT.Domain.DTOs
{
    /// <summary>
    /// 用途別代碼
    /// </summary>
    public class codOutlayCodeDTO
    {
        public int codCodeVer { get; set; }
        public string oulOutlayCode { get; set; }
        public string oulOutlayName { get; set; }
        public int oulLevel { get; set; }
    }
}
