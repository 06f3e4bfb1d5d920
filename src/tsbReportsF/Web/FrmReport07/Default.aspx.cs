/*
 * Exports a Report07 query for the default year as an .xls download. Page_Load fills the type
 * drop-down once. The click handler passes the chosen type to SelectData and puts a labelled row
 * at the top. It then blanks the plan-name cell on rows that name a subsidised or agency body,
 * echoes the hidden download token as a cookie and hands the table to ShowExcel.
 */
using System;
using System.Data;
using MyLibrary;
using ExcelHelper;
using System.Web;

using DB.tsbReportsF.DAT;
using ShareFunc;
namespace UI.tsbReportsF.Web.FrmReport07
{
    public partial class Default : Core.BaseForm.basePage
    {
        #region "PreRender"

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlExportType.Items.Clear();
                ddlExportType.Items.Add(new System.Web.UI.WebControls.ListItem("未申請", "1"));
                ddlExportType.Items.Add(new System.Web.UI.WebControls.ListItem("審計部已核准", "2"));
            }
        }
        #endregion
        #region "EventControls"

        protected void btnExport_Click(System.Object sender, System.EventArgs e)
        {
            string type = "1";

            type = ddlExportType.SelectedItem.Value;
            Report07 work = new Report07();
            DataTable result = work.SelectData(DefYear, type);

            // The prepended row has an empty 受補助或代辦機關名稱 cell, so the loop below keeps its name. It
            // is also the only row given a 年度 value.
            DataRow row = result.NewRow();
            row["工作計畫名稱及編號"] = "範例機關";
            result.Rows.InsertAt(row, 0);
            string fileName = "tsbReport07CE";

            result.Columns.Add("年度", typeof(int));
            result.Rows[0]["年度"] = DefYear;

            foreach (DataRow dr in result.Rows)
            {
                if (!string.IsNullOrEmpty(dr["受補助或代辦機關名稱"].ToString()))
                {
                    dr["工作計畫名稱及編號"] = "";
                }
            }
            
            Response.AppendCookie(new HttpCookie("hdfDownloadToken",hdfDownloadToken.Value));

            ExcelHelper.ShowExcelObj.ShowExcel(result, fileName + ".xls", null, true, null, true, null, 1, 0, "1", null, null, null);

        }
        #endregion
    }
}
