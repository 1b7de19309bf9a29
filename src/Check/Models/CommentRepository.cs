/*
 * Inserts one row into the PHPs, Javas or JavaScripts table. Each method opens its own
 * DBMSEntities context, adds the given entity and saves at once, then returns true. A failed save
 * throws out of the method rather than returning false.
 */
namespace Check.Models
{
    public class CommentRepository : ICommentRepository
    {
        public bool AddedPHPComment(PHP obj)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                context.PHPs.Add(obj);
                context.SaveChanges();
                return true;
            }
        }
        public bool AddedJavaComment(Java obj)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                context.Javas.Add(obj);
                context.SaveChanges();
                return true;
            }
        }
        public bool AddedJavaScriptComment(JavaScript obj)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                context.JavaScripts.Add(obj);
                context.SaveChanges();
                return true;
            }
        }
    }
}
