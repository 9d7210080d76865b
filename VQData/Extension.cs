using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;

namespace VQData
{
    public static class Extension
    {
        private static readonly string SecurityKey = ConfigurationManager.AppSettings["SecurityKey"];

        #region Authentication

        /// <summary>
        /// The forms-authentication ticket of the current request, or null when there is none.
        /// </summary>
        public static FormsAuthenticationTicket GetTicket()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[FormsAuthentication.FormsCookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value)) return null;
            try
            {
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);
                return ticket == null || ticket.Expired ? null : ticket;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Issues a ticket for userName carrying userData (the admin role id) in the auth cookie.
        /// </summary>
        public static void SetAuthCookie(string userName, string userData, bool persistent)
        {
            FormsAuthentication.Initialize();
            DateTime now = DateTime.Now;
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, userName, now, now.Add(FormsAuthentication.Timeout), persistent, userData ?? string.Empty, FormsAuthentication.FormsCookiePath);
            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket));
            cookie.Path = FormsAuthentication.FormsCookiePath;
            cookie.HttpOnly = true;
            if (persistent) cookie.Expires = ticket.Expiration;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static void Logout()
        {
            FormsAuthentication.SignOut();
        }

        #endregion

        #region Encrypt / Decrypt

        /// <summary>
        /// Deterministic, reversible encryption (TripleDES, ECB) with the key from the appSetting "SecurityKey",
        /// MD5-hashed when useHashing is set; stored values are looked up by their encrypted form.
        /// </summary>
        public static string Encrypt(this string toEncrypt, bool useHashing)
        {
            byte[] data = Encoding.UTF8.GetBytes(toEncrypt);
            using (TripleDESCryptoServiceProvider des = Provider(useHashing))
            {
                byte[] result = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(this string cipherString, bool useHashing)
        {
            byte[] data = Convert.FromBase64String(cipherString);
            using (TripleDESCryptoServiceProvider des = Provider(useHashing))
            {
                byte[] result = des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
                return Encoding.UTF8.GetString(result);
            }
        }

        private static TripleDESCryptoServiceProvider Provider(bool useHashing)
        {
            byte[] key = Encoding.UTF8.GetBytes(SecurityKey);
            if (useHashing)
            {
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                    key = md5.ComputeHash(key);
            }
            return new TripleDESCryptoServiceProvider { Key = key, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 };
        }

        #endregion
    }
}

namespace VQData.pattern
{
    /// <summary>
    /// The namespace core_ContactHandler imports; nothing is used from it.
    /// </summary>
    public static class Pattern
    {
    }
}
