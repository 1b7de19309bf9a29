/*
 * Exercises each page and admin action of the running site end to end. Tests seed rows directly
 * with Seed or post them as the admin, then look for their unique U names in the returned HTML, so
 * rows left by earlier runs do no harm. Video files are written under src/Check/Content/Video of
 * the repository, where the site reads them, and are deleted again once the test's checks have
 * passed. The last test calls WebRepository in-process instead of through HTTP.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Check.Models;
using Xunit;
using static Check.Tests.Site;

namespace Check.Tests
{
    // One test per page or action of the site, through the running site.
    public class SiteTests
    {
        [Fact]
        public void HomeShowsJavaPhpAndJavaScript()
        {
            string java = U("java"), php = U("php"), js = U("js");
            Seed(new Java { Name = java }, new PHP { Name = php }, new JavaScript { Name = js });
            // An empty path is the site root, which the Default route sends to Home/Index; no
            // log-in is needed to see all three kinds there.
            var page = new Site().Page("");
            Assert.Contains(java, page);
            Assert.Contains(php, page);
            Assert.Contains(js, page);
        }

        [Fact]
        public void SignupStoresTheRow()
        {
            string email = U("e") + "@x.example";
            AssertRedirect(new Site().Post("Signup/AfterSignup", "FName", "Ann", "Email", email, "Password", "pw"), "/Signup/Login");
            Assert.Equal("Ann", Scalar($"select \"FName\" from \"Signups\" where \"Email\" = '{email}'"));
            // The stored password must differ from the typed one, since SignupRepository keeps
            // salt plus hash.
            Assert.NotEqual("pw", Scalar($"select \"Password\" from \"Signups\" where \"Email\" = '{email}'"));
        }

        [Fact]
        public void LoginOpensCoursesAndLogoutClosesThem()
        {
            var site = LoggedIn(U("e") + "@x.example");
            // Page asserts 200, so reaching Home/Courses proves the session; after Logout the same
            // page redirects home.
            site.Page("Home/Courses");
            AssertRedirect(site.Get("Admin/Logout"), "/");
            AssertRedirect(site.Get("Home/Courses"), "/");
        }

        [Fact]
        public void CoursePagesListTheirEntries()
        {
            string java = U("java"), php = U("php"), js = U("js");
            Seed(new Java { Name = java }, new PHP { Name = php }, new JavaScript { Name = js });
            var site = LoggedIn(U("e") + "@x.example");
            Assert.Contains(php, site.Page("Home/Courses"));
            Assert.Contains(js, site.Page("Home/CoursesJS"));
            Assert.Contains(java, site.Page("Home/CoursesJava"));
        }

        [Fact]
        public void IphoneAndAndroidPagesListTheirRows()
        {
            string iphone = U("iphone"), android = U("android");
            Seed(new IPhone { Name = iphone }, new Android { Name = android });
            // These two pages open without a log-in, unlike the course pages.
            Assert.Contains(iphone, new Site().Page("Home/Iphone"));
            Assert.Contains(android, new Site().Page("Home/Android"));
        }

        [Theory]
        [InlineData("Services")]
        [InlineData("Company")]
        [InlineData("About")]
        public void StaticPages(string page)
        {
            // Each static page is recognised by an h2 heading that equals its own name.
            Assert.Contains("<h2>" + page + "</h2>", new Site().Page("Home/" + page));
        }

        [Theory]
        [InlineData("AddedPHPComment", "/Home/Courses")]
        [InlineData("AddedJavaComment", "/Home/CoursesJava")]
        [InlineData("AddedJavaScriptComment", "/Home/CoursesJS")]
        public void CommentShowsOnItsCoursePage(string action, string page)
        {
            string comment = U("comment");
            var site = LoggedIn(U("e") + "@x.example");
            AssertRedirect(site.Post("Comment/" + action, "Name", "Ann", "Comment", comment), page);
            // Substring(1) drops the leading slash so the path resolves against the client's base
            // address.
            Assert.Contains(comment, site.Page(page.Substring(1)));
        }

        [Fact]
        public void VideoDownloadGivesTheFileBytes()
        {
            string video = "/Content/Video/" + U("v") + ".mp4", outside = Path.GetTempFileName();
            File.WriteAllBytes(Repo + "/src/Check" + video, Encoding.ASCII.GetBytes("video bytes"));
            // Video is a path under src/Check, and the answer must be the file's exact bytes with
            // media type video/mpeg.
            var r = new Site().Get("Home/GetAudioFile?Video=" + video);
            Assert.Equal("video/mpeg", r.Content.Headers.ContentType.MediaType);
            Assert.Equal("video bytes", r.Content.ReadAsStringAsync().Result);
            File.Delete(Repo + "/src/Check" + video);
            File.WriteAllBytes(outside, Encoding.ASCII.GetBytes("other bytes"));
            // A temporary file outside the site must not be served with 200 when its full path is
            // given.
            Assert.NotEqual(HttpStatusCode.OK, new Site().Get("Home/GetAudioFile?Video=" + outside).StatusCode);
        }

        [Fact]
        public void AdminDashboardShowsSignupsAndComments()
        {
            string comment = U("comment");
            Seed(new Comment { Name = "Ann", Text = comment });
            // The admin dashboard lists every signup's email, the admin's own included, and the
            // comment seeded above.
            var page = Admin().Page("Admin/AdminLogin");
            Assert.Contains("admin@site.example", page);
            Assert.Contains(comment, page);
        }

        [Fact]
        public void CoursesAdmin()
        {
            string name = U("course"), other = U("course");
            var site = Admin();
            // ADCourse answers with a page holding the new name rather than a redirect, and
            // DeleteCourse likewise answers with the rows that remain, so other must still be
            // there.
            Assert.Contains(name, site.Post("Admin/ADCourse", "Name", name, "Description", "d").Content.ReadAsStringAsync().Result);
            site.Post("Admin/ADCourse", "Name", other, "Description", "d");
            Assert.Contains(name, site.Page("Admin/ViewCourse"));
            var id = Scalar($"select \"Id\" from \"Courses\" where \"Name\" = '{name}'");
            // The Id is read from the database, because the page does not reveal it.
            var page = site.Page("Admin/DeleteCourse/" + id);
            Assert.DoesNotContain(name, page);
            Assert.Contains(other, page);
        }

        [Theory]
        [InlineData("Java", "Javas", "JavaVideos")]
        [InlineData("JS", "JavaScripts", "JSVideos")]
        [InlineData("PHP", "PHPs", "PHPVideos")]
        public void VideoUploadAndDelete(string kind, string table, string page)
        {
            string name = U("v") + ".mp4", video = "/Content/Video/" + name;
            var site = Admin();
            // The file is posted under the form field file; the action saves it under
            // Content/Video with its own name and redirects to the kind's video list.
            AssertRedirect(site.Upload("Admin/" + kind + "UploadVideo", name, new byte[] { 1, 2, 3 }), "/Admin/" + page);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Repo + "/src/Check" + video));
            Assert.Contains(video, site.Page("Admin/" + page));
            var id = Scalar($"select \"Id\" from \"{table}\" where \"Video\" = '{video}'");
            Assert.DoesNotContain(video, site.Page("Admin/Delete" + kind + "Videos/" + id));
            // Deleting a video clears the row's Video to null but keeps the row itself.
            Assert.Equal(1L, Scalar($"select count(*) from \"{table}\" where \"Id\" = {id} and \"Video\" is null"));
            File.Delete(Repo + "/src/Check" + video);
        }

        [Theory]
        [InlineData("Android", "Androids", "showAndroid1", "showAndroid1", "DeleteAndroid", "Description")]
        [InlineData("IPhone", "IPhones", "showIPhone1", "showIPhone1", "DeleteIphone", "Description")]
        public void AndroidAndIphoneAdmin(string kind, string table, string added, string show, string delete, string field)
        {
            AddListDelete(kind, table, added, show, delete, field);
        }

        [Theory]
        [InlineData("Java", "Javas", "JavaAdded", "showJava1", "DeleteJava", "Comment")]
        [InlineData("PHP", "PHPs", "PHPAdded", "showPHP1", "DeletePHP", "Comment")]
        [InlineData("DotNet", "DotNets", "DotNetAdded", "showDotnet1", "DeleteDotnet", "Description")]
        public void JavaPhpDotNetAdmin(string kind, string table, string added, string show, string delete, string field)
        {
            AddListDelete(kind, table, added, show, delete, field);
        }

        // Adds two rows by the form, lists them, deletes one: only that one goes.
        private static void AddListDelete(string kind, string table, string added, string show, string delete, string field)
        {
            string name = U(kind), other = U(kind);
            var site = Admin();
            // The first upload page must hold a form that posts to the second, which saves the row
            // and echoes its name in the answer.
            Assert.Contains("action=\"/Admin/upload" + kind + "2\"", site.Page("Admin/upload" + kind + "1"));
            Assert.Contains(name, site.Post("Admin/upload" + kind + "2", "Name", name, field, "text").Content.ReadAsStringAsync().Result);
            site.Post("Admin/upload" + kind + "2", "Name", other, field, "text");
            Assert.Contains(name, site.Page("Admin/" + show));
            var id = Scalar($"select \"Id\" from \"{table}\" where \"Name\" = '{name}'");
            // Deleting redirects to the list page, where only the deleted row is gone and the
            // other one stays.
            AssertRedirect(site.Get("Admin/" + delete + "/" + id), "/Admin/" + show);
            var page = site.Page("Admin/" + show);
            Assert.DoesNotContain(name, page);
            Assert.Contains(other, page);
        }

        [Fact]
        public void WebRepositoryAddsAndListsTheRows()
        {
            string dotnet = U("dotnet"), java = U("java"), php = U("php"), comment = U("comment");
            Seed(new DotNet { Name = dotnet }, new Java { Name = java }, new PHP { Name = php });
            // AddedComment must return true, and each list must hold the row added or seeded
            // above.
            var repo = new WebRepository();
            Assert.True(repo.AddedComment(new Comment { Name = "Ann", Text = comment }));
            Assert.Contains(repo.Service(), c => c.Text == comment);
            Assert.Contains(repo.DotNet(), x => x.Name == dotnet);
            Assert.Contains(repo.Java(), x => x.Name == java);
            Assert.Contains(repo.PHP(), x => x.Name == php);
        }
    }
}
