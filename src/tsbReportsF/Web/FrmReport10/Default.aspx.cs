/*
 * Builds a quarterly report as an .xls download. On first load the page fills the season list with
 * four quarters. On export it turns the chosen quarter into a three-month range and queries
 * Report10 with that range and the two filter lists. It then adds a season caption and a
 * grand-total row before sending the table as a file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Core.BaseForm;
using DB.tsbReportsF.DAT;
using ShareController.PublicFun;
using ShareFunc;


namespace UI.tsbReportsF.Web.FrmReport10
{
    public partial class Default : basePage
    {

        //子頁面 建立初始畫面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the list only on the first request keeps the user's choice across postbacks,
            // because Items.Clear and refilling would reset the selection to the first quarter.
            if (!IsPostBack)
            {
                ddlSeasonType.Items.Clear();
                ddlSeasonType.Items.Add(new ListItem("第1季", "1"));
                ddlSeasonType.Items.Add(new ListItem("第2季", "2"));
                ddlSeasonType.Items.Add(new ListItem("第3季", "3"));
                ddlSeasonType.Items.Add(new ListItem("第4季", "4"));
            }
        }

        //匯出xls
        protected void btnExport_Click(object sender, EventArgs e)
        {
            var Season = DBConver.ToInt(ddlSeasonType.SelectedItem.Value);
            string isExchNo = ddlisExchNo.SelectedValue;
            string tsbIsAudit = ddltsbIsAudit.SelectedValue;

            int SMonth=0;
            int PastMonth = 0;
            int C2 = 1;
            int YMonth = 3;

            // The start month is 1 + (Season - 1) * 3, so Season 3 gives 7 and Season 4 gives 10;
            // case 1 yields the same 1 the formula would.
            switch(Season)
            {
                case 1:
                    SMonth = C2;
                    break;

                default:
                    SMonth = C2 + (Season - 1) * YMonth;
                    break;
            }


            // The end month is two after the start, so the range spans the quarter's three months,
            // for example 7 to 9 for Season 3.
            PastMonth = SMonth + 2;

            DB.tsbReportsF.DAT.Report10 model = new Report10();
            var dt = model.SelectData(DefYear, SMonth, PastMonth, isExchNo, tsbIsAudit);
            string filename = "tsbReportF10";

            //增加季別欄位
            DataColumn SeasonName = new DataColumn { ColumnName = "季別" };
            // When there is data, the season caption goes only into the first row's 季別 cell, and a
            // total row is appended after it.
            if (dt.Rows.Count > 0)
            {
                dt.Columns.Add(SeasonName);
                dt.Rows[0]["季別"] = "中華民國" + DefYear.ToString() + "年第" + Season.ToString() + "季";

                //計算總和
                Double Sum_ThisSum = 0;
                Double Sum_TotalSum = 0;
                // The sums are taken before the total row is added, so that row is never counted
                // in itself; each cell passes through DBConver.ToInt first.
                foreach (DataRow SumRow in dt.Rows)
                {
                    Sum_ThisSum += DBConver.ToInt(SumRow["本季金額"]);
                    Sum_TotalSum += DBConver.ToInt(SumRow["累計金額"]);
                }

                //為總計的列填值
                DataRow newSumRow = dt.NewRow();
                newSumRow["受捐助單位名稱"] = "總計";
                newSumRow["本季金額"] = Sum_ThisSum;
                newSumRow["累計金額"] = Sum_TotalSum;
                dt.Rows.Add(newSumRow);
            }
            else
            {
                // With no data, a blank row is added so the season caption still has a row to sit
                // in.
                dt.Columns.Add(SeasonName);
                var newRow = dt.NewRow();
                dt.Rows.Add(newRow);
                dt.Rows[0]["季別"] = "中華民國" + DefYear.ToString() + "年第" + Season.ToString() + "季";
            }
            
            
            // The hidden field's token is sent back as a cookie in the same response as the file.
            Response.AppendCookie(new System.Web.HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));
            ExcelHelper.ShowExcelObj.ShowExcel(dt, filename + ".xls", null, true, null, true, null, 1, 0, "1", null, null, null); 

        }
    }
}
