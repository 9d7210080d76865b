/*
 * Deserializes the "result" request value as a JSON array of string-to-string objects and hands
 * the list to a UILayer over EnglishModelDataContext for rendering, then disposes the layer. The
 * same instance serves as route handler and HTTP handler.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Routing;
using VQData;
using VQModel;
using System.Web.Script.Serialization;

namespace BRARALOR.eng.handlers
{
    public class QuestionHandler : IHttpHandler, IRouteHandler
    {
        private JavaScriptSerializer serializer = new JavaScriptSerializer();

        public void ProcessRequest(HttpContext context)
        {
            // HttpRequest's indexer looks in the query string, form, cookies and server variables.
            string result = context.Request["result"];
            // Missing or empty input writes nothing to the response.
            if (!string.IsNullOrEmpty(result))
            {
                List<Dictionary<string, string>> question = serializer.Deserialize<List<Dictionary<string, string>>>(result);
                UILayer<EnglishModelDataContext> uilayer = new UILayer<EnglishModelDataContext>();
                uilayer.RenderWrite(question);
                uilayer.Dispose();
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }
    }
}
