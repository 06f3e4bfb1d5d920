/*
 * Exports a quarterly donation report as an .xls download, with a separate remark table. Page_Load
 * fills the season and report-type drop-downs once. The click handler turns the season into a
 * three-month range and fetches Report09 rows. When any exist, Export_Report_Data reshapes them
 * into a grand-total row, a subtotal header for each consecutive run of rows sharing a 分支計畫, and
 * one detail row per input row listing the organisations that share the donation. Both the data
 * and no-data paths put the season label on row 0.
 */
using System;
using System.Data;
using System.Collections;
using ToolsFun;
using ExcelHelper;
using System.Collections.Generic;
using System.Web;
using DB.tsbReportsF.DAT;
using MyLibrary;
using ShareFunc;


namespace UI.tsbReportsF.Web.FrmReport09
{
    public partial class Default : Core.BaseForm.basePage
    {
        #region "PreRender"
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlSeasonType.Items.Clear();
                ddlSeasonType.Items.Add(new System.Web.UI.WebControls.ListItem("第1季", "1"));
                ddlSeasonType.Items.Add(new System.Web.UI.WebControls.ListItem("第2季", "2"));
                ddlSeasonType.Items.Add(new System.Web.UI.WebControls.ListItem("第3季", "3"));
                ddlSeasonType.Items.Add(new System.Web.UI.WebControls.ListItem("第4季", "4"));

