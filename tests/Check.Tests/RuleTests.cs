using System.IO;
using Xunit;
using static Check.Tests.Site;

namespace Check.Tests
{
    // The rules the jobs rest on.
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
            Assert.False(File.Exists(Repo + "/src/Check/Content/Video/" + name));
            Assert.Equal(0L, Scalar($"select count(*) from \"Javas\" where \"Video\" like '%{name}'"));
        }
    }
}
