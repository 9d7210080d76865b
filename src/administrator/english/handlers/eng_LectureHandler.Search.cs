/*
 * Adds a topic title search to the partial eng_LectureHandler and writes the matches through
 * RenderWrite under list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VQData;
using VQModel;

namespace BRARALOR.administrator.english.handlers
{
    public partial class eng_LectureHandler
    {
        #region TABLE
        /// <summary>
        /// Writes {list} of the topics whose title contains keyword (case-insensitive), with the
        /// fields of RenderListTable.
        /// </summary>
        private void RenderSearchTable(string keyword)
        {
            var dic = new Dictionary<string, object>();
            // Trims and lower-cases the keyword once and lowers each title below, so the match
            // ignores case; a keyword of only spaces matches every title. keyword must not be
            // null.
            keyword = keyword.Trim().ToLower();
            var layer = new BusinessLayer<EnglishModelDataContext>();
            // From here the query runs in memory over every eng_table row, so the filter, the sort
            // and the TreeReverse call in the projection are ordinary C# calls.
            var query = layer.List<eng_table>().AsEnumerable();
            // Matches are sorted by orderby, highest first. title is replaced by the parent chain
            // TreeReverse builds from the parent column, with each step linked to the table edit
            // page. countlecture is the number of the topic's lectures.
            var list = query.Where(c => c.title.ToLower().Contains(keyword)).OrderByDescending(t => t.orderby).Select(c => new
            {
                c.table_id,
                c.course_id,
                c.parent,
                c.level,
                c.code,
                title = layer.TreeReverse<eng_table>(c.table_id, "parent", "title", "/admin/english/table/edit/", " &#10137; "),
                course = c.eng_course.title,
                countlecture = c.eng_lectures.Count(),
                c.description,
                c.images,
                c.files,
                c.orderby,
                c.hit,
                c.isspecial,
                c.ishome,
                c.active
            }).ToList<object>();
            // ToList has already run, so Dispose before RenderWrite is safe for this list.
            dic.Add("list", list);
            layer.Dispose();
            layer.RenderWrite(dic);
        }
        #endregion
    }
}
