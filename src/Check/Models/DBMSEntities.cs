/*
 * Entity Framework Core context over a PostgreSQL database, with one set per entity class, each
 * mapped to a table named after its set. The connection string is read from the DBMSEntities entry
 * of the application configuration each time a context is configured, so a missing entry makes
 * every new context fail at that point.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;
namespace Check.Models
{
    public class DBMSEntities : DbContext
    {
        public DbSet<Comment> Comments { get; set; }
        public DbSet<Signup> Signups { get; set; }
        public DbSet<Course> Courses { get; set; }
        public DbSet<Java> Javas { get; set; }
        public DbSet<JavaScript> JavaScripts { get; set; }
        public DbSet<PHP> PHPs { get; set; }
        public DbSet<DotNet> DotNets { get; set; }
        public DbSet<Android> Androids { get; set; }
        public DbSet<IPhone> IPhones { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["DBMSEntities"].ConnectionString);
        }
    }
}
