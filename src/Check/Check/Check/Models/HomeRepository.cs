using System.Linq;
namespace Check.Models
{
    public class HomeRepository : IHomeRepository
    {
        public System.Collections.Generic.List<Models.PHP> Courses()
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.PHPs orderby q.Id select q).ToList();
        }
        public System.Collections.Generic.List<Models.IPhone> Iphone()
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.IPhones orderby q.Id select q).ToList();
        }
        public System.Collections.Generic.List<Models.Android> Android()
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.Androids orderby q.Id select q).ToList();
        }
        public System.Collections.Generic.List<Models.JavaScript> CoursesJS()
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.JavaScripts orderby q.Id select q).ToList();
        }
        public System.Collections.Generic.List<Models.Java> CoursesJava()
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.Javas orderby q.Id select q).ToList();
        }
        public System.Collections.Generic.List<Models.Java> Index()
        {
            return CoursesJava();
        }
    }
}
