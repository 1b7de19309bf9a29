/*
 * Keeps the Signups table: sign-up, edits, log-in checks and lookups, each call on its own
 * context. Every write stores Hash(password, NewSalt()) in place of the typed password. AfterLogin
 * checks a typed password by hashing it again with the first 24 characters of the stored value.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
namespace Check.Models
{
    public class SignupRepository : ISignupRepository
    {
        /// <summary>
        /// Gives the Email of a row whose FName contains the text, or null; with no ordering, the
        /// database decides which row comes first.
        /// </summary>
        public string Search(string search)
        {
            using (DBMSEntities context = new DBMSEntities())
                return (from q in context.Signups where q.FName.Contains(search) select q.Email).FirstOrDefault();
        }
        public bool AfterSignup(Signup obj)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                obj.Password = Hash(obj.Password, NewSalt());
                context.Signups.Add(obj);
                context.SaveChanges();
                return true;
            }
        }
        public bool editAdded(Signup obj)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                // Update marks every column of obj as modified, keyed by its Id, so obj must carry
                // the typed password and all other fields.
                obj.Password = Hash(obj.Password, NewSalt());
                context.Signups.Update(obj);
                return context.SaveChanges() > 0;
            }
        }
        /// <summary>
        /// Only the email filter goes to the database; after AsEnumerable the hash comparison runs
        /// in memory. Stored values that are null or too short to hold a salt are skipped, and null
        /// means no match.
        /// </summary>
        public string AfterLogin(Signup obj)
        {
            using (DBMSEntities context = new DBMSEntities())
                return (from q in context.Signups where q.Email == obj.Email select q).AsEnumerable()
                    .Where(q => q.Password != null && q.Password.Length > 24 && q.Password == Hash(obj.Password, q.Password.Substring(0, 24)))
                    .Select(q => q.Email).FirstOrDefault();
        }
        public bool EditProfile1(Signup s)
        {
            using (DBMSEntities context = new DBMSEntities())
            {
                // Rows are found by Email, so the email itself cannot change here; false means no
                // such row.
                var row = context.Signups.FirstOrDefault(q => q.Email == s.Email);
                if (row == null)
                    return false;
                row.FName = s.FName;
                row.Password = Hash(s.Password, NewSalt());
                return context.SaveChanges() > 0;
            }
        }
        public Signup SearchByFName(string FName)
        {
            using (DBMSEntities context = new DBMSEntities())
                return context.Signups.FirstOrDefault(q => q.FName == FName);
        }
        public System.Collections.Generic.List<string> Signup()
        {
            using (DBMSEntities context = new DBMSEntities())
                return (from q in context.Signups select q.Email).ToList();
        }

        // A password is stored as its salt (24 characters) followed by its PBKDF2 hash, never as typed.
        private static string Hash(string password, string salt)
        {
            // A null password hashes as an empty one. Example: a 24-character salt plus 32 derived
            // bytes in Base64 (44 characters) gives a 68-character stored value.
            using (var pbkdf2 = new Rfc2898DeriveBytes(password ?? "", Encoding.ASCII.GetBytes(salt), 10000))
                return salt + Convert.ToBase64String(pbkdf2.GetBytes(32));
        }
        private static string NewSalt()
        {
            // Eighteen bytes encode to exactly 24 Base64 characters with no padding, the salt
            // length that AfterLogin's Substring(0, 24) expects.
            byte[] bytes = new byte[18];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return Convert.ToBase64String(bytes);
        }
    }
}
