/*
 * Exports Report13 for the default year and keeps the search panel in step with SearchValue across
 * requests. Before rendering, a postback or a URL containing selectedIndex restores SearchValue
 * into the panel; any other request reads the panel into SearchValue. On export the panel is read
 * again and the query runs with the estimate and report type choices. The first row then receives
 * a date caption chosen by the estimate type.
 */
using System;
using System.Data;
using Core.BaseForm;
using DB.tsbReportsF.DAT;
using ShareFunc;


namespace UI.tsbReportsF.Web.FrmReport13
{
    public partial class Default : basePage
    {
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // The single | evaluates both sides. The query test is a plain substring search, so
            // any query text containing selectedIndex counts.
            if (IsPostBack | Request.Url.Query.IndexOf("selectedIndex") > -1)
            {
                BindSearchData();
            }
            else
            {
                SearchValue = GetSearchData();
            }
        }

        private void BindSearchData()
        {
            pnlSearch.SetControlsValue(SearchValue);
        }


        /// <summary>
        /// Returns a new dictionary filled from the panel's controls; the caller decides whether to
        /// store it.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetSearchData()
        {
            var searchValue = new System.Collections.Generic.Dictionary<string, string>();
            pnlSearch.GetControlsValue(searchValue);

            return searchValue;
        }

        //匯出xls
        protected void btnExport_Click(object sender, EventArgs e)
        {
            SearchValue = GetSearchData();
            string EstimateType = ddlEstimateType.SelectedItem.Value;
            int ReportType = DBConver.ToInt(ddlReportType.SelectedItem.Value);
            string filename = "tsbReportF13";

            DataTable dt = new DataTable();

            //取得資料庫數據
            var model = new DB.tsbReportsF.DAT.Report13();
            dt = model.SelectData(SearchValue, DefYear, EstimateType, ReportType);

            dt.Columns.Add("日期");//A1
            // An empty result gets a blank row so the date caption can still be written.
            if (dt.Rows.Count == 0)
            {
                DataRow newRow1 = dt.NewRow();
                dt.Rows.Add(newRow1);
            }
            // EstimateType "0" puts June 30 after DefYear; any other value puts December 31.
            if(EstimateType=="0")
            {
                dt.Rows[0]["日期"] =  DefYear + " 年 06 月 30 日";
            }
            else
            {
                dt.Rows[0]["日期"] = DefYear + " 年 12 月 31 日";
            }

            Response.AppendCookie(new System.Web.HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));
            ExcelHelper.ShowExcelObj.ShowExcel(dt, filename + ".xls", null, true, null, true, null, 1, 0, "1", null, null, null);
        }
    }
}
