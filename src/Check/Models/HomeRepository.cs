/*
 * Reads whole tables for the site's pages. Each method opens its own context and calls ToList
 * before the context is disposed, so the query has already run and the returned entities are no
 * longer tracked. Courses returns the PHP rows, and Index returns the same Java list as
 * CoursesJava.
 */
using System.Linq;
namespace Check.Models
{
    public class HomeRepository : IHomeRepository
    {
        public System.Collections.Generic.List<Models.PHP> Courses()
        {
            using (DBMSEntities context = new DBMSEntities())
                return context.PHPs.ToList();
        }
        public System.Collections.Generic.List<Models.IPhone> Iphone()
        {
            using (DBMSEntities context = new DBMSEntities())
                return context.IPhones.ToList();
        }
        public System.Collections.Generic.List<Models.Android> Android()
        {
            using (DBMSEntities context = new DBMSEntities())
                return context.Androids.ToList();
        }
        public System.Collections.Generic.List<Models.JavaScript> CoursesJS()
        {
            using (DBMSEntities context = new DBMSEntities())
                return context.JavaScripts.ToList();
        }
        public System.Collections.Generic.List<Models.Java> CoursesJava()
        {
            using (DBMSEntities context = new DBMSEntities())
                return context.Javas.ToList();
        }
        public System.Collections.Generic.List<Models.Java> Index()
        {
            return CoursesJava();
        }
    }
}
