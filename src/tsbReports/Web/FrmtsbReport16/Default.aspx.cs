/*
 * Code-behind for a report page with the same search controls, which fills them on the first
 * request and exports the rows matching the panel as an .xls file. Page_Load binds the controls
 * only when the request is not a postback. Page_PreRender does nothing, so on a postback the
 * controls are not refilled and keep their posted values. btnExport_Click takes the year from
 * Session["default_Year"], reads pnlSearch into SearchValue, and passes both to
 * Report16.SelectData through GetReport_Data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using ShareController.Controller;
using Core.BaseForm;
using ToolsFun;
using MyLibrary;
using shareFunction01;


namespace UI.tsbReports.Web.FrmtsbReport16
{
    /// <summary>
    /// 主要顯示 儲存 資料
    /// </summary>
    public partial class Default : basePage
    {        
        /// <summary>
        /// 網頁PageLoad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
             
        }     

       

        /// <summary>
        /// 綁定查詢的Model
        /// </summary>
        private void BindSearchData()
        {
            // Writes each SearchValue entry back into the matching control in pnlSearch.
            pnlSearch.SetControlsValue(SearchValue);
        }

        /// <summary>
        /// 當網頁載入時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks the dropdowns already hold their items, and binding again would reset
            // the selections, so binding happens only on the first request.
            if (!IsPostBack)
            {
                //根據狀態更改介面
                BindControlsData();
            }
        }

        /// <summary>
        /// 重新整理
        /// </summary>
        /// <param name="isResetIndex"></param>
        public void ReLoad(bool isResetIndex = false)
        {
        }

       

        /// <summary>
        /// 取得查詢條件的值
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetSearchData()
        {
            // A new dictionary on each call, so no keys from an earlier search remain.
            Dictionary<string, string> searchData = new Dictionary<string, string>();
            pnlSearch.GetControlsValue(searchData);

            return searchData;
        }


        /// <summary>
        /// 綁定畫面控制項資料
        /// </summary>
        private void BindControlsData()
        {
            ListItem year_item = new ListItem(base.DefYear.ToString(), base.DefYear.ToString());
            // Adds the default year as the single item; the list is not cleared, because this
            // method runs only once, on the first request.
            this.ddlYear.Items.Add(year_item);

            this.ddltsbPlanCode.DataSource = new PlanCodeController().GetListBycodCodeVer(base.DefYear, false, false, 3, false, false);
            this.ddltsbPlanCode.DataBind();

            this.ddlOutlayCode.DataSource = new OutlayCodeController().GetListBycodCodeVer(base.DefYear, false, false, 3);
            this.ddlOutlayCode.DataBind();

            // Departments are not filtered by year, unlike the plan and outlay codes above.
            this.ddlcodDepartName.DataSource = new DepartNameController().GetAllList(false);
            this.ddlcodDepartName.DataBind();
            // Computes the last day of the current month: for example, 10 June gives 1 July, minus
            // one day gives 30 June.
            DateTime end_date;
            end_date = DateTime.Now.AddMonths(1);
            end_date = new DateTime(end_date.Year, DateTime.Now.AddMonths(1).Month, 1);
            end_date = end_date.AddDays(-1);

            // The start date is 1 January of the default year; the end date is formatted by
            // fun01.Converto_ROCstring.
            this.txtDateStart.Text = base.DefYear.ToString() + "/01/01";
            this.txtDateEnd.Text = fun01.Converto_ROCstring(end_date);
        }

        /// <summary>
        /// 將資料源綁定到DropdownList
        /// </summary>
        /// <param name="objName">控制項名稱</param>
        /// <param name="text">文字欄位名稱</param>
        /// <param name="value">值欄位名稱</param>
        /// <param name="dataSource">連結資料源</param>
        public void SetDropDownValue(string objName, string text, string value, IEnumerable<object> dataSource)
        {
            // A missing ID, or a control that is not a DropDownList, gives null and nothing is
            // bound.
            System.Web.UI.WebControls.DropDownList objDDL = form1.FindControl(objName) as System.Web.UI.WebControls.DropDownList;
            if (objDDL == null)
            {
                objDDL = form1.FindControl(objName) as System.Web.UI.WebControls.DropDownList;
            }

            if (objDDL != null)
            {
                objDDL.DataSource = dataSource;
                objDDL.DataValueField = value;
                objDDL.DataTextField = text;
                objDDL.DataBind();
            }
        }

        /// <summary>
        /// 報表輸出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            //选择年度
            int tsbYear = ToolsFun.StrFun.atoi(Session["default_Year"].ToString());

            //取得查詢條件，並取得資料
            base.SearchValue = this.GetSearchData();
            // The export uses the session year read above, not DefYear.
            DataTable dt = GetReport_Data(tsbYear);
            // An empty result gets one blank row so that row 0 exists for the year cell.
            if (dt.Rows.Count < 1)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }
            // Only the first row carries the year; any other rows leave the new column empty.
            dt.Columns.Add("年度");
            dt.Rows[0]["年度"] = tsbYear.ToString();
            string exportFileName = "tsbReportF16";
            //取得檔名
            //** 設定下載檔名與回傳檢查碼
            Response.AppendCookie(new HttpCookie("hdfDownloadToken", this.hdfDownloadToken.Value));
            // The token cookie is added to the same response that carries the file.
            ExcelHelper.ShowExcelObj.ShowExcel(dt, exportFileName + ".xls", null);
        }

        /// <summary>
        /// 查詢 資料 傳DTable
        /// </summary>
        /// <param name="tsbYear"></param>
        /// <returns></returns>
        private DataTable GetReport_Data(int tsbYear)
        {
            DataTable dt;

             DB.tsbReportsF.DAT.Report16 DA = new DB.tsbReportsF.DAT.Report16();
             // The conditions come from SearchValue, which btnExport_Click refreshes from the
             // panel just before this call.
             dt = DA.SelectData(base.SearchValue, tsbYear);


            return dt;
        }
    }
}
