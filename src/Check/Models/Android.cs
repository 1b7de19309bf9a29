/*
 * Entity row of the Androids table: id, name and description.
 */
namespace Check.Models
{
    public class Android
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
