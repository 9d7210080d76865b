<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.classroomdetail" MasterPageFile="~/eng/site.Master" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <h1>Khai giảng</h1>
    <asp:Repeater ID="rptClassroom" runat="server">
        <ItemTemplate>
            <div data-id="<%# Eval("id") %>">
                <h3><%# Eval("title") %> (<%# Eval("code") %>)</h3>
                <p><%# Eval("createdate") %> - <%# Eval("enddate") %></p>
                <div><%# Eval("contents") %></div></div>
        </ItemTemplate>
    </asp:Repeater>
    <h2>Sign up</h2>
    <p><select id="classroom_id"><asp:Literal ID="ltrOption" runat="server" /></select></p>
    <p>Full name <input id="fullname" /></p>
    <p>Phone <input id="phone" /></p>
    <p>E-mail <input id="email" /></p>
    <p>Message <textarea id="contents"></textarea></p>
    <p><button type="button" onclick="signUp()">Send</button> <span id="result"></span></p>
</asp:Content>
<asp:Content ContentPlaceHolderID="script" runat="server">
<script>
function signUp() {
    function v(id) { return document.getElementById(id).value; }
    var data = { register_id: 0, classroom_id: parseInt(v('classroom_id'), 10), fullname: v('fullname'), phone: v('phone'),
        email: v('email'), contents: v('contents'), date: new Date().toISOString(), status: '', active: true };
    var x = new XMLHttpRequest();
    x.open('POST', '/admin/english/classroom/handler');
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.onload = function () { document.getElementById('result').textContent = x.responseText; };
    x.send('add_register=' + encodeURIComponent(JSON.stringify(data)));
}
</script>
</asp:Content>
