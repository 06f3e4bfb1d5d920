/*
 * Exports the Report12 query for the default year as an .xls file. The search panel is copied into
 * SearchValue and the query runs with SearchValue and DefYear. A 年度 column is added with the year
 * in its first row, and a blank row is created when the query returns nothing.
 */
using System;
using System.Web.UI;
using Core.BaseForm;
using DB.tsbReportsF.DAT;
using ShareFunc;


namespace UI.tsbReportsF.Web.FrmReport12
{
    public partial class Default : basePage
    {
        //匯出xls
        protected void btnExport_Click(object sender, EventArgs e)
        {
            string filename = "tsbReportF12";

            Report12 model = new Report12();
            DataFunc.SetSearchValue(SearchValue, pnlSearch);
            //取出資料
            var dt = model.SelectData(SearchValue, DefYear);

            //增加年度欄位
            var dtCol = new System.Data.DataColumn { ColumnName = "年度" };
            // The column is added before the row check, so both branches can write the year into
            // it.
            dt.Columns.Add(dtCol);
            if (dt.Rows.Count > 0)
                dt.Rows[0]["年度"] = DefYear.ToString();
            else
            {
                var dr = dt.NewRow();
                dt.Rows.Add(dr);
                dt.Rows[0]["年度"] = DefYear.ToString();
            }
            
            Response.AppendCookie(new System.Web.HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));
            ExcelHelper.ShowExcelObj.ShowExcel(dt, filename + ".xls", null, true, null, true, null, 1, 0, "1", null, null, null);
        }
    }
}
