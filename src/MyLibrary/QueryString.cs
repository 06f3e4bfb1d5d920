using System.Web;

namespace MyLibrary
{
    /// <summary>
    /// 網址參數
    /// </summary>
    public static class QueryString
    {
        /// <summary>
        /// The value of the current request's query string; with emptyWhenMissing a missing name gives "".
        /// </summary>
        public static string GetValue(string name, bool emptyWhenMissing)
        {
            string value = HttpContext.Current.Request.QueryString[name];
            return value == null && emptyWhenMissing ? "" : value;
        }
    }
}
