using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace MIMENIX.Database.EntityFramework.SQLite
{
    /// <summary>
    /// Registers System.Data.SQLite with Entity Framework in code, so a context needs no entry in
    /// the program's configuration file; a connection string given to a context opens a SQLite
    /// connection. Contexts name it with <see cref="DbConfigurationTypeAttribute"/>.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            var l_oServices = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderServices("System.Data.SQLite", l_oServices);
            SetProviderServices("System.Data.SQLite.EF6", l_oServices);
            SetProviderFactoryResolver(new FactoryResolver());
            SetDefaultConnectionFactory(new ConnectionFactory());
        }

        private sealed class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection p_oConnection)
            {
                return p_oConnection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(p_oConnection);
            }
        }

        private sealed class ConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string p_strConnectionString)
            {
                return new SQLiteConnection(p_strConnectionString);
            }
        }
    }
}
