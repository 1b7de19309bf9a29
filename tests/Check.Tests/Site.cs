/*
 * Test helper that drives the running site over HTTP and reads or writes its database directly
 * through DBMSEntities. Each Site owns an HttpClient whose handler keeps cookies and does not
 * follow redirects, so a test sees each 302 and its Location itself. LoggedIn signs up and logs in
 * a new account on one instance. Admin does the same with the admin email, so it depends on the
 * site granting that account admin rights. Every call blocks on Result, so the requests of a test
 * run one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using Check.Models;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Check.Tests
{
    // A visitor of the site started by scripts/web.sh on 127.0.0.1:8080, with its own cookies.
    public class Site
    {
        /// <summary>
        /// Found once, on first use of Site, by walking up from the test binaries' folder.
        /// </summary>
        public static readonly string Repo = FindRepo(AppDomain.CurrentDomain.BaseDirectory);
        private readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri("http://127.0.0.1:8080/")
        };

        public static string U(string prefix)
        {
            // Ten hex characters of a new Guid follow the prefix, so U("e") gives an 11-character
            // name that differs in every call and every run.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }
        public static Site LoggedIn(string email)
        {
            var site = new Site();
            site.Post("Signup/AfterSignup", "FName", U("f"), "Email", email, "Password", "pw");
            // The site answers a good log-in with a redirect to /; any other Location fails the
            // helper.
            Assert.Equal("/", site.Post("Signup/AfterLogin", "Email", email, "Password", "pw").Headers.Location.OriginalString);
            return site;
        }
        public static Site Admin()
        {
            return LoggedIn("admin@site.example");
        }
        public HttpResponseMessage Get(string path)
        {
            return http.GetAsync(path).Result;
        }
        public string Page(string path)
        {
            var r = Get(path);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return r.Content.ReadAsStringAsync().Result;
        }
        public HttpResponseMessage Post(string path, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Fields alternate name and value; an odd count throws IndexOutOfRangeException when
            // the last name looks for its value.
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return http.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }
        public HttpResponseMessage Upload(string path, string fileName, byte[] bytes)
        {
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(bytes), "file", fileName);
            return http.PostAsync(path, content).Result;
        }
        public static void AssertRedirect(HttpResponseMessage r, string to)
        {
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            // Only the part before ? is compared, so a query string on the redirect is ignored.
            Assert.Equal(to, r.Headers.Location.OriginalString.Split('?')[0]);
        }
        public static object Scalar(string sql)
        {
            using (var db = new DBMSEntities())
            {
                var connection = db.Database.GetDbConnection();
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                // The value keeps the provider's type, so count(*) in PostgreSQL comes back as a
                // long, which is why the tests compare with 0L and 1L.
                return command.ExecuteScalar();
            }
        }
        public static void Seed(params object[] rows)
        {
            using (var db = new DBMSEntities())
            {
                // AddRange picks each row's set from its runtime type, so one call can insert rows
                // into several tables.
                db.AddRange(rows);
                db.SaveChanges();
            }
        }
        private static string FindRepo(string dir)
        {
            // TrimEnd drops a trailing slash so GetDirectoryName yields the parent, e.g.
            // /r/tests/bin/ becomes /r/tests/bin and then /r/tests. Above the root,
            // GetDirectoryName gives null and Path.Combine throws, so the tests must run from
            // inside the repository.
            return File.Exists(Path.Combine(dir, "Check.slnx")) ? dir : FindRepo(Path.GetDirectoryName(dir.TrimEnd('/')));
        }
    }
}
