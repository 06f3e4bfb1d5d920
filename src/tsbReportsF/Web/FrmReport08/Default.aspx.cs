/*
 * Exports year-to-date fund execution figures by plan and by city as an .xls download, with a
 * separate remark table. Page_Load fills the month and report-type drop-downs once. The click
 * handler rebuilds SearchValue from the search panel and queries Report08 from month 1 to the
 * chosen month. It builds the export through getExportReport, or through createExportDT alone when
 * nothing is found. Both paths share one column layout, whose per-city columns come from
 * SelectCityData, and the period label sits on the first row.
 */
using System;
using System.Data;
using System.Collections;
using ToolsFun;
using ExcelHelper;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using DB.tsbReportsF.DAT;
using MyLibrary;
using ShareFunc;



namespace UI.tsbReportsF.Web.FrmReport08
{
    public partial class Default : Core.BaseForm.basePage
    {
        #region "PreRender"

        protected void Page_PreRender(object sender, EventArgs e)
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bindControlsData();
            }
        }
        #endregion "PreRender"
        #region "私用控制"
        private void bindControlsData()
        {
            this.ddlMonthType.Items.Clear();
            for (int intI = 1; intI <= 12; intI++)
            {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(intI.ToString(), intI.ToString());
                this.ddlMonthType.Items.Add(li);
            }
            ddlReportType.Items.Clear();
            ddlReportType.Items.Add(new System.Web.UI.WebControls.ListItem("核准日期", "1"));
            ddlReportType.Items.Add(new System.Web.UI.WebControls.ListItem("過帳日期", "2"));
        }
        #endregion "私用控制"

        #region "EventControls"
        protected void btnExport_Click(object sender, EventArgs e)
        {
            this.SearchValue.Clear();
            DataFunc.SetSearchValue(this.SearchValue, this.pnlSearch, "");
            var m_month = ddlMonthType.SelectedItem.Value;
            var DAT = new Report08();
            // The two MonthToDate calls bound the query from month 1 to the selected month of
            // DefYear, the same range the 區間 label below states.
            var reportResult = DAT.SelectData(SearchValue, DefYear, DBConvert.MonthToDate(1, DefYear, "1"), DBConvert.MonthToDate(m_month, DefYear, "2"));
            var year = DefYear.ToString();
            DataTable exportDT;

            if (reportResult.Rows.Count > 0)
            {
                exportDT = getExportReport(reportResult);
                // Row 0 is the fund-total row, so the period label lands beside the grand total.
                exportDT.Rows[0]["區間"] = "民國" + year + "年1月至" + year + "年" + m_month + "月止";
            }
            else
            {
                // Without data the sheet still shows the full column layout, plus one row carrying
                // only the period label.
                exportDT = createExportDT();
                DataRow dr = exportDT.NewRow();
                dr["區間"] = "民國" + year + "年1月至" + year + "年" + m_month + "月止";
                exportDT.Rows.Add(dr);
            }
            // SortedList orders by key, so DT1 (the report) comes before DT2 (the remark table).
            SortedList sl = new SortedList();
            sl.Add("DT1", exportDT);
            sl.Add("DT2", getRemark());

            Response.AppendCookie(new HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));

            ExcelHelper.ShowExcelObj.ShowExcel(sl, "tsbReportF08.xls"
                    , null/*sheetNameArr 表單名稱*/
                    , true/*isShowHeadF 顯示表頭列*/
                    , null/*headText 表頭選項文字*/
                    , true/*isShowColumnForHead 顯示欄位於表頭*/
                    , null/*columnHeadTextArr 欄位文字*/
                    , 1/*rowHeightPX 列高*/
                    , 0/*firstRowInNo 序*/
                    , "1"/*setDownloadToken 下載消息*/
                    , null               /*autoFitColumn_value 自動調整欄寬設定(「1」為隱藏欄位調整有內容的欄位調整，「2」為所有欄位調整)*/
                    , true               /*wordWrap 自動欄寬設定限制100字，超過列高則為不限制字數*/
                    , null  /*optionChange 欄位已內容自動調整欄寬的編號*/
                    , null  /*colChangeList 只能對整個欄位設定文字方向(直式、橫式)*/
                    );

        }
        #endregion
        #region "私用函數"

        /// <summary>
        /// Builds the one-column remark table with a single empty row.
        /// </summary>
        private DataTable getRemark()
        {
            DataTable Result = new DataTable();
            DataColumn Item = new DataColumn();
            Item.ColumnName = "備註";
            Result.Columns.Add(Item);
            DataRow dr = Result.NewRow();
            dr["備註"] = "";
            Result.Rows.Add(dr);
            return Result;
        }

        #region "輸出Report"

        /// <summary>
        /// Columns added by name alone are string columns, which hold the ToMoney text written
        /// later. After the four plain measures, each city gets the same four measures prefixed
        /// with its tsbCityName; e.g. a city "X" yields X預算數 through X受補助機關累計執行數.
        /// </summary>
        private DataTable createExportDT()
        {
            var allCols = new string[] { "區間", "備註", "項目", "納入預算", "代收代付" };
            var cityCols = new string[] { "預算數", "實支數", "暫付數", "受補助機關累計執行數" };

            DataTable dt = new DataTable();
            foreach (string col in allCols)
                dt.Columns.Add(col);
            foreach (string col in cityCols)
                dt.Columns.Add(col);
            Report08 city = new Report08();
            DataTable cDt = city.SelectCityData();
            foreach (DataRow dr in cDt.Rows)
            {
                foreach (string col in cityCols)
                    dt.Columns.Add(DBConvert.ToConvert<string>(dr["tsbCityName"], "") + col);
            }
            return dt;
        }
        private DataTable getExportReport(DataTable data)
        {
            var export = createExportDT();

            // totalAmtRow makes a new row labelled key that is not yet in the table. It fills the
            // six measure columns with sums over items, converting each cell with ToDecimal and
            // formatting with ToMoney.
            Func<string, IEnumerable<DataRow>, DataRow> totalAmtRow = (key, items) =>
            {
                var ptem = export.NewRow();
                ptem["項目"] = key;
                //執行-----
                ptem["預算數"] = DBConver.ToMoney(items.Sum(m => DBConver.ToDecimal(m["預算數"])));
                ptem["實支數"] = DBConver.ToMoney(items.Sum(m => DBConver.ToDecimal(m["實支數"])));
                ptem["暫付數"] = DBConver.ToMoney(items.Sum(m => DBConver.ToDecimal(m["暫付數"])));
                ptem["受補助機關累計執行數"] = DBConver.ToMoney(items.Sum(m => DBConver.ToDecimal(m["受補助機關累計執行數"])));
                //預算數
                ptem["納入預算"] = DBConver.ToMoney(items.Sum(m => DBConver.ToDecimal(m["納入預算"])));
                ptem["代收代付"] = DBConver.ToMoney(items.Sum(m => DBConver.ToDecimal(m["代收代付"])));
                return ptem;
            };

            // cityItemData groups items by 縣市別 and writes four sums into that city's columns. Each
            // 縣市別 value must match a city from SelectCityData, since the row indexer throws on an
            // unknown column name. Cities with no rows in items keep empty cells.
            Action<IEnumerable<DataRow>, DataRow> cityItemData = (items, outDr) =>
            {
                var cityData = items
                .GroupBy(q => new { CityName = DBConvert.ToConvert<string>(q["縣市別"], null) }).Select(x => x);
                foreach (var c in cityData)
                {
                    //縣市-----
                    outDr[c.Key.CityName + "預算數"] = DBConver.ToMoney(c.Sum(m => DBConver.ToDecimal(m["預算數"])));
                    outDr[c.Key.CityName + "實支數"] = DBConver.ToMoney(c.Sum(m => DBConver.ToDecimal(m["實支數"])));
                    outDr[c.Key.CityName + "暫付數"] = DBConver.ToMoney(c.Sum(m => DBConver.ToDecimal(m["暫付數"])));
                    outDr[c.Key.CityName + "受補助機關累計執行數"] = DBConver.ToMoney(c.Sum(m => DBConver.ToDecimal(m["受補助機關累計執行數"])));
                }
            };
            //合計
            var toatlRow = totalAmtRow("菸害防制及衛生保健基金合計", data.AsEnumerable());
            cityItemData(data.AsEnumerable(), toatlRow);
            export.Rows.Add(toatlRow);
            //item
            var itemData = data.AsEnumerable()
                .GroupBy(q => new { PlnName = DBConvert.ToConvert<string>(q["業務計畫"], null), SubPlanName = DBConvert.ToConvert<string>(q["分支計畫"], null) }).Select(x => x);
            foreach (var item in itemData)
            {
                DataRow inDr = totalAmtRow(item.Key.PlnName + Environment.NewLine + " " + item.Key.SubPlanName, item.AsEnumerable());
                cityItemData(item.AsEnumerable(), inDr);
                export.Rows.Add(inDr);
            }
            return export;
        }
        #endregion "輸出Report"
        #endregion "私用函數"
    }
}
