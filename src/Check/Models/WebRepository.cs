/*
 * Reads whole tables and adds Comment rows; each method opens and disposes its own DBMSEntities
 * context.
 */
using System.Linq;
namespace Check.Models
{
    public class WebRepository : IWebRepository
    {
        public System.Collections.Generic.List<Models.DotNet> DotNet()
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                // ToList runs the query before the context is disposed; enumerating a deferred
                // query afterwards would fail.
                var result = (
                    from q in context.DotNets
                    select q).ToList();
                return result;
            }
        }
        public System.Collections.Generic.List<Models.Java> Java()
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                var result = (
                    from q in context.Javas
                    select q).ToList();
                return result;
            }
        }
        public System.Collections.Generic.List<Models.PHP> PHP()
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                var result = (
                    from q in context.PHPs
                    select q).ToList();
                return result;
            }
        }
        public System.Collections.Generic.List<Models.Comment> Service()
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                // No filter or ordering is applied, so every stored comment is loaded.
                var result = context.Comments.ToList();
                return result;
            }
        }
        public bool AddedComment(Comment obj)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                context.Comments.Add(obj);
                // Add only tracks the entity in this short-lived context; SaveChanges writes it
                // before disposal discards the tracking.
                context.SaveChanges();
                // True whenever SaveChanges does not throw; a failed save surfaces as an exception
                // rather than false.
                return true;
            }
        }
    }
}
