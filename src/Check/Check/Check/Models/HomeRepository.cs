using System.Linq;
namespace Check.Models
{
    public class HomeRepository : IHomeRepository
    {
        public System.Collections.Generic.List<Models.PHP> Courses()
        {
            return new DBMSEntities().PHPs.ToList();
        }
        public System.Collections.Generic.List<Models.IPhone> Iphone()
        {
            return new DBMSEntities().IPhones.ToList();
        }
        public System.Collections.Generic.List<Models.Android> Android()
        {
            return new DBMSEntities().Androids.ToList();
        }
        public System.Collections.Generic.List<Models.JavaScript> CoursesJS()
        {
            return new DBMSEntities().JavaScripts.ToList();
        }
        public System.Collections.Generic.List<Models.Java> CoursesJava()
        {
            return new DBMSEntities().Javas.ToList();
        }
        public System.Collections.Generic.List<Models.Java> Index()
        {
            return CoursesJava();
        }
    }
}
