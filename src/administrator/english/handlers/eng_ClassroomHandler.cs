/*
 * Serves classroom and registration records for an admin area. ProcessRequest checks a fixed set
 * of request keys, and for each key that is present it opens a BusinessLayer, runs the insert,
 * delete, lock toggle or read, and disposes the layer. The checks are separate ifs, so several
 * keys in one request all run in order and their output is appended to the same response. Read
 * paths collect results in a Hashtable under "list", "classroom" or "register" and pass it to
 * RenderWrite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;

namespace BRARALOR.administrator.english.handlers
{
	public class eng_ClassroomHandler : IHttpHandler, IRouteHandler
	{
		private System.Web.Script.Serialization.JavaScriptSerializer serializer =
			new System.Web.Script.Serialization.JavaScriptSerializer();

		public void ProcessRequest (HttpContext context)
		{

			// The HttpRequest indexer searches the query string, form, cookies and server
			// variables, so a key in any of them triggers the action; a null or empty value skips
			// it.
			var add_classroom = context.Request ["add_classroom"];
			if (!string.IsNullOrEmpty (add_classroom)) {
				var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
				// The raw request value goes straight to InsertOrUpdate and the returned model is
				// not used; the reply is fixed text rather than the saved record.
				var model = businessLayer.InsertOrUpdate<VQModel.eng_classroom> (add_classroom);
				businessLayer.Dispose ();
				context.Response.Write ("Success");
			}

			var list_classroom = context.Request ["list_classroom"];
			if (!string.IsNullOrEmpty (list_classroom)) {
				RenderListClassRoom ();
			}
			var view_classroom = context.Request ["view_classroom"];
			if (!string.IsNullOrEmpty (view_classroom)) {
				var Id = context.Request ["Id"];
				RenderClassRoom (Id);
			}
			var delete_classroom = context.Request ["delete_classroom"];
			if (!string.IsNullOrEmpty (delete_classroom)) {
				var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
				// Delete and lock toggle both answer with the refreshed full list, so the caller
				// can redraw without a second request.
				businessLayer.Delete<VQModel.eng_classroom> (delete_classroom);
				businessLayer.Dispose ();
				RenderListClassRoom ();
			}
			var lockunlock_classroom = context.Request ["lockunlock_classroom"];
			if (!string.IsNullOrEmpty (lockunlock_classroom)) {
				var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
				// The field name "active" is passed to LockUnLock, and it matches the active
				// column projected in the list output.
				businessLayer.LockUnLock<VQModel.eng_classroom> (lockunlock_classroom, "active");
				businessLayer.Dispose ();
				RenderListClassRoom ();
			}

			var add_register = context.Request ["add_register"];
			if (!string.IsNullOrEmpty (add_register)) {
				var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
				var model = businessLayer.InsertOrUpdate<VQModel.eng_register> (add_register);
				businessLayer.Dispose ();
				// This mirrors add_classroom, but for registrations, and the reply text differs
				// ("Success Full").
				context.Response.Write ("Success Full");
			}

			var list_register = context.Request ["list_register"];
			if (!string.IsNullOrEmpty (list_register)) {
				RenderListRegister ();
			}
			var view_register = context.Request ["view_register"];
			if (!string.IsNullOrEmpty (view_register)) {
				// Id is read separately from view_register, so a missing Id reaches the predicate
				// as null.
				var Id = context.Request ["Id"];
				RenderRegister (Id);
			}
			var delete_register = context.Request ["delete_register"];
			if (!string.IsNullOrEmpty (delete_register)) {
				var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
				businessLayer.Delete<VQModel.eng_register> (delete_register);
				businessLayer.Dispose ();
				RenderListRegister ();
			}
			var lockunlock_register = context.Request ["lockunlock_register"];
			if (!string.IsNullOrEmpty (lockunlock_register)) {
				var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
				businessLayer.LockUnLock<VQModel.eng_register> (lockunlock_register, "active");
				businessLayer.Dispose ();
				RenderListRegister ();
			}
		}

		private void RenderClassRoom (object Id)
		{
			Hashtable container = new Hashtable ();
			var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
			// The projection limits which columns reach the output. When nothing matches, the
			// model is null, no "classroom" key is added, and RenderWrite still runs with an empty
			// container.
			var model = businessLayer.Get<eng_classroom> (c => c.classroom_id.Equals (Id), o => new {
				o.classroom_id,
				o.code,
				o.title,
				o.contents,
				o.createdate,
				o.enddate,
				o.orderby,
				o.ishot,
				o.isspecial,
				o.active,
			});
			if (model != null) {
				container.Add ("classroom", model);
			}
			businessLayer.Dispose ();
			businessLayer.RenderWrite (container);
		}

		private void RenderListClassRoom ()
		{
			Hashtable container = new Hashtable ();
			var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
			// Only the columns listed in this projection appear under "list", so a new table
			// column stays hidden until it is added here.
			var list = businessLayer.List<VQModel.eng_classroom> (null, null, null, null, o => new {
				o.classroom_id,
				o.code,
				o.title,
				o.contents,
				o.createdate,
				o.enddate,
				o.orderby,
				o.ishot,
				o.isspecial,
				o.active,
			});
			container.Add ("list", list);
			businessLayer.Dispose ();
			businessLayer.RenderWrite (container);
		}

		private void RenderRegister (object Id)
		{
			Hashtable container = new Hashtable ();
			object classroom_id = null;
			var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
			var model = businessLayer.Get<eng_register> (c => c.register_id.Equals (Id), o => new {
				o.register_id,
				o.classroom_id,
				o.fullname,
				o.phone,
				o.email,
				o.contents,
				o.date,
				o.status,
				o.active,
			});
			if (model != null) {
				container.Add ("register", model);
				// The projection is an anonymous type, so classroom_id is read by reflection. If
				// that property is renamed in the projection, GetProperty returns null and the
				// GetValue call throws.
				var gettype = model.GetType ().GetProperty ("classroom_id");
				classroom_id = gettype.GetValue (model, null);
			}
			// When no register matched, classroom_id stays null and the list holds a single null.
			// The array is added under "classroom" in both cases.
			var _cateArry = businessLayer.RenderArray<eng_classroom> ("classroom_id", "title", null, new List<object> ()
			{
				classroom_id
			});
			container.Add ("classroom", _cateArry);
			businessLayer.Dispose ();
			businessLayer.RenderWrite (container);
		}

		private void RenderListRegister ()
		{
			Hashtable container = new Hashtable ();
			var businessLayer = new BusinessLayer<EnglishModelDataContext> ();
			var list = businessLayer.List<VQModel.eng_register> (null, null, null, null, o => new {
				o.register_id,
				o.classroom_id,
				o.fullname,
				o.phone,
				o.email,
				o.contents,
				o.date,
				o.status,
				o.active,
			});
			container.Add ("list", list);
			businessLayer.Dispose ();
			businessLayer.RenderWrite (container);
		}


		public bool IsReusable {
			get {
				// Returning false tells ASP.NET not to pool this instance for later requests.
				return false;
			}
		}

		public IHttpHandler GetHttpHandler (RequestContext requestContext)
		{
			// The route handler hands back itself, so the routed instance also processes the
			// request.
			return this;
		}
	}

}
