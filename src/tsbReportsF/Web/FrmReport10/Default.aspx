<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="UI.tsbReportsF.Web.FrmReport10.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>受捐助單位撥款彙總表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <div>季別 <asp:DropDownList ID="ddlSeasonType" runat="server" /></div>
            <div>動支編號 <asp:DropDownList ID="ddlisExchNo" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:DropDownList></div>
            <div>是否審核 <asp:DropDownList ID="ddltsbIsAudit" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:DropDownList></div>
        </asp:Panel>
        <asp:Button ID="btnExport" runat="server" Text="匯出" OnClick="btnExport_Click" />
        <input type="hidden" id="hdfDownloadToken" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
    </form>
</body>
</html>
