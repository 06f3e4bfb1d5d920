<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="UI.tsbReportsF.Web.FrmReport14.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>估列應付費用明細表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <div>估列日期 <asp:DropDownList ID="ddlEstimateType" runat="server"><asp:ListItem Value="0">06 月 30 日</asp:ListItem><asp:ListItem Value="1">12 月 31 日</asp:ListItem></asp:DropDownList></div>
            <div>日期別 <asp:DropDownList ID="ddlReportType" runat="server"><asp:ListItem Value="1">核准日期</asp:ListItem><asp:ListItem Value="2">過帳日期</asp:ListItem></asp:DropDownList></div>
        </asp:Panel>
        <asp:Button ID="btnExport" runat="server" Text="匯出" OnClick="btnExport_Click" />
        <input type="hidden" id="hdfDownloadToken" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
    </form>
</body>
</html>
