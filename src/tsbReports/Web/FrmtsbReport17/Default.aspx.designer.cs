namespace UI.tsbReports.Web.FrmtsbReport17
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnlSearch;
        protected global::System.Web.UI.WebControls.DropDownList ddlYear;
        protected global::System.Web.UI.WebControls.DropDownList ddlcodDepartName;
        protected global::System.Web.UI.WebControls.TextBox txtDateStart;
        protected global::System.Web.UI.WebControls.Label lblMonth;
        protected global::System.Web.UI.WebControls.TextBox txtDateEnd;
        protected global::System.Web.UI.WebControls.DropDownList ddltsbPlanCode;
        protected global::System.Web.UI.WebControls.TextBox txtPlanCode;
        protected global::System.Web.UI.WebControls.DropDownList ddlOutlayCode;
        protected global::System.Web.UI.WebControls.TextBox txttsbWordNum;
        protected global::System.Web.UI.WebControls.Button btnExport;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfDownloadToken;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfMenuID;
    }
}
