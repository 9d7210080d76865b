/*
 * Turns titles into URL slugs and builds virtual paths from named routes in the application's
 * RouteTable. ConvertUnicodeToASCII strips ASCII punctuation, turns spaces into hyphens and
 * removes Vietnamese diacritics. The VirtualUrl overloads pack zero to four key/value pairs into a
 * RouteValueDictionary and return the path that GetVirtualPath builds for the named route.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Routing;

namespace BRARALOR.common
{
    public class Helper
    {
        /// <summary>
        /// Removes the printable ASCII symbols in codes 33-47, 58-64, 91-96 and 123-126, hyphen
        /// included. It then maps each space to a hyphen, decomposes to FormD, drops combining
        /// marks, replaces đ and Đ (which do not decompose), and lowercases. Example: "Tin tức: Hà
        /// Nội!" becomes "Tin tức Hà Nội", then "tin-tuc-ha-noi". Consecutive spaces give
        /// consecutive hyphens, and a null input throws.
        /// </summary>
        public static string ConvertUnicodeToASCII(string unicode)
        {
            for (int i = 33; i < 48; i++)
            {
                unicode = unicode.Replace(((char)i).ToString(), "");
            }
            for (int i = 58; i < 65; i++)
            {
                unicode = unicode.Replace(((char)i).ToString(), "");
            }
            for (int i = 91; i < 97; i++)
            {
                unicode = unicode.Replace(((char)i).ToString(), "");
            }
            for (int i = 123; i < 127; i++)
            {
                unicode = unicode.Replace(((char)i).ToString(), "");
            }
            unicode = unicode.Replace(" ", "-");
            Regex regex = new Regex(@"\p{IsCombiningDiacriticalMarks}+");
            string strFormD = unicode.Normalize(System.Text.NormalizationForm.FormD);
            return regex.Replace(strFormD, String.Empty).Replace('đ', 'd').Replace('Đ', 'D').ToLower();
        }

        /// <summary>
        /// The named route must exist and must be able to build a path from the given values.
        /// Otherwise GetVirtualPath throws or returns null, and reading VirtualPath then throws.
        /// Values that the route pattern does not use end up in the query string.
        /// </summary>
        public static string VirtualUrl(string routingName, RouteValueDictionary parameters)
        {
            string url = string.Empty;
            var vpd = RouteTable.Routes.GetVirtualPath(null, routingName, parameters);
            url = vpd.VirtualPath;//make sure you get right path
            return url;
        }

        public static string VirtualUrl(string routingName, string keyFirst, object valueFirst)
        {
            string url = string.Empty;
            RouteValueDictionary paramters = new RouteValueDictionary
                                                { 
                                                    {keyFirst,valueFirst}
                                                };
            var vpd = RouteTable.Routes.GetVirtualPath(null, routingName, paramters);
            url = vpd.VirtualPath;//make sure you get right path
            return url;
        }
        public static string VirtualUrl(string routingName,
                                        string keyFirst, object valueFirst,
                                        string keySecond, object valueSecond)
        {
            string url = string.Empty;
            // The collection initializer calls Add, so this overload and the wider ones throw
            // ArgumentException when two keys are equal.
            RouteValueDictionary paramters = new RouteValueDictionary
                                                { 
                                                    {keyFirst,valueFirst},
                                                    {keySecond,valueSecond}
                                                };
            var vpd = RouteTable.Routes.GetVirtualPath(null, routingName, paramters);
            url = vpd.VirtualPath;//make sure you get right path
            return url;
        }
        public static string VirtualUrl(string routingName,
                                        string keyFirst, object valueFirst,
                                        string keySecond, object valueSecond,
                                        string keyThird, object valueThird)
        {
            string url = string.Empty;
            RouteValueDictionary paramters = new RouteValueDictionary
                                                { 
                                                    {keyFirst,valueFirst},
                                                    {keySecond,valueSecond},
                                                    {keyThird,valueThird}
                                                };
            var vpd = RouteTable.Routes.GetVirtualPath(null, routingName, paramters);
            url = vpd.VirtualPath;//make sure you get right path
            return url;
        }
        public static string VirtualUrl(string routingName,
                                        string keyFirst, object valueFirst,
                                        string keySecond, object valueSecond,
                                        string keyThird, object valueThird,
                                        string keyFourth, object valueFourth)
        {
            string url = string.Empty;
            RouteValueDictionary paramters = new RouteValueDictionary
                                                { 
                                                    {keyFirst,valueFirst},
                                                    {keySecond,valueSecond},
                                                    {keyThird,valueThird},
                                                    {keyFourth,valueFourth}
                                                };
            var vpd = RouteTable.Routes.GetVirtualPath(null, routingName, paramters);
            url = vpd.VirtualPath;//make sure you get right path
            return url;
        }

        /// <summary>
        /// The same for a route that takes no values.
        /// </summary>
        public static string VirtualUrl(string routingName)
        {
            string url = string.Empty;
            // With no values supplied, only a route whose parameters all have defaults can produce
            // a path.
            var vpd = RouteTable.Routes.GetVirtualPath(null, routingName, new RouteValueDictionary());
            url = vpd.VirtualPath;//make sure you get right path
            return url;
        }
    }
}
