<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.configs.configs" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <table border="1" id="list"></table>
        <button type="submit">Save</button>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        var h = '/admin/configs/handler', f = document.getElementById('form');
        Admin.json(h, { list_config: 1 }, function (d) {
            document.getElementById('list').innerHTML = d.list.map(function (c) {
                return '<tr><th>' + Admin.esc(c.config_key) + '</th><td><input name="' + Admin.esc(c.config_key) + '" value="' + Admin.esc(c.config_value) + '" /></td></tr>';
            }).join('');
        });
        f.onsubmit = function () {
            for (var i = 0; i < f.elements.length; i++) {
                var e = f.elements[i];
                if (e.name && e.value != e.defaultValue) Admin.post(h, { add_config: JSON.stringify({ config_key: e.name, config_value: e.value }) }, function (t) { alert(t); });
                e.defaultValue = e.value;
            }
            return false;
        };
    </script>
</asp:Content>
