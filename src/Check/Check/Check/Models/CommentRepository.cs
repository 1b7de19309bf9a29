namespace Check.Models
{
    public class CommentRepository : ICommentRepository
    {
        public bool AddedPHPComment(PHP obj)
        {
            DBMSEntities context = new DBMSEntities();
            context.PHPs.Add(obj);
            context.SaveChanges();
            return true;
        }
        public bool AddedJavaComment(Java obj)
        {
            DBMSEntities context = new DBMSEntities();
            context.Javas.Add(obj);
            context.SaveChanges();
            return true;
        }
        public bool AddedJavaScriptComment(JavaScript obj)
        {
            DBMSEntities context = new DBMSEntities();
            context.JavaScripts.Add(obj);
            context.SaveChanges();
            return true;
        }
    }
}
