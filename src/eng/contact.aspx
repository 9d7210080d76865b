<%@ Page Language="C#" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <h1>Liên hệ</h1>
    <p>Full name <input id="fullname" /></p>
    <p>E-mail <input id="email" /></p>
    <p>Phone <input id="phone" /></p>
    <p>Address <input id="address" /></p>
    <p>Message <textarea id="contents"></textarea></p>
    <p><button type="button" onclick="sendContact()">Send</button> <span id="result"></span></p>
</asp:Content>
<asp:Content ContentPlaceHolderID="script" runat="server">
<script>
function sendContact() {
    function v(id) { return document.getElementById(id).value; }
    var data = { contact_id: 0, fullname: v('fullname'), email: v('email'), phone: v('phone'), address: v('address'),
        contents: v('contents'), datecontact: new Date().toISOString(), reply: false, active: true };
    var x = new XMLHttpRequest();
    x.open('POST', '/admin/contact/handler');
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { document.getElementById('result').textContent = x.responseText; };
    x.send('add_contact=' + encodeURIComponent(JSON.stringify(data)));
}
</script>
</asp:Content>
