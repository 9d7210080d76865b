using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace BRARALOR.administrator.common
{
    public static class Helper
    {
        /// <summary>
        /// Sends an HTML mail from user to every address in to through the SMTP server host:port.
        /// Credentials are given only when pass is not empty.
        /// </summary>
        public static void SendEmail(string host, int port, string user, string pass, string subject, string body, string[] to)
        {
            using (MailMessage message = new MailMessage())
            using (SmtpClient client = new SmtpClient(host, port))
            {
                message.From = new MailAddress(user);
                foreach (string address in to) message.To.Add(address);
                message.Subject = subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = body;
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = true;
                if (!string.IsNullOrEmpty(pass)) client.Credentials = new NetworkCredential(user, pass);
                client.Send(message);
            }
        }

        /// <summary>
        /// Turns an uploaded file name into a plain one, as BRARALOR.common.Helper.ConvertUnicodeToASCII does.
        /// </summary>
        public static string StripUnicode(this string text)
        {
            return BRARALOR.common.Helper.ConvertUnicodeToASCII(text);
        }
    }
}
