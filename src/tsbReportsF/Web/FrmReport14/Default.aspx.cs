/*
 * Exports Report14 for the session's default year as an .xls file, rebuilding the flat query
 * result into a grouped layout. The search filters live in Session under SearchValue. Before
 * rendering they are either restored into the panel or captured from it, and ReLoad then sets
 * tsbYear to the session year. On export, GetReport_Data runs the query and Export_Report_Data
 * makes a header row, carrying that group's sums, for each change of 業務計畫名稱, 工作計畫名稱 and 子計畫名稱,
 * then prepends a grand total. Year captions go into the first row.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DB.tsbReportsF.DAT;
using UI.tsbReportsF.Web.ViewModels.FrmReport;
using MyLibrary;
using Core.Model;
using ExcelHelper;
using Core.BaseForm;
using ShareController.PublicFun;
using ShareFunc;
using ToolsFun;

namespace UI.tsbReportsF.Web.FrmReport14
{
    public partial class Default : Core.BaseForm.basePage
    {
        /// <summary>
        /// Kept in ViewState, so the value survives postbacks of this page.
        /// </summary>
        public string Mod
        {
            get { return ViewState["Mod"] != null ? ViewState["Mod"] as string : null; }
            set { ViewState["Mod"] = value; }
        }

        /// <summary>
        /// Stored in Session under the key SearchValue, so the filters persist across requests and
        /// are shared with anything in the session that reads that key; it is null until first set.
        /// </summary>
        private Dictionary<string, string> SearchValue
        {
            get { return Session["SearchValue"] != null ? (Dictionary<string, string>)Session["SearchValue"] : null; }
            set { Session["SearchValue"] = value; }
        }

        public DefaultPageSettingViewModel PageSetting { get; set; }
        private PageBar PageBar { get; set; }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            BindControlsData();
            
            // Uses the non-short-circuit |, so the query-string check runs even on postback. A
            // postback or a paging link carrying selectedIndex restores the saved filters into the
            // panel; a fresh visit, or a session with no saved filters, reads the panel and saves it.
            if (SearchValue != null && (IsPostBack | Request.Url.Query.IndexOf("selectedIndex") > -1))
            {
                BindSearchData();
            }
            else
            {
                // Reading the panel here also covers a session with no saved filters, so
                // SearchValue is never null when ReLoad runs next.
                SearchValue = GetSearchData();
            }

            // ReLoad must come after the branch above, which guarantees that SearchValue exists.
            ReLoad(false);
            BindPagination();
        }

        private void BindSearchData()
        {
            pnlSearch.SetControlsValue(SearchValue);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Settings load once per page instance, keyed by the name of the runtime page class's
            // base type, which is this code-behind class.
            if (PageSetting == null) { PageSetting = WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(GetType().BaseType.Name); }
            // Paging state comes from the pageIndex and selectedIndex query values, and ItemsCount
            // starts at 0.
            PageBar = new PageBar
            {
                PageSize = PageSetting.PageSize,
                PageIndex = QueryString.GetValue("pageIndex", true).GetInt(),
                ItemsCount = 0,
                SelectedIndex = QueryString.GetValue("selectedIndex", true).GetInt(),
            };

            if (!IsPostBack)
            {
                BindControlsData();
            }
        }
        
        public void ReLoad(Boolean isResetIndex = false)
        {
            // Updates tsbYear in place when present and adds it otherwise, so after this call the
            // key always holds the session year and any earlier year is overwritten.
            if(SearchValue.ContainsKey("tsbYear"))
            {
                SearchValue["tsbYear"] = Session["default_Year"].ToString();
            }
            else
                SearchValue.Add("tsbYear", Session["default_Year"].ToString());
        }
        
        private void BindPagination()
        {
            
    }

        public Dictionary<string, string> GetSearchData()
        {
            var searchValue = new Dictionary<string, string>();
            pnlSearch.GetControlsValue(searchValue);

            return searchValue;
        }

        #region BindData
        private void BindControlsData()
        {
        }
        #endregion

        //匯出xls
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // The panel is read again, so the export uses the filters as submitted; the result
            // also replaces the saved session filters.
            SearchValue = GetSearchData();
            int Year = Session["default_Year"].ToString().atoi();
            string EstimateType = ddlEstimateType.SelectedItem.Value;
            int tmptsbExchPassMonth = 0;
            int ReportType = ddlReportType.SelectedItem.Value.atoi();
            // EstimateType "0" selects month 6; any other value selects 12.
            if (EstimateType == "0")
            {
                tmptsbExchPassMonth = 6;
            }
            else
                tmptsbExchPassMonth = 12;
            string filename = "tsbReportF14";

            DataTable dt = new DataTable();
            DataTable model = GetReport_Data(Year, EstimateType, tmptsbExchPassMonth, ReportType);
            dt = Export_Report_Data(model);
            dt.Columns.Add("年度");//A1
            dt.Columns.Add("前年度");//A2

            if (dt.Rows.Count == 0)
            {
                DataRow newRow1 = dt.NewRow();
                dt.Rows.Add(newRow1);
            }
            // The year and the one before it go into the first row; for example, a session year of
            // 112 gives 112 and 111.
            dt.Rows[0]["年度"] = Year;
            dt.Rows[0]["前年度"] = Year - 1;
            // The hidden field's token is sent back as a cookie in the same response as the file.
            Response.AppendCookie(new HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));
            ShowExcelObj.ShowExcel(dt, filename + ".xls", null, true, null, true, null, 1, 0, "1", null, null, null);
        }

        /// <summary>
        /// Runs the Report14 query with the SearchValue stored in the session and the chosen export
        /// options, and returns its table unchanged.
        /// </summary>
        private DataTable GetReport_Data(int tsbYear, string tsbEstimateType, int tmptsbExchPassMonth, int ReportType)
        {
            DataTable dt;
           //DB.tsbReportsF.DAT.Report14 取得資料庫數據
            var RTF14Dat = new DB.tsbReportsF.DAT.Report14();
            dt = RTF14Dat.SelectData(SearchValue, tsbYear, tsbEstimateType, tmptsbExchPassMonth, ReportType);
          
            return dt;
        }

        /// <summary>
        /// Turns flat rows into a grouped table. Rows must arrive ordered so that each 業務計畫名稱,
        /// 工作計畫名稱 and 子計畫名稱 group is contiguous, because a group ends whenever its name differs
        /// from the previous row's. A name that reappears later therefore starts a new group.
        /// </summary>
        private DataTable Export_Report_Data(DataTable Data)
        {
            DataTable Result = new DataTable();

            // These are the 17 output columns. Detail rows copy the input columns of the same
            // names, while header rows fill only 組室別 plus the ten sums.
            List<string> cols = new List<string>()//表頭及所有欄位名稱
            {"組室別", "債權人或支付對象", "摘要", "用途別科目" ,
             "傳票日期" , "傳票號碼", "動支編號", "估列應付費用金額", "預付費用金額", "預付費用沖銷金額",
             "預付費用賸餘款繳回" , "預付費用沖銷情形_餘額", "應付未付金額" , "支出金額", "應付費用高估",
             "應付未付沖銷情形_餘額" , "估列應付費用餘額"};

            for (int i = 0; i <= cols.Count - 1; i++)//把cols的欄位放進dt中
            {
                DataColumn column = new DataColumn();
                column.ColumnName = cols[i];
                Result.Columns.Add(column);
            }



            //用途科目輸出要用的
            List<string> sumcols = new List<string>();
            // The order of the ten summed amounts matters. The per-row list, the total row and
            // Updata_AllData all index these by position 0 to 9, so all four must change together.
            sumcols.Add("估列應付費用金額");	
            sumcols.Add("預付費用金額");		
            sumcols.Add("預付費用沖銷金額");	
            sumcols.Add("預付費用賸餘款繳回"); 
            sumcols.Add("預付費用沖銷情形_餘額"); 
            sumcols.Add("應付未付金額"); 
            sumcols.Add("支出金額");			
            sumcols.Add("應付費用高估");		
            sumcols.Add("應付未付沖銷情形_餘額"); 
            sumcols.Add("估列應付費用餘額");

            // Empty text means no group is open, which forces a header on the next row.
            string last_depart = "";//組別
            string last_project = "";//工作計畫
            string last_subproject = "";//子計畫
            ReportFun reportFun = new ReportFun();
            // Allresult is the grand total; Resultm0, Resultm1 and Resultm2 accumulate the open
            // group at each of the three levels.
            List<double> Allresult = reportFun.Init_Data(sumcols);//總結
            List<double> Resultm0 = reportFun.Init_Data(sumcols);
            List<double> Resultm1 = reportFun.Init_Data(sumcols);
            List<double> Resultm2 = reportFun.Init_Data(sumcols);
            // last_line is the index in Result of the last row added. It starts at -1 so the first
            // row gets 0, and because every Rows.Add below is followed by an increment, it stays
            // equal to Result.Rows.Count - 1.
            int last_line = -1;
            // last_i0, last_i1 and last_i2 hold the row index of the open header at each level.
            int last_i0 = 0;
            int last_i1 = 0;
            int last_i2 = 0;
            // Each of these maps a header's row index to the sums written into that row at the
            // end.
            Dictionary<int, List<double>> Data0 = new Dictionary<int, List<double>>();             //每項小計資訊的存放方式
            Dictionary<int, List<double>> Data1 = new Dictionary<int, List<double>>();
            Dictionary<int, List<double>> Data2 = new Dictionary<int, List<double>>();

            for (int i = 0; i <= (Data.Rows.Count - 1) ; i++)//SQL取出的資料逐筆處理
            {
                #region  先合計
                // A new 業務計畫名稱 opens a level-0 header. Clearing last_project below forces new
                // level-1 and level-2 headers too, so every inner group closes along with it.
                if ((last_depart == "") || (last_depart != Data.Rows[i]["業務計畫名稱"].ToString()))//先看業務計畫名稱有無改變(同樣的不用加)
                {
                    last_depart = Data.Rows[i]["業務計畫名稱"].ToString();
                    DataRow newRow = Result.NewRow();
                    newRow["組室別"] = last_depart.PadRight(12, '　');
                    Result.Rows.Add(newRow);

                    last_line = last_line + 1;
                    // The new header is registered with the current running list, and that entry
                    // is replaced once its group closes.
                    Data0.Add(last_line, Resultm0);

                    // last_i0 still points at the previous header, so this stores that finished
                    // group's sums. On the very first row, last_i0 and last_line are both 0, so
                    // the initial list is written into the new header's own entry.
                    if (Data0.ContainsKey(last_i0))//合併上一個list的值
                    {
                        Data0[last_i0] = reportFun.Update_Data(Resultm0);
                    }

                    last_i0 = last_line;
                    // The running sums restart for the new group.
                    Resultm0 = reportFun.Reset_Data(Resultm0);
                    last_project = "";


                }

                if ((last_project == "") || (last_project != Data.Rows[i]["工作計畫名稱"].ToString()))
                {
                    last_project = Data.Rows[i]["工作計畫名稱"].ToString();
                    DataRow newRow = Result.NewRow();
                    newRow["組室別"] = last_project.PadRight(12, '　');
                    Result.Rows.Add(newRow);


                    last_line = last_line + 1;
                    Data1.Add(last_line, Resultm1);

                    if (Data1.ContainsKey(last_i1))
                    {
                        Data1[last_i1] = reportFun.Update_Data(Resultm1);
                    }

                    last_i1 = last_line;
                    Resultm1 = reportFun.Reset_Data(Resultm1);
                    last_subproject = "";


                }

                if ((last_subproject == "") || (last_subproject != Data.Rows[i]["子計畫名稱"].ToString()))
                {
                    last_subproject = Data.Rows[i]["子計畫名稱"].ToString();
                    DataRow newRow = Result.NewRow();
                    // Sub-plan labels get a two-space indent and are padded to 15 with full-width
                    // spaces, while the two outer levels are padded to 12.
                    newRow["組室別"] = "  " + last_subproject.PadRight(15, '　');
                    Result.Rows.Add(newRow);

                    last_line = last_line + 1;
                    Data2.Add(last_line, Resultm2);

                    if(Data2.ContainsKey(last_i2))
                    {
                        Data2[last_i2] = reportFun.Update_Data(Resultm2);
                    }

                    last_i2 = last_line;
                    Resultm2 = reportFun.Reset_Data(Resultm2);
                }
                #endregion
                //先印在最內層xx科目計畫(ex GEBF00 醫療網..)
                DataRow row = Result.NewRow();
                var LL = Data.Rows[i]["組室別"].ToString();
                // Detail rows take 組室別 from the input, padded to 5 with full-width spaces.
                row["組室別"] = LL.PadRight(5, '　');
                row["債權人或支付對象"] = Data.Rows[i]["債權人或支付對象"].ToString();
                row["摘要"] = Data.Rows[i]["摘要"].ToString();
                row["用途別科目"] = Data.Rows[i]["用途別科目"].ToString();
                row["傳票日期"] = Data.Rows[i]["傳票日期"].ToString();
                row["傳票號碼"] = Data.Rows[i]["傳票號碼"].ToString();
                row["動支編號"] = Data.Rows[i]["動支編號"].ToString();
                // Amounts are copied as text; the numeric sums come only from Sum_Data.
                row["估列應付費用金額"] = Data.Rows[i]["估列應付費用金額"].ToString();
                row["預付費用金額"] = Data.Rows[i]["預付費用金額"].ToString();
                row["預付費用沖銷金額"] = Data.Rows[i]["預付費用沖銷金額"].ToString();
                row["預付費用賸餘款繳回"] = Data.Rows[i]["預付費用賸餘款繳回"].ToString();
                row["預付費用沖銷情形_餘額"] = Data.Rows[i]["預付費用沖銷情形_餘額"].ToString();
                row["應付未付金額"] = Data.Rows[i]["應付未付金額"].ToString();
                row["支出金額"] = Data.Rows[i]["支出金額"].ToString();
                row["應付費用高估"] = Data.Rows[i]["應付費用高估"].ToString();
                row["應付未付沖銷情形_餘額"] = Data.Rows[i]["應付未付沖銷情形_餘額"].ToString();
                row["估列應付費用餘額"] = Data.Rows[i]["估列應付費用餘額"].ToString();
                Result.Rows.Add(row);


                last_line = last_line + 1;
                // The ten amounts, in sumcols order, are added to all three open groups and to the
                // grand total. Each header therefore ends up with the sums of the detail rows
                // under it.
                List<string> list = new List<string>();
                list.Add(Data.Rows[i]["估列應付費用金額"].ToString());
                list.Add(Data.Rows[i]["預付費用金額"].ToString());
                list.Add(Data.Rows[i]["預付費用沖銷金額"].ToString());
                list.Add(Data.Rows[i]["預付費用賸餘款繳回"].ToString());
                list.Add(Data.Rows[i]["預付費用沖銷情形_餘額"].ToString());
                list.Add(Data.Rows[i]["應付未付金額"].ToString());
                list.Add(Data.Rows[i]["支出金額"].ToString());
                list.Add(Data.Rows[i]["應付費用高估"].ToString());
                list.Add(Data.Rows[i]["應付未付沖銷情形_餘額"].ToString());
                list.Add(Data.Rows[i]["估列應付費用餘額"].ToString());

                Resultm0 = reportFun.Sum_Data(Resultm0, list);
                Resultm1 = reportFun.Sum_Data(Resultm1, list);
                Resultm2 = reportFun.Sum_Data(Resultm2, list);
                Allresult = reportFun.Sum_Data(Allresult, list);

            }

            // After the loop the last open group at each level has not been stored yet. A
            // non-empty map means at least one input row was seen, and its final sums overwrite
            // the placeholder.
            if(Data0.Keys.Count > 0)
            {
                Data0[last_i0] = Resultm0;
            }

            if(Data1.Keys.Count > 0)
            {
                Data1[last_i1] = Resultm1;
            }

            if(Data2.Keys.Count > 0)
            {
                Data2[last_i2] = Resultm2;
            }

            // Sums are written by row index before the total row is inserted, since the insert
            // shifts every row down by one. For example, two input rows sharing 業務計畫名稱 and 工作計畫名稱
            // but with sub-plans A then B give rows 0 plan, 1 work plan, 2 A, 3 detail, 4 B, 5
            // detail. Row 2 gets the first row's amounts, row 4 the second's, and rows 0 and 1 get
            // both.
            Result = Updata_AllData(Result, Data0);
            Result = Updata_AllData(Result, Data1);
            Result = Updata_AllData(Result, Data2);

            // The grand total goes in at index 0. With no input rows it is the only row and holds
            // whatever Init_Data produced.
            DataRow newRow1 = Result.NewRow();
            newRow1["組室別"] = "菸害防制及衛生保健基金合計";
            newRow1["估列應付費用金額"] = Allresult[0];
        	newRow1["預付費用金額"] = Allresult[1];		
            newRow1["預付費用沖銷金額"] = Allresult[2];	
            newRow1["預付費用賸餘款繳回"] = Allresult[3]; 
            newRow1["預付費用沖銷情形_餘額"] = Allresult[4]; 
            newRow1["應付未付金額"] = Allresult[5]; 
            newRow1["支出金額"] = Allresult[6];			
            newRow1["應付費用高估"] = Allresult[7];		
            newRow1["應付未付沖銷情形_餘額"] = Allresult[8]; 
            newRow1["估列應付費用餘額"] = Allresult[9];	
            Result.Rows.InsertAt(newRow1,0);

            return Result;
        }

        /// <summary>
        /// Writes each entry's ten sums into the row at its key. It changes dt in place and returns
        /// that same table.
        /// </summary>
        private DataTable Updata_AllData(DataTable dt, Dictionary<int, List<double>> Data)
        {
            DataTable Result = dt;
            foreach (KeyValuePair<int, List<double>> entry in Data)
            {
                Result.Rows[entry.Key]["估列應付費用金額"] = entry.Value[0];
                Result.Rows[entry.Key]["預付費用金額"] = entry.Value[1];
                Result.Rows[entry.Key]["預付費用沖銷金額"] = entry.Value[2];
                Result.Rows[entry.Key]["預付費用賸餘款繳回"] = entry.Value[3];
                Result.Rows[entry.Key]["預付費用沖銷情形_餘額"] = entry.Value[4];
                Result.Rows[entry.Key]["應付未付金額"] = entry.Value[5];
                Result.Rows[entry.Key]["支出金額"] = entry.Value[6];
                Result.Rows[entry.Key]["應付費用高估"] = entry.Value[7];
                Result.Rows[entry.Key]["應付未付沖銷情形_餘額"] = entry.Value[8];
                Result.Rows[entry.Key]["估列應付費用餘額"] = entry.Value[9];
             }

            return Result;
        }
    }
}