                ddlReportType.Items.Clear();
                ddlReportType.Items.Add(new System.Web.UI.WebControls.ListItem("核准日期", "1"));
                ddlReportType.Items.Add(new System.Web.UI.WebControls.ListItem("過帳日期", "2"));
            }
        }
        #endregion
        #region "EventControls"
        protected void btnExport_Click(object sender, EventArgs e)
        {
            int SeaType = DBConver.ToInt(ddlSeasonType.SelectedItem.Value);
            int ReportType = DBConver.ToInt(ddlReportType.SelectedItem.Value);



            int StartMonth = 0;
            int EndMonth = 0;

            int MonthStart = 1;
            int NextMonth = 3;

            EndMonth = 0;
            StartMonth = 0;

            // Season S starts at month 1 + 3(S-1), and the +2 below makes the range three months
            // long; e.g. season 3 gives StartMonth 7 and EndMonth 9, and season 1 gives 1 to 3.
            switch (SeaType)
            {
                case 1:
                    {
                        EndMonth = MonthStart;
                        StartMonth = EndMonth;
                        break;
                    }
                default:
                    {
                        EndMonth = MonthStart + (SeaType - 1) * NextMonth;
                        StartMonth = EndMonth;
                        break;
                    }
            }

            EndMonth = EndMonth + 2;
            var reportResult = GetReport_Data(DefYear, StartMonth, EndMonth, SeaType, ReportType);
            var fileName = "tsbReportF09";
            var data = new DataTable();
            DataColumn dtc01 = new DataColumn();
            dtc01.ColumnName = "季別";
            DataTable dt31 = GetRemark();
            if (reportResult.Rows.Count > 0)
            {
                // Row 0 of the result is the fund grand total, and 季別 is appended as the last
                // column.
                data = Export_Report_Data(reportResult);
                data.Columns.Add(dtc01);
                data.Rows[0]["季別"] = "中華民國" + DefYear.ToString() + "年度第" + SeaType.ToString() + "季";
            }
            else
            {
                // Without data the sheet has only the 季別 column and one row holding the label.
                data.Columns.Add(dtc01);
                DataRow dr = data.NewRow();

                data.Rows.Add(dr);
                data.Rows[0]["季別"] = "中華民國" + DefYear.ToString() + "年度第" + SeaType.ToString() + "季";
            }

            SortedList sl = new SortedList();
            sl.Add("DT1", data);
            sl.Add("DT2", dt31);

            Response.AppendCookie(new HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));

            ExcelHelper.ShowExcelObj.ShowExcel(sl, fileName + ".xls"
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
        private DataTable GetReport_Data(int tsbYear, int startMonth, int endMonth, int seasonType, int ReportType)
        {
            DataTable dt = new DataTable();
            Report09 work = new Report09();
            dt = work.SelectData(tsbYear, startMonth, endMonth, seasonType, ReportType);

            return dt;
        }


        private DataTable GetRemark()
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



        private DataTable Export_Report_Data(DataTable Data)
        {
            DataTable dt = new DataTable();
            List<string> A = new List<string>()
                      {"項目","預算數","捐助事項或用途",
                       "捐助對象","本基金核定捐助數","計畫案他機關捐助數",
                       "計畫案團體自付數","合計","本季",
                       "截至本季累計撥款數","受委託撥款機關","計畫案分攤捐助款機關名稱"};

            for (int i = 0; i <= A.Count - 1; i++)
            {
                System.Data.DataColumn dc = new System.Data.DataColumn();
                dc.ColumnName = A[i];
                dt.Columns.Add(dc);
            }
            // D fixes the order of the seven measures, from index 0 本基金核定捐助數 to index 6 預算數,
            // matching the src, src1 and AC indexes used below.
            var D = new List<string>() {"本基金核定捐助數","計畫案他機關捐助數","計畫案團體自付數","合計","本季","截至本季累計撥款數","預算數"};
            var up_Key1 = "";
            var up_Key2 = "";
            var F = new ReportFun();
            // src collects the sums of the current 分支計畫 run and is zeroed at each new header. src1
            // is never reset and collects the grand total.
            var src = F.Init_Data(D);
            var src1 = F.Init_Data(D);

            // endIndex is the dt index of the most recently added row, and firstIndex is the index
            // of the current run's header row.
            int endIndex = -1;
            int firstIndex = 0;


            // AC maps each header row's dt index to the seven sums written into that row after the
            // loop.
            Dictionary<int, List<double>> AC = new Dictionary<int, List<double>>();
            Report09 DAT = new Report09();

            for (int i = 0; i <= Data.Rows.Count - 1; i++)
            {
                // A new header starts whenever 分支計畫 differs from the previous row's, so only
                // consecutive rows share one, and a value that repeats later opens another header.
                // An empty 分支計畫 leaves up_Key2 empty, so each such row opens its own header.
                if (up_Key2 == "" | up_Key2 != Data.Rows[i]["分支計畫"].ToString())
                {


                    up_Key1 = Data.Rows[i]["業務計畫"].ToString();
                    up_Key2 = Data.Rows[i]["分支計畫"].ToString();

                    DataRow dr = dt.NewRow();
                    dr["項目"] = up_Key1 + "\r\n" + up_Key2;
                    dt.Rows.Add(dr);

                    endIndex++;
                    // This entry holds the live src list, which then accumulates this run's sums.
                    // It is replaced by a copy when the next header closes the run, or by src
                    // itself after the loop. Trace with headers at 0 and 3: when the second header
                    // is added, AC[0] gets a copy of the first run's sums, src is zeroed, and
                    // AC[3] keeps pointing at src.
                    AC.Add(endIndex, src);// (前一筆合計加總)
                    var dd = F.Init_Data(D);

                    for (int j = 0; j <= dd.Count - 1; j++)
                    {
                        dd[j] = src[j];
                    }

                    // On the first header firstIndex is 0, the key just added, so AC[0] at once
                    // becomes a copy of src as returned by Init_Data. The next header or the step
                    // after the loop overwrites it.
                    if(AC.ContainsKey(firstIndex))
                    {
                        AC[firstIndex] = dd;
                    }
                    firstIndex = endIndex;

                    for (int k = 0; k <= src.Count - 1; k++)
                    {
                        
                        src[k] = 0;
                    }
                }


                // Detail rows leave 項目 empty and copy the amounts as text.
                DataRow dr1 = dt.NewRow();
                dr1["預算數"] = Data.Rows[i]["預算數"].ToString();
                dr1["捐助事項或用途"] = Data.Rows[i]["捐助事項或用途"].ToString();
                dr1["捐助對象"] = Data.Rows[i]["捐助對象"].ToString();
                dr1["本基金核定捐助數"] = Data.Rows[i]["本基金核定捐助數"].ToString();
                dr1["計畫案他機關捐助數"] = Data.Rows[i]["計畫案他機關捐助數"].ToString();
                dr1["計畫案團體自付數"] = Data.Rows[i]["計畫案團體自付數"].ToString();
                dr1["合計"] = Data.Rows[i]["合計"].ToString();
                dr1["本季"] = Data.Rows[i]["本季"].ToString();
                dr1["截至本季累計撥款數"] = Data.Rows[i]["截至本季累計撥款數"].ToString();

                // Amounts are parsed as text. StrFun.atof decides what an empty or non-numeric
                // cell counts as.
                src[0] += StrFun.atof(Data.Rows[i]["本基金核定捐助數"].ToString());
                src[1] += StrFun.atof(Data.Rows[i]["計畫案他機關捐助數"].ToString());
                src[2] += StrFun.atof(Data.Rows[i]["計畫案團體自付數"].ToString());
                src[3] += StrFun.atof(Data.Rows[i]["合計"].ToString());
                src[4] += StrFun.atof(Data.Rows[i]["本季"].ToString());
                src[5] += StrFun.atof(Data.Rows[i]["截至本季累計撥款數"].ToString());
                src[6] += StrFun.atof(Data.Rows[i]["預算數"].ToString());

                src1[0] += StrFun.atof(Data.Rows[i]["本基金核定捐助數"].ToString());
                src1[1] += StrFun.atof(Data.Rows[i]["計畫案他機關捐助數"].ToString());
                src1[2] += StrFun.atof(Data.Rows[i]["計畫案團體自付數"].ToString());
                src1[3] += StrFun.atof(Data.Rows[i]["合計"].ToString());
                src1[4] += StrFun.atof(Data.Rows[i]["本季"].ToString());
                src1[5] += StrFun.atof(Data.Rows[i]["截至本季累計撥款數"].ToString());
                src1[6] += StrFun.atof(Data.Rows[i]["預算數"].ToString());

                int tsbYear = 0;
                int tsbApplyNo = 0;
                int tsbApplySeq = 0;
                int tsbDecideNo = 0;
                int tsbDecideSeq = 0;
                // The five keys are parsed with atoi and passed to SelectShareOrgNameData, which
                // runs once for every detail row.
                tsbYear = StrFun.atoi(Data.Rows[i]["tsbYear"].ToString());
                tsbApplyNo = StrFun.atoi(Data.Rows[i]["tsbApplyNo"].ToString());
                tsbApplySeq = StrFun.atoi(Data.Rows[i]["tsbApplySeq"].ToString());
                tsbDecideNo = StrFun.atoi(Data.Rows[i]["tsbDecideNo"].ToString());
                tsbDecideSeq = StrFun.atoi(Data.Rows[i]["tsbDecideSeq"].ToString());


                DataTable dt1 = DAT.SelectShareOrgNameData(tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq);
                var sAll = "";
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow DJ in dt1.Rows)
                    {

                        // Names are joined with commas in query order; with no rows the cell gets
                        // an empty string.
                        if(sAll != "")
                        {
                            sAll += ",";
                        }
                        sAll += DJ["tsbShareOrgName"];
                    }
                }

                dr1["計畫案分攤捐助款機關名稱"] = sAll;

                dt.Rows.Add(dr1);
                // Keeps endIndex equal to this detail row's dt index, so the next header's key is
                // correct.
                endIndex++;
            }

            // No later header closes the last run, so its header gets src directly. With no input
            // rows AC stays empty and this step is skipped.
            if (AC.Keys.Count > 0)
            {
                AC[firstIndex] = src;
            }

            // Subtotals are written by index before the grand-total insert below, since that
            // insert shifts every row down by one.
            foreach(KeyValuePair<int,List<double>> kvp in AC)
            {
                dt.Rows[kvp.Key]["本基金核定捐助數"] = kvp.Value[0];
                dt.Rows[kvp.Key]["計畫案他機關捐助數"] = kvp.Value[1];
                dt.Rows[kvp.Key]["計畫案團體自付數"] = kvp.Value[2];
                dt.Rows[kvp.Key]["合計"] = kvp.Value[3];
                dt.Rows[kvp.Key]["本季"] = kvp.Value[4];
                dt.Rows[kvp.Key]["截至本季累計撥款數"] = kvp.Value[5];
                dt.Rows[kvp.Key]["預算數"] = kvp.Value[6];
            }
            DataRow dr2 = dt.NewRow();
            dr2["項目"] = "菸害防制及衛生保健基金合計";
            dr2["本基金核定捐助數"] = src1[0];
            dr2["計畫案他機關捐助數"] = src1[1];
            dr2["計畫案團體自付數"] = src1[2];
            dr2["合計"] = src1[3];
            dr2["本季"] = src1[4];
            dr2["截至本季累計撥款數"] = src1[5];
            dr2["預算數"] = src1[6];

            // src1 holds the sums over every detail row, so this row goes above all headers at
            // index 0.
            dt.Rows.InsertAt(dr2, 0);
            return dt;
        }

        #endregion "私用函數"
    }
}
