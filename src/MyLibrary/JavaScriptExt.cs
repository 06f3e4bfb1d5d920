using System.Web;
using System.Web.UI;

namespace MyLibrary
{
    /// <summary>
    /// 前端訊息
    /// </summary>
    public static class JavaScriptExt
    {
        /// <summary>
        /// The current page shows the message in an alert when it renders.
        /// </summary>
        public static void Alert(string message)
        {
            Page page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterStartupScript(typeof(JavaScriptExt), "Alert",
                "alert(" + HttpUtility.JavaScriptStringEncode(message, true) + ");", true);
        }
    }
}
