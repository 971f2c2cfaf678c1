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
            // VACUUM is refused inside a transaction, and an incremental vacuum frees only one page
            // per step. This switches a database created with auto-vacuum to full auto-vacuum, so
            // the commit of this transaction, and every later one, gives all free pages back; a
            // database created without auto-vacuum is left as it is.
            { SQLCommandKey.ShrinkDatabase, "PRAGMA auto_vacuum = FULL;" },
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
