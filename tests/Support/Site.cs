/*
 * Starts the site for the tests and hands out HTTP clients on it. Site copies src into a temp
 * folder (skipping .db files and obj folders), creates the database in its App_Data, points this
 * process's DataDirectory there, runs start.sh with a port and SITE_DIR, then polls the question
 * handler until it answers 200. Each Browser has its own cookie container and does not follow
 * redirects, so each holds its own session and sees a 3xx as a status. xUnit builds one Site for
 * the "site" collection and disposes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests.Support
{
    /// <summary>
    /// The started site: a copy of src/ with a fresh database (schema.sql + tests/data.sql), served by start.sh on
    /// a free loopback port, shared by every job test.
    /// </summary>
    public sealed class Site : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "brararlor-site-" + Guid.NewGuid().ToString("N"));
        public readonly Uri Address;
        private readonly Process process;

        public Site()
        {
            Copy(Path.Combine(Database.Root, "src"), Folder);
            Database.Create(Path.Combine(Folder, "App_Data"));
            // Data code run inside this test process then opens the same database file that the
            // served site uses.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(Folder, "App_Data"));
            // The mapping adds 20000 to the free port modulo 10000, so it lands in 20000-29999: a
            // free port of 54321 becomes 24321.
            int port = FreePort();
            Address = new Uri("http://127.0.0.1:" + port + "/");
            var info = new ProcessStartInfo("bash", "\"" + Path.Combine(Database.Root, "start.sh") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["SITE_DIR"] = Folder;
            process = Process.Start(info);
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) })
            {
                // Up to 120 tries one second apart. Exceptions such as a refused connection during
                // start-up are swallowed and retried.
                for (int i = 0; i < 120; i++)
                {
                    try
                    {
                        // Any status other than 200 also counts as not ready yet.
                        if (client.GetAsync(new Uri(Address, "eng/question/handler?result=[]")).Result.StatusCode == HttpStatusCode.OK) return;
                    }
                    catch (Exception) { }
                    Thread.Sleep(1000);
                }
            }
            // Reached only after every try fails. The fixture then cannot be built, so every test
            // in the collection fails.
            throw new InvalidOperationException("the site did not start");
        }

        /// <summary>
        /// A browser: its own cookies, on this site.
        /// </summary>
        public Browser Browser()
        {
            return new Browser(Address);
        }

        /// <summary>
        /// A browser logged in through the admin log-in handler as the schema's admin.
        /// </summary>
        public Browser Admin()
        {
            Browser browser = Browser();
            // The handler's reply must be exactly "Success", or the fixture's caller fails here.
            Assert.Equal("Success", browser.Post("admin/login/handler", "login", "1", "username", "admin", "password", "admin123"));
            return browser;
        }

        public void Dispose()
        {
            // The TERM signal is sent to the bash process running start.sh, and kill is awaited
            // first. The site then gets up to 20 seconds to exit.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(20000);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port % 10000 + 20000;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Database files from src are not carried over, so App_Data holds only the site.db
            // that Database.Create builds.
            foreach (string file in Directory.GetFiles(from))
                if (!file.EndsWith(".db")) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "obj") Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    public sealed class Browser
    {
        private readonly HttpClient client;

        public Browser(Uri address)
        {
            // With redirects off, a redirecting handler makes Get and Post fail their 200 check.
            // Response returns it as is.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = address, Timeout = TimeSpan.FromSeconds(120) };
        }

        public HttpResponseMessage Response(string url)
        {
            return client.GetAsync(url).Result;
        }

        /// <summary>
        /// GET a page or handler; the body, after checking the status is 200.
        /// </summary>
        public string Get(string url)
        {
            HttpResponseMessage response = Response(url);
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, url + " -> " + (int)response.StatusCode + "\n" + body);
            return body;
        }

        /// <summary>
        /// POST form fields given as name, value pairs, as the pages' scripts do; the body.
        /// </summary>
        public string Post(string url, params string[] fields)
        {
            HttpResponseMessage response = Send(url, fields);
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, url + " -> " + (int)response.StatusCode + "\n" + body);
            return body;
        }

        /// <summary>
        /// POST as Post does, whatever the status; the response.
        /// </summary>
        public HttpResponseMessage Send(string url, params string[] fields)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            // Fields are read as name, value pairs: ("login", "1", "username", "admin") posts
            // login=1&username=admin. An odd count throws on the last name.
            for (int i = 0; i < fields.Length; i += 2) pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return client.PostAsync(url, new FormUrlEncodedContent(pairs)).Result;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
