using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ShareFunc
{
    /// <summary>
    /// 查詢條件
    /// </summary>
    public static class DataFunc
    {
        /// <summary>
        /// One entry per text box or list in the panel, keyed by prefix and the control's ID less
        /// its three-letter prefix (ddltsbIsAudit gives tsbIsAudit).
        /// </summary>
        public static void SetSearchValue(Dictionary<string, string> searchValue, Control panel, string prefix = "")
        {
            foreach (Control control in panel.Controls)
            {
                if (control is TextBox)
                    searchValue[prefix + control.ID.Substring(3)] = ((TextBox)control).Text;
                else if (control is ListControl)
                    searchValue[prefix + control.ID.Substring(3)] = ((ListControl)control).SelectedValue;
                else
                    SetSearchValue(searchValue, control, prefix);
            }
        }
    }
}
