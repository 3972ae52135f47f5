/*
 * An Entity Framework context over the connection string named lanvetia_dbEntities for the
 * settings, queue and four log tables that the BLL classes write. Each BLL method opens its own
 * context and disposes it, so no tracked entity outlives a call. Initialization is switched off,
 * so the tables must already exist, and each set maps to a table named exactly as its class.
 */
namespace apiSmartLanvetia.Models.EF
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    public partial class lanvetia_dbEntities : DbContext
    {
        static lanvetia_dbEntities()
        {
            Database.SetInitializer<lanvetia_dbEntities>(null);
        }

        public lanvetia_dbEntities()
            : base("name=lanvetia_dbEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public virtual DbSet<TM_PC_SETTINGS> TM_PC_SETTINGS { get; set; }
        public virtual DbSet<TR_QUEUE_MASTER> TR_QUEUE_MASTER { get; set; }
        public virtual DbSet<TR_MEDIA_LOGS> TR_MEDIA_LOGS { get; set; }
        public virtual DbSet<TR_VIOLATION> TR_VIOLATION { get; set; }
        public virtual DbSet<TR_ERROR_LOG> TR_ERROR_LOG { get; set; }
        public virtual DbSet<TR_FTP_STATUS> TR_FTP_STATUS { get; set; }
    }
}
