using System.Linq;
namespace Check.Models
{
    public class SignupRepository : ISignupRepository
    {
        public string Search(string search)
        {
            return (from q in new DBMSEntities().Signups where q.FName.Contains(search) select q.Email).FirstOrDefault();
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
            return (from q in new DBMSEntities().Signups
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
            return new DBMSEntities().Signups.FirstOrDefault(q => q.FName == FName);
        }
        public System.Collections.Generic.List<string> Signup()
        {
            return (from q in new DBMSEntities().Signups select q.Email).ToList();
        }
    }
}
