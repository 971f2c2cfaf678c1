using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MIMENIX.Database.EntityFramework.SQLite
{
    /// <summary>
    /// Contains extensions methods for the SQLite library.
    /// </summary>
    public static class SQLiteExtensions
    {
        /// <summary>
        /// Reads the database history from the given context asynchronously.
        /// </summary>
        /// <param name="p_oContext">The database context.</param>
        /// <param name="p_strTableName">The name of the table in the database containing the history.</param>
        /// <returns>The read table.</returns>
        /// <exception cref="ArgumentException">If the table name is invalid.</exception>
        public static async Task<IOrderedEnumerable<DatabaseHistory>> ReadDatabaseHistory(this DbContext p_oContext, string p_strTableName = DatabaseHistory.DEFAULT_TABLE_NAME)
        {
            // The table name is concatenated into the SQL text and cannot be a parameter, so only
            // ASCII letters are accepted; an empty name or one with digits or underscores is
            // rejected.
            if (!msro_oValidTableName.IsMatch(p_strTableName))
                throw new ArgumentException("The table name is invalid.", nameof(p_strTableName));

            var query = p_oContext.Database.SqlQuery<DatabaseHistory>("SELECT \"Version\", \"Date\" FROM " + p_strTableName);
            var result = await query.ToListAsync();
            // Newest version first, and for equal versions the latest date first, so First() gives
            // the current schema version.
            return result.OrderByDescending(e => e.Version).ThenByDescending(e => e.Date);
        }

        /// <summary>
        /// Inserts the specified version number as new entry with the current date into the database table asynchronously.
        /// </summary>
        /// <param name="p_oContext">The context.</param>
        /// <param name="p_oNewVersion">The new version number.</param>
        /// <param name="p_strTableName">The name of the database history table in the database to be read. The name is cross-checked against an SQL injection attack.</param>
        /// <returns>The number of rows affected in the database.</returns>
        /// <exception cref="ArgumentException">If the table name is invalid or <paramref name="p_oNewVersion"/> is <c>null</c>.</exception>
        public static async Task<int> InsertIntoDatabaseHistory(this DbContext p_oContext, Version p_oNewVersion, string p_strTableName = DatabaseHistory.DEFAULT_TABLE_NAME)
        {
            if (p_oNewVersion == null)
                throw new ArgumentNullException(nameof(p_oNewVersion));

            if (!msro_oValidTableName.IsMatch(p_strTableName))
                throw new ArgumentException("The table name is invalid.", nameof(p_strTableName));

            // Only the Major part of the version is stored, matching GetVersion, which rebuilds it
            // with minor 0; the date is taken from the database clock in Unix seconds.
            return await p_oContext.Database.ExecuteSqlCommandAsync("INSERT INTO " + p_strTableName + @" (""Version"", ""Date"") VALUES (@version, strftime('%s', 'now'))",
                                                                    new SQLiteParameter("@version", p_oNewVersion.Major));
        }

        /// <summary>
        /// The valid table name regular expression
        /// </summary>
        private static readonly Regex msro_oValidTableName = new Regex(@"^[a-zA-Z]+$");
    }
}
