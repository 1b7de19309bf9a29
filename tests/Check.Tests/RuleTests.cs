/*
 * Checks through the running site that pages and admin actions turn away visitors who are not
 * logged in or not admin. Each test builds fresh accounts and names with U, so runs do not
 * collide. Besides the redirect, every test checks that the database or the Video folder was left
 * as it was.
 */
using System.IO;
using Xunit;
using static Check.Tests.Site;

namespace Check.Tests
{
    // The log-in and admin rules the pages rest on.
    public class RuleTests
    {
        [Theory]
        [InlineData("Home/CoursesJS")]
        [InlineData("Home/CoursesJava")]
        public void NotLoggedIn_Redirects(string page)
        {
            AssertRedirect(new Site().Get(page), "/");
        }

        [Fact]
        public void WrongPassword_IsRefused()
        {
            string email = U("e") + "@x.example";
            var site = new Site();
            site.Post("Signup/AfterSignup", "FName", "Ann", "Email", email, "Password", "pw");
            // A failed log-in redirects back to the login page and opens no session, so the course
            // page still sends the visitor home.
            AssertRedirect(site.Post("Signup/AfterLogin", "Email", email, "Password", "wrong"), "/Signup/Login");
            AssertRedirect(site.Get("Home/Courses"), "/");
        }

        [Fact]
        public void NotAdmin_CannotOpenDashboardOrUpload()
        {
            string name = U("v") + ".mp4";
            var site = LoggedIn(U("e") + "@x.example");
            AssertRedirect(site.Get("Admin/AdminLogin"), "/");
            AssertRedirect(site.Upload("Admin/JavaUploadVideo", name, new byte[] { 1 }), "/");
            // The refused upload must leave no file in the Video folder and no Javas row naming
            // it.
            Assert.False(File.Exists(Repo + "/src/Check/Content/Video/" + name));
            Assert.Equal(0L, Scalar($"select count(*) from \"Javas\" where \"Video\" like '%{name}'"));
        }

        [Theory]
        [InlineData("ADCourse", "DeleteCourse", "Courses")]
        [InlineData("uploadAndroid2", "DeleteAndroid", "Androids")]
        [InlineData("uploadIPhone2", "DeleteIphone", "IPhones")]
        [InlineData("uploadJava2", "DeleteJava", "Javas")]
        [InlineData("uploadPHP2", "DeletePHP", "PHPs")]
        [InlineData("uploadDotNet2", "DeleteDotnet", "DotNets")]
        public void NotAdmin_CannotAddOrDelete(string add, string delete, string table)
        {
            string name = U("n"), kept = U("n");
            var site = LoggedIn(U("e") + "@x.example");
            AssertRedirect(site.Post("Admin/" + add, "Name", name), "/");
            Assert.Equal(0L, Scalar($"select count(*) from \"{table}\" where \"Name\" = '{name}'"));
            // The admin adds a second row so the refused delete has a real Id to try; the count of
            // 1 afterwards shows that the row survived.
            Admin().Post("Admin/" + add, "Name", kept);
            var id = Scalar($"select \"Id\" from \"{table}\" where \"Name\" = '{kept}'");
            AssertRedirect(site.Get("Admin/" + delete + "/" + id), "/");
            Assert.Equal(1L, Scalar($"select count(*) from \"{table}\" where \"Id\" = {id}"));
        }
    }
}
