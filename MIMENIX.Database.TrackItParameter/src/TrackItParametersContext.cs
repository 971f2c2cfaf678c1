using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SQLite;
using System.IO;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.EntityFramework.SQLite;
using MIMENIX.Database.TrackItParameter.Tables;

namespace MIMENIX.Database.TrackItParameter
{
    /// <summary>
    /// The TrackIt parameter database: parameters with their per-application settings and
    /// possible values, and the units. A database file that does not exist yet is created from
    /// the shipped schema and its default content.
    /// </summary>
    [DbConfigurationType(typeof(SQLiteConfiguration))]
    public class TrackItParametersContext : ContextBase
    {
        static TrackItParametersContext()
        {
            // The schema ships as SQL, so Entity Framework neither creates nor checks it.
            System.Data.Entity.Database.SetInitializer<TrackItParametersContext>(null);
        }

        /// <param name="p_strConnectionString">A SQLite connection string, e.g. "Data Source=params.db".</param>
        public TrackItParametersContext(string p_strConnectionString, DatabaseContextFlags p_eConfigFlags = DatabaseContextFlags.None)
            : base(CreateDatabaseIfMissing(p_strConnectionString), p_eConfigFlags)
        {
        }

        public DbSet<Tables.TrackItParameter> TrackItParameters { get; set; }

        public DbSet<TrackItApplicationSetting> TrackItApplicationSettings { get; set; }

        public DbSet<TrackItPossibleValue> TrackItPossibleValues { get; set; }

        public DbSet<TrackItUnit> TrackItUnits { get; set; }

        protected override void OnModelCreating(DbModelBuilder p_oModelBuilder)
        {
            // The tables are named after the entity types.
            p_oModelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        private static string CreateDatabaseIfMissing(string p_strConnectionString)
        {
            var l_strFile = new SQLiteConnectionStringBuilder(p_strConnectionString).DataSource;
            if (File.Exists(l_strFile))
                return p_strConnectionString;

            using (var l_oReader = new StreamReader(typeof(TrackItParametersContext).Assembly.GetManifestResourceStream("TrackItParameter.sql")))
            using (var l_oConnection = new SQLiteConnection(p_strConnectionString))
            using (var l_oCommand = l_oConnection.CreateCommand())
            {
                l_oConnection.Open();
                l_oCommand.CommandText = l_oReader.ReadToEnd();
                l_oCommand.ExecuteNonQuery();
            }
            return p_strConnectionString;
        }
    }
}
