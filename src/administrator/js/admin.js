/* admin.js: the one shared script of the admin pages (plain JS). Each page configures it in Script_backend:
   Admin.list({ handler: '/admin/faq/handler', name: 'faq', base: '/admin/faq', fields: ['question', 'fullname'] })
     POSTs list_faq=1&page=1 and shows a table of the fields in #list, each row with view/edit links (base/view/id,
     base/edit/id), a lock button (lockunlock_faq=id&page=p) and a delete button (delete_faq=id&page=p); the returned
     {list, totalPage} is shown again, with page links when totalPage is there. Options: key (id field, default
     name + '_id'), el (default 'list'), params (list request, default {list_<name>: 1}), html (fields shown as HTML),
     view: false / lock: false / actions: false (no view link / lock button / links and buttons). Returns {load(params)} (search...).
   Admin.form({ handler, name, id: <%= Id %>, base, selects: { category_id: 'category' }, checks: { tag_array: 'tag_checkbox' } })
     POSTs view_faq=1&Id=id, fills the inputs of #form named after the fields of data[name],
     <select name=S> from data[selects[S]] and <span id=C> with checkboxes name=C from data[checks[C]] ({id,title,check});
     on submit POSTs add_faq = JSON of the item overlaid with the inputs (key = id; single checkboxes true/false,
     *_array and *_array_id checkboxes as arrays, number inputs as numbers (empty as 0), numeric selects as numbers, empty selects as null), then goes to base.
     Options: key, form (default 'form').
   Admin.view({ handler, name, id, base }) shows the fields of data[name] in #view.
   Admin.post(url, params, cb) -> cb(responseText), or an alert when the request fails; Admin.json(url, params, cb) -> cb(parsed response);
   Admin.id() -> the number ending the URL (0 if none). */
var Admin = {
    post: function (url, params, cb) {
        var x = new XMLHttpRequest(), q = [];
        for (var k in params) q.push(encodeURIComponent(k) + '=' + encodeURIComponent(params[k]));
        x.open('POST', url, true);
        x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.onload = function () { if (x.status != 200) alert('Error ' + x.status); else if (cb) cb(x.responseText); };
        x.send(q.join('&'));
    },
    json: function (url, params, cb) { Admin.post(url, params, function (t) { cb(JSON.parse(t)); }); },
    id: function () { var m = location.pathname.match(/\/(\d+)\/?$/); return m ? +m[1] : 0; },
    esc: function (v) { return v == null ? '' : String(v).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/"/g, '&quot;'); },
    list: function (o) {
        var el = document.getElementById(o.el || 'list'), key = o.key || o.name + '_id', html = o.html || [], page = 1;
        var params = o.params || {}; if (!o.params) params['list_' + o.name] = 1;
        function render(d) {
            var s = '<table border="1"><tr><th>' + o.fields.join('</th><th>') + '</th>' + (o.actions === false ? '' : '<th></th>') + '</tr>';
            (d.list || d).forEach(function (r) {
                var id = Admin.esc(r[key]);
                s += '<tr>';
                o.fields.forEach(function (f) { s += '<td>' + (html.indexOf(f) < 0 ? Admin.esc(r[f]) : r[f]) + '</td>'; });
                if (o.actions !== false) s += '<td>' + (o.view === false ? '' : '<a href="' + o.base + '/view/' + id + '">View</a> ') + '<a href="' + o.base + '/edit/' + id + '">Edit</a>'
                    + (o.lock === false ? '' : ' <button type="button" data-a="lockunlock" data-id="' + id + '">' + (r.active ? 'Lock' : 'Unlock') + '</button>')
                    + ' <button type="button" data-a="delete" data-id="' + id + '">Delete</button></td>';
                s += '</tr>';
            });
            s += '</table>';
            for (var i = 1; i <= (d.totalPage || 0); i++) s += ' <a href="#" data-p="' + i + '">' + (i == page ? '[' + i + ']' : i) + '</a>';
            el.innerHTML = s;
        }
        function load(p) { Admin.json(o.handler, p, render); }
        el.onclick = function (e) {
            var t = e.target, a = t.getAttribute('data-a'), p = t.getAttribute('data-p'), q = {};
            if (p) { e.preventDefault(); for (var k in params) q[k] = params[k]; page = +p; }
            else if (a && (a == 'lockunlock' || confirm('Delete?'))) q[a + '_' + o.name] = t.getAttribute('data-id');
            else return;
            q.page = page;
            load(q);
        };
        var q = { page: 1 }; for (var k in params) q[k] = params[k];
        load(q);
        return { load: load };
    },
    form: function (o) {
        var f = document.getElementById(o.form || 'form'), item = {}, q = { Id: o.id };
        q['view_' + o.name] = 1;
        Admin.json(o.handler, q, function (d) {
            item = d[o.name] || {};
            for (var s in o.selects || {}) (d[o.selects[s]] || []).forEach(function (a) { f.elements[s].add(new Option(a.title, a.id, false, a.check)); });
            for (var c in o.checks || {}) document.getElementById(c).innerHTML = (d[o.checks[c]] || []).map(function (a) {
                return '<label><input type="checkbox" name="' + c + '" value="' + Admin.esc(a.id) + '"' + (a.check ? ' checked' : '') + '> ' + Admin.esc(a.title) + '</label> ';
            }).join('');
            for (var i = 0; i < f.elements.length; i++) {
                var e = f.elements[i], v = item[e.name];
                if (v == null) continue;
                if (e.type == 'checkbox') e.checked = !!v; else e.value = v;
            }
        });
        f.onsubmit = function () {
            var r = {}, a = {};
            for (var k in item) r[k] = item[k];
            for (var i = 0; i < f.elements.length; i++) {
                var e = f.elements[i], n = e.name, v = e.value;
                if (!n) continue;
                if (/_array(_id)?$/.test(n)) { if (!(r[n] instanceof Array)) r[n] = []; if (e.checked) r[n].push(v); }
                else r[n] = e.type == 'checkbox' ? e.checked : e.type == 'number' ? +v : e.tagName != 'SELECT' ? v
                    : v === '' ? null : /^-?\d+$/.test(v) ? +v : v;
            }
            r[o.key || o.name + '_id'] = +o.id;
            a['add_' + o.name] = JSON.stringify(r);
            Admin.post(o.handler, a, function (t) { alert(t); if (o.base && !/Exist|Error/.test(t)) location.href = o.base; });
            return false;
        };
    },
    view: function (o) {
        var q = { Id: o.id }; q['view_' + o.name] = 1;
        Admin.json(o.handler, q, function (d) {
            var it = d[o.name] || {}, s = '<table border="1">';
            for (var k in it) s += '<tr><th>' + k + '</th><td>' + Admin.esc(it[k]) + '</td></tr>';
            document.getElementById(o.el || 'view').innerHTML = s + '</table>' + (o.base ? '<a href="' + o.base + '/edit/' + o.id + '">Edit</a>' : '');
        });
    }
};
