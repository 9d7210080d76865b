/*
 * Shows one active introduction chosen by the introductionId route value. It binds the record to a
 * repeater and copies its title, meta description and keywords into the page head; a missing,
 * unparsable or non-positive id binds nothing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;

namespace BRARALOR.eng
{
    public partial class introduction : System.Web.UI.Page
    {
        public int introductionId;

        protected void Page_Load(object sender, EventArgs e)
        {
            introductionId = 0;
            // TryParse leaves introductionId at 0 on failure, so a value such as abc fails the > 0
            // check and skips the lookup.
            if (RouteData.Values["introductionId"] != null) int.TryParse(RouteData.Values["introductionId"].ToString(), out introductionId);

            if (introductionId > 0) ViewIntroductionDetail(introductionId);
        }

        private void ViewIntroductionDetail(int Id)
        {
            var repository = new UILayer<EnglishModelDataContext>();
            var introduction = repository.Get<core_introduction>(i => i.introduction_id.Equals(Id) && i.active.Equals(true));
            
            if (introduction != null)
            {
                // The repeater needs an enumerable source, so the single record is wrapped in a
                // one-item list.
                rptIntroduction.DataSource = new List<core_introduction> { introduction };
                rptIntroduction.DataBind();

                Page.Title = introduction.title;
                this.Page.MetaDescription = introduction.metadescription;
                this.Page.MetaKeywords = introduction.metakeyword;
            }

            // Reached whether or not a record was found, so the repository is disposed on both
            // paths.
            repository.Dispose();
        }
    }
}
