/*
 * Entity row of the Signups table; Password holds salt plus hash once the repository saves it.
 */
namespace Check.Models
{
    public class Signup
    {
        public int Id { get; set; }
        public string FName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
