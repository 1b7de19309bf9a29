/*
 * Entity row of the IPhones table: id, name and description.
 */
namespace Check.Models
{
    public class IPhone
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
