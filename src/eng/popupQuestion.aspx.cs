/*
 * Prepares a question popup from the questionId route value. It loads that question and fills
 * thread-static fields with its description, image, audio URL and rendered question HTML for the
 * markup to read. Up to five question parts are each passed through QuestionRender.Format with the
 * question id and joined with line breaks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VQData;
using VQModel;
using BRARALOR.eng.code;

namespace BRARALOR.eng
{
    public partial class popupQuestion : System.Web.UI.Page
    {
        [ThreadStatic]
        public static int questionId = 0;
        [ThreadStatic]
        public static string description = string.Empty;
        [ThreadStatic]
        public static string question = string.Empty;
        [ThreadStatic]
        public static string images = string.Empty;
        /// <summary>
        /// Set to mp3 both at the reset and after a question loads.
        /// </summary>
        [ThreadStatic]
        public static string mime = string.Empty;
        [ThreadStatic]
        public static string file = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // ThreadStatic values linger from earlier requests on the same thread, so every field
            // is reset first.
            questionId = 0;
            description = string.Empty;
            question = string.Empty;
            images = string.Empty;
            mime = "mp3";
            file = string.Empty;

            if (RouteData.Values["questionId"] != null)
            {
                var str = RouteData.Values["questionId"].ToString();

                // Everything from the first underscore on is cut off, so 12_part parses as 12. An
                // underscore at index 0 is kept, so TryParse fails and the id stays 0.
                if (str.IndexOf("_") > 0) str = str.Remove(str.IndexOf("_"), str.Length - str.IndexOf("_"));

                int.TryParse(str, out questionId);

            }
            
            if (questionId > 0)
            {
                var authority = "http://" + HttpContext.Current.Request.Url.Authority;
                var repository = new UILayer<EnglishModelDataContext>();
                // The lookup matches on the question id alone.
                var questionItem = repository.Get<eng_question>(q => q.question_id.Equals(questionId));

                if (questionItem != null)
                {
                    // Newlines in the description become <br> tags; a null or empty description
                    // gives an empty string.
                    description = (!string.IsNullOrEmpty(questionItem.description)) ? questionItem.description.Replace("\n", "<br>") : "";
                    if (!string.IsNullOrEmpty(questionItem.images)) images = questionItem.images;
                    // The stored file path is prefixed with the scheme and the request's host so
                    // the player gets an absolute URL.
                    if (!string.IsNullOrEmpty(questionItem.files)) file = authority + questionItem.files;
                    mime = "mp3";

                    question = QuestionRender.Format(questionItem.question, questionItem.question_id.ToString());
                    
                    // Parts 2 to 5 are each appended only when non-empty, each after a <br>, so
                    // empty parts leave no blank lines.
                    if (!string.IsNullOrEmpty(questionItem.question2))
                    {
                        question += "<br>";
                        question += QuestionRender.Format(questionItem.question2, questionItem.question_id.ToString());
                    }
                    if (!string.IsNullOrEmpty(questionItem.question3))
                    {
                        question += "<br>";
                        question += QuestionRender.Format(questionItem.question3, questionItem.question_id.ToString());
                    }
                    if (!string.IsNullOrEmpty(questionItem.question4))
                    {
                        question += "<br>";
                        question += QuestionRender.Format(questionItem.question4, questionItem.question_id.ToString());
                    }
                    if (!string.IsNullOrEmpty(questionItem.question5))
                    {
                        question += "<br>";
                        question += QuestionRender.Format(questionItem.question5, questionItem.question_id.ToString());
                    }
                }

                // The repository is disposed only inside the id check, because it is created only
                // there.
                repository.Dispose();
            }
        }
    }
}
