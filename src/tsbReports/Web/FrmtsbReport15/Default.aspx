<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="UI.tsbReports.Web.FrmtsbReport15.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>動支傳票明細表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <div>年度 <asp:DropDownList ID="ddlYear" runat="server" /></div>
            <div>組室別 <asp:DropDownList ID="ddlcodDepartName" runat="server" DataTextField="dptName" DataValueField="dptCode" /></div>
            <div>傳票日期 <asp:TextBox ID="txtDateStart" runat="server" /> <asp:Label ID="lblMonth" runat="server" Text="~" /> <asp:TextBox ID="txtDateEnd" runat="server" /></div>
            <div>是否審核 <asp:DropDownList ID="ddltsbIsAudit" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:DropDownList></div>
            <div>計畫科目 <asp:DropDownList ID="ddltsbPlanCode" runat="server" DataTextField="plnPlanName" DataValueField="plnPlanCode" /></div>
            <div>用途別 <asp:DropDownList ID="ddlOutlayCode" runat="server" DataTextField="oulOutlayName" DataValueField="oulOutlayCode" /></div>
            <div>債權人或支付對象 <asp:TextBox ID="txttsbPayeeName" runat="server" /></div>
            <div>委辦補助名稱 <asp:TextBox ID="txttsbTrustSubsidyName" runat="server" /></div>
        </asp:Panel>
        <asp:Button ID="btnExport" runat="server" Text="匯出" OnClick="btnExport_Click" />
        <input type="hidden" id="hdfDownloadToken" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
    </form>
</body>
</html>
