using System;
using System.Collections.Generic;

namespace Core.BaseForm
{
    /// <summary>
    /// 報表頁面共用基底
    /// </summary>
    public class basePage : System.Web.UI.Page
    {
        /// <summary>
        /// 預設年度: the current year in ROC reckoning (2026 is 115)
        /// </summary>
        public int DefYear
        {
            get { return DateTime.Now.Year - 1911; }
        }

        /// <summary>
        /// 搜尋條件, kept in ViewState; an empty dictionary until something is stored
        /// </summary>
        public Dictionary<string, string> SearchValue
        {
            get
            {
                if (ViewState["SearchValue"] == null)
                    ViewState["SearchValue"] = new Dictionary<string, string>();
                return (Dictionary<string, string>)ViewState["SearchValue"];
            }
            set { ViewState["SearchValue"] = value; }
        }
    }
}
