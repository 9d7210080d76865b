using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Hosting;
using System.Web.Routing;
using System.Xml.Linq;

namespace BRARALOR.administrator.common
{
    /// <summary>
    /// Reads ~/administrator/modules.xml: every admin module (name, title, menu url) and the page
    /// routes (name, url, page) of the admin pages, inside their module or at the top level.
    /// </summary>
    public static class ReadXML
    {
        private static XElement Load()
        {
            return XElement.Load(HostingEnvironment.MapPath("~/administrator/modules.xml"));
        }

        /// <summary>
        /// Maps every route of the file to its page. A url holding {Id} gets Id constrained to digits.
        /// </summary>
        public static void Routing(RouteCollection routes)
        {
            foreach (XElement route in Load().Descendants("route"))
            {
                string url = (string)route.Attribute("url");
                RouteValueDictionary constraints = new RouteValueDictionary();
                if (url.Contains("{Id}")) constraints.Add("Id", @"\d+");
                routes.MapPageRoute((string)route.Attribute("name"), url, "~/" + (string)route.Attribute("page"), false, new RouteValueDictionary(), constraints);
            }
        }

        /// <summary>
        /// Returns every module as { name, title }.
        /// </summary>
        public static List<object> Modules()
        {
            return Load().Elements("module").Select(m => (object)new
            {
                name = (string)m.Attribute("name"),
                title = (string)m.Attribute("title")
            }).ToList();
        }

        /// <summary>
        /// Returns a ul of links to the modules whose name is in roles, in file order.
        /// </summary>
        public static string MenuAdmin(string[] roles)
        {
            StringBuilder html = new StringBuilder("<ul>");
            foreach (XElement module in Load().Elements("module").Where(m => roles.Contains((string)m.Attribute("name"))))
            {
                html.Append("<li><a href=\"" + (string)module.Attribute("url") + "\">" + (string)module.Attribute("title") + "</a></li>");
            }
            html.Append("</ul>");
            return html.ToString();
        }
    }
}
