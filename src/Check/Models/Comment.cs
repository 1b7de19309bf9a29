/*
 * Entity row of the Comments table: id, name and text.
 */
namespace Check.Models
{
    public class Comment
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }
}
