/*
 * Shows one test chosen by the testId route value and sets the page title and a literal to its
 * title. If the test's isrequest is true and there is no ticket, the page redirects to /dang-nhap.
 * In every other case it stores the ticket's name, if any, in the public user field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRARALOR.eng.code;
using VQModel;
using VQData;

namespace BRARALOR.eng
{
    public partial class testdetail : System.Web.UI.Page
    {
        /// <summary>
        /// These fields belong to this request's page. Page_Load resets them at the start of
        /// each request.
        /// </summary>
        public int Id = 0;
        public string user = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            user = string.Empty;

            // A missing or non-numeric testId leaves Id at 0, so no test is loaded. For example,
            // "abc" fails TryParse, which sets Id to 0.
            if (Page.RouteData.Values["testId"] != null)
                int.TryParse(Page.RouteData.Values["testId"].ToString(), out Id);
            if (Id > 0)
            {
                ViewTest(Id);
            }
        }

        private void ViewTest(int Id)
        {
            var layer = new UILayer<EnglishModelDataContext>();

            // A null result means no test has this id; in that case the page only disposes the
            // layer.
            var _test = layer.Get<eng_test>(t => t.test_id == Id);
            if (_test != null)
            {
                this.Page.Title = _test.title;
                var _gTicket = VQData.Extension.GetTicket();
                ltrDethi.Text = _test.title;
                // A null isrequest counts as false, so such a test is shown without a ticket.
                if (_test.isrequest.HasValue && _test.isrequest.Value)
                {
                    if (_gTicket != null)
                    {
                        user = _gTicket.Name;
                        layer.Dispose();
                    }
                    else
                    {
                        // Response.Redirect ends the request by default, so the layer is disposed
                        // before it.
                        layer.Dispose();
                        Response.Redirect("/dang-nhap");
                    }
                }
                else
                {
                    // For an open test a ticket is optional; without one, user stays empty.
                    if (_gTicket != null)
                        user = _gTicket.Name;
                    layer.Dispose();
                }
            }
            else
            {
                layer.Dispose();
            }
        }
    }
}
