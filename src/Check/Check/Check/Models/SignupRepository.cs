using System.Linq;
namespace Check.Models
{
    public class SignupRepository : ISignupRepository
    {
        public string Search(string search)
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.Signups where q.FName.Contains(search) select q.Email).FirstOrDefault();
        }
        public bool AfterSignup(Signup obj)
        {
            DBMSEntities context = new DBMSEntities();
            context.Signups.Add(obj);
            context.SaveChanges();
            return true;
        }
        public bool editAdded(Signup obj)
        {
            DBMSEntities context = new DBMSEntities();
            context.Signups.Update(obj);
            return context.SaveChanges() > 0;
        }
        public string AfterLogin(Signup obj)
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.Signups
                    where q.Email == obj.Email && q.Password == obj.Password
                    select q.Email).FirstOrDefault();
        }
        public bool EditProfile1(Signup s)
        {
            DBMSEntities context = new DBMSEntities();
            var row = context.Signups.FirstOrDefault(q => q.Email == s.Email);
            if (row == null)
                return false;
            row.FName = s.FName;
            row.Password = s.Password;
            return context.SaveChanges() > 0;
        }
        public Signup SearchByFName(string FName)
        {
            DBMSEntities context = new DBMSEntities();
            return context.Signups.FirstOrDefault(q => q.FName == FName);
        }
        public System.Collections.Generic.List<string> Signup()
        {
            DBMSEntities context = new DBMSEntities();
            return (from q in context.Signups select q.Email).ToList();
        }
    }
}
