using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The inputs QuestionRender.Format writes for every stored format (tests/data.sql questions 1-8: options as
    /// "(A)", "A." and "A)", and one text box), answered as the lecture and test pages' scripts read them, against
    /// the marking of LectureHandler and TestHandler.
    /// </summary>
    [Collection("site")]
    public class QuestionRenderTests
    {
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();
        private static readonly Regex Input = new Regex("<input type=\"(radio|text)\" name=\"([^\"]+)\"(?: value=\"([^\"]*)\")? />");

        /// <summary>
        /// The right answer of each rendered item: an option's letter, or the text typed in the box.
        /// </summary>
        private static readonly Dictionary<string, string> Right = new Dictionary<string, string>
        {
            { "1", "a" }, { "2", "b" }, { "3_1", "b" }, { "3_2", "a" }, { "3_3", "c" }, { "4_1", "a" }, { "4_2", "b" },
            { "4_3", "a" }, { "5", "Goes " }, { "6_1", "a" }, { "6_2", "a" }, { "6_3", "b" }, { "7_1", "a" }, { "7_2", "b" },
            { "7_3", "a" }, { "7_4", "a" }, { "8_1", "b" }, { "8_2", "a" }, { "8_3", "a" }, { "8_4", "a" }, { "8_5", "b" }
        };

        private readonly Site site;

        public QuestionRenderTests(Site site)
        {
            this.site = site;
        }

        private class Part
        {
            public string title;
            public List<Dictionary<string, string>> question;
        }

        /// <summary>
        /// One item answered as the pages' answer() does: the checked radio's value (the right one, or another when
        /// wrong), else the box's text trimmed and lower-cased. Every input of the item is named by its id.
        /// </summary>
        private static Dictionary<string, string> Answer(Dictionary<string, string> item, bool wrong)
        {
            string id = item["question_id"];
            List<Match> inputs = Input.Matches(item["question"]).Cast<Match>().ToList();
            Assert.NotEmpty(inputs);
            Assert.All(inputs, i => Assert.Equal(id, i.Groups[2].Value));
            string value;
            if (inputs[0].Groups[1].Value == "text") value = (wrong ? "went" : Right[id]).Trim().ToLower();
            else
            {
                List<string> values = inputs.Select(i => i.Groups[3].Value).ToList();
                Assert.Contains(Right[id], values);
                value = wrong ? values.First(v => v != Right[id]) : Right[id];
            }
            return new Dictionary<string, string> { { "question_id", id }, { "answer", value } };
        }

        /// <summary>
        /// Answers every item, the wrong one wrongly, posts them as param and checks each mark.
        /// </summary>
        private void Mark(string url, string param, string id, List<Dictionary<string, string>> items, string wrong)
        {
            Assert.Equal(Right.Keys.OrderBy(k => k), items.Select(i => i["question_id"]).OrderBy(k => k));
            var answers = items.Select(i => Answer(i, i["question_id"] == wrong)).ToList();
            var marks = Serializer.Deserialize<List<Dictionary<string, string>>>(site.Browser().Post(url, param, Serializer.Serialize(answers), "Id", id));
            Assert.Equal(items.Count, marks.Count);
            Assert.All(marks, m => Assert.Equal(m["question_id"] == wrong ? "False" : "True", m["result"]));
        }

        [Fact]
        public void LectureQuestions_InputsOfEveryFormatAreMarkedTrueByResultQuestion_AWrongChoiceFalse()
        {
            string shown = site.Browser().Post("eng/lecture/handler", "view_question", "1", "Id", "3");
            Mark("eng/lecture/handler", "result_question", "3", Serializer.Deserialize<List<Dictionary<string, string>>>(shown), "3_2");
        }

        [Fact]
        public void TestParts_ListeningAndReadingInputsAreMarkedTrueByShowResult_AWrongTextFalse()
        {
            Browser browser = site.Browser();
            var listen = Serializer.Deserialize<Dictionary<string, List<Part>>>(browser.Post("eng/test/handler", "view_test_listen", "1", "Id", "1"))["listen"];
            var read = Serializer.Deserialize<Dictionary<string, List<Part>>>(browser.Post("eng/test/handler", "view_test_read", "1", "Id", "1"))["read"];
            Assert.Equal(new[] { "Part 1: Photos", "Part 2: Question Response", "Part 3: Conversations", "Part 4: Talks" }, listen.Select(p => p.title));
            Assert.Equal(new[] { "Part 5: Incomplete Sentences", "Part 6: Text Completion", "Part 7.1: Reading Comprehension Single", "Part 7.2: Reading Comprehension Double" }, read.Select(p => p.title));
            Mark("eng/test/handler", "showresult", "1", listen.Concat(read).SelectMany(p => p.question).ToList(), "5");
        }
    }
}
