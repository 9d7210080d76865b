/*
 * Serves English test results from the eng_result table as a result dictionary passed to the
 * business layer's RenderWrite, chosen by query-string flags. ProcessRequest reads the "list",
 * "search" and "select" parameters and calls the matching render method. RenderList pages the
 * results by date, RenderSearch matches on username, and RenderSelect filters by a named point
 * band. Each render method opens its own BusinessLayer and adds a level label to every row through
 * Level.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using VQData;
using VQModel;

namespace BRARALOR.administrator.english.handlers {
	
	
	/// <summary>
	///eng_LevelHandler 
	/// </summary>
	public class eng_LevelHandler : System.Web.IHttpHandler, System.Web.Routing.IRouteHandler {

        public void ProcessRequest(System.Web.HttpContext context)
        {
            // Each flag is checked on its own, so a request carrying more than one flag runs more
            // than one render method in turn.
            var list = context.Request["list"] ;
            if(!string.IsNullOrEmpty(list))
            {
                var page = context.Request["page"];
                // Page size is fixed at 20 here; "page" is taken as 1-based, since RenderList
                // skips (page - 1) * pageSize rows.
                this.RenderList(Convert.ToInt32(page),20);
            }
            var search = context.Request["search"];
            if (!string.IsNullOrEmpty(search))
            {
                var keyword = context.Request["keyword"];
                this.RenderSearch(keyword);
            }
            var select = context.Request["select"];
            if(!string.IsNullOrEmpty(select))
            {
                this.RenderSelect(select);
            }
        }

        private void RenderList(int? curentPage, int? pageSize)
        {
            var result = new Dictionary<string, object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            // AsEnumerable makes the count, ordering and paging below run as LINQ to Objects over
            // the rows returned by the business layer.
            var list = bl.List<eng_result>().AsEnumerable();
            var total = list.Count();
            // Rows are newest first, so page 2 with size 20 skips the 20 newest and takes the next
            // 20.
            var reList = list.OrderByDescending(c => c.date).Skip((curentPage.Value - 1) * pageSize.Value).Take(pageSize.Value).Select(c => new { c.id, c.test_id, c.username, c.point, level = Level(c.point.Value), c.date }) .ToList();
            // Ceiling division: 45 rows at 20 per page gives 45 % 20 = 5, so 45 / 20 + 1 = 3
            // pages, while 40 rows gives exactly 2.
            var totalPage = total % pageSize == 0 ? (total / pageSize) : ((total / pageSize) + 1);
            result.Add("list", reList);
            result.Add("totalPage", totalPage);
            bl.Dispose();
            bl.RenderWrite(result);
        }
        private void RenderSearch(string keyword)
        {
            // Lower-casing both the keyword and each username makes the match case-insensitive,
            // and trimming drops stray spaces from the input.
            keyword = keyword.Trim().ToLower();
            var result = new Dictionary<string, object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            var list = bl.List<eng_result>();
            var list2 = list.Where(c => c.username.ToLower().Contains(keyword)).OrderByDescending(c => c.date).Select(c => new { c.id, c.test_id, c.username,c.point,level =Level(c.point.Value),c.date}).ToList();
            result.Add("list", list2);
            bl.Dispose();
            bl.RenderWrite(result);
        }
        private void RenderSelect(string select)
        {
            var result = new Dictionary<string, object>();
            var bl = new BusinessLayer<EnglishModelDataContext>();
            var list = bl.List<eng_result>();
            // The bands mirror the thresholds in Level; a value outside these cases leaves the
            // list unfiltered.
            switch(select)
            {
                case "Beginning":
                    list = list.Where(c => c.point < 300);
                    break;
                case "Intermediate":
                    list = list.Where(c => c.point >= 300 && c.point <= 550);
                    break;
                case "Advanced":
                    list = list.Where(c => c.point > 550 && c.point <= 590);
                    break;
                case "Working":
                    list = list.Where(c => c.point > 590 && c.point <= 730);
                    break;
                case "Proficiency":
                    list = list.Where(c =>  c.point >730 && c.point <= 875 );
                    break;
                case "Professional":
                    list = list.Where(c =>  c.point > 875);
                    break;
                case "All":
                    // "All" still drops rows whose point is not above zero.
                    list = list.Where(c=>c.point>0);
                    break;
            }
            var list2 = list.OrderByDescending(c => c.date).Select(c => new { c.id, c.test_id, c.username, c.point, level = Level(c.point.Value), c.date });
            result.Add("list", list2);
            bl.RenderWrite(result);
            bl.Dispose();


        }
        /// <summary>
        /// Later checks overwrite earlier ones, and the ranges do not overlap, so at most one
        /// applies; for example 560 matches only the 550–590 band and gives "Advanced Level In
        /// English".
        /// </summary>
        private string Level(int point)
        {
            // Any point that falls in none of the ranges below keeps this default label.
            var level = "Beginning Level in English";
            if (point >= 300 && point <= 550) level = "Intermediate Level in English";
            if (point > 550 && point <= 590) level = "Advanced Level In English";
            if (point > 590 && point <= 730) level = "Working proficiency in English";
            if (point > 730 && point <= 875) level = "Proficiency in English";
            if (point > 875 && point <= 990) level = "Professional proficiency in English.";

            return level;
        }
		///<summary>
		///指示其他将使用实例的请求处理程序不可重用。
		///</summary>
		public bool IsReusable
        {
			get {
				
                return false;
			}
		}
		
		
		///<summary>
		///当实现时由 ASP.NET 返回将用于处理请求的对象。
		///</summary>
		///<returns>
		///实现处理程序的对象。
		///</returns>
		///<param name="requestContext">用于访问当前 HTTP 请求的上下文的 RequestContext 对象。
		///</param>
		public System.Web.IHttpHandler GetHttpHandler(System.Web.Routing.RequestContext requestContext) {
			// The same instance acts as both route handler and HTTP handler, so routing hands
			// requests to this object directly.
			return this;
		}

	}
}

#pragma warning restore 1591
