/*
 * Serves a lecture's exercises and questions to the client as lists of string dictionaries, and
 * grades answers the client posts back. ProcessRequest reads request fields and, for each one
 * present, either calls a view method or runs a grading loop. The view methods load rows through a
 * UILayer over EnglishModelDataContext, build one dictionary per item and pass the list to
 * RenderWrite. Grading deserializes the posted JSON, builds an answer key with ViewAnswerQuestion
 * or ViewAnswerExcercise, and matches entries by id. Multi-part questions are split into sub-ids
 * such as "7_1" and "7_2", and the key builders must produce the same sub-ids per format as
 * ViewQuestion does, or graded entries find no answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.Routing;
using System.Web.Script.Serialization;
using System.Web.Security;

using VQModel;
using VQData;

namespace BRARALOR.eng.handlers
{
    /// <summary>
    /// Acts both as the route handler and as the HTTP handler it hands out, so the serializer field
    /// is the only state it keeps between requests.
    /// </summary>
    public class LectureHandler : IHttpHandler, IRouteHandler
    {
        #region IHttpHandler Members
        /// <summary>
        /// Deserializes the posted result_question and result_excercise values, which must be JSON
        /// arrays of objects whose values are all strings.
        /// </summary>
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        /// <summary>
        /// Checks four request fields in turn: view_excercise, view_question, result_question and
        /// result_excercise. They are not exclusive, so a request carrying several of them runs
        /// each matching block in this order, and each block writes its own output. The fields are
        /// read with exactly the spelling shown, so a client that sends view_exercise gets nothing
        /// back.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            # region viewing exercise
            string view_exercise = context.Request["view_excercise"];
            if (!String.IsNullOrEmpty(view_exercise))
            {
                // Id is required, and without it this branch writes nothing at all.
                string id = context.Request["Id"];
                if (!String.IsNullOrEmpty(id))
                {
                    // get excercise perlecture
                    int Id = 0;
                    // A non-numeric Id leaves Id at 0, so the lookup runs for lecture 0 instead of
                    // failing. For example "12" gives 12 and "abc" gives 0.
                    int.TryParse(id, out Id);
                    this.ViewExcercise(Id);
                }
            }
            # endregion

            # region viewing question
            string view_question = context.Request["view_question"];
            if (!String.IsNullOrEmpty(view_question))
            {
                string id = context.Request["Id"];
                if (!String.IsNullOrEmpty(id))
                {
                    // get question perlecture
                    int Id = 0;
                    int.TryParse(id, out Id);
                    // Writes the lecture's questions, with each multi-part question expanded into
                    // one entry per sub-question.
                    this.ViewQuestion(Id);
                }
            }
            # endregion

            # region result question
            string result_question = context.Request["result_question"];
            if (!String.IsNullOrEmpty(result_question))
            {
                // The posted value looks like [{"question_id":"7_1","answer":"b"}]. Malformed JSON
                // makes Deserialize throw, and nothing is written.
                List<Dictionary<string, string>> testResults = (List<Dictionary<string, string>>)serializer.Deserialize(result_question, typeof(List<Dictionary<string, string>>));

                // The key covers every question in the table, not only the current lecture, so any
                // sub-id the client posts can be matched. Its answer values are trimmed and
                // lowercased.
                List<Dictionary<string, string>> answers = this.ViewAnswerQuestion();

                List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();

                int Total = 0;
                int Correct = 0;

                // start to compare
                foreach (Dictionary<string, string> testResult in testResults)
                {
                    // Each posted entry must carry question_id, or the indexer throws
                    // KeyNotFoundException. The answer field is optional, and an unanswered item
                    // is reported with an empty selected value.
                    Dictionary<string, string> check = testResult;
                    Dictionary<string, string> compared = new Dictionary<string, string>();
                    compared.Add("question_id", check["question_id"]);
                    if (check.Keys.Contains("answer")) compared.Add("selected", check["answer"]);
                    else compared.Add("selected", "");
                    // Scans the whole key linearly for each posted entry, so the work grows with
                    // posted entries times key size. An entry whose id is not in the key keeps
                    // only question_id and selected, with no answer or result keys.
                    foreach (Dictionary<string, string> answer in answers)
                    {
                        Dictionary<string, string> asw = answer;
                        if (asw["question_id"].Equals(check["question_id"]))
                        {
                            // Each id may appear at most once in the key, because a second match
                            // would Add "answer" again and throw ArgumentException.
                            compared.Add("answer", asw["answer"]);
                            // Passes the whole key dictionary (question_id plus the lowercased
                            // answer) and the whole posted dictionary, unchanged, to
                            // DictionaryEqual. The posted answer is not lowercased here, and the
                            // outcome of that call alone decides between "True" and "False".
                            if (BRARALOR.eng.code.CompareResult.DictionaryEqual<string, string>(asw, check))
                            {
                                compared.Add("result", "True");
                                Correct++;
                            }
                            else compared.Add("result", "False");
                        }
                    }
                    // Output keeps the posted order, one entry per posted item, shaped like
                    // {question_id, selected, answer, result}.
                    result.Add(compared);
                    Total++;
                }

                // A fresh UILayer is created here only to write the graded list.
                var ResultClient = new UILayer<EnglishModelDataContext>();
                ResultClient.RenderWrite(result);
                ResultClient.Dispose();
            }
            # endregion

            # region result excercise
            // Grades the same way as result_question, but matches on excercise_id and uses only
            // one lecture's exercises, so Id is required here.
            string result_exercise = context.Request["result_excercise"];
            if (!String.IsNullOrEmpty(result_exercise))
            {
                string id = context.Request["Id"];
                if (!String.IsNullOrEmpty(id))
                {
                    int Id = 0;
                    // An unparsable Id leaves 0, so grading runs against the exercises whose
                    // lecture_id is 0.
                    int.TryParse(id, out Id);

                    List<Dictionary<string, string>> testResults = (List<Dictionary<string, string>>)serializer.Deserialize(result_exercise, typeof(List<Dictionary<string, string>>));

                    // The key holds only the exercises of lecture Id, so an excercise_id posted
                    // from another lecture finds no match and gets no answer or result.
                    List<Dictionary<string, string>> answers = this.ViewAnswerExcercise(Id);

                    List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();

                    int Total = 0;
                    int Correct = 0;

                    // start to compare
                    foreach (Dictionary<string, string> testResult in testResults)
                    {
                        Dictionary<string, string> check = testResult;
                        Dictionary<string, string> compared = new Dictionary<string, string>();
                        // Every posted entry must contain excercise_id, spelled as shown, or the
                        // indexer throws.
                        compared.Add("excercise_id", check["excercise_id"]);
                        if (check.Keys.Contains("answer")) compared.Add("selected", check["answer"]);
                        else compared.Add("selected", "");
                        foreach (Dictionary<string, string> answer in answers)
                        {
                            Dictionary<string, string> asw = answer;
                            if (asw["excercise_id"].Equals(check["excercise_id"]))
                            {
                                // The same rule holds as in the question loop: a duplicate
                                // excercise_id in the key would make this Add throw
                                // ArgumentException.
                                compared.Add("answer", asw["answer"]);
                                if (BRARALOR.eng.code.CompareResult.DictionaryEqual<string, string>(asw, check))
                                {
                                    compared.Add("result", "True");
                                    Correct++;
                                }
                                else compared.Add("result", "False");
                            }
                        }
                        result.Add(compared);
                        Total++;
                    }

                    var ResultClient = new UILayer<EnglishModelDataContext>();
                    ResultClient.RenderWrite(result);
                    ResultClient.Dispose();
                }
            }
            # endregion
        }

        # region view_exercise method
        /// <summary>
        /// Writes every exercise of an active lecture as a dictionary of text fields. An inactive
        /// or unknown lecture produces an empty list, and that empty list is still passed to
        /// RenderWrite.
        /// </summary>
        private void ViewExcercise(int Id)
        {
            string domain = "http://" + HttpContext.Current.Request.Url.Authority;

            List<Dictionary<string, string>> asw = new List<Dictionary<string, string>>();
            // load data
            UILayer<EnglishModelDataContext> excerciseView = new UILayer<EnglishModelDataContext>();
            // Matches Id against lecture_id and finds a lecture only if its active flag is true.
            eng_lecture lecture = excerciseView.Get<eng_lecture>(l => l.lecture_id.Equals(Id) && l.active.Equals(true));
            if (lecture != null)
            {
                // Selects exercises by the found lecture's own lecture_id.
                var lectures = (from excercise in excerciseView.List<eng_excercise>() where excercise.lecture_id.Equals(lecture.lecture_id) select excercise);
                foreach (var lecturefile in lectures)
                {
                    Dictionary<string, string> lec = new Dictionary<string, string>();
                    string excercise_id = lecturefile.excercise_id.ToString();
                    // Formats the question text through QuestionRender.Format together with the
                    // exercise id. That same id is the excercise_id the client must send back when
                    // grading.
                    string question = BRARALOR.eng.code.QuestionRender.Format(lecturefile.question, lecturefile.excercise_id.ToString());
                    string images = lecturefile.images;
                    string files = lecturefile.files;
                    // Takes the extension without its dot, so "a/b.mp3" gives "mp3". A null files
                    // value gives an empty string.
                    string type = lecturefile.files != null ? Path.GetExtension(lecturefile.files).Replace(".", "") : string.Empty;
                    string explain = lecturefile.explain;
                    // Strips newlines outright here, whereas ViewQuestion turns them into <br/>. A
                    // null or empty description becomes "".
                    string descrip = !String.IsNullOrEmpty(lecturefile.description) ? lecturefile.description.Replace("\n", "") : "";
                    lec.Add("excercise_id", excercise_id);
                    lec.Add("question", question);
                    lec.Add("images", images);
                    lec.Add("files", files);
                    lec.Add("explain", explain);
                    lec.Add("description", descrip);
                    if (!asw.Contains(lec)) asw.Add(lec);
                }
            }
            excerciseView.Dispose();
            excerciseView.RenderWrite(asw);
        }
        # endregion

        # region view_question method
        /// <summary>
        /// Writes the questions listed on an active lecture, expanding each one into one to five
        /// entries according to its format. Each entry's question_id is the id that
        /// ViewAnswerQuestion uses for the same part.
        /// </summary>
        private void ViewQuestion(int Id)
        {
            string domain = "http://" + HttpContext.Current.Request.Url.Authority;
            List<Dictionary<string, string>> asw = new List<Dictionary<string, string>>();
            // load data
            UILayer<EnglishModelDataContext> ansView = new UILayer<EnglishModelDataContext>();
            eng_lecture lecture = ansView.Get<eng_lecture>(l => l.lecture_id.Equals(Id) && l.active.Equals(true));
            if (lecture != null)
            {
                // lecture.question_id holds a comma-separated list such as "3,7,", which splits
                // into "3" and "7" because empty pieces are dropped. A null list would throw here.
                string[] question_array = lecture.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Matches each question by the string form of its id, so list items must be plain
                // integers with no spaces; " 7" would not match question 7.
                var listQuestion = (from question in ansView.List<eng_question>() where question_array.Contains(question.question_id.ToString()) select question);
                int wrqs = 0;
                foreach (var wrq in listQuestion)
                {
                    // question
                    string quid = wrq.question_id.ToString();
                    string quque = wrq.question;
                    string quimg = wrq.images;
                    string qump3 = wrq.files;
                    string qutype = wrq.files != null ? Path.GetExtension(wrq.files).Replace(".", "") : string.Empty;
                    string quexplain = wrq.explain;
                    string qumedia = wrq.media;
                    // format must be non-null. Surrounding spaces are trimmed, but the case must
                    // match the case labels exactly, and an unknown format adds no entries.
                    string qufor = wrq.format.Trim();

                    // formating URL
                    if (!String.IsNullOrEmpty(qumedia))
                    {
                        // Only a non-empty media value gets the domain prefix; a null value stays
                        // null.
                        qumedia = domain + qumedia;
                    }

                    // Entries per format: Photos, QuestionResponse and IncompleteSentences each
                    // give one entry with the bare id. Conversations, Talks and TextCompletion
                    // give three (_1 to _3), ReadingComprehensionSingle gives four, and
                    // ReadingComprehensionDouble gives five. For example, question 7 as Talks
                    // yields "7_1", "7_2" and "7_3".
                    switch (qufor)
                    {
                        case "Photos":
                        case "QuestionResponse":
                            Dictionary<string, string> pho = new Dictionary<string, string>();
                            pho.Add("question_id", quid);
                            pho.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question, quid));
                            pho.Add("format", qufor);
                            pho.Add("explain", quexplain);
                            pho.Add("media", qumedia);
                            // images is passed on as stored, without the domain prefix, unlike
                            // mp3.
                            if (!String.IsNullOrEmpty(quimg)) pho.Add("images", quimg);
                            else pho.Add("images", "");
                            if (!String.IsNullOrEmpty(qump3)) pho.Add("mp3", domain + qump3);
                            else pho.Add("mp3", "");
                            asw.Add(pho);
                            break;

                        case "Conversations":
                        case "Talks":
                            Dictionary<string, string> con1 = new Dictionary<string, string>();
                            // Only the first part carries explain, media and the audio link. Parts
                            // 2 and 3 get an empty explain and mp3 and have no media key.
                            con1.Add("question_id", quid + "_1");
                            con1.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question, quid + "_1"));
                            con1.Add("format", qufor);
                            con1.Add("explain", quexplain);
                            con1.Add("media", qumedia);
                            if (!String.IsNullOrEmpty(qump3)) con1.Add("mp3", domain + qump3);
                            else con1.Add("mp3", "");
                            asw.Add(con1);

                            Dictionary<string, string> con2 = new Dictionary<string, string>();
                            con2.Add("question_id", quid + "_2");
                            con2.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question2, quid + "_2"));
                            con2.Add("format", qufor);
                            con2.Add("explain", string.Empty);
                            con2.Add("mp3", "");
                            asw.Add(con2);

                            Dictionary<string, string> con3 = new Dictionary<string, string>();
                            con3.Add("question_id", quid + "_3");
                            con3.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question3, quid + "_3"));
                            con3.Add("format", qufor);
                            con3.Add("explain", string.Empty);
                            con3.Add("mp3", "");
                            asw.Add(con3);
                            break;

                        // Produces a single entry with no images or mp3 keys.
                        case "IncompleteSentences":
                            Dictionary<string, string> inc = new Dictionary<string, string>();
                            inc.Add("question_id", quid);
                            inc.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question, quid));
                            inc.Add("format", qufor);
                            inc.Add("explain", quexplain);
                            inc.Add("media", qumedia);
                            asw.Add(inc);
                            break;

                        case "TextCompletion":
                            // Splits into three parts like Conversations, but with no mp3 keys on
                            // any part.
                            Dictionary<string, string> txt1 = new Dictionary<string, string>();
                            txt1.Add("question_id", quid + "_1");
                            txt1.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question, quid + "_1"));
                            txt1.Add("format", qufor);
                            txt1.Add("explain", quexplain);
                            txt1.Add("media", qumedia);
                            asw.Add(txt1);

                            Dictionary<string, string> txt2 = new Dictionary<string, string>();
                            txt2.Add("question_id", quid + "_2");
                            txt2.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question2, quid + "_2"));
                            txt2.Add("format", qufor);
                            txt2.Add("explain", string.Empty);
                            asw.Add(txt2);

                            Dictionary<string, string> txt3 = new Dictionary<string, string>();
                            txt3.Add("question_id", quid + "_3");
                            txt3.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question3, quid + "_3"));
                            txt3.Add("format", qufor);
                            txt3.Add("explain", string.Empty);
                            asw.Add(txt3);
                            break;

                        case "ReadingComprehensionSingle":
                            Dictionary<string, string> rdg1 = new Dictionary<string, string>();
                            rdg1.Add("question_id", quid + "_1");
                            rdg1.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question, quid + "_1"));
                            rdg1.Add("format", qufor);
                            rdg1.Add("explain", quexplain);
                            rdg1.Add("media", qumedia);
                            // description must be non-null for this format. Newlines become <br/>
                            // for HTML display, and only the first part carries the description.
                            rdg1.Add("description", wrq.description.Replace("\n", "<br/>"));
                            asw.Add(rdg1);

                            Dictionary<string, string> rdg2 = new Dictionary<string, string>();
                            rdg2.Add("question_id", quid + "_2");
                            rdg2.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question2, quid + "_2"));
                            rdg2.Add("format", qufor);
                            rdg2.Add("explain", string.Empty);
                            asw.Add(rdg2);

                            Dictionary<string, string> rdg3 = new Dictionary<string, string>();
                            rdg3.Add("question_id", quid + "_3");
                            rdg3.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question3, quid + "_3"));
                            rdg3.Add("format", qufor);
                            rdg3.Add("explain", string.Empty);
                            asw.Add(rdg3);

                            Dictionary<string, string> rdg4 = new Dictionary<string, string>();
                            rdg4.Add("question_id", quid + "_4");
                            rdg4.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question4, quid + "_4"));
                            rdg4.Add("format", qufor);
                            rdg4.Add("explain", string.Empty);
                            asw.Add(rdg4);
                            break;

                        // Works like the single variant but adds a fifth part built from
                        // question5, which pairs with answer5 on the key side.
                        case "ReadingComprehensionDouble":
                            Dictionary<string, string> rdg1db = new Dictionary<string, string>();
                            rdg1db.Add("question_id", quid + "_1");
                            rdg1db.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question, quid + "_1"));
                            rdg1db.Add("format", qufor);
                            rdg1db.Add("explain", quexplain);
                            rdg1db.Add("media", qumedia);
                            rdg1db.Add("description", wrq.description.Replace("\n", "<br/>"));
                            asw.Add(rdg1db);

                            Dictionary<string, string> rdg2db = new Dictionary<string, string>();
                            rdg2db.Add("question_id", quid + "_2");
                            rdg2db.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question2, quid + "_2"));
                            rdg2db.Add("format", qufor);
                            rdg2db.Add("explain", string.Empty);
                            asw.Add(rdg2db);

                            Dictionary<string, string> rdg3db = new Dictionary<string, string>();
                            rdg3db.Add("question_id", quid + "_3");
                            rdg3db.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question3, quid + "_3"));
                            rdg3db.Add("format", qufor);
                            rdg3db.Add("explain", string.Empty);
                            asw.Add(rdg3db);

                            Dictionary<string, string> rdg4db = new Dictionary<string, string>();
                            rdg4db.Add("question_id", quid + "_4");
                            rdg4db.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question4, quid + "_4"));
                            rdg4db.Add("format", qufor);
                            rdg4db.Add("explain", string.Empty);
                            asw.Add(rdg4db);

                            Dictionary<string, string> rdg5db = new Dictionary<string, string>();
                            rdg5db.Add("question_id", quid + "_5");
                            rdg5db.Add("question", BRARALOR.eng.code.QuestionRender.Format(wrq.question5, quid + "_5"));
                            rdg5db.Add("format", qufor);
                            rdg5db.Add("explain", string.Empty);
                            asw.Add(rdg5db);
                            break;

                    }
                    wrqs++;
                }
            }
            ansView.Dispose();
            ansView.RenderWrite(asw);
        }
        # endregion

        #region answering the question
        /// <summary>
        /// Builds the answer key for every question in the table as {question_id, answer} pairs,
        /// using the same sub-id scheme as ViewQuestion so posted ids line up. Answers are trimmed
        /// and lowercased, so " B " becomes "b".
        /// </summary>
        private List<Dictionary<string, string>> ViewAnswerQuestion()
        {
            List<Dictionary<string, string>> answers = new List<Dictionary<string, string>>();

            // load all questions from database for compairing
            UILayer<EnglishModelDataContext> answerView = new UILayer<EnglishModelDataContext>();

            // Loads all questions regardless of lecture, since the posted results carry no lecture
            // id.
            var listQuestions = (from question in answerView.List<eng_question>() select question);
            foreach (var question in listQuestions)
            {
                string question_id = question.question_id.ToString();
                // Formats must match the labels exactly after trimming. Unknown formats add
                // nothing to the key, so posted items for them get no result.
                string question_format = question.format.Trim();

                switch (question_format)
                {

                    case "Photos":
                    case "QuestionResponse":
                    case "IncompleteSentences":
                        Dictionary<string, string> f1 = new Dictionary<string, string>();
                        f1.Add("question_id", question_id);
                        // answer must be non-null for every listed format, as must answer2 to
                        // answer5 as far as the format uses them, or Trim throws
                        // NullReferenceException.
                        f1.Add("answer", question.answer.Trim().ToLower());
                        answers.Add(f1);
                        break;

                    // Three formats share one layout here. TextCompletion has its own case in
                    // ViewQuestion, but both produce the same three sub-ids.
                    case "Conversations":
                    case "Talks":
                    case "TextCompletion":
                        Dictionary<string, string> c1 = new Dictionary<string, string>();
                        c1.Add("question_id", question_id + "_1");
                        c1.Add("answer", question.answer.Trim().ToLower());
                        answers.Add(c1);

                        Dictionary<string, string> c2 = new Dictionary<string, string>();
                        c2.Add("question_id", question_id + "_2");
                        c2.Add("answer", question.answer2.Trim().ToLower());
                        answers.Add(c2);

                        Dictionary<string, string> c3 = new Dictionary<string, string>();
                        c3.Add("question_id", question_id + "_3");
                        c3.Add("answer", question.answer3.Trim().ToLower());
                        answers.Add(c3);

                        break;

                    case "ReadingComprehensionSingle":
                        Dictionary<string, string> rd1 = new Dictionary<string, string>();
                        rd1.Add("question_id", question_id + "_1");
                        rd1.Add("answer", question.answer.Trim().ToLower());
                        answers.Add(rd1);

                        Dictionary<string, string> rd2 = new Dictionary<string, string>();
                        rd2.Add("question_id", question_id + "_2");
                        rd2.Add("answer", question.answer2.Trim().ToLower());
                        answers.Add(rd2);

                        Dictionary<string, string> rd3 = new Dictionary<string, string>();
                        rd3.Add("question_id", question_id + "_3");
                        rd3.Add("answer", question.answer3.Trim().ToLower());
                        answers.Add(rd3);

                        Dictionary<string, string> rd4 = new Dictionary<string, string>();
                        rd4.Add("question_id", question_id + "_4");
                        rd4.Add("answer", question.answer4.Trim().ToLower());
                        answers.Add(rd4);
                        break;

                    case "ReadingComprehensionDouble":
                        Dictionary<string, string> rd1db = new Dictionary<string, string>();
                        rd1db.Add("question_id", question_id + "_1");
                        rd1db.Add("answer", question.answer.Trim().ToLower());
                        answers.Add(rd1db);

                        Dictionary<string, string> rd2db = new Dictionary<string, string>();
                        rd2db.Add("question_id", question_id + "_2");
                        rd2db.Add("answer", question.answer2.Trim().ToLower());
                        answers.Add(rd2db);

                        Dictionary<string, string> rd3db = new Dictionary<string, string>();
                        rd3db.Add("question_id", question_id + "_3");
                        rd3db.Add("answer", question.answer3.Trim().ToLower());
                        answers.Add(rd3db);

                        Dictionary<string, string> rd4db = new Dictionary<string, string>();
                        rd4db.Add("question_id", question_id + "_4");
                        rd4db.Add("answer", question.answer4.Trim().ToLower());
                        answers.Add(rd4db);

                        Dictionary<string, string> rd5db = new Dictionary<string, string>();
                        rd5db.Add("question_id", question_id + "_5");
                        rd5db.Add("answer", question.answer5.Trim().ToLower());
                        answers.Add(rd5db);
                        break;
                }
            }
            // The foreach has already enumerated the whole query, so disposing here happens after
            // the key is complete.
            answerView.Dispose();

            return answers;
        }
        #endregion

        #region answering the excercise
        /// <summary>
        /// Builds the exercise key for lecture Id only, one {excercise_id, answer} pair per
        /// exercise, with the answer trimmed and lowercased. Unlike ViewExcercise, it does not
        /// check the lecture's active flag.
        /// </summary>
        private List<Dictionary<string, string>> ViewAnswerExcercise(int Id)
        {
            List<Dictionary<string, string>> asw = new List<Dictionary<string, string>>();

            // load all excercises of the lecture from database for compairing
            UILayer<EnglishModelDataContext> ansView = new UILayer<EnglishModelDataContext>();

            var listAnswers = (from excercise in ansView.List<eng_excercise>() where excercise.lecture_id.Equals(Id) select excercise);
            foreach (var excercise in listAnswers)
            {
                string excercise_id = excercise.excercise_id.ToString();
                Dictionary<string, string> e1 = new Dictionary<string, string>();
                e1.Add("excercise_id", excercise_id);
                // A null answer in any exercise of the lecture makes Trim throw here.
                e1.Add("answer", excercise.answer.Trim().ToLower());
                asw.Add(e1);
            }
            ansView.Dispose();

            return asw;
        }
        #endregion

        #region methods
        /// <summary>
        /// Reports the handler as not reusable across requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        # endregion

        #endregion

        # region IRouteHandler members
        /// <summary>
        /// Returns this same object, so every request routed through this route handler is served
        /// by the instance the route was registered with, and they all share its serializer field.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
        #endregion
    }
}
