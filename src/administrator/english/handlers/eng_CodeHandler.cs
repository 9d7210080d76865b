/*
 * Serves the admin member-code screen. ProcessRequest tests each request flag in turn, and every
 * action opens its own BusinessLayer on EnglishModelDataContext and disposes it afterwards. Add
 * answers with the plain word Success. View and list write a dictionary through RenderWrite, and
 * delete removes the row and then writes the refreshed list so the page can redraw from that one
 * reply. The flags are not exclusive, so several in one request all run and their outputs follow
 * one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;

namespace BRARALOR.administrator.english.handlers
{
    /// <summary>
    /// Member codes (eng_code, keyed by code): add, view, list, delete. No active column, so no lock/unlock.
    /// </summary>
    public class eng_CodeHandler : IHttpHandler, IRouteHandler
    {
        #region Request
        public void ProcessRequest(HttpContext context)
        {
            var add_code = context.Request["add_code"];
            if (!String.IsNullOrEmpty(add_code))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // The add_code value goes to InsertOrUpdate unparsed; that call decides between
                // insert and update.
                layer.InsertOrUpdate<eng_code>(add_code);
                layer.Dispose();

                context.Response.Write("Success");
            }

            var view_code = context.Request["view_code"];
            if (!String.IsNullOrEmpty(view_code))
            {
                var Id = context.Request["Id"];
                RenderCode(Id);
            }

            var list_code = context.Request["list_code"];
            if (!String.IsNullOrEmpty(list_code))
            {
                RenderListCode();
            }

            var delete_code = context.Request["delete_code"];
            if (!String.IsNullOrEmpty(delete_code))
            {
                var layer = new BusinessLayer<EnglishModelDataContext>();
                // delete_code holds the key of the row to remove.
                layer.Delete<eng_code>(delete_code);
                layer.Dispose();
                RenderListCode();
            }
        }
        #endregion

        #region CODE
        private void RenderCode(object Id)
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Id is the raw request string matched against the code column; with no match the
            // dictionary is written without a code entry.
            var code = layer.Get<eng_code>(c => c.code.Equals(Id), c => new { c.code, c.title });
            if (code != null) dic.Add("code", code);
            layer.Dispose();
            layer.RenderWrite(dic);
        }

        private void RenderListCode()
        {
            var dic = new Dictionary<string, object>();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // Sorted by code ascending, and only code and title are sent.
            var list = layer.List<eng_code>().OrderBy(c => c.code).Select(c => new { c.code, c.title }).ToList<object>();
            dic.Add("list", list);
            // ToList has already read the rows into memory, so Dispose before RenderWrite does not
            // change what is written.
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        #endregion

        #region URL Rewrite
        public bool IsReusable { get { return false; } }
        public IHttpHandler GetHttpHandler(RequestContext requestContext) { return this; }
        #endregion
    }
}
