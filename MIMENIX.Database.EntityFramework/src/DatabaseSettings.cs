using System;
using System.Configuration;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Represents database settings.
    /// </summary>
    public sealed class DatabaseSettings : ConfigurationSection
    {
        /// <summary>
        /// Gets the current database settings.
        /// </summary>
        public static DatabaseSettings Section
        {
            get
            {
                // Loaded once on first access; later edits to the configuration file are not seen
                // while the process is running.
                return msro_oSettings.Value;
            }
        }

        /// <summary>
        /// Gets or sets the PreLoad.SQLite base directory.
        /// </summary>
        [ConfigurationProperty("PreLoadSQLite_BaseDirectory", IsRequired = false)]
        [StringValidator(InvalidCharacters = "<>|*\"", MinLength = 0, MaxLength = 260)]
        public string PreLoadSQLiteBaseDirectory
        {
            get
            {
                return (string)this["PreLoadSQLite_BaseDirectory"];
            }
            set
            {
                this["PreLoadSQLite_BaseDirectory"] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the sql server connection string.
        /// </summary>
        [ConfigurationProperty("SQLServer_ConnectionString", IsRequired = false)]
        public string SQLServer_ConnectionString
        {
            get
            {
                return (string)this["SQLServer_ConnectionString"];
            }
            set
            {
                this["SQLServer_ConnectionString"] = value;
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSettings" /> class.
        /// </summary>
        public DatabaseSettings() : base()
        {
        }

        /// <summary>
        /// The settings.
        /// </summary>
        private static readonly Lazy<DatabaseSettings> msro_oSettings = new Lazy<DatabaseSettings>(() => ConfigurationManager.GetSection("MIMENIXDatabaseEFSettings") as DatabaseSettings ?? new DatabaseSettings());
    }
}
