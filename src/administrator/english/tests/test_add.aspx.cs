/*
 * Page code-behind whose load handler reads an optional whole-number Id from the route data into a
 * public field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRARALOR.administrator.english.tests
{
    public partial class test_add : System.Web.UI.Page
    {
        public int Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Id = 0;
            if (RouteData.Values["Id"] != null)
            {
                int _Id;
                // A failed parse yields 0, so a value like "abc" leaves Id at 0.
                int.TryParse(RouteData.Values["Id"].ToString(), out _Id);
                if (_Id != 0)
                {
                    Id = _Id;
                }
            }
        }
    }
}
