/*
 * Exports a Report07F query as an .xls download, filtered by the search panel's values, the
 * default year and a type chosen in a drop-down. PreRender rebuilds the drop-down on every
 * request, and either restores the search panel from the base page's SearchValue or captures
 * SearchValue from the panel. The click handler refreshes SearchValue and fetches rows, stopping
 * with an alert when there are none. Otherwise it passes the rows through Layoutdata, which blanks
 * outline columns by level and adds A, B and grand-total summary rows before ShowExcel writes the
 * file.
 */
using System;
using System.Data;
using ToolsFun;
using ExcelHelper;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using DB.tsbReportsF.DAT;
using MyLibrary;


namespace UI.tsbReportsF.Web.FrmReport07F
{
    public partial class Default : Core.BaseForm.basePage
    {
        #region "PreRender"
        protected void Page_PreRender(object sender, System.EventArgs e)
        {
            this.BindControlsData();

            // On a postback, or when the query string contains selectedIndex, the panel is filled
            // from the stored values. On a plain first load the panel's current values become
            // SearchValue.
            if (this.IsPostBack || this.Request.Url.Query.IndexOf("selectedIndex") > -1)
            {
                //已重新查詢
                BindSearchData();
            }
            else
                this.SearchValue = this.GetSearchData();
        }

        private void BindSearchData()
        {
            this.pnlSearch.SetControlsValue(this.SearchValue);
        }

        public Dictionary<string, string> GetSearchData()
        {
            Dictionary<string, string> SearchValue = new Dictionary<string, string>();
            this.pnlSearch.GetControlsValue(SearchValue);

            return SearchValue;
        }
        #endregion "PreRender"
        #region "私用控制"
        private void BindControlsData()
        {
            this.ddlExportType.Items.Clear();
            this.ddlExportType.Items.Add(new System.Web.UI.WebControls.ListItem("未申請", "1"));
            this.ddlExportType.Items.Add(new System.Web.UI.WebControls.ListItem("審計部已核准", "2"));


        }
        #endregion "私用控制"
        #region "EventControls"
        protected void btnExport_Click(System.Object sender, System.EventArgs e)
        {
            // SearchValue is read from the panel here because PreRender, which otherwise sets it,
            // runs after click handlers.
            this.SearchValue = this.GetSearchData();
            string type = "1" ;
           
            type = this.ddlExportType.SelectedItem.Value;

            DataTable dt = GetReport_Data(type);
            string fileName = "tsbReport07FC";

            DataTable Export_dt = new DataTable();
            // Layoutdata clones this schema, so 年度 carries into the export. Only the first fetched
            // row holds the year.
            dt.Columns.Add("年度", typeof(int));
            if (dt.Rows.Count > 0)
                dt.Rows[0]["年度"] = DefYear;
            if (dt.Rows.Count > 0)
            {
                Export_dt = Layoutdata(dt);
            } else
            {
                // With no rows nothing is sent: no cookie and no file, only the alert.
                JavaScriptExt.Alert("無資料可匯出。");
                return;
            }

            Response.AppendCookie(new HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));

            ExcelHelper.ShowExcelObj.ShowExcel(Export_dt, fileName + ".xls", null, true, null, true, null, 1, 0, "1", null, null, null);
        }
        #endregion
        #region "私用函數"
        /*申請類型*/
        private DataTable GetReport_Data(string type)
        {
            DataTable dt = new DataTable();
            Report07F work = new Report07F();

            dt = work.SelectData(SearchValue, this.DefYear, type);

            return dt;
        }
        
