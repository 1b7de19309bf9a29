/*
 * Entity row of the PHPs table: name, comment and video path.
 */
namespace Check.Models
{
    public class PHP
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string Video { get; set; }
    }
}
