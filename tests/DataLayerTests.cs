/*
 * Tests the generic data layer directly against a fresh database. Each test builds a BusinessLayer
 * or UILayer over a model data context, writes rows, and disposes the layer. It then reads the
 * rows back through a new layer to see what was stored. xUnit builds a new instance for every
 * test, so the constructor resets the database each time and adds one course that AddTable
 * attaches every table row to. Parallel runs are turned off for the whole assembly, so tests that
 * reset and reuse the one database never overlap. The Encrypt/Decrypt string extensions and the
 * answer dictionary built from stored questions are checked here too.
 */
using System.Collections.Generic;
using System.Linq;
using Tests.Support;
using VQData;
using VQModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The data layer's rules, on a fresh database made from schema.sql.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Id of the course row the constructor inserts. Every table row made by AddTable belongs
        /// to it, so tests need no course of their own.
        /// </summary>
        private readonly int course;

        public DataLayerTests()
        {
            // This runs before each test, so no rows are left over from another test and identity
            // values start over.
            Database.UseFresh();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            course = layer.InsertOrUpdate(new eng_course { title = "Course" }).course_id;
            layer.Dispose();
        }

        /// <summary>
        /// Inserts an active Beginning-level table under the shared course and returns its
        /// identity. A null parent makes a root row. The tree and RenderArray tests chain these
        /// rows through the parent column.
        /// </summary>
        private int AddTable(string title, int? parent)
        {
            var layer = new BusinessLayer<EnglishModelDataContext>();
            int id = layer.InsertOrUpdate(new eng_table { title = title, parent = parent, course_id = course, level = "Beginning", active = true }).table_id;
            layer.Dispose();
            return id;
        }

        [Fact]
        public void InsertOrUpdate_InsertsWithIdentityAndUpdatesByKey()
        {
            // The writing layer is disposed before the checks, which then go through a separate
            // UILayer and read what was stored.
            var layer = new BusinessLayer<CoreModelDataContext>();
            core_faq first = layer.InsertOrUpdate(new core_faq { question = "Q1", active = true });
            // The JSON overload with key 0 inserts a new row. On the fresh database the identity
            // just follows the first insert, so the two ids differ by one.
            core_faq second = layer.InsertOrUpdate<core_faq>("{\"faq_id\":0,\"question\":\"Q2\",\"orderby\":2}");
            Assert.True(first.faq_id > 0);
            Assert.Equal(first.faq_id + 1, second.faq_id);
            // A JSON body carrying an existing faq_id updates that row instead of inserting one,
            // so the count below stays at 2.
            layer.InsertOrUpdate<core_faq>("{\"faq_id\":" + first.faq_id + ",\"question\":\"Q1 edited\"}");
            layer.Dispose();

            var check = new UILayer<CoreModelDataContext>();
            Assert.Equal(2, check.List<core_faq>().Count());
            Assert.Equal("Q1 edited", check.Get<core_faq>(f => f.faq_id == first.faq_id).question);
            check.Dispose();
        }

        [Fact]
        public void InsertOrUpdate_StringKeyInsertsThenUpdates()
        {
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // eng_code is keyed by its string code. The second call, with the same code VIP,
            // overwrites the title instead of adding a second row, which Single would reject.
            layer.InsertOrUpdate(new eng_code { code = "VIP", title = "One" });
            layer.InsertOrUpdate<eng_code>("{\"code\":\"VIP\",\"title\":\"Two\"}");
            Assert.Equal("Two", layer.List<eng_code>().Single(c => c.code == "VIP").title);
            layer.Dispose();
        }

        [Fact]
        public void DeleteAndLockUnLock_TakeTheHandlersIdStrings()
        {
            var layer = new BusinessLayer<CoreModelDataContext>();
            int a = layer.InsertOrUpdate(new core_tag { keyword = "a", active = null }).tag_id;
            int b = layer.InsertOrUpdate(new core_tag { keyword = "b", active = true }).tag_id;
            int c = layer.InsertOrUpdate(new core_tag { keyword = "c", active = true }).tag_id;
            // Both calls take ids as a comma-separated string, as posted from a page. LockUnLock
            // flips the named boolean column on each listed row: the null active of a becomes
            // true, and the true of b becomes false.
            layer.LockUnLock<core_tag>(a + "," + b, "active");
            layer.Delete<core_tag>(c.ToString());
            layer.Dispose();

            var check = new UILayer<CoreModelDataContext>();
            Assert.True(check.Get<core_tag>(t => t.tag_id == a).active);
            Assert.False(check.Get<core_tag>(t => t.tag_id == b).active);
            Assert.Null(check.Get<core_tag>(t => t.tag_id == c));
            check.Dispose();
        }

        [Fact]
        public void RenderArray_GivesIdTitleParentCheck()
        {
            int root = AddTable("Root", null);
            int child = AddTable("Child", root);
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // RenderArray maps each row to a dictionary with keys id, title, parent and check,
            // read from the named columns. check is true only for rows whose id is in the given
            // list, here Child alone.
            var all = layer.RenderArray<eng_table>("table_id", "title", "parent", new List<object> { child });
            // With no selection list and a filter, only the rows that match the predicate come
            // back. Their parent key is still present, holding null.
            var filtered = layer.RenderArray<eng_table>("table_id", "title", null, null, t => t.parent == null);
            layer.Dispose();

            var item = (Dictionary<string, object>)all.Single(i => ((Dictionary<string, object>)i)["title"].Equals("Child"));
            Assert.Equal(child, item["id"]);
            Assert.Equal(root, item["parent"]);
            Assert.Equal(true, item["check"]);
            // Root is not in the selection list, so its check is false.
            Assert.Equal(false, ((Dictionary<string, object>)all.First(i => i != (object)item))["check"]);
            var only = (Dictionary<string, object>)Assert.Single(filtered);
            Assert.Equal("Root", only["title"]);
            Assert.Null(only["parent"]);
        }

        [Fact]
        public void TreeReverseAndDeleteRecursive_FollowTheParentColumn()
        {
            int root = AddTable("Root", null);
            int child = AddTable("Child", root);
            int leaf = AddTable("Leaf", child);
            int other = AddTable("Other", null);
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // TreeReverse starts at leaf and follows the parent column up to the root. It joins
            // anchor links, root first, with the separator. With ids 1, 2 and 3 and prefix /t/,
            // the links point to /t/1, /t/2 and /t/3.
            Assert.Equal("<a href=/t/" + root + ">Root</a> > <a href=/t/" + child + ">Child</a> > <a href=/t/" + leaf + ">Leaf</a>",
                layer.TreeReverse<eng_table>(leaf, "parent", "title", "/t/", " > "));
            // DeleteRecursive removes the root and every row below it through the parent column.
            // The unrelated root Other is left as the only row.
            layer.DeleteRecursive<eng_table>(root.ToString(), "parent");
            Assert.Equal(new[] { other }, layer.List<eng_table>().Select(t => t.table_id).ToArray());
            layer.Dispose();
        }

        [Fact]
        public void GetAndUpdate_TakeAStringIdAndOneColumn()
        {
            var layer = new UILayer<EnglishModelDataContext>();
            // The lecture starts with hit 4 so that the update below can be checked against 5.
            int id = layer.InsertOrUpdate(new eng_lecture { title = "L", table_id = AddTable("T", null), hit = 4, active = true }).lecture_id;
            layer.Dispose();

            // The id is boxed as a string, so the lookup has to match the int key against a string
            // through Equals, as handlers do with posted ids.
            object Id = id.ToString();
            var read = new BusinessLayer<EnglishModelDataContext>();
            // The result is projected to an anonymous type, and GetValue then reads its properties
            // by name.
            var lecture = read.Get<eng_lecture>(l => l.lecture_id.Equals(Id), l => new { id = l.lecture_id, l.hit });
            // GetValue gives null for a null object instead of throwing.
            Assert.Null(read.GetValue(null, "hit"));
            // Update sets the one named column on the row whose key is the given id: 4 + 1 = 5.
            read.Update<eng_lecture>(read.GetValue(lecture, "id"), "hit", (int)read.GetValue(lecture, "hit") + 1);
            read.Dispose();

            var check = new UILayer<EnglishModelDataContext>();
            Assert.Equal(5, check.Get<eng_lecture>(l => l.lecture_id == id).hit);
            check.Dispose();
        }

        [Fact]
        public void Queries_WithFirstTakeAndSkipRun()
        {
            var layer = new BusinessLayer<CoreModelDataContext>();
            for (int i = 1; i <= 5; i++) layer.InsertOrUpdate(new core_faq { question = "Q" + i, orderby = i });
            // Descending by orderby puts Q5 first. Skipping two and taking two then gives Q3 and
            // Q2.
            Assert.Equal("Q5", layer.List<core_faq>().OrderByDescending(f => f.orderby).First().question);
            Assert.Equal(new[] { "Q3", "Q2" }, layer.List<core_faq>().OrderByDescending(f => f.orderby).Skip(2).Take(2).Select(f => f.question).ToArray());
            Assert.Equal(2, layer.List<core_faq>(null, f => f.orderby, 1, 2, f => f.question).Count);
            layer.Dispose();
        }

        [Fact]
        public void EncryptDecrypt_AreDeterministicAndReversible()
        {
            // With the same flag, Encrypt must give the same output each time and differ from its
            // input, and Decrypt must restore the input.
            string secret = "member@school.example".Encrypt(true);
            Assert.Equal(secret, Extension.Encrypt("member@school.example", true));
            Assert.NotEqual("member@school.example", secret);
            Assert.Equal("member@school.example", secret.Decrypt(true));
        }

        [Fact]
        public void ViewAnswerDictionary_SkipsABlankSegmentAndARepeatedAnswer()
        {
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // The answer is split on semicolons into key=value pairs, and the keys are read back
            // in lower case. The blank segment after the last semicolon must be skipped, so B=two
            // is reached as key b.
            int letters = layer.InsertOrUpdate(new eng_question { format = "Photos", answer = "A=one; B=two; " }).question_id;
            // This answer has no equals sign and repeats one word in another case. Only one go
            // entry results, and the repeat does not throw.
            int words = layer.InsertOrUpdate(new eng_question { format = "IncompleteSentences", answer = "go;Go" }).question_id;
            layer.Dispose();
            // Each returned dictionary holds question_id as a string plus one entry per answer.
            var answers = BRARALOR.eng.code.EnglishData.ViewAnswerDictionary(new List<int> { letters, words });
            Assert.Equal("two", answers.Single(a => a["question_id"] == letters.ToString())["b"]);
            Assert.Equal("go", answers.Single(a => a["question_id"] == words.ToString())["go"]);
        }
    }
}
