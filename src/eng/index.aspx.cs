/*
 * Builds the home page by loading the carousel and main user controls into their placeholders,
 * then sets the page title from the configuration entry keyed title_web.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BRARALOR.administrator.core.sources;

namespace BRARALOR.eng
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The controls are added during Page_Load, so they join the control tree before the
            // page renders.
            Control cCar = LoadControl("~/eng/templates/home/carousel.ascx");
            pCarousel.Controls.Add(cCar);
            Control cMain = LoadControl("~/eng/templates/home/main.ascx");
            pMain.Controls.Add(cMain);
            var settings = new ConfigData();
            var lsConfig = settings.GetConfigToDic();
            Page.Title = lsConfig["title_web"];
        }
    }
}
