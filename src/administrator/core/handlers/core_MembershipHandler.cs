/*
 * Serves admin requests for roles and users. ProcessRequest checks a fixed series of request
 * parameters and runs every block whose parameter is non-empty, so one request can run several
 * actions and write several responses. Each action opens its own BusinessLayer, runs its query or
 * change, disposes it, and then writes either a plain word ("Success", "Exist") or a dictionary or
 * list passed to RenderWrite. Usernames and emails are stored encrypted: writes encrypt them with
 * Encrypt(true), reads decrypt them with Decrypt(true), and lookups encrypt the input so it can be
 * compared with stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using System.Reflection;
using VQData;
using VQModel;
using BRARALOR.administrator.common;

 
namespace BRARALOR.administrator.core.handlers
{    
    public class core_MembershipHandler : IHttpHandler, System.Web.Routing.IRouteHandler
    {
        private System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        public void ProcessRequest(HttpContext context)
        {
            // Any exception writes its message to the response and is then rethrown, so the client
            // may get that text after output from blocks that already ran.
            try
            {
                var isAdd_Role = context.Request["add_role"];
                if (!string.IsNullOrEmpty(isAdd_Role))
                {
                    var _business = new BusinessLayer<CoreModelDataContext>();
                    var role = _business.Deserialize<core_role>(isAdd_Role);
                    // The form sends modules as an array, but the role stores them as one
                    // comma-joined string. For example, ["news","users"] becomes "news,users", and
                    // a missing array becomes an empty string, which RenderArray later reads as no
                    // module checked.
                    if (role.module_array != null)   role.module = String.Join(",", role.module_array);
                    else role.module = string.Empty;
                    _business.InsertOrUpdate<core_role>(role);
                    _business.Dispose();
                    context.Response.Write("Success");
                }

                var isView_Role = context.Request["view_role"];
                if (!string.IsNullOrEmpty(isView_Role))
                {
                    var Id = context.Request["Id"];
                    RenderRoles(Id);
                }

                var isList_Role = context.Request["list_role"];
                if (!string.IsNullOrEmpty(isList_Role))
                {
                    RenderListRoles();
                }

                var isDelete_Role = context.Request["delete_role"];
                if (!string.IsNullOrEmpty(isDelete_Role))
                {
                    var _business = new BusinessLayer<CoreModelDataContext>();
                    // After the delete, the updated role list is written so the client can redraw
                    // without a second request.
                    _business.Delete<core_role>(isDelete_Role);
                    _business.Dispose();
                    RenderListRoles();
                }

                var isAdd_User = context.Request["add_user"];
                if (!string.IsNullOrEmpty(isAdd_User))
                {
                    var _business = new BusinessLayer<CoreModelDataContext>();
                    var model = new
                    {
                        user = _business.Deserialize<core_user>(isAdd_User)
                    };
                    // Username and email are encrypted before the duplicate check below, because
                    // that check compares them with stored encrypted values.
                    model.user.username = model.user.username.Encrypt(true);
                    // The user form gets no password back, so an empty one keeps the stored password.
                    if (string.IsNullOrEmpty(model.user.password) && model.user.user_id > 0)
                        model.user.password = _business.Get<core_user>(u => u.user_id == model.user.user_id).password;
                    else
                        model.user.password = model.user.password.Encrypt(true);
                    model.user.email = model.user.email.Encrypt(true);
                    // Null flags default to false, so a missing checkbox saves the user as not
                    // admin or inactive.
                    if (model.user.isadmin != null)
                        model.user.isadmin = Convert.ToBoolean(model.user.isadmin);
                    else
                        model.user.isadmin = false;

                    if (model.user.active != null)
                        model.user.active = Convert.ToBoolean(model.user.active);
                    else
                        model.user.active = false;

                    // Finds every user who already has the same encrypted email or the same
                    // encrypted username.
                    IQueryable<core_user> user = _business.List<core_user>().Where(u => u.email.Equals(model.user.email) || u.username.Equals(model.user.username));
                    if (user.Any())
                    {
                        // A match is a conflict only when it belongs to another user_id. Editing
                        // user 7 with an unchanged email matches only row 7 and saves. A new user
                        // (id 0) whose email matches row 7 gets "Exist" and is not saved.
                        if (user.Any(u => !u.user_id.Equals(model.user.user_id)))
                        {
                            _business.Dispose();
                            context.Response.Write("Exist");
                        }
                        else
                        {
                            _business.InsertOrUpdate<core_user>(model.user);
                            _business.Dispose();
                            context.Response.Write("Success");
                        }
                    }
                    else
                    {
                        _business.InsertOrUpdate<core_user>(model.user);
                        _business.Dispose();
                        context.Response.Write("Success");
                    }
                }

                var isView_User = context.Request["view_user"];
                if (!string.IsNullOrEmpty(isView_User))
                {
                    var Id = context.Request["Id"];
                    RenderUsers(Id);
                }

                var isList_User = context.Request["list_user"];
                if (!string.IsNullOrEmpty(isList_User))
                {
                    var page = context.Request["page"];
                    // Pages hold 20 users, and the page number is 1-based, as RenderListUsers
                    // expects.
                    RenderListUsers(Convert.ToInt32(page), 20);
                }

                var isView_Code = context.Request["view_code"];
                if (!string.IsNullOrEmpty(isView_Code))
                {
                    ViewCode();
                }

                var isCode = context.Request["code"];
                if (!string.IsNullOrEmpty(isCode))
                {
                    RenderCode(isCode);
                }

                var isSearch = context.Request["search"];
                if (!string.IsNullOrEmpty(isSearch))
                {
                    var keyword       = context.Request["keyword"];
                    RenderSearch(keyword);
                }

                var isLockUnLock = context.Request["lockunlock_user"];
                if (!string.IsNullOrEmpty(isLockUnLock))
                {
                    var _business = new BusinessLayer<CoreModelDataContext>();
                    // Passes the id and the column name "active" to LockUnLock, then returns the
                    // refreshed page so the list shows the new state.
                    _business.LockUnLock<core_user>(isLockUnLock,"active");
                    _business.Dispose();

                    var page = context.Request["page"];
                    RenderListUsers(Convert.ToInt32(page),20);
                }

                var isDelete_User = context.Request["delete_user"];
                if (!string.IsNullOrEmpty(isDelete_User))
                {
                    var _business = new BusinessLayer<CoreModelDataContext>();
                    _business.Delete<core_user>(isDelete_User);
                    _business.Dispose();

                    var page = context.Request["page"];
                    // Like lock and delete, this re-renders the page the client was on, using the
                    // same 20-row page size.
                    RenderListUsers(Convert.ToInt32(page),20);
                } 
            }
            catch (Exception ex)
            {
                context.Response.Write(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Lists users by the value in their options column. The special code "All" skips the
        /// filter and returns every user. Any other code must equal the trimmed options value
        /// exactly.
        /// </summary>
        private void RenderCode(string code)
        {
            var model = new
            {
                code= code.Trim(),
            };
            var json = new Dictionary<string, object>();

            //render result
            var _business  = new BusinessLayer<CoreModelDataContext>();

            var result = _business.List<core_user>();

            // Both sides are trimmed, so stray spaces in the stored options or the request do not
            // stop a match.
            if(!model.code.Equals("All")) result = result.Where(c=>c.options.Trim().Equals(model.code));

            // The projection decrypts username and email and reports options under the name
            // "code". The role name and modules come from the linked core_role.
            var list = result.Select(u=> new
            {
                user_id     = u.user_id,
                role_id     = u.role_id,
                role_name = u.core_role.name,
                module = u.core_role.module,
                username = u.username.Decrypt(true),
                code = u.options,
                email = u.email.Decrypt(true),
                startdate = u.startdate,
                isadmin = u.isadmin,
                active = u.active
            }).ToList();
            json.Add("list", list);
            _business.Dispose();
            _business.RenderWrite(json);
        }
        /// <summary>
        /// The keyword is trimmed and encrypted, then compared for equality with the stored
        /// encrypted username only. Only an exact full username finds a user; partial text or an
        /// email address returns an empty list.
        /// </summary>
        private void RenderSearch(string keyword)
        {
            var model = new
            {
                
                keyword = keyword.Trim().Encrypt(true),
            };

            var json = new Dictionary<string, object>();

            //render result
            var _business = new BusinessLayer<CoreModelDataContext>();
            var result = _business.List<core_user>().Where(u => u.username.Equals(model.keyword));
            var list = result.Select(u => new
            {
                user_id = u.user_id,
                role_id = u.role_id,
                role_name = u.core_role.name,
                module = u.core_role.module,
                username = u.username.Decrypt(true),
                email = u.email.Decrypt(true),
                startdate = u.startdate,
                isadmin = u.isadmin,
                code = u.options,
                active = u.active
            }).ToList();
            json.Add("list", list);
            _business.Dispose();
            _business.RenderWrite(json);
            
        }
        /// <summary>
        /// Reads code and title pairs from eng_code through the English data context. The bare list
        /// is written without the "list" key the other actions use.
        /// </summary>
        private void ViewCode()
        {
            var _business         = new BusinessLayer<EnglishModelDataContext>();
            var result = _business.List<eng_code>().Select(c => new { code=c.code,title=c.title }).ToList();
            _business.Dispose();
            _business.RenderWrite(result);
        }
        /// <summary>
        /// Writes the role's fields plus the full module list, with the role's own modules marked
        /// as checked.
        /// </summary>
        private void RenderRoles(object Id)
        {
            var model = new
            {
                Id = Id
            };
            string[] module_array = null;
            var json = new Dictionary<string, object>();
            var _business         = new BusinessLayer<CoreModelDataContext>();
            var role       = _business.Get<core_role>(r=>r.role_id.Equals(model.Id),e=>new {
                role_id   = e.role_id,
                name      = e.name,
                module    = e.module
            });
            if(role!=null)
            {
                json.Add("role", role);
                // The role comes back as an anonymous projection, so its module string is read by
                // property name through GetValue and split on commas.
                if(_business.GetValue(role, "module")!=null)
                    module_array = _business.GetValue(role, "module").ToString().Split(',');
            }
            
            //render module
            var module = RenderArray(module_array);
            json.Add("module", module);
            _business.Dispose();
            _business.RenderWrite(json);
            
        }
        private void RenderListRoles()
        {
            var json = new Dictionary<string,object>();
            var _business = new BusinessLayer<CoreModelDataContext>();
            var result = _business.List<core_role>().Select(r => new
            {
                role_id    = r.role_id,
                name       = r.name,
                module     = r.module

            }).ToList();
            json.Add("list", result);
            _business.Dispose();
            _business.RenderWrite(json);

        }
        /// <summary>
        /// Builds one entry per module returned by ReadXML.Modules, with id, title, parent and
        /// check keys. The name and title are read by reflection, so each module item must expose
        /// public "name" and "title" properties.
        /// </summary>
        private object RenderArray(string[] module_array)
        {
            var result = new List<object>();
            var list = ReadXML.Modules();
            foreach (var item in list)
            {
                var data       = new Dictionary<string,object>();
                object name   = null;
                object title  = null;
                object parent = null;
                var isCheck    = false;

                Type xmlType = item.GetType();
                PropertyInfo xmlItemName = xmlType.GetProperty("name");
                name = xmlItemName.GetValue(item, null);

                PropertyInfo xmlTitle = xmlType.GetProperty("title");
                title = xmlTitle.GetValue(item, null);
                // An entry is checked only when its name exactly matches one of the role's split
                // module names. "parent" is always written as null.
                if (module_array != null && module_array.Contains(name))
                    isCheck = true;

                data.Add("id", name);
                data.Add("title", title);
                data.Add("parent", parent);
                data.Add("check", isCheck);
                result.Add(data);
            }
            return result;
        }
        /// <summary>
        /// Writes one user's decrypted fields together with the role choices for an edit form.
        /// </summary>
        private void RenderUsers(object Id)
        {
            var model = new
            {
                Id         = Id
            };
            object id      = null;
            var json = new Dictionary<string, object>();

            //render result
            var _business         = new BusinessLayer<CoreModelDataContext>();
            var user              = _business.Get<core_user>(u=>u.user_id.Equals(model.Id), e=>new {
                user_id   = e.user_id,
                role_id   = e.role_id,
                username  = e.username.Decrypt(true),
                email     = e.email.Decrypt(true),
                startdate = e.startdate,
                options   = e.options,
                isadmin   = e.isadmin,
                active    = e.active
            });
            if (user != null)
            {
                json.Add("user", user);
                // The user's role_id, read by name from the anonymous projection, becomes the
                // default selection in the role list. When no user is found it stays null, so no
                // role is preselected.
                if(_business.GetValue(user,"role_id")!=null)
                    id = _business.GetValue(user, "role_id");
            }

            // Builds the role choices with role_id as the value and name as the text, over all
            // roles because Criteria is null.
            var role = _business.RenderArray<core_role>(FieldArray:"role_id"
                                                       ,TextField :"name"
                                                       ,Criteria: null
                                                       ,DefaultValue:new List<object> { id });
            json.Add("role", role);
            _business.Dispose();
            _business.RenderWrite(json);
        }
        private void RenderListUsers(int? curentPage, int? pageSize)
        {
            var json = new Dictionary<string,object>();
            var _business         = new BusinessLayer<CoreModelDataContext>();
            var result            = _business.List<core_user>();
            
            // The total is counted over every user before paging, so totalPage reflects the whole
            // table and not just the current slice.
            var totalRows         = result.Count();
            
            // "code" and "options" both carry the options column, so client code that reads either
            // name gets the same value.
            var list              = result.Select(u=> new
            {
                user_id     = u.user_id,
                role_id     = u.role_id,
                role_name = u.core_role.name,
                module = u.core_role.module,
                username    = u.username.Decrypt(true),
                code        = u.options,
                email       = u.email.Decrypt(true),
                startdate   = u.startdate,
                isadmin     = u.isadmin,
                options     = u.options,
                active      = u.active
            })
            
            .Skip((curentPage.Value - 1) * pageSize.Value)
            .Take(pageSize.Value)
            .ToList();

            // Rounds up to whole pages. For example, 45 rows give 45 / 20 = 2 with remainder 5, so
            // 3 pages. 40 rows divide evenly, so 2 pages.
            var totalPage = totalRows % pageSize == 0 ? totalRows / pageSize : (totalRows / pageSize) + 1;
            json.Add("list", list);
            json.Add("totalPage", totalPage);
            _business.Dispose();
            _business.RenderWrite(json);
        }
        /// <summary>
        /// The route handler hands back this same instance to process the request.
        /// </summary>
        public IHttpHandler GetHttpHandler(System.Web.Routing.RequestContext requestContext)
        {
            return this;
        }
        /// <summary>
        /// Returning false tells ASP.NET not to reuse this instance for another request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
        
    }
}
