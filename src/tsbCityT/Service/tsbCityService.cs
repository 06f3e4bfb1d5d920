using tsbCityT.Interface.Service;

namespace tsbCityT.Service
{
    /// <summary>
    /// TSB城鄉區域別 Services
    /// </summary>
    public class tsbCityService : ItsbCityService
    {
    }
}
