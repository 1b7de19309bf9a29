/*
 * Contract of four parameterless list getters plus one Comment-taking operation returning bool;
 * WebRepository implements it.
 */
namespace Check.Models
{
    interface IWebRepository
    {
        System.Collections.Generic.List<Models.DotNet> DotNet();
        System.Collections.Generic.List<Models.Java> Java();
        System.Collections.Generic.List<Models.PHP> PHP();
        System.Collections.Generic.List<Models.Comment> Service();
        bool AddedComment(Comment obj);
    }
}
