namespace tsbCityT.Interface.Service
{
    /// <summary>
    /// TSB城鄉區域別 Services; no page calls a member of it yet
    /// </summary>
    public interface ItsbCityService
    {
    }
}
