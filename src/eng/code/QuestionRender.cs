using System;
using System.Text;
using System.Text.RegularExpressions;

namespace BRARALOR.eng.code
{
    // Stored question text: one line per item; a line starting "A." "A)" or "(A)" (A to E) is an option, other lines are the question.
    // Options render as radios name="{id}" value="a".."e" (the lower-case letter the marking compares); no option line gives one text box name="{id}".
    public class QuestionRender
    {
        private static readonly Regex option = new Regex(@"^\(?([A-E])[.)]");

        /// <summary>
        /// Returns the HTML of one question whose inputs are named id. Null or empty text gives "".
        /// </summary>
        public static string Format(string question, string id)
        {
            if (string.IsNullOrEmpty(question)) return string.Empty;
            StringBuilder text = new StringBuilder();
            StringBuilder options = new StringBuilder();
            foreach (string item in question.Split('\n'))
            {
                string line = item.Trim();
                Match m = option.Match(line);
                if (m.Success)
                    options.Append("<label><input type=\"radio\" name=\"" + id + "\" value=\"" + m.Groups[1].Value.ToLower() + "\" /> " + line + "</label><br/>");
                else if (line.Length > 0)
                    text.Append(line + "<br/>");
            }
            if (options.Length == 0) options.Append("<input type=\"text\" name=\"" + id + "\" />");
            return "<div class=\"question\">" + text + options + "</div>";
        }
    }
}
