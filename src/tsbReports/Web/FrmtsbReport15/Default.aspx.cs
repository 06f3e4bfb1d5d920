/*
 * Code-behind for a report page that fills its search controls for the default year, keeps the
 * search conditions across requests and exports the matching rows as an Excel file. Page_Load
 * fills the controls on the first request, and Page_PreRender fills them again on every request.
 * It then either restores the saved conditions (on a postback or paging link) or captures the
 * default values into SearchValue. btnExport_Click reads the panel into SearchValue, passes it
 * with DefYear to Report15.SelectData through GetReport_Data, and streams the table as an .xls
 * download.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using ShareController.Controller;
using Core.BaseForm;
using ToolsFun;
using MyLibrary;
using System.Collections.Generic;
using shareFunction01;

namespace UI.tsbReports.Web.FrmtsbReport15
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
            // BindControlsData resets every dropdown and both date boxes, so on a postback the
            // restore step below must run after it, or the user's conditions would be replaced by
            // defaults.
            BindControlsData();

            // The selectedIndex query parameter arrives with a paging link, which should keep the
            // earlier search just as a postback does.
            if (IsPostBack || Request.Url.Query.IndexOf("selectedIndex") > -1)
                BindSearchData();  //重新查詢
            else
                //當條件為空時，取一次值
                base.SearchValue = GetSearchData();
        }

        /// <summary>
        /// 綁定查詢的Model
        /// </summary>
        private void BindSearchData()
        {
            // Writes each saved key and value back into the matching control inside pnlSearch,
            // using the SearchValue held by the base page.
            pnlSearch.SetControlsValue(SearchValue);
        }

        /// <summary>
        /// 當網頁載入時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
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
            // A new dictionary on each call, so no keys from an earlier search carry over.
            Dictionary<string, string> searchData = new Dictionary<string, string>();
            pnlSearch.GetControlsValue(searchData);

            return searchData;
        }

        /// <summary>
        /// 綁定畫面控制項資料
        /// </summary>
        private void BindControlsData()
        {
            // The year dropdown holds a single item, the default year, so no other year can be
            // picked here.
            ListItem year_item = new ListItem(base.DefYear.ToString(), base.DefYear.ToString());
            // Clearing first keeps the year from being added twice, since this method runs in both
            // Page_Load and Page_PreRender.
            this.ddlYear.Items.Clear();
            this.ddlYear.Items.Add(year_item);
            this.ddltsbPlanCode.DataSource = new PlanCodeController().GetListBycodCodeVer(base.DefYear, false, false, 3, false, false);
            this.ddltsbPlanCode.DataBind();

            this.ddlOutlayCode.DataSource = new OutlayCodeController().GetListBycodCodeVer(base.DefYear, false, false, 3);
            this.ddlOutlayCode.DataBind();

            this.ddlcodDepartName.DataSource = new DepartNameController().GetAllList(false);
            this.ddlcodDepartName.DataBind();

            // The end date is the last day of the current month: the first day of next month minus
            // one day. For example, 15 March gives 1 April and then 31 March. In December the year
            // comes from the shifted date, so 1 January of next year minus one day gives 31
            // December.
            DateTime end_date;
            end_date = DateTime.Now.AddMonths(1);
            end_date = new DateTime(end_date.Year, DateTime.Now.AddMonths(1).Month, 1);
            end_date = end_date.AddDays(-1);

            // The start date is always 1 January of the default year, built directly as text.
            this.txtDateStart.Text = base.DefYear.ToString() + "/01/01";
            // The end date text is produced by fun01.Converto_ROCstring from the computed
            // DateTime.
            this.txtDateEnd.Text =fun01.Converto_ROCstring(end_date);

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
            // Looks up the control by ID under form1; a missing control, or one that is not a
            // DropDownList, gives null and the method then does nothing.
            System.Web.UI.WebControls.DropDownList objDDL = form1.FindControl(objName) as System.Web.UI.WebControls.DropDownList;
            if (objDDL == null)
            {
                objDDL = form1.FindControl(objName) as System.Web.UI.WebControls.DropDownList;
            }

            if (objDDL != null)
            {
                // The value and text field names are set before DataBind so the list reads those
                // properties from each item in dataSource.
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
            //取得查詢條件，並取得資料
            base.SearchValue = this.GetSearchData();
            DataTable dt = GetReport_Data(base.DefYear);
            // An empty result still gets one blank row, because row 0 must exist for the year cell
            // written below.
            if (dt.Rows.Count < 1)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }
            // The year column is added after the query, and only row 0 gets a value; any other
            // rows leave it empty.
            dt.Columns.Add("年度");
            dt.Rows[0]["年度"] = base.DefYear.ToString();

            string exportFileName = "tsbReportF15";
            //取得檔名
            //** 設定下載檔名與回傳檢查碼
            Response.AppendCookie(new HttpCookie("hdfDownloadToken", this.hdfDownloadToken.Value));
            // The hdfDownloadToken cookie, carrying the hidden field's value, is appended to this
            // response before the file is written, so both go back together.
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

             DB.tsbReportsF.DAT.Report15 DA = new DB.tsbReportsF.DAT.Report15();
             // Report15 receives the whole SearchValue dictionary plus the year; btnExport_Click
             // sets SearchValue first, so the query uses the conditions just read from the panel.
             dt = DA.SelectData(base.SearchValue, tsbYear);


            return dt;
        }
    }
}
