/*
 * Declares a combinable set of database-context option flags and a key that enumerates two SQL
 * commands.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.SQLite;
using System.Runtime.ConstrainedExecution;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Each value is a distinct bit, so options combine with OR; DisableLazyLoading |
    /// EnableIntegrityCheck is 0x5.
    /// </summary>
    [Flags()]
    public enum DatabaseContextFlags
    {
        None = 0x0,
        DisableLazyLoading = 0x1,
        DisableAutoDetectChanges = 0x2,
        EnableIntegrityCheck = 0x4,
    }

    public enum SQLCommandKey
    {
        ShrinkDatabase = 0x00,
        Update = 0x01,
    };
}
