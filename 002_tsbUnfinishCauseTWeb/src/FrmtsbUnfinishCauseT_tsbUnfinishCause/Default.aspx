<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="tsbUnfinishCauseT.Web.FrmtsbUnfinishCauseT_tsbUnfinishCause.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>未完工原因</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            代號 <asp:TextBox ID="qrytsbAliasNo" runat="server" />
            類別 <asp:DropDownList ID="qrytsbType" runat="server">
                <asp:ListItem Value="">全部</asp:ListItem>
                <asp:ListItem Value="1">1</asp:ListItem>
                <asp:ListItem Value="2">2</asp:ListItem>
                <asp:ListItem Value="3">3</asp:ListItem>
            </asp:DropDownList>
            名稱 <asp:TextBox ID="qrytsbUfCauseName" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
            <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
        </asp:Panel>
        <input type="hidden" id="hdfMenuID" runat="server" />
        <a href="#" onclick="return openModify('add')">新增</a>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:HyperLink ID="hlkSelect" runat="server" Text="選取" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="tsbYear" HeaderText="年度" />
                <asp:BoundField DataField="tsbAliasNo" HeaderText="代號" />
                <asp:BoundField DataField="tsbUfCauseName" HeaderText="名稱" />
                <asp:BoundField DataField="tsbType" HeaderText="類別" />
                <asp:TemplateField HeaderText="建立時間"><ItemTemplate><asp:Label ID="lbltsbCreateDTime" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="tsbCreateUser" HeaderText="建立者" />
                <asp:TemplateField HeaderText="修改時間"><ItemTemplate><asp:Label ID="lbltsbModifyDTime" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="tsbModifyUser" HeaderText="修改者" />
                <asp:TemplateField><ItemTemplate>
                    <a href="#" onclick="return openModify('edit', this)">修改</a>
                    <a href="#" onclick="return openModify('view', this)">檢視</a>
                    <a href="#" onclick="return openModify('delete', this)">刪除</a>
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Panel ID="divPagination" runat="server" />
    </form>
    <iframe id="frmModify" style="width: 100%; height: 240px; border: 0"></iframe>
    <script>
        // The row's title is "tsbUfCauseNo_tsbYear"; WIN=0 on the list's address keeps the search when
        // Modify reloads the list after a save or delete.
        function openModify(status, link) {
            var url = 'Modify.aspx?MenuID=' + encodeURIComponent(document.getElementById('hdfMenuID').value)
                + (status == 'delete' ? '&formStatus=view&formStatus1=Delete' : '&formStatus=' + status);
            if (link) {
                var keys = link.closest('tr').title.split('_');
                url += '&Keys=' + encodeURIComponent(JSON.stringify({ tsbUfCauseNo: +keys[0], tsbYear: +keys[1] }));
            }
            if (location.search.indexOf('WIN') < 0) history.replaceState(null, '', location.href + '&WIN=0');
            document.getElementById('frmModify').src = url;
            return false;
        }
        (function () {
            var pager = document.getElementById('divPagination');
            var size = +pager.getAttribute('PageSize'), count = +pager.getAttribute('ItemsCount');
            for (var i = 0; i * size < count; i++) {
                var link = document.createElement(i == +pager.getAttribute('PageIndex') ? 'b' : 'a');
                var url = new URL(location.href);
                url.searchParams.delete('selectedIndex');
                url.searchParams.set('pageIndex', i);
                link.href = url;
                link.textContent = ' ' + (i + 1) + ' ';
                pager.appendChild(link);
            }
        })();
    </script>
</body>
</html>
