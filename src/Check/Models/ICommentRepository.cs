/*
 * Contract of three bool-returning operations, each taking a PHP, Java or JavaScript object.
 */
namespace Check.Models
{
    interface ICommentRepository
    {
        bool AddedPHPComment(PHP obj);
        bool AddedJavaComment(Java obj);
        bool AddedJavaScriptComment(JavaScript obj);
    }
}
