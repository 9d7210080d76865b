/*
 * Serves admin contact requests over HTTP, dispatching on which query or form field is present:
 * add or update, view one, list all, delete, or toggle the active state. Each branch is checked on
 * its own, so one request carrying several of these fields runs each matching branch in turn and
 * their outputs are appended to the same response. Database work goes through a short-lived
 * BusinessLayer per branch. The view and list helpers return their data as a dictionary through
 * RenderWrite.
 */
namespace BRARALOR.administrator.core.handlers {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;

    using VQModel;
    using VQData;
    using BRARALOR.administrator.common.extensions;
    using BRARALOR.administrator.core.sources.extensions;
    using VQData.pattern;

    /// <summary>
    /// Summary description for core_ContactHandler
    /// </summary>
    public class core_ContactHandler : IHttpHandler, System.Web.Routing.IRouteHandler {
        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        public void ProcessRequest(HttpContext context) {
            //================
            // ADD 
            string add_contact = context.Request["add_contact"];
            // Saves the posted contact. If the saved record has reply set, the stored comment is
            // emailed to the contact's own address using SMTP settings read from the configuration
            // store.
            if ( !string.IsNullOrEmpty( add_contact ) ) {
                BusinessLayer<CoreModelDataContext> bl = new BusinessLayer<CoreModelDataContext>();
                var item = bl.InsertOrUpdate<core_contact>( add_contact );
                if ( item.reply == true ) {
                    string email = item.email;
                    // The subject carries the host name of the current request, so replies sent
                    // from different sites can be told apart.
                    string subject = "Reply from website " + System.Web.HttpContext.Current.Request.Url.Host;
                    string body = item.comment;
                    var list = new string[] { email };
                    BRARALOR.administrator.core.sources.ConfigData conf = new sources.ConfigData();
                    var configs = conf.GetConfigToDic();
                    var webmail_smtpserver = configs["webmail_smtpserver"];
                    // The port is stored as a configuration value and converted here; a
                    // non-numeric value makes Convert.ToInt32 throw before any mail is sent.
                    var webmail_smtport    = Convert.ToInt32( configs["webmail_smtport"] );
                    var webmail_username   = configs["webmail_username"];
                    var webmail_password   = configs["webmail_password"];
                    BRARALOR.administrator.common.Helper.SendEmail( webmail_smtpserver, webmail_smtport, webmail_username, webmail_password, subject, body, list );
                    // The reply branch writes "Reply to !" plus the address, and the plain branch
                    // writes "Success", so the caller can tell which path ran.
                    context.Response.Write( "Reply to !" + email );
                } else {
                    context.Response.Write( "Success" );
                }
                bl.Dispose();
            }

            //================
            // GET - VIEW  
            string view_contact = context.Request["view_contact"];
            if ( !string.IsNullOrEmpty( view_contact ) ) {
                // The record key comes from a separate "Id" field; "view_contact" only has to be
                // non-empty to select this branch.
                var contact_id = context.Request["Id"];
                RenderContact( contact_id );
            }

            //================
            // LIST
            string list_contact = context.Request["list_contact"];
            if ( !string.IsNullOrEmpty( list_contact ) ) {
                RenderListContact();
            }

            //================
            // REMOVE - DELETE
            string delete_contact = context.Request["delete_contact"];
            if ( !string.IsNullOrEmpty( delete_contact ) ) {
                BusinessLayer<CoreModelDataContext> bl = new BusinessLayer<CoreModelDataContext>();
                // After the change, the full list is rendered again so the caller gets the
                // refreshed rows in the same response.
                bl.Delete<core_contact>( delete_contact );
                bl.Dispose();
                RenderListContact();
            }

            //==============
            string lockunlock_contact = context.Request["lockunlock_contact"];
            if ( !string.IsNullOrEmpty( lockunlock_contact ) ) {
                BusinessLayer<CoreModelDataContext> bl = new BusinessLayer<CoreModelDataContext>();
                // "active" names the column that LockUnLock works on for the given key.
                bl.LockUnLock<core_contact>( lockunlock_contact, "active" );
                bl.Dispose();
                RenderListContact();
            }


        }


        #region RenderContact()
        /// <summary>
        /// Partial render contact part for popup detail
        /// </summary>
        /// <param name="Id"></param>
        private void RenderContact( object Id ) {
            var dict_col = new Dictionary<string, object>();

            BusinessLayer<CoreModelDataContext> bl = new BusinessLayer<CoreModelDataContext>();
            // Fetches the single contact whose contact_id equals Id and projects it to the columns
            // the detail popup shows.
            var contact = bl.Get<core_contact>( a => a.contact_id.Equals( Id ), a => new {
                    a.contact_id, 
                    a.email, 
                    a.fullname, 
                    a.phone, 
                    a.address, 
                    a.contents, 
                    a.datecontact, 
                    a.reply, 
                    a.comment, 
                    a.datereply, 
                    a.active
             });

            // When no contact matches, the "contact" key is left out and the dictionary is
            // rendered empty, so the client has to check whether the key is present.
            if ( contact != null )
                dict_col.Add( "contact", contact );

            bl.Dispose();
            bl.RenderWrite( dict_col );

        }
        #endregion

        #region RenderListContact()
        /// <summary>
        /// Fully render listcontact for administator
        /// </summary>
        private void RenderListContact() {
            Dictionary<string, object> Dict_col = new Dictionary<string, object>();

            BusinessLayer<CoreModelDataContext> bl = new BusinessLayer<CoreModelDataContext>();
            // Passes null for the four leading arguments, so no filter or ordering is supplied
            // here, and projects the same columns as the detail view.
            var listcontact = bl.List<core_contact>( null, null, null, null, a => new {
                                                            a.contact_id, 
                                                            a.email, 
                                                            a.fullname,
                                                            a.phone, 
                                                            a.address, 
                                                            a.contents, 
                                                            a.datecontact, 
                                                            a.reply, 
                                                            a.comment, 
                                                            a.datereply,
                                                            a.active
                                                       } );

            // Stored under "list", which is a different key from the detail view's "contact";
            // client code reads the response by these names.
            Dict_col.Add( "list", listcontact );
            bl.Dispose();
            bl.RenderWrite( Dict_col );

        }
        #endregion

        public bool IsReusable {
            get {
                // Returning false tells ASP.NET not to reuse a handler instance for later
                // requests.
                return false;
            }
        }


        /// <summary>
        /// Returns the route handler itself, so routed requests are processed by this object's
        /// ProcessRequest.
        /// </summary>
        public System.Web.IHttpHandler GetHttpHandler( System.Web.Routing.RequestContext requestContext ) {
            return this;
        }
    }
}
