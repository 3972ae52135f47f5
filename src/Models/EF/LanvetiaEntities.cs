/*
 * An Entity Framework context over the connection string named LanvetiaEntities for the client PC,
 * drive and usage tables; with the initializer off it never creates the schema, and each set maps
 * to a table named exactly as its class.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    public partial class LanvetiaEntities : DbContext
    {
        static LanvetiaEntities()
        {
            Database.SetInitializer<LanvetiaEntities>(null);
        }

        public LanvetiaEntities()
            : base("name=LanvetiaEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public virtual DbSet<SM_CLIENT_PC> SM_CLIENT_PC { get; set; }
        public virtual DbSet<SM_DISKINFO> SM_DISKINFO { get; set; }
        public virtual DbSet<SM_DISK_USAGE> SM_DISK_USAGE { get; set; }
    }
}
