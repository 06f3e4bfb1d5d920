<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="UI.tsbReports.Web.FrmtsbReport17.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>核定明細表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <div>年度 <asp:DropDownList ID="ddlYear" runat="server" /></div>
            <div>組室別 <asp:DropDownList ID="ddlcodDepartName" runat="server" /></div>
            <div>核定日期 <asp:TextBox ID="txtDateStart" runat="server" /> <asp:Label ID="lblMonth" runat="server" Text="~" /> <asp:TextBox ID="txtDateEnd" runat="server" /></div>
            <div>計畫科目 <asp:DropDownList ID="ddltsbPlanCode" runat="server" /> <asp:TextBox ID="txtPlanCode" runat="server" /></div>
            <div>用途別 <asp:DropDownList ID="ddlOutlayCode" runat="server" /></div>
            <div>文號 <asp:TextBox ID="txttsbWordNum" runat="server" /></div>
        </asp:Panel>
        <asp:Button ID="btnExport" runat="server" Text="匯出" OnClick="btnExport_Click" />
        <input type="hidden" id="hdfDownloadToken" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
    </form>
</body>
</html>
