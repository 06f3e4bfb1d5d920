/*
 * Code-behind for a report page whose search conditions live in the session and whose dropdowns
 * are filled by injected Unity services, filtered by the session's default year. Page_Load loads
 * the page settings and builds a PageBar from the query string. Page_PreRender then refills the
 * controls, restores or captures Session["SearchValue"], and writes the session year into it
 * through ReLoad. btnExport_Click reads the panel again, queries Report17 through GetReport_Data,
 * and sends the table as an .xls download with a token cookie. BindControlsData dereferences the
 * injected services, so they must be set before it runs.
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
using codPlanCodeT.Interface.Service;
using tsbCityT.Interface.Service;
using codDepartNameT.Interface.Service;
using codOutlayCodeT.Interface.Service;
using System.Linq;
using UI.tsbReportsF.Web.ViewModels.FrmReport;


namespace UI.tsbReports.Web.FrmtsbReport17
{
    /// <summary>
    /// 主要顯示 儲存 資料
    /// </summary>
    public partial class Default : basePage
    {
        /// <summary>
        /// 功能中文名稱
        /// </summary>
        public string Mod { get { return this.ViewState["Mod"] != null ? this.ViewState["Mod"] as string : null; } set { this.ViewState["Mod"] = value; } }
        /// <summary>
        /// 搜尋條件
        /// </summary>
        private Dictionary<string, string> SearchValue { get { return Session["SearchValue"] != null ? (Dictionary<string, string>)Session["SearchValue"] : null; } set { Session["SearchValue"] = value; } }

        /// <summary>
        /// 網頁預設頁面設定(ViewModel)
        /// </summary>
        public DefaultPageSettingViewModel PageSetting { get; set; }

        /// <summary>
        /// 分頁方法
        /// </summary>
        private Core.Model.PageBar PageBar { get; set; }

        /// <summary>
        /// 計畫科目代碼依照預算書年度連動 Services
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public codPlanCodeT.Interface.Service.IcodPlanCodeService _codePlanCodeService { get; set; }

        /// <summary>
        /// TSB城鄉區域別 Services
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public tsbCityT.Interface.Service.ItsbCityService _tsbCityService { get; set; }

        /// <summary>
        /// 負責單位代號 Services
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public codDepartNameT.Interface.Service.IcodDepartNameService _codDepartNameService { get; set; }

        /// <summary>
        /// codOutlayCode_Services
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public codOutlayCodeT.Interface.Service.IcodOutlayCodeService _codOutlayCodeService { get; set; }

        /// <summary>
        /// 網頁PageLoad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Rebuilds every dropdown and both date boxes on each request, which is why the saved
            // search is restored after this call.
            BindControlsData();

            // A postback or a paging link (selectedIndex in the query) restores the saved search.
            // A plain first visit, or a session with no saved search, reads the controls into it.
            if (SearchValue != null && (IsPostBack || Request.Url.Query.IndexOf("selectedIndex") > -1))
            {
                //重新查詢
                BindSearchData();
            }
            else
            {
                //當條件為空時，取一次值
                SearchValue = GetSearchData();
            }

            // ReLoad indexes SearchValue directly, so it must stay after the branch above, which
            // leaves SearchValue non-null on both paths.
            ReLoad();
            BindPagination();
        }
        /// <summary>
        /// 綁定查詢的Model
        /// </summary>
        private void BindSearchData()
        {
            pnlSearch.SetControlsValue(SearchValue);
        }

        /// <summary>
        /// 當網頁載入時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //ViewModel 屬性值初始化
            if (PageSetting == null)
            {
                //取得頁面設定值        
                PageSetting = WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(GetType().BaseType.Name);
            }

            // PageSetting is a plain property, so it is null on each new page instance and is
            // loaded above from the settings for GetType().BaseType.Name. The PageBar is rebuilt
            // on every request from the pageIndex and selectedIndex query values with
            // PageSetting.PageSize, and ItemsCount starts at 0.
            PageBar = new Core.Model.PageBar
            {
                PageSize = PageSetting.PageSize,
                PageIndex = QueryString.GetValue("pageIndex", true).GetInt(),
                ItemsCount = 0,
                SelectedIndex = QueryString.GetValue("selectedIndex", true).GetInt()
            };

            // On the first request the controls are bound here and again in Page_PreRender;
            // BindControlsData clears each list first, so nothing is duplicated.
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
            // Sets or adds tsbYear to Session["default_Year"] as text, so the stored search always
            // carries the session year. A null SearchValue or a missing default_Year in the
            // session throws here.
            if (SearchValue.ContainsKey("tsbYear"))
                SearchValue["tsbYear"] = Session["default_Year"].ToString();
            else
                SearchValue.Add("tsbYear", Session["default_Year"].ToString());
        }

        /// <summary>
        /// BindPagination
        /// </summary>
        private void BindPagination()
        {
        }

        /// <summary>
        /// 取得查詢條件的值
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetSearchData()
        {
            // A new dictionary on each call, so keys from an earlier search do not carry over.
            Dictionary<string, string> searchData = new Dictionary<string, string>();
            pnlSearch.GetControlsValue(searchData);

            return searchData;
        }


        /// <summary>
        /// 綁定畫面控制項資料
        /// </summary>
        private void BindControlsData()
        {

            // The session year, converted by atoi, is both the only year item and the filter for
            // the plan and outlay codes.
            int? tmpSelectYear = ToolsFun.StrFun.atoi(Session["default_Year"]);

            ddlYear.Items.Clear();
            ListItem itemBuyear = new ListItem(tmpSelectYear.ToString(), tmpSelectYear.ToString());
            this.ddlYear.Items.Add(itemBuyear);

            ddltsbPlanCode.Items.Clear();
            ddltsbPlanCode.Enabled = true;
            // Keeps only plan codes whose codCodeVer equals the session year.
            var q_code = from x in _codePlanCodeService.SelectAllData()
                         where x.codCodeVer == tmpSelectYear
                         select x;
            // A placeholder first item with an empty string as its value.
            ddltsbPlanCode.Items.Add(new ListItem(".........", ""));
            foreach (var item in q_code)
            {
                // The label becomes "[code] name", for example code 1101 and name Admin give
                // "[1101] Admin". This assigns to plnPlanName on the item returned by the service.
                item.plnPlanName = "[" + item.plnPlanCode + "] " + item.plnPlanName;
                ListItem itemLv = new ListItem(item.plnPlanName, item.plnPlanCode);
                // Level 2 entries get a full-width space in front so they appear indented.
                if (item.plnLevel == 2)
                    itemLv.Text = "　" + itemLv.Text;
                ddltsbPlanCode.Items.Add(itemLv);
            }
            // The last day of the current month: for example, 20 November gives 1 December, minus
            // one day gives 30 November.
            DateTime end_date;
            end_date = DateTime.Now.AddMonths(1);
            end_date = new DateTime(end_date.Year, DateTime.Now.AddMonths(1).Month, 1);
            end_date = end_date.AddDays(-1);

            // The start date is 1 January of the session year; the end date is formatted by
            // fun01.Converto_ROCstring.
            txtDateStart.Text = tmpSelectYear.ToString() + "/01/01";
            txtDateEnd.Text = shareFunction01.fun01.Converto_ROCstring(end_date);
            

            ddlcodDepartName.Items.Clear();
            ddlcodDepartName.Enabled = true;
            // The department list is not filtered by year; it starts with a placeholder whose
            // value is empty.
            ddlcodDepartName.Items.Add(new ListItem(".....", ""));
            IEnumerable<codDepartNameT.Domain.DTOs.codDepartNameDTO> q_dept = _codDepartNameService.SelectAllData();
            foreach (var item in q_dept)
            {
                ListItem itemDepartName = new ListItem(item.dptName, item.dptCode);
                ddlcodDepartName.Items.Add(itemDepartName);
            }

            ddlOutlayCode.Items.Clear();
            ddlOutlayCode.Enabled = true;
            // Outlay codes are filtered by the session year, like the plan codes.
            IEnumerable<codOutlayCodeT.Domain.DTOs.codOutlayCodeDTO> q_OutlayCode = from x in _codOutlayCodeService.SelectAllData()
                                                                                    where x.codCodeVer == tmpSelectYear
                                                                                    select x;

            ddlOutlayCode.Items.Add(new ListItem(".....", ""));
            foreach (var item in q_OutlayCode)
            {
                // Same "[code] name" label as the plan codes, with no indentation.
                item.oulOutlayName = "[" + item.oulOutlayCode + "] " + item.oulOutlayName;
                ListItem itemLv = new ListItem(item.oulOutlayName, item.oulOutlayCode);
                ddlOutlayCode.Items.Add(itemLv);
            }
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
            // Replaces the session search with the current panel values; this path skips ReLoad,
            // so the year reaches Report17 as the separate tsbYear argument.
            SearchValue = this.GetSearchData();
            DataTable dt = GetReport_Data(tsbYear);

            // The column is added before the row check so both branches can write the year into
            // row 0.
            dt.Columns.Add("年度");
            // Only the first row gets the year; any other rows leave the column empty.
            if (dt.Rows.Count > 0)
            {
                dt.Rows[0]["年度"] = tsbYear.ToString();
            }
            else   //無資料時
            {
                // An empty result gets one blank row to hold the year.
                DataRow drNull = dt.NewRow();
                dt.Rows.Add(drNull);
                dt.Rows[0]["年度"] = tsbYear.ToString();
            }
            
            string exportFileName = "tsbReportF17";
            //取得檔名
            //** 設定下載檔名與回傳檢查碼
            Response.AppendCookie(new HttpCookie("hdfDownloadToken", this.hdfDownloadToken.Value));
            // The token cookie goes out in the same response as the file.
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

            DB.tsbReportsF.DAT.Report17 DA = new DB.tsbReportsF.DAT.Report17();
            // Uses the session-backed SearchValue set by btnExport_Click just before.
            dt = DA.SelectData(SearchValue, tsbYear);


            return dt;
        }
    }
}
