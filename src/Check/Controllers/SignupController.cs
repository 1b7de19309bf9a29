/*
 * Handles sign-up and login. AfterSignup passes the posted Signup to the repository and redirects
 * to Login. AfterLogin stores whatever the repository's AfterLogin returns in Session["Email"],
 * then sends the user back to Login when that is null or on to Home/Index otherwise.
 */
using Check.Models;
using System.Web;
using System.Web.Mvc;

namespace Check.Controllers
{
    public class SignupController : Controller
    {
        private ISignupRepository ipo;
        public SignupController(SignupRepository obj)
        {
            ipo = obj;
        }
        public ActionResult Signup()
        {
            return View();
        }
        public ActionResult AfterSignup(Signup obj)
        {
            ipo.AfterSignup(obj);
            return RedirectToAction("Login");
        }
        public ActionResult Login()
        {
            return View();
        }
        public ActionResult AfterLogin(Signup obj)
        {
            Session["Email"] = ipo.AfterLogin(obj);
            if (Session["Email"] == null)
            {
                return RedirectToAction("Login");
            }
            return RedirectToAction("Index", "Home");
        }
    }
}