        /// <summary>
        /// Works through rows in input order. The edits to each DataRow also change the input
        /// table, and ImportRow then copies each edited row into the clone.
        /// </summary>
        public DataTable Layoutdata(DataTable tmpDBDataTable)
        {
            DataTable Export_dt = tmpDBDataTable.Clone();

            List<string> b2_all = new List<string>();
            List<string> b5_all = new List<string>();

            int n = 1;
            int index_B = 0;
            decimal A_Money = 0;
            decimal B_Money = 0;

            foreach (DataRow dr in tmpDBDataTable.Rows)
            {
                // The level is whatever follows the first two characters; e.g. 層 "021" becomes
                // "1". Values of two characters or fewer are compared as they are, so they match
                // none of the levels below and are copied unchanged.
                var str層 = dr["層"].ToString();

                if (str層.Length > 2)
                    str層 = str層.Substring(2);

                // Only level-1 rows feed the A and B totals, so 補助計畫金額 on deeper levels never
                // enters a sum.
                if (str層 == "1")
                {

                    if (dr["區分"].ToString() == "A補助")
                    {
                        A_Money += DBConver.ToDecimal(dr["補助計畫金額"]);
                    }
                    if (dr["區分"].ToString() == "B委辦")
                    {
                        // index_B is the 1-based input position of the first level-1 B row, or 0
                        // when there is none.
                        if (index_B < 1)
                            index_B = n;
                        B_Money += DBConver.ToDecimal(dr["補助計畫金額"]);
                    }

                }


                if (str層 == "2")
                {
                    dr["業務計畫名稱"] = "";
                }


                if (str層 == "3")
                {
                    dr["業務計畫名稱"] = "";
                    dr["工作計畫名稱"] = "";
                }


                // Level-4 rows collect each distinct 用途別 per 區分 in first-seen order. Duplicates
                // are compared before trimming, so "X " and "X" are both kept.
                if (str層 == "4")
                {
                    dr["業務計畫名稱"] = "";
                    dr["工作計畫名稱"] = "";
                    dr["分支計畫名稱"] = "";
                    if (dr["區分"].ToString() == "A補助")
                    {
                        if (!b2_all.Contains(dr["用途別"].ToString()))
                            b2_all.Add(dr["用途別"].ToString());
                    }
                    if (dr["區分"].ToString() == "B委辦")
                    {
                        if (!b5_all.Contains(dr["用途別"].ToString()))
                            b5_all.Add(dr["用途別"].ToString());
                    }

                    dr["分支計畫名稱"] = "　　" + dr["用途別"].ToString();
                }


                if (str層 == "5")
                {
                    dr["業務計畫名稱"] = "";
                    dr["分支計畫名稱"] = "";
                    dr["工作計畫名稱"] = "";
                    dr["用途別"] = "";

                }
                // n counts every input row, not just level-1 rows, so index_B is a position in the
                // whole table.
                n++;

                Export_dt.ImportRow(dr);
            }

            DataRow sum_row = Export_dt.NewRow();
            string all2 = "";
            // The separator check adds no newline while all2 is still blank, so leading entries
            // that trim to nothing add no empty lines.
            foreach (var g1 in b2_all)
            {
                if (!string.IsNullOrWhiteSpace(all2))
                    all2 += Environment.NewLine;
                all2 += g1.Trim();

            }
            if (all2.Length > 0) sum_row["業務計畫名稱"] = all2;
            // A zero or negative sum leaves the summary row's amount empty, while the total row
            // below always gets a number.
            if (A_Money > 0) sum_row["補助計畫金額"] = A_Money;
            Export_dt.Rows.InsertAt(sum_row, 0);

            //委辦列

            DataRow sum_row5 = Export_dt.NewRow();
            string all5 = "";
            foreach (var g2 in b5_all)
            {
                if (!string.IsNullOrWhiteSpace(all5))
                    all5 += Environment.NewLine;
                all5 += g2.Trim();

            }
            if (all5.Length > 0) sum_row5["業務計畫名稱"] = all5;
            if (B_Money > 0) sum_row5["補助計畫金額"] = B_Money;
            // Because of that shift, index_B is where the first level-1 B row now sits, so the B
            // summary goes right above it. Example: first B row is third in input, so n = 3 and it
            // lands at index 3. With no B rows, index_B is 0 and the B row goes above the A row.
            Export_dt.Rows.InsertAt(sum_row5, index_B);

            DataRow total_row = Export_dt.NewRow();
            total_row["業務計畫名稱"] = "總計";
            total_row["補助計畫金額"] = A_Money + B_Money;
            // Inserted last at index 0, the total ends up above the A summary row.
            Export_dt.Rows.InsertAt(total_row, 0);


            return Export_dt;
        }


        #endregion
    }
}
