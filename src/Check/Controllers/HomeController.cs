/*
 * Serves the public pages, pulling course, video and mobile listings from a repository injected by
 * Ninject. Index fills two ViewBag entries and its model from separate repository calls. The
 * course pages redirect to Index while Session["Email"] is null. GetAudioFile returns a stored
 * video file as a download.
 */
using Check.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Check.Controllers
{
    public class HomeController : Controller
    {
        private IHomeRepository irepo;
        /// <summary>
        /// Ninject supplies the HomeRepository bound in RegisterServices, which is kept behind
        /// IHomeRepository.
        /// </summary>
        public HomeController(HomeRepository obj)
        {
            irepo = obj;
        }
        public ActionResult Index()
        {
            ViewBag.php = irepo.Courses();
            ViewBag.js = irepo.CoursesJS();

            // Get full list
            List<Java> list = irepo.Index();

            return View(list);
        }
        public ActionResult Courses()
        {
            // Any non-null Email value passes, not only the admin's.
            if (Session["Email"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            List<PHP> coursecomments = irepo.Courses();
            return View(coursecomments.ToList());
        }
        public ActionResult Iphone()
        {
            return View("Iphone",irepo.Iphone().ToList());
        }
        public ActionResult Android()
        {
            return View("Android", irepo.Android().ToList());
        }
        public ActionResult Services()
        {
            return View();
        }
        public ActionResult Company()
        {
            return View();
        }
        public ActionResult CoursesJS()
        {
            if (Session["Email"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            return View(irepo.CoursesJS().ToList());
        }
        public ActionResult CoursesJava()
        {
            if (Session["Email"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            return View(irepo.CoursesJava().ToList());
        }
        public ActionResult About()
        {
            return View();
        }
        [HttpGet]
        public ActionResult GetAudioFile(string Video)
        {
            // Only the last path segment of the request value is kept; for example, clips/a.mp4
            // becomes a.mp4.
            Video = Server.MapPath("~/Content/Video/" + Path.GetFileName(Video));
            byte[] bytes = new byte[0];
            // A missing file makes FileStream throw. Otherwise the whole file is read into memory,
            // with its length cast to int, and sent as video/mpeg named callrecording.mp4.
            using (FileStream fs = new FileStream(Video, FileMode.Open, FileAccess.Read))
            {
                BinaryReader br = new BinaryReader(fs);
                long numBytes = new FileInfo(Video).Length;
                bytes = br.ReadBytes((int)numBytes);
            }
            return File(bytes, "video/mpeg", "callrecording.mp4");
        }
    }
}
