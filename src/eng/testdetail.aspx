<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRARALOR.eng.testdetail" MasterPageFile="~/eng/site.Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="content" runat="server">
    <h1><asp:Literal ID="ltrDethi" runat="server" /></h1>
    <audio id="player" controls></audio>
    <div id="listen"></div>
    <div id="read"></div>
    <button type="button" onclick="mark()">Submit</button>
    <p id="score"></p>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="script" runat="server">
    <script>
        var testId = <%= Id %>, user = '<%= HttpUtility.JavaScriptStringEncode(user) %>', ids = [], media = [], track = 0;
        function post(url, data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', url);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { done(x.responseText); };
            x.send(data);
        }
        function show(box, parts) {
            var html = '';
            for (var i = 0; i < parts.length; i++) {
                html += '<h2>' + parts[i].title + '</h2><p>' + parts[i].description + '</p>';
                for (var j = 0; j < parts[i].question.length; j++) {
                    var q = parts[i].question[j];
                    ids.push(q.question_id);
                    html += '<div id="q' + q.question_id + '"><b>' + ids.length + '.</b> ';
                    if (q.description) html += '<p>' + q.description + '</p>';
                    if (q.images) html += '<img src="' + q.images + '" alt="" />';
                    html += q.question
                        + '<button type="button" onclick="sendError(\'' + q.question_id + '\')">Report error</button> '
                        + '<button type="button" onclick="explain(\'' + q.question_id + '\')">Explanation</button>'
                        + '<p class="explain"></p><p class="result"></p></div>';
                }
            }
            document.getElementById(box).innerHTML = html;
        }
        function answer(box) {
            var input = box.querySelector('input:checked') || box.querySelector('input[type=text], select, textarea');
            return input ? input.value.trim().toLowerCase() : '';
        }
        function mark() {
            var list = [];
            for (var i = 0; i < ids.length; i++) list.push({ question_id: ids[i], answer: answer(document.getElementById('q' + ids[i])) });
            post('/eng/test/handler', 'showresult=' + encodeURIComponent(JSON.stringify(list)) + '&Id=' + testId, function (text) {
                var result = JSON.parse(text), correct = 0;
                for (var i = 0; i < result.length; i++) {
                    var r = result[i];
                    if (r.result == 'True') correct++;
                    document.getElementById('q' + r.question_id).querySelector('.result').innerHTML = r.result == 'True' ? 'Correct' : 'Wrong, the answer is ' + r.answer;
                }
                var point = result.length ? Math.round(990 * correct / result.length) : 0;
                document.getElementById('score').innerHTML = correct + ' / ' + result.length + ' correct, ' + point + ' points';
                if (user) post('/eng/test/handler', 'saveresult=1&Id=' + testId + '&user=' + encodeURIComponent(user) + '&point=' + point, function (text) {
                    document.getElementById('score').innerHTML += ' ' + text;
                });
            });
        }
        function sendError(id) {
            var text = prompt('What is wrong with this question?');
            if (text) post('/eng/test/handler', 'sendError=1&qError=' + encodeURIComponent(id) + '&qValue=' + encodeURIComponent(text), function (reply) { alert(reply); });
        }
        function explain(id) {
            post('/eng/test/handler', 'viewExplain=1&qId=' + encodeURIComponent(id), function (text) {
                document.getElementById('q' + id).querySelector('.explain').innerHTML = text;
            });
        }
        function play() {
            var player = document.getElementById('player');
            if (track < media.length) { player.src = media[track++].mp3; player.play().catch(function () { }); }
        }
        document.getElementById('player').onended = play;
        document.getElementById('player').onerror = play;
        post('/eng/test/handler', 'view_test_listen=1&Id=' + testId, function (text) {
            var data = JSON.parse(text);
            media = data.media;
            show('listen', data.listen);
            if (media.length) document.getElementById('player').src = media[track++].mp3;
            post('/eng/test/handler', 'view_test_read=1&Id=' + testId, function (text) { show('read', JSON.parse(text).read); });
        });
    </script>
</asp:Content>
