/*
 * Contract mixing string-keyed lookups, Signup-taking operations that return bool or string, and a
 * parameterless string list.
 */
namespace Check.Models
{
    interface ISignupRepository
    {
        string Search(string search);
        bool AfterSignup(Signup obj);
        bool editAdded(Signup obj);
        string AfterLogin(Signup obj);
        bool EditProfile1(Signup s);
        Signup SearchByFName(string FName);
        System.Collections.Generic.List<string> Signup();
    }
}
