<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="UI.tsbReportsF.Web.FrmReport11.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>補(捐)助傳票明細表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <div>是否審核 <asp:DropDownList ID="ddltsbIsAudit" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="Y">是</asp:ListItem><asp:ListItem Value="N">否</asp:ListItem></asp:DropDownList></div>
        </asp:Panel>
        <asp:Button ID="btnExport" runat="server" Text="匯出" OnClick="btnExport_Click" />
        <input type="hidden" id="hdfDownloadToken" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
    </form>
</body>
</html>
