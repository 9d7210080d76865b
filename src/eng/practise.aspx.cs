/*
 * Shows one English practice: reads practiseId from the route (0 when missing or not a number),
 * loads the matching eng_practice, and fills the title and description literals only when one is
 * found.
 */
using System;
using VQData;
using VQModel;

namespace BRARALOR.eng
{
    public partial class practise : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int practiseId;
            int.TryParse(Convert.ToString(RouteData.Values["practiseId"]), out practiseId);

            var repository = new UILayer<EnglishModelDataContext>();
            var practice = repository.Get<eng_practice>(p => p.practice_id == practiseId);
            repository.Dispose();

            if (practice != null)
            {
                ltrTitle.Text = practice.title;
                ltrDescription.Text = practice.description;
            }
        }
    }
}
