<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Modify.aspx.cs" Inherits="tsbUnfinishCauseT.Web.FrmtsbUnfinishCauseT_tsbUnfinishCause.Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>未完工原因</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:FormView ID="FormView1" runat="server" OnDataBound="FormView1_DataBound">
            <ItemTemplate>
                <asp:HiddenField ID="hdftsbUfCauseNo" runat="server" Value='<%# Eval("tsbUfCauseNo") %>' />
                <asp:HiddenField ID="hdftsbCreateDTime" runat="server" Value='<%# Eval("tsbCreateDTime") %>' />
                <asp:HiddenField ID="hdftsbCreateUser" runat="server" Value='<%# Eval("tsbCreateUser") %>' />
                年度 <asp:Label ID="labtsbYear" runat="server" Text='<%# Eval("tsbYear") %>' /><br />
                代號 <asp:TextBox ID="txttsbAliasNo" runat="server" Text='<%# Eval("tsbAliasNo") %>' /><br />
                名稱 <asp:TextBox ID="txttsbUfCauseName" runat="server" Text='<%# Eval("tsbUfCauseName") %>' /><br />
                類別 <asp:DropDownList ID="ddltsbType" runat="server">
                    <asp:ListItem Value="1">1</asp:ListItem>
                    <asp:ListItem Value="2">2</asp:ListItem>
                    <asp:ListItem Value="3">3</asp:ListItem>
                </asp:DropDownList>
            </ItemTemplate>
        </asp:FormView>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnDelete" runat="server" Text="刪除" OnClick="btnDel_Click" />
            <asp:Button ID="btnSave" runat="server" Text="儲存" OnClick="btnSave_Click" />
            <asp:Button ID="btnClose" runat="server" Text="關閉" OnClientClick="location.href = 'about:blank'; return false;" />
        </asp:Panel>
    </form>
</body>
</html>
