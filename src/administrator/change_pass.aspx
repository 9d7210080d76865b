<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.administrator.change_pass" MasterPageFile="~/administrator/backend.Master" %>
<asp:Content ContentPlaceHolderID="Content_backend" runat="server">
    <form id="form">
        <input name="password" type="password" placeholder="New password" />
        <button type="submit">Change password</button>
        <div id="msg"></div>
    </form>
</asp:Content>
<asp:Content ContentPlaceHolderID="Script_backend" runat="server">
    <script>
        document.getElementById('form').onsubmit = function () {
            Admin.post('/eng/profile/handler', { change_pass: 1, user: '<%= HttpUtility.JavaScriptStringEncode(VQData.Extension.GetTicket().Name) %>', password: this.password.value }, function (t) {
                document.getElementById('msg').textContent = t;
            });
            return false;
        };
    </script>
</asp:Content>
