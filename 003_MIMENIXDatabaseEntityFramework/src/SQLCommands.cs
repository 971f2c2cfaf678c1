using System;
using System.Collections.Generic;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// The SQL sent for each <see cref="SQLCommandKey"/>. ContextBase runs it inside a
    /// transaction, so each command is one that SQLite accepts there.
    /// </summary>
    public sealed class SQLCommands
    {
        private static readonly Lazy<SQLCommands> msro_oLazyInitializer = new Lazy<SQLCommands>(() => new SQLCommands());

        private readonly Dictionary<SQLCommandKey, string> m_oCommands = new Dictionary<SQLCommandKey, string>
        {
            // VACUUM is refused inside a transaction; an incremental vacuum frees the unused pages
            // of a database created with auto_vacuum = INCREMENTAL and does nothing otherwise.
            { SQLCommandKey.ShrinkDatabase, "PRAGMA incremental_vacuum;" },
        };

        public static SQLCommands Instance => msro_oLazyInitializer.Value;

        private SQLCommands()
        {
        }

        /// <summary>
        /// The SQL of the key, or null for a key without a command.
        /// </summary>
        public string GetCommand(SQLCommandKey p_eKey)
        {
            return m_oCommands.TryGetValue(p_eKey, out var l_strCommand) ? l_strCommand : null;
        }
    }
}
