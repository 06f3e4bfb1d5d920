/*
 * Exports the yearly Report11 table, together with a one-row remark table, as one .xls download.
 * The search panel's values are copied into SearchValue first, because the query takes SearchValue
 * and DefYear. Each row's voucher date and voucher number cells hold one entry per line, and these
 * are regrouped through inPairsString. The year caption is then placed in the first row.
 */
using System;
using Core.BaseForm;
using DB.tsbReportsF.DAT;
using System.Collections;
using ShareController.PublicFun;
using ShareFunc;


namespace UI.tsbReportsF.Web.FrmReport11
{
    public partial class Default : basePage
    {
        //匯出xls
        protected void btnExport_Click(object sender, EventArgs e)
        {
            DataFunc.SetSearchValue(SearchValue, pnlSearch);
            var model = new Report11();
            //取出資料
            var dt = model.SelectData(SearchValue, DefYear);
            var filename = "tsbReportF11";
            System.Data.DataTable titletable = GetRemark();
            //增加年度欄位
            var dtCol = new System.Data.DataColumn { ColumnName = "年度" };
            // The year caption is written only to the first row; the other rows keep an empty 年度
            // cell.
            if (dt.Rows.Count > 0)
            {
                //開始資料Table作業
                dt.Columns.Add(dtCol);
                dt.Rows[0]["年度"] = DefYear.ToString();
                var tmp = new ShareController.PublicFun.StringPublicFun();//要用此類別要引用ShareController專案
                foreach (System.Data.DataRow item in dt.Rows)
                {
                    // The cell is split on Environment.NewLine with empty entries dropped, so
                    // empty text gives an empty array. The pieces go to inPairsString with 3 and
                    // "、", and its result replaces the cell.
                    string[] a = ShareFunc.DBConvert.ToConvert<string>(item["傳票日期"], "").Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    item["傳票日期"] = tmp.inPairsString(a, 3, "、");
                    a = ShareFunc.DBConvert.ToConvert<string>(item["傳票號碼"], "").Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    item["傳票號碼"] = tmp.inPairsString(a, 3, "、");
                }
            }
            else
            {
                // With no rows, a blank row is added so the year caption still has a row to sit
                // in.
                dt.Columns.Add(dtCol);
                var dr = dt.NewRow();
                dt.Rows.Add(dr);
                dt.Rows[0]["年度"] = DefYear.ToString();
            }

            // SortedList orders its entries by key, so DT1 (the data) comes before DT2 (the remark
            // table) when the list is handed to ShowExcel.
            SortedList sl = new SortedList();
            sl.Add("DT1", dt);
            sl.Add("DT2", titletable);
            Response.AppendCookie(new System.Web.HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));
            ExcelHelper.ShowExcelObj.ShowExcel(sl, filename + ".xls", null, true, null, true, null, 1, 0, "1", null, true, null, null); 

        }

        /// <summary>
        /// Builds a one-column, one-row table whose 備註 cell is set to empty text; it is exported as
        /// DT2.
        /// </summary>
        private System.Data.DataTable GetRemark()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            var remark = new System.Data.DataColumn { ColumnName = "備註" };
            dt.Columns.Add(remark);

            var dr = dt.NewRow();
            dr["備註"] = "";
            dt.Rows.Add(dr);

            return dt;
        }
    }
}
