using System;
using System.Web;

namespace BRARALOR.administrator.common
{
    /// <summary>
    /// The module Global keeps an instance of. The code names no check for it, so it does nothing.
    /// </summary>
    public class SecurityHttpmodule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }
}
