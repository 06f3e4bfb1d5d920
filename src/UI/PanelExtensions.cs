using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace UI
{
    /// <summary>
    /// 查詢面板 與 查詢條件
    /// </summary>
    public static class PanelExtensions
    {
        /// <summary>
        /// Reads the panel's text boxes and lists into searchValue.
        /// </summary>
        public static void GetControlsValue(this Control panel, Dictionary<string, string> searchValue)
        {
            ShareFunc.DataFunc.SetSearchValue(searchValue, panel);
        }

        /// <summary>
        /// Puts the values of searchValue back into the panel's text boxes and lists.
        /// </summary>
        public static void SetControlsValue(this Control panel, Dictionary<string, string> searchValue)
        {
            foreach (Control control in panel.Controls)
            {
                TextBox text = control as TextBox;
                ListControl list = control as ListControl;
                string value;
                if (text == null && list == null)
                    SetControlsValue(control, searchValue);
                else if (searchValue.TryGetValue(control.ID.Substring(3), out value))
                {
                    if (text != null)
                        text.Text = value;
                    else if (list.Items.FindByValue(value) != null)
                        list.SelectedValue = value;
                }
            }
        }
    }
}
