/*
 * Serves a listening and reading test over HTTP. ProcessRequest checks several request keys and
 * runs the branch for each one present, so one request can start more than one action.
 * ViewTestListen and ViewTestRead build nested dictionaries of parts, sub-questions and, for
 * listening, an ordered audio playlist from eng_part and eng_question rows, then pass them to
 * RenderWrite. Grading rebuilds an answer key with ViewAnswer, which uses the same "_1" to "_5" id
 * suffixes as the view builders, so posted answers line up with key entries by exact string match.
 * Other branches save a user's score, flag a question as wrong and return a question's
 * explanation, each through its own data layer object.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Web.Routing;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using VQModel;
using VQData;
using BRARALOR.eng.code;

namespace BRARALOR.eng.handlers
{
    /// <summary>
    /// One object plays both roles: as IRouteHandler, GetHttpHandler returns this same instance to
    /// handle the request.
    /// </summary>
    public class TestHandler : IHttpHandler, IRouteHandler
    {
        /// <summary>
        /// Used only by the showresult branch. The showresult value must be a JSON array of objects
        /// whose values are all strings.
        /// </summary>
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        /// <summary>
        /// The if blocks below are separate checks, not else-if. A request carrying, say, both
        /// view_test_read and viewExplain runs both branches, and their outputs are written one
        /// after another into the same response. Several branches read the same Id parameter.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            string view_test_listen = context.Request["view_test_listen"];
            if (!string.IsNullOrEmpty(view_test_listen))
            {
                string _Id = context.Request["Id"];
                if (!string.IsNullOrEmpty(_Id))
                {
                    // TryParse leaves Id at 0 when the parameter is not an integer. For example,
                    // Id=abc still calls ViewTestListen(0), which only finds parts whose test_id
                    // is 0.
                    int Id = 0;
                    int.TryParse(_Id, out Id);
                    ViewTestListen(Id);
                }
            }
            string view_test_read = context.Request["view_test_read"];
            if (!string.IsNullOrEmpty(view_test_read))
            {
                string _Id = context.Request["Id"];
                if (!string.IsNullOrEmpty(_Id))
                {
                    int Id = 0;
                    int.TryParse(_Id, out Id);
                    ViewTestRead(Id);
                }
            }
            // The showresult value is the submitted answer list itself, not a flag.
            string showresult = context.Request["showresult"];
            if (!string.IsNullOrEmpty(showresult))
            {
                string _Id = context.Request["Id"];
                if (!string.IsNullOrEmpty(_Id))
                {
                    int test_id =0;
                    int.TryParse(_Id, out test_id);

                    Dictionary<string, object> dic_result = new Dictionary<string, object>();
                    UILayer<EnglishModelDataContext> context_result = new UILayer<EnglishModelDataContext>();
                    // When no test has this id, nothing is written. The test row is only checked
                    // for existence. The key built below covers every question, not just this
                    // test's parts.
                    eng_test test = context_result.Get<eng_test>(t => t.test_id == test_id);
                    if (test != null)
                    {
                        // Each posted object must contain a question_id key, or the lookups below
                        // throw KeyNotFoundException. An "answer" key is optional.
                        List<Dictionary<string, string>> out_data = serializer.Deserialize<List<Dictionary<string, string>>>(showresult);
                        // The key holds one entry per sub-question of every stored question. Each
                        // key answer is trimmed and lower-cased.
                        List<Dictionary<string, string>> in_data = ViewAnswer();
                        List<Dictionary<string, string>> lst_result = new List<Dictionary<string, string>>();
                        int correct_result = 0;
                        int all_question = 0;
						
						// Example: posting
						// [{"question_id":"12_1","answer":"b"},{"question_id":"15"}] yields two
						// entries. The first has question "1" and selected "b". The second has
						// question "2" and selected "", because it has no answer key.
						foreach (Dictionary<string, string> item in out_data)
                        {
							string question_id =  item["question_id"].ToString();
							if (question_id.IndexOf("_")>0)
								question_id=question_id.Remove(question_id.IndexOf("_"), question_id.Length - question_id.IndexOf("_"));
							
                            Dictionary<string, string> dic_item = new Dictionary<string, string>();

                            dic_item.Add("question_id", item["question_id"]);
                            // The question number is the 1-based position in the posted list, not
                            // a stored value. The third posted item always gets "3".
                            dic_item.Add("question", (all_question + 1).ToString());
                            if (item.Keys.Contains("answer"))
                                dic_item.Add("selected", item["answer"]);
                            else
                                dic_item.Add("selected", "");

                            // Matching uses exact string equality on the suffixed id, so "12_1"
                            // only meets the key entry "12_1". A posted id with no key entry gets
                            // no "answer" or "result" key at all. Whether an answer is correct is
                            // decided by CompareResult.DictionaryEqual, which receives the whole
                            // key entry and the whole posted item.
                            foreach (Dictionary<string, string> item_in in in_data)
                            {
                                if (item_in["question_id"].Equals(item["question_id"]))
                                {
                                    dic_item.Add("answer", item_in["answer"]);
                                    if (CompareResult.DictionaryEqual(item_in, item))
                                    {
                                        dic_item.Add("result", "True");
                                        correct_result++;
                                    }
                                    else
                                        dic_item.Add("result", "False");
                                }
                            }
                            lst_result.Add(dic_item);
                            all_question++;
                        }

                        // The result list keeps the order of the posted answers.
                        context_result.RenderWrite(lst_result);
                    }
                    context_result.Dispose();

                }
            }
            string saveresult = context.Request["saveresult"];
            if (!string.IsNullOrEmpty(saveresult))
            {
                // Id and user come from the request. They are checked against the login ticket
                // below before anything is written.
                var _item = new
                {
                    Id = context.Request["Id"],
                    user = context.Request["user"],
                };
                string point = context.Request["point"];
                var ticket = Extension.GetTicket();
                // All four conditions must hold: Id and point are non-empty, a ticket exists, and
                // its Name equals the user parameter. If any one fails, the branch writes nothing
                // and opens no data layer.
                if (!string.IsNullOrEmpty(_item.Id) && ticket != null && ticket.Name == _item.user && !string.IsNullOrEmpty(point))
                {
                    int test_id = 0;
                    int.TryParse(_item.Id, out test_id);
                    BusinessLayer<EnglishModelDataContext> context_test = new BusinessLayer<EnglishModelDataContext>();
                    // The test must be marked isrequest and belong to the same user. If no test
                    // matches, nothing is saved and "Save" is not written.
                    eng_test test = context_test.Get<eng_test>(t => t.test_id.Equals(_item.Id) && t.isrequest.Equals(true) && t.username.Equals(_item.user));
                    if (test != null)
                    {
                        // The test is marked "tested" and stored before the score row is touched.
                        test.options = "tested";
                        context_test.InsertOrUpdate<eng_test>(test);
                        // Each user keeps at most one eng_result row per test from this code path.
                        // A retake overwrites point and date on the existing row instead of adding
                        // a new one, so only the latest score remains.
                        eng_result result = context_test.Get<eng_result>(r => r.test_id == test.test_id && r.username == _item.user);
                        if (result == null)
                        {
                            // Convert.ToInt32 throws FormatException when point is not an integer,
                            // for example "7.5". The date is stored as DateTime.Now.ToString(),
                            // whose format follows the server's culture.
                            eng_result item = new eng_result() { username = _item.user, test_id = test_id, point = Convert.ToInt32(point), date = DateTime.Now.ToString() };
                            context_test.InsertOrUpdate<eng_result>(item);
                        }
                        else
                        {
                            // The same rules apply when a row exists: the point must be an integer
                            // string, and the date is overwritten with the current local time.
                            result.point = Convert.ToInt32(point);
                            result.date = DateTime.Now.ToString();
                            context_test.InsertOrUpdate<eng_result>(result);
                        }
                        context.Response.Write("Save");
                    }
                    context_test.Dispose();
                }
            }
            string sendError = context.Request["sendError"];
            if (!string.IsNullOrEmpty(sendError))
            {
                // qError is the id of the question being reported, possibly with a sub-question
                // suffix. qValue is the text stored with it.
                string qError = context.Request["qError"];
                string qValue = context.Request["qValue"];
                if (!string.IsNullOrEmpty(qError) && !string.IsNullOrEmpty(qValue))
                {
                    int questionId = 0;
					// Strips a sub-question suffix, so "45_2" becomes "45", because the flag is
					// kept on the whole stored question. The test is IndexOf > 0, so a value
					// starting with '_' is left as is and then fails to parse.
					if (qError.IndexOf("_")>0)
						qError=qError.Remove(qError.IndexOf("_"), qError.Length - qError.IndexOf("_"));
                    int.TryParse(qError, out questionId);
                    // A failed parse leaves 0, so non-numeric or zero ids write nothing.
                    if (questionId > 0)
                    {
                        BusinessLayer<EnglishModelDataContext> context_error = new BusinessLayer<EnglishModelDataContext>();
                        eng_question item = context_error.Get<eng_question>(q => q.question_id.Equals(questionId));
                        if (item != null)
                        {
                            // The reported text replaces whatever options held before. error marks
                            // the question as reported.
                            item.options = qValue;
                            item.error = true;
                            context_error.InsertOrUpdate<eng_question>(item);
                            context.Response.Write("Thanks Send Comment!");
                        }
                        context_error.Dispose();
                    }
                }
            }

            string viewExplain = context.Request["viewExplain"];
            if (!string.IsNullOrEmpty(viewExplain))
            {
                string qId = context.Request["qId"];
                if (!string.IsNullOrEmpty(qId))
                {
				// Same suffix stripping as in sendError: "30_3" becomes "30".
				if (qId.IndexOf("_")>0)
						qId=qId.Remove(qId.IndexOf("_"), qId.Length - qId.IndexOf("_"));
                    using (EnglishModelDataContext cxt = new EnglishModelDataContext())
                    {
                        // SingleOrDefault returns null both when no row matches and when the
                        // matched row's explain is null, so both cases write the fallback text.
                        // More than one matching row throws InvalidOperationException.
                        string question = cxt.eng_questions.Where(q => q.question_id.Equals(qId)).Select(q => q.explain).SingleOrDefault();
                        if (question != null)
                            context.Response.Write(question);
                        else
                            context.Response.Write("Explain update late!");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the listening section for one test. It returns the parts, each with its titled
        /// question list, plus one flat media list of mp3 URLs that interleaves prompt, recording
        /// and silence files in the order they are added.
        /// </summary>
        private void ViewTestListen(int Id)
        {
            var _item = new
            {
                Id = Id,
            };

            // Media URLs are made absolute from the request's host and port with an http scheme.
            // Stored paths are appended directly, so they need a leading '/'.
            string domainname = "http://" + HttpContext.Current.Request.Url.Authority;
            List<Dictionary<string, object>> dic_Listen = new List<Dictionary<string, object>>();
            List<Dictionary<string, string>> dic_Media = new List<Dictionary<string, string>>();
            UILayer<EnglishModelDataContext> context_listen = new UILayer<EnglishModelDataContext>();

            // AsEnumerable makes the ordering and filters that follow run in memory over what List
            // returns. Because OrderBy comes first, parts keep their orderby order. A null format
            // throws at Trim.
            var parts = context_listen.List<eng_part>().AsEnumerable()
                                     .OrderBy(p => p.orderby)
                                     .Where(p => p.test_id.Equals(_item.Id))
                                     .Where(p => p.active.Equals(true))
                                     .Where(p => (p.format.Trim().Equals("Photos")
                                                 || p.format.Trim().Equals("QuestionResponse")
                                                 || p.format.Trim().Equals("Conversations")
                                                 || p.format.Trim().Equals("Talks")));

            foreach (eng_part part in parts)
            {
                Dictionary<string, object> dic_item = new Dictionary<string, object>();
                dic_item.Add("title", PartTitle(part.format.Trim()));
                dic_item.Add("description", PartDescription(part.format.Trim()));

                // A part-level recording goes into the media list before any audio of that part's
                // questions.
                if (!string.IsNullOrEmpty(part.files))
                {
                    Dictionary<string, string> source = new Dictionary<string, string>();
                    source.Add("mp3", domainname + part.files);
                    dic_Media.Add(source);
                }

                List<Dictionary<string, string>> dic_Questions = new List<Dictionary<string, string>>();
                // question_id is a comma-separated id list with empty entries dropped, so "3,5,,8"
                // gives three ids.
                string[] question_id = part.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // ind counts position in the id list. It increases for every token, even when the
                // question is missing or inactive, so the third id always uses the "-2.mp3" prompt
                // file.
                int ind = 0;
                foreach (string s in question_id)
                {
                    eng_question question = context_listen.Get<eng_question>(o => o.question_id.Equals(Convert.ToInt32(s)) && o.active.Equals(true));
                    if (question != null)
                    {
                        string _question_id = question.question_id.ToString();
                        string _question = question.question;
                        string _image = question.images;
                        string _file = question.files;
                        string _file_type = question.files != null ? Path.GetExtension(question.files).Replace(".", "") : string.Empty;
                        string _format = question.format.Trim();
                        // The switch uses the question's own format, not the part's. A question
                        // whose format is not listed here adds no media and no entries, but still
                        // advances ind.
                        switch (_format)
                        {
                            case "Photos":
                            case "QuestionResponse":
                                Dictionary<string, string> listen = new Dictionary<string, string>();
                                // Example: the first Photos question gets
                                // "/uploads/question/Photos-0.mp3". The order is prompt, then the
                                // question's own recording if any, then the 5-second silence file.
                                listen.Add("mp3", domainname + "/uploads/question/" + _format + "-" + ind + ".mp3");
                                dic_Media.Add(listen);

                                if (!string.IsNullOrEmpty(_file))
                                {//Type-file
                                    Dictionary<string, string> source = new Dictionary<string, string>();
                                    source.Add("mp3", domainname + _file);
                                    dic_Media.Add(source);
                                }

                                Dictionary<string, string> dic_question = new Dictionary<string, string>();
                                dic_question.Add("question_id", _question_id);
                                dic_question.Add("question", QuestionRender.Format(question.question, _question_id));
                                dic_question.Add("images", _image);
                                dic_question.Add("format", _format);
                                dic_Questions.Add(dic_question);

                                Dictionary<string, string> silent = new Dictionary<string, string>();
                                silent.Add("mp3", domainname + "/uploads/silent/5s.mp3");
                                dic_Media.Add(silent);
                                break;
                            case "Conversations":
                            case "Talks":
                                Dictionary<string, string> listen3 = new Dictionary<string, string>();
                                // Conversations and Talks take their prompt from /uploads/label
                                // instead, for example "/uploads/label/Talks-1.mp3" for the second
                                // id.
                                listen3.Add("mp3", domainname + "/uploads/label/" + _format + "-" + ind + ".mp3");
                                dic_Media.Add(listen3);

                                // The 30-second silence file follows only when the question has
                                // its own recording.
                                if (!string.IsNullOrEmpty(_file))
                                {//Type-file
                                    Dictionary<string, string> source = new Dictionary<string, string>();
                                    source.Add("mp3", domainname + _file);
                                    dic_Media.Add(source);

                                    Dictionary<string, string> silent3 = new Dictionary<string, string>();
                                    silent3.Add("mp3", domainname + "/uploads/silent/silent30.mp3");
                                    dic_Media.Add(silent3);
                                }

                                Dictionary<string, string> dic_question3 = new Dictionary<string, string>();
                                // One stored row yields three sub-questions built from question,
                                // question2 and question3, with ids suffixed "_1" to "_3". Only
                                // the first carries the images. These ids must stay in step with
                                // the Conversations and Talks case in ViewAnswer, or grading finds
                                // no key entry.
                                dic_question3.Add("question_id", _question_id + "_1");
                                dic_question3.Add("question", QuestionRender.Format(question.question, _question_id + "_1"));
                                dic_question3.Add("images", _image);
                                dic_question3.Add("format", _format);
                                dic_Questions.Add(dic_question3);

                                Dictionary<string, string> dic_question3_ = new Dictionary<string, string>();
                                dic_question3_.Add("question_id", _question_id + "_2");
                                dic_question3_.Add("question", QuestionRender.Format(question.question2, _question_id + "_2"));
                                dic_question3_.Add("images", "");
                                dic_question3_.Add("format", _format);
                                dic_Questions.Add(dic_question3_);

                                Dictionary<string, string> dic_question3__ = new Dictionary<string, string>();
                                dic_question3__.Add("question_id", _question_id + "_3");
                                dic_question3__.Add("question", QuestionRender.Format(question.question3, _question_id + "_3"));
                                dic_question3__.Add("images", "");
                                dic_question3__.Add("format", _format);
                                dic_Questions.Add(dic_question3__);
                                break;
                        }
                    }
                    ind++;
                }
                dic_item.Add("question", dic_Questions);
                dic_Listen.Add(dic_item);
            }
            context_listen.Dispose();

            // Result shape: "listen" is the list of parts, each with title, description and
            // question. "media" is the flat playlist.
            Dictionary<string, object> dic_data = new Dictionary<string, object>();
            dic_data.Add("listen", dic_Listen);
            dic_data.Add("media", dic_Media);
            context_listen.RenderWrite(dic_data);
        }

        /// <summary>
        /// Builds the reading section for one test from its active reading parts. It works like
        /// ViewTestListen but has no media list and no position counter.
        /// </summary>
        private void ViewTestRead(int Id)
        {
            var _item = new
            {
                Id = Id,
            };

            List<Dictionary<string, object>> dic_Read = new List<Dictionary<string, object>>();
            UILayer<EnglishModelDataContext> context_read = new UILayer<EnglishModelDataContext>();
            var parts = context_read.List<eng_part>().AsEnumerable()
                                     .OrderBy(p => p.orderby)
                                     .Where(p => p.test_id.Equals(_item.Id))
                                     .Where(p => p.active.Equals(true))
                                     .Where(p => (p.format.Trim().Equals("IncompleteSentences")
                                                 || p.format.Trim().Equals("TextCompletion")
                                                 || p.format.Trim().Equals("ReadingComprehensionSingle")
                                                 || p.format.Trim().Equals("ReadingComprehensionDouble")));

            foreach (eng_part part in parts)
            {
                Dictionary<string, object> dic_item = new Dictionary<string, object>();
                dic_item.Add("title", PartTitle(part.format.Trim()));
                dic_item.Add("description", PartDescription(part.format.Trim()));

                List<Dictionary<string, string>> dic_Questions = new List<Dictionary<string, string>>();
                // Same comma-separated id list as the listening parts. Ids with no active question
                // are skipped.
                string[] question_id = part.question_id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string r in question_id)
                {
                    eng_question question = context_read.Get<eng_question>(o => o.question_id.Equals(Convert.ToInt32(r)) && o.active.Equals(true));
                    if (question != null)
                    {
                        string _question_id = question.question_id.ToString();
                        string _description = question.description + question.question;
                        string _format = question.format.Trim();
                        switch (_format)
                        {
                            // Single-sentence items keep the bare id, matching the bare key entry
                            // in ViewAnswer.
                            case "IncompleteSentences":
                                Dictionary<string, string> dic_question = new Dictionary<string, string>();
                                dic_question.Add("question_id", _question_id);
                                dic_question.Add("question", QuestionRender.Format(question.question, _question_id));
                                dic_question.Add("format", _format);
                                dic_Questions.Add(dic_question);
                                break;
                            // Three sub-questions with "_1" to "_3" suffixes, mirroring the
                            // TextCompletion key layout.
                            case "TextCompletion":
                                Dictionary<string, string> dic_question1 = new Dictionary<string, string>();
                                dic_question1.Add("question_id", _question_id + "_1");
                                dic_question1.Add("question", QuestionRender.Format(question.question, _question_id + "_1"));
                                dic_question1.Add("format", _format);
                                dic_Questions.Add(dic_question1);

                                Dictionary<string, string> dic_question3 = new Dictionary<string, string>();
                                dic_question3.Add("question_id", _question_id + "_2");
                                dic_question3.Add("question", QuestionRender.Format(question.question2, _question_id + "_2"));
                                dic_question3.Add("format", _format);
                                dic_Questions.Add(dic_question3);

                                Dictionary<string, string> dic_question5 = new Dictionary<string, string>();
                                dic_question5.Add("question_id", _question_id + "_3");
                                dic_question5.Add("question", QuestionRender.Format(question.question3, _question_id + "_3"));
                                dic_question5.Add("format", _format);
                                dic_Questions.Add(dic_question5);
                                break;
                            case "ReadingComprehensionSingle":
                                Dictionary<string, string> dic_question2 = new Dictionary<string, string>();
                                dic_question2.Add("question_id", _question_id + "_1");
                                dic_question2.Add("question", QuestionRender.Format(question.question, _question_id + "_1"));
                                dic_question2.Add("format", _format);
                                // The passage text goes only on the first sub-question, with
                                // newline characters removed. A null description throws
                                // NullReferenceException here.
                                dic_question2.Add("description", question.description.Replace("\n", ""));
                                dic_Questions.Add(dic_question2);

                                Dictionary<string, string> dic_question4 = new Dictionary<string, string>();
                                dic_question4.Add("question_id", _question_id + "_2");
                                dic_question4.Add("question", QuestionRender.Format(question.question2, _question_id + "_2"));
                                dic_question4.Add("format", _format);
                                dic_Questions.Add(dic_question4);

                                Dictionary<string, string> dic_question6 = new Dictionary<string, string>();
                                dic_question6.Add("question_id", _question_id + "_3");
                                dic_question6.Add("question", QuestionRender.Format(question.question3, _question_id + "_3"));
                                dic_question6.Add("format", _format);
                                dic_Questions.Add(dic_question6);

                                Dictionary<string, string> dic_question10 = new Dictionary<string, string>();
                                dic_question10.Add("question_id", _question_id + "_4");
                                dic_question10.Add("question", QuestionRender.Format(question.question4, _question_id + "_4"));
                                dic_question10.Add("format", _format);
                                dic_Questions.Add(dic_question10);
                                break;
                            // Double passages yield five sub-questions, "_1" to "_5". As in the
                            // single case, only the first carries the description.
                            case "ReadingComprehensionDouble":
                                Dictionary<string, string> dic_question7 = new Dictionary<string, string>();
                                dic_question7.Add("question_id", _question_id + "_1");
                                dic_question7.Add("question", QuestionRender.Format(question.question, _question_id + "_1"));
                                dic_question7.Add("format", _format);
                                dic_question7.Add("description", question.description.Replace("\n", ""));
                                dic_Questions.Add(dic_question7);

                                Dictionary<string, string> dic_question8 = new Dictionary<string, string>();
                                dic_question8.Add("question_id", _question_id + "_2");
                                dic_question8.Add("question", QuestionRender.Format(question.question2, _question_id + "_2"));
                                dic_question8.Add("format", _format);
                                dic_Questions.Add(dic_question8);

                                Dictionary<string, string> dic_question9 = new Dictionary<string, string>();
                                dic_question9.Add("question_id", _question_id + "_3");
                                dic_question9.Add("question", QuestionRender.Format(question.question3, _question_id + "_3"));
                                dic_question9.Add("format", _format);
                                dic_Questions.Add(dic_question9);

                                Dictionary<string, string> dic_question11 = new Dictionary<string, string>();
                                dic_question11.Add("question_id", _question_id + "_4");
                                dic_question11.Add("question", QuestionRender.Format(question.question4, _question_id + "_4"));
                                dic_question11.Add("format", _format);
                                dic_Questions.Add(dic_question11);

                                Dictionary<string, string> dic_question12 = new Dictionary<string, string>();
                                dic_question12.Add("question_id", _question_id + "_5");
                                dic_question12.Add("question", QuestionRender.Format(question.question5, _question_id + "_5"));
                                dic_question12.Add("format", _format);
                                dic_Questions.Add(dic_question12);
                                break;
                        }
                    }
                }
                dic_item.Add("question", dic_Questions);
                dic_Read.Add(dic_item);
            }
            context_read.Dispose();

            Dictionary<string, object> dic_data = new Dictionary<string, object>();
            // Result shape: a single "read" key holding the list of parts.
            dic_data.Add("read", dic_Read);
            context_read.RenderWrite(dic_data);
        }

        /// <summary>
        /// Builds the grading key: one entry per gradable sub-question, holding the suffixed id and
        /// the expected answer. The suffix count per format matches the view builders: one bare id,
        /// three, four or five.
        /// </summary>
        private List<Dictionary<string, string>> ViewAnswer()
        {
            List<Dictionary<string, string>> dic_answer = new List<Dictionary<string, string>>();
            UILayer<EnglishModelDataContext> context_answer = new UILayer<EnglishModelDataContext>();
            // Every stored question is loaded, regardless of test or active flag, so the key also
            // covers questions that the views skip.
            var questions = context_answer.List<eng_question>();
            foreach (var item in questions)
            {
                string question_id = item.question_id.ToString();
                string type_id = item.format.Trim();
                // Formats not named in the cases add no key entry, so answers to such questions
                // get no result in showresult.
                switch (type_id)
                {
                    case "Photos":
                    case "QuestionResponse":
                    case "IncompleteSentences":
                        Dictionary<string, string> dic_item = new Dictionary<string, string>();
                        dic_item.Add("question_id", question_id);
                        // Key answers are trimmed and lower-cased, for example " B " becomes "b".
                        // A null answer field throws NullReferenceException, and this applies to
                        // answer2 to answer5 in the cases below too.
                        dic_item.Add("answer", item.answer.Trim().ToLower());
                        dic_answer.Add(dic_item);
                        break;
                    // Listening conversations and talks share the three-answer layout with
                    // TextCompletion, matching the "_1" to "_3" ids produced by both view
                    // builders.
                    case "Conversations":
                    case "Talks":
                    case "TextCompletion":
                        Dictionary<string, string> dic_item3 = new Dictionary<string, string>();
                        dic_item3.Add("question_id", question_id + "_1");
                        dic_item3.Add("answer", item.answer.Trim().ToLower());
                        dic_answer.Add(dic_item3);
                        Dictionary<string, string> dic_item3_ = new Dictionary<string, string>();
                        dic_item3_.Add("question_id", question_id + "_2");
                        dic_item3_.Add("answer", item.answer2.Trim().ToLower());
                        dic_answer.Add(dic_item3_);
                        Dictionary<string, string> dic_item3__ = new Dictionary<string, string>();
                        dic_item3__.Add("question_id", question_id + "_3");
                        dic_item3__.Add("answer", item.answer3.Trim().ToLower());
                        dic_answer.Add(dic_item3__);
                        break;
                    // Four answers, "_1" to "_4", matching the four sub-questions of
                    // ReadingComprehensionSingle in ViewTestRead.
                    case "ReadingComprehensionSingle":
                        Dictionary<string, string> dic_item6 = new Dictionary<string, string>();
                        dic_item6.Add("question_id", question_id + "_1");
                        dic_item6.Add("answer", item.answer.Trim().ToLower());
                        dic_answer.Add(dic_item6);
                        Dictionary<string, string> dic_item6_ = new Dictionary<string, string>();
                        dic_item6_.Add("question_id", question_id + "_2");
                        dic_item6_.Add("answer", item.answer2.Trim().ToLower());
                        dic_answer.Add(dic_item6_);
                        Dictionary<string, string> dic_item6__ = new Dictionary<string, string>();
                        dic_item6__.Add("question_id", question_id + "_3");
                        dic_item6__.Add("answer", item.answer3.Trim().ToLower());
                        dic_answer.Add(dic_item6__);
                        Dictionary<string, string> dic_item6___ = new Dictionary<string, string>();
                        dic_item6___.Add("question_id", question_id + "_4");
                        dic_item6___.Add("answer", item.answer4.Trim().ToLower());
                        dic_answer.Add(dic_item6___);
                        break;
                    // Five answers, "_1" to "_5", matching ReadingComprehensionDouble.
                    case "ReadingComprehensionDouble":
                        Dictionary<string, string> dic_item7 = new Dictionary<string, string>();
                        dic_item7.Add("question_id", question_id + "_1");
                        dic_item7.Add("answer", item.answer.Trim().ToLower());
                        dic_answer.Add(dic_item7);
                        Dictionary<string, string> dic_item8 = new Dictionary<string, string>();
                        dic_item8.Add("question_id", question_id + "_2");
                        dic_item8.Add("answer", item.answer2.Trim().ToLower());
                        dic_answer.Add(dic_item8);
                        Dictionary<string, string> dic_item9 = new Dictionary<string, string>();
                        dic_item9.Add("question_id", question_id + "_3");
                        dic_item9.Add("answer", item.answer3.Trim().ToLower());
                        dic_answer.Add(dic_item9);
                        Dictionary<string, string> dic_item10 = new Dictionary<string, string>();
                        dic_item10.Add("question_id", question_id + "_4");
                        dic_item10.Add("answer", item.answer4.Trim().ToLower());
                        dic_answer.Add(dic_item10);
                        Dictionary<string, string> dic_item11 = new Dictionary<string, string>();
                        dic_item11.Add("question_id", question_id + "_5");
                        dic_item11.Add("answer", item.answer5.Trim().ToLower());
                        dic_answer.Add(dic_item11);
                        break;
                }
            }
            context_answer.Dispose();
            return dic_answer;
        }

        /// <summary>
        /// Maps an already-trimmed format name to its heading. Any other name gives an empty
        /// string.
        /// </summary>
        private string PartTitle(string format)
        {
            string title = string.Empty;

            switch (format)
            {
                case "Photos":
                    title = "Part 1: Photos";
                    break;

                case "QuestionResponse":
                    title = "Part 2: Question Response";
                    break;

                case "Conversations":
                    title = "Part 3: Conversations";
                    break;

                case "Talks":
                    title = "Part 4: Talks";
                    break;

                case "IncompleteSentences":
                    title = "Part 5: Incomplete Sentences";
                    break;

                case "TextCompletion":
                    title = "Part 6: Text Completion";
                    break;

                case "ReadingComprehensionSingle":
                    title = "Part 7.1: Reading Comprehension Single";
                    break;

                case "ReadingComprehensionDouble":
                    title = "Part 7.2: Reading Comprehension Double";
                    break;
            }

            return title;
        }

        /// <summary>
        /// Maps an already-trimmed format name to its instruction text. Any other name gives an
        /// empty string. The four reading formats share one sentence.
        /// </summary>
        private string PartDescription(string format)
        {
            string description = string.Empty;

            switch (format)
            {
                case "Photos":
                    description = "Choose the statements that best describe the pictures.";
                    break;

                case "QuestionResponse":
                    description = "Listen to the question and choose the best response.";
                    break;

                case "Conversations":
                    description = "Directions: You will hear some conversations between two people. You will be asked to answer three questions about what the speakers say in each conversation. Select the best response to each question and mark the letter (A), (B), (C) or (D) on your answer sheet. The conversation will be spoken only one time and will not be printed in your test book.";
                    break;

                case "Talks":
                    description = "Directions:  you will hear some short talk; given by a single speaker. You will be asked to answer three questions about what the speaker says in each short talk. Select the best response to each question and mark the letter (A). (B), (C) or (D) on your answer sheet. The talks will be spoken only one time and will not be printed in your test book.";
                    break;

                case "IncompleteSentences":
                    description = "Choose the best answer to each question.";
                    break;

                case "TextCompletion":
                    description = "Choose the best answer to each question.";
                    break;

                case "ReadingComprehensionSingle":
                    description = "Choose the best answer to each question.";
                    break;

                case "ReadingComprehensionDouble":
                    description = "Choose the best answer to each question.";
                    break;
            }

            return description;
        }

        /// <summary>
        /// false tells ASP.NET not to pool this handler instance for reuse.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns this object itself, so the instance used for routing also handles the request.
        /// </summary>
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
