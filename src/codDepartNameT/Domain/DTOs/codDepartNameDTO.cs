/*
 * A department as read from codDepartName: its code and name.
 */
namespace codDepartNameT.Domain.DTOs
{
    /// <summary>
    /// 組室別
    /// </summary>
    public class codDepartNameDTO
    {
        public string dptCode { get; set; }
        public string dptName { get; set; }
    }
}
