/*
 * Each of three comment kinds gets one action that only renders its form view and one that passes
 * the model-bound object to the shared repository, then redirects to that kind's Home listing.
 */
using Check.Models;
using System.Web;
using System.Web.Mvc;

namespace Check.Controllers
{
    public class CommentController : Controller
    {
        /// <summary>
        /// Assigned only in the constructor and used by all three save actions.
        /// </summary>
        private ICommentRepository ipo;
        public CommentController(CommentRepository obj)
        {
            ipo = obj;
        }
        public ActionResult PHPComment()
        {
            return View();
        }
        public ActionResult AddedPHPComment(PHP obj)
        {
            ipo.AddedPHPComment(obj);
            // Redirecting after the save makes a browser refresh reload the listing instead of
            // resubmitting the comment.
            return RedirectToAction("Courses","Home");
        }
        public ActionResult JavaComment()
        {
            return View();
        }
        public ActionResult AddedJavaComment(Java obj)
        {
            ipo.AddedJavaComment(obj);
            return RedirectToAction("CoursesJava", "Home");
        }
        public ActionResult JSComment()
        {
            return View();
        }
        public ActionResult AddedJavaScriptComment(JavaScript obj)
        {
            ipo.AddedJavaScriptComment(obj);
            return RedirectToAction("CoursesJS", "Home");
        }
    }
}
