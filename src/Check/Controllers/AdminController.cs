/*
 * Serves the admin pages that add, list and remove course records, mobile entries and uploaded
 * course videos, all stored through DBMSEntities. AdminLogin and every action that writes data
 * first compare Session["Email"] with the single admin email, and redirect to Home/Index on any
 * other value, including null. Each action creates its own DBMSEntities context and changes it.
 * After calling SaveChanges, it either renders a view with the refreshed table or redirects to the
 * matching list action. Logout clears the session value that every one of these checks reads.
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
    public class AdminController : Controller
    {
        // GET: Admin
        public ActionResult AdminLogin()
        {
            // The as cast yields null for a missing or non-string session value. Such a request
            // therefore fails the comparison and is sent to Home/Index; the same check opens each
            // write action below.
            if((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities db = new DBMSEntities();
            // Both ViewBag entries receive the full Comments table, and the model is every Signup
            // row.
            ViewBag.serviceComments = db.Comments.ToList();
            ViewBag.courseComments = db.Comments.ToList();
            return View(db.Signups.ToList());
        }
        public ActionResult Logout()
        {
            // Once Email is cleared, every later admin check fails until the value is set again.
            Session.Remove("Email");
            Session["Email"] = null;
            return RedirectToAction("Index","Home");
        }
        /// <summary>
        /// Model binding builds the Course from the request, and it is inserted as given. The
        /// Courses view is then rendered with the whole table, including the new row.
        /// </summary>
        public ActionResult ADCourse(Course obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.Courses.Add(obj);
            Db.SaveChanges();
            return View("Courses", Db.Courses.ToList());
        }
        public ActionResult ViewCourse()
        {
            DBMSEntities db = new DBMSEntities();
            return View("Courses",db.Courses.ToList());
        }
        public ActionResult DeleteCourse(int Id)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities db = new DBMSEntities();

            DBMSEntities Db = new DBMSEntities();
            // First throws InvalidOperationException when no course has this Id, so the request
            // fails before anything is removed.
            var data = Db.Courses.First(it => it.Id == Id);
            Db.Courses.Remove(data);
            Db.SaveChanges();
            // The list comes from the first context but is only queried here, after SaveChanges,
            // so it no longer contains the removed course.
            return View("Courses", db.Courses.ToList());
        }

        /// <summary>
        /// Saves every posted file under /Content/Video and then adds one Java row whose Video
        /// holds the path of the last file. For example, with files a.mp4 and b.mp4, both are
        /// written and Video becomes /Content/Video/b.mp4. With no files, the initial literal path
        /// is stored.
        /// </summary>
        [HttpPost]
        public ActionResult JavaUploadVideo()
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.Javas.ToList();
            string fileName = "~\\Content\\Video\\.mp4";
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                // Path.GetFileName keeps only the name from the client path; for example,
                // C:\clips\intro.mp4 becomes intro.mp4.
                fileName = "/Content/Video/" + Path.GetFileName(file.FileName);
                file.SaveAs(Server.MapPath(fileName));  
            }
            Java obj = new Java();
            obj.Video = fileName;
            Db.Javas.Add(obj);
            Db.SaveChanges();
            return RedirectToAction("JavaVideos");
        }


        /// <summary>
        /// Same flow as JavaUploadVideo, but the row goes into JavaScripts and the redirect targets
        /// JSVideos.
        /// </summary>
        public ActionResult JSUploadVideo()
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.JavaScripts.ToList();
            string fileName = "~\\Content\\Video\\.mp4";
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                fileName = "/Content/Video/" + Path.GetFileName(file.FileName);
                file.SaveAs(Server.MapPath(fileName));
            }
            JavaScript obj = new JavaScript();
            obj.Video = fileName;
            Db.JavaScripts.Add(obj);
            Db.SaveChanges();
            return RedirectToAction("JSVideos");
        }

        /// <summary>
        /// Same flow for PHPs, redirecting to PHPVideos.
        /// </summary>
        public ActionResult PHPUploadVideo()
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.PHPs.ToList();
            string fileName = "~\\Content\\Video\\.mp4";
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                fileName = "/Content/Video/" + Path.GetFileName(file.FileName);
                file.SaveAs(Server.MapPath(fileName));  
            }
            PHP obj = new PHP();
            obj.Video = fileName;
            Db.PHPs.Add(obj);
            Db.SaveChanges();
            return RedirectToAction("PHPVideos");
        }

        /// <summary>
        /// Only Id is read from the bound Java. Matching rows are kept and only their Video is set
        /// to null, so the record stays listed and the file on disk is left in place.
        /// </summary>
        public ActionResult DeleteJavaVideos(Java obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var son = Db.Javas.Where(x => x.Id == obj.Id);
            // Enumerating the query loads and tracks the rows. If nothing matches, nothing changes
            // and SaveChanges has nothing to write.
            foreach (var n in son)
            {
                n.Video = null;
            }
            Db.SaveChanges();
            return View("JavaVideos", Db.Javas.ToList());
        }
        /// <summary>
        /// Same as DeleteJavaVideos, for JavaScripts.
        /// </summary>
        public ActionResult DeleteJSVideos(JavaScript obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var son = Db.JavaScripts.Where(x => x.Id == obj.Id);
            foreach (var n in son)
            {
                n.Video = null;
            }
            Db.SaveChanges();
            return View("JSVideos", Db.JavaScripts.ToList());
        }
        /// <summary>
        /// Same as DeleteJavaVideos, for PHPs.
        /// </summary>
        public ActionResult DeletePHPVideos(PHP obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var son = Db.PHPs.Where(x => x.Id == obj.Id);
            foreach (var n in son)
            {
                n.Video = null;
            }
            Db.SaveChanges();
            return View("PHPVideos", Db.PHPs.ToList());
        }
        /// <summary>
        /// Each of these listing actions returns its view with every row of one table.
        /// </summary>
        public ActionResult PHPVideos()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.PHPs.ToList());
        }
        public ActionResult JSVideos()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.JavaScripts.ToList());
        }
        public ActionResult JavaVideos()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.Javas.ToList());
        }
        /// <summary>
        /// Renders the form view only; no data is loaded.
        /// </summary>
        public ActionResult uploadAndroid1()
        {
           
            return View();
        }
        /// <summary>
        /// The bound Android is inserted as posted, and the showAndroid1 view is rendered directly
        /// with the full table, without a redirect.
        /// </summary>
        public ActionResult uploadAndroid2(Android obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.Androids.Add(obj);
            Db.SaveChanges();
            return View("showAndroid1", Db.Androids.ToList());
        }
        public ActionResult uploadIPhone1()
        {
          
            return View();
        }
        public ActionResult uploadIPhone2(IPhone obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.IPhones.Add(obj);
            Db.SaveChanges();
            return View("showIPhone1", Db.IPhones.ToList());
        }
        public ActionResult showAndroid1()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.Androids.ToList());
        }
        public ActionResult showIPhone1()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.IPhones.ToList());
        }
        /// <summary>
        /// First throws when no Android row has this id. After deleting, the action redirects to
        /// showAndroid1, so a browser refresh repeats the listing rather than the delete.
        /// </summary>
        public ActionResult DeleteAndroid(int id)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var data = Db.Androids.First(it => it.Id == id);
            Db.Androids.Remove(data);
            Db.SaveChanges();
            return RedirectToAction("showAndroid1");
        }
        /// <summary>
        /// Same pattern for IPhones, redirecting to showIPhone1.
        /// </summary>
        public ActionResult DeleteIphone(int id)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var data = Db.IPhones.First(it => it.Id == id);
            Db.IPhones.Remove(data);
            Db.SaveChanges();
            return RedirectToAction("showIPhone1");
        }
        /// <summary>
        /// Lists the same PHPs table as PHPVideos, through the showPHP1 view.
        /// </summary>
        public ActionResult showPHP1()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.PHPs.ToList());
        }
        /// <summary>
        /// DeletePHP, DeleteDotnet and DeleteJava follow the same find-remove-redirect pattern on
        /// their own tables and list actions.
        /// </summary>
        public ActionResult DeletePHP(int id)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var data = Db.PHPs.First(it => it.Id == id);
            Db.PHPs.Remove(data);
            Db.SaveChanges();
            return RedirectToAction("showPHP1");
        }
        public ActionResult showDotnet1()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.DotNets.ToList());
        }
        public ActionResult DeleteDotnet(int id)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var data = Db.DotNets.First(it => it.Id == id);
            Db.DotNets.Remove(data);
            Db.SaveChanges();
            return RedirectToAction("showDotnet1");
        }
        /// <summary>
        /// Lists the same Javas table as JavaVideos, through the showJava1 view.
        /// </summary>
        public ActionResult showJava1()
        {
            DBMSEntities Db = new DBMSEntities();
            return View(Db.Javas.ToList());
        }
        public ActionResult DeleteJava(int id)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            var data = Db.Javas.First(it => it.Id == id);
            Db.Javas.Remove(data);
            Db.SaveChanges();
            return RedirectToAction("showJava1");
        }
        public ActionResult uploadJava1()
        {
            return View();
        }
        /// <summary>
        /// Inserts the bound Java as posted and renders JavaAdded with the full table. uploadPHP2
        /// and uploadDotNet2 do the same for their own tables and Added views.
        /// </summary>
        public ActionResult uploadJava2(Java obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.Javas.Add(obj);
            Db.SaveChanges();
            return View("JavaAdded", Db.Javas.ToList());
        }
        public ActionResult uploadPHP1()
        {
            return View();
        }
        public ActionResult uploadPHP2(PHP obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.PHPs.Add(obj);
            Db.SaveChanges();
            return View("PHPAdded", Db.PHPs.ToList());
        }
        public ActionResult uploadDotNet1()
        {
            return View();
        }
        public ActionResult uploadDotNet2(DotNet obj)
        {
            if ((Session["Email"] as string) != "admin@site.example")
            {
                return RedirectToAction("Index", "Home");
            }
            DBMSEntities Db = new DBMSEntities();
            Db.DotNets.Add(obj);
            Db.SaveChanges();
            return View("DotNetAdded", Db.DotNets.ToList());
        }
    }
}
