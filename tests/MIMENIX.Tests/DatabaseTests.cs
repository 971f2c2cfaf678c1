/*
 * Runs the database layer against a new SQLite file for each test; each test class instance names
 * a fresh temporary file, and Dispose removes it again. A context opened on such a file finds the
 * seeded templates. The tests cover how SaveChanges reports written rows, validation failures,
 * unique-key errors and a concurrent change, along with the fixed SQL commands, the version
 * history table, the per-column error indexer and settings read from the configuration file.
 * ExceptionInspector.Instance is shared, so a visitor registered by one test is cleared in Dispose
 * before the next test runs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.EntityFramework.SQLite;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using Xunit;

namespace MIMENIX.Tests
{
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own file name.
        /// </summary>
        private readonly string m_strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        private TrackItParametersContext Open() => new TrackItParametersContext("Data Source=" + m_strFile);

        public void Dispose()
        {
            // Removes the visitor registered in SaveChangesWritesAndReportsErrors; left in place,
            // it would turn every later SQLite error into UniqueConstraintException.
            ExceptionInspector.Instance.Clear();
            // Pooled connections keep the file open, and releasing them lets File.Delete succeed.
            SQLiteConnection.ClearAllPools();
            File.Delete(m_strFile);
        }

        [Fact]
        public void ANewDatabaseHoldsTheTemplates()
        {
            using (var l_oContext = Open())
            {
                var l_oParameters = l_oContext.TrackItParameters.Include(p => p.TrackItApplicationSettings).Include(p => p.TrackItPossibleValues).ToList();
                Assert.Contains(l_oParameters, p => p.Name == "Field size" && p.TrackItUnit.UnitSymbol == "cm" && p.IsTemplate);
                // Every seeded parameter carries exactly one application setting for each of the
                // nine listed application ids.
                Assert.All(l_oParameters, p => Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6, 7, 10, 11 }, p.TrackItApplicationSettings.Select(s => s.ApplicationId).OrderBy(i => i)));
                Assert.True(l_oContext.TrackItUnits.Count() >= 3);
            }
        }

        [Fact]
        public void SaveChangesWritesAndReportsErrors()
        {
            using (var l_oContext = Open())
            {
                var l_oParameter = l_oContext.TrackItParameters.First(p => p.Name == "Energy");
                l_oParameter.TrackItPossibleValues.Add(new TrackItPossibleValue("6 MV"));
                l_oParameter.Precision = 2;
                // Two rows are written: the inserted possible value and the updated Precision.
                Assert.Equal(2, l_oContext.SaveChanges());
            }
            using (var l_oContext = Open())
                Assert.Equal("6 MV", l_oContext.TrackItParameters.Single(p => p.Name == "Energy").TrackItPossibleValues.Single().Value);

            using (var l_oContext = Open())
            {
                l_oContext.TrackItParameters.First(p => p.Name == "Energy").Precision = 11;
                // Precision 11 lies outside the allowed 0 to 10, so the save throws and reports
                // exactly one violation, giving the table, the column and the range.
                var l_oError = Assert.Throws<DatabaseValidationException>(() => l_oContext.SaveChanges()).Violations.Single();
                Assert.Equal(("TrackItParameter", "Precision", 0, 10), (l_oError.Table, l_oError.Column, l_oError.Minimum, l_oError.Maximum));
            }

            using (var l_oContext = Open())
            {
                l_oContext.TrackItParameters.Add(new TrackItParameter { Name = "Energy" });
                // A second parameter named Energy breaks the unique constraint; the provider error
                // arrives wrapped in DatabaseException, whose message keeps the UNIQUE text and
                // whose innermost exception is still the SQLiteException.
                var l_oException = Assert.Throws<DatabaseException>(() => l_oContext.SaveChanges());
                Assert.Contains("UNIQUE", l_oException.Message);
                Assert.IsType<SQLiteException>(ExceptionInspector.GetInnermostException(l_oException));
            }

            // Once a visitor is registered for SQLiteException, the same failure surfaces as
            // whatever that visitor throws.
            ExceptionInspector.Instance.RegisterVisitor<SQLiteException>(e => throw new UniqueConstraintException(e.Message, e));
            using (var l_oContext = Open())
            {
                l_oContext.TrackItParameters.Add(new TrackItParameter { Name = "Energy" });
                Assert.Throws<UniqueConstraintException>(() => l_oContext.SaveChanges());
            }
        }

        [Fact]
        public void AConcurrentChangeIsOverwrittenByTheSave()
        {
            using (var l_oConnection = new SQLiteConnection("Data Source=" + m_strFile))
            using (var l_oCommand = l_oConnection.CreateCommand())
            {
                l_oConnection.Open();
                // The table is made by hand, because NoteContext turns off its initializer and so
                // never creates the schema.
                l_oCommand.CommandText = "CREATE TABLE Notes (Id INTEGER PRIMARY KEY, Text TEXT); INSERT INTO Notes VALUES (1, 'first');";
                l_oCommand.ExecuteNonQuery();
                using (var l_oContext = new NoteContext("Data Source=" + m_strFile))
                {
                    // The context now holds 'first' as the original value of the concurrency
                    // token.
                    l_oContext.Notes.Single().Text = "mine";
                    // A second writer changes the row behind the context's back, so the token no
                    // longer matches.
                    l_oCommand.CommandText = "UPDATE Notes SET Text = 'theirs';";
                    l_oCommand.ExecuteNonQuery();
                    // SaveChanges still reports one written row and the final read finds 'mine',
                    // so the conflict is resolved in favour of the context's values.
                    Assert.Equal(1, l_oContext.SaveChanges());
                }
                l_oCommand.CommandText = "SELECT Text FROM Notes;";
                Assert.Equal("mine", l_oCommand.ExecuteScalar());
            }
        }

        [Fact]
        public void ExecuteSqlCommandRunsOnlyKnownCommands()
        {
            using (var l_oContext = Open())
            {
                // Filling and then dropping a 200000-byte blob leaves free pages in the file,
                // which freelist_count reports.
                l_oContext.Database.ExecuteSqlCommand("CREATE TABLE Filler (Data BLOB); INSERT INTO Filler VALUES (zeroblob(200000)); DROP TABLE Filler;");
                Assert.True(l_oContext.Database.SqlQuery<long>("PRAGMA freelist_count;").Single() > 1);
                // ShrinkDatabase runs and leaves no free page, while Update is a key this method
                // refuses by returning false.
                Assert.True(l_oContext.ExecuteSqlCommand(SQLCommandKey.ShrinkDatabase));
                Assert.Equal(0, l_oContext.Database.SqlQuery<long>("PRAGMA freelist_count;").Single());
                Assert.False(l_oContext.ExecuteSqlCommand(SQLCommandKey.Update));
            }
        }

        [Fact]
        public void DatabaseHistoryListsTheNewestVersionFirst()
        {
            using (var l_oContext = Open())
            {
                // The insert returns the one row it wrote, and the history then lists that row
                // before the existing version 1.
                Assert.Equal(1, l_oContext.InsertIntoDatabaseHistory(new Version(3, 4)).Result);
                var l_oHistory = l_oContext.ReadDatabaseHistory().Result.ToList();
                Assert.Equal(new long[] { 3, 1 }, l_oHistory.Select(h => h.Version));
                // Only the major part is kept: 3.4 is stored as 3 and read back as 3.0, stamped
                // with today's UTC date.
                Assert.Equal(new Version(3, 0), l_oHistory[0].GetVersion());
                Assert.Equal(DateTime.UtcNow.Date, l_oHistory[0].GetDateTimeOffset().UtcDateTime.Date);
                // Both a table name other than the expected one and a second argument containing
                // ';' are refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => l_oContext.ReadDatabaseHistory("History1").GetAwaiter().GetResult());
                Assert.Throws<ArgumentException>(() => l_oContext.InsertIntoDatabaseHistory(new Version(4, 0), "x;y").GetAwaiter().GetResult());
            }
        }

        [Fact]
        public void EntityIndexerGivesTheFailingRule()
        {
            // Name is valid and Precision 20 is out of range, so the indexer returns null for the
            // first and a message naming the column for the second.
            var l_oParameter = new TrackItParameter { Name = "Energy", Precision = 20 };
            Assert.Null(l_oParameter["Name"]);
            Assert.Contains("Precision", l_oParameter["Precision"]);
        }

        [Fact]
        public void SettingsComeFromTheConfigurationFile()
        {
            // Both values come from the configuration file, not from code.
            Assert.Equal("preload", DatabaseSettings.Section.PreLoadSQLiteBaseDirectory);
            Assert.Equal("Server=localhost", DatabaseSettings.Section.SQLServer_ConnectionString);
        }
    }

    /// <summary>
    /// Entity for the concurrency test; its table is created by raw SQL.
    /// </summary>
    public class Note
    {
        public long Id { get; set; }

        /// <summary>
        /// ConcurrencyCheck makes Entity Framework put the original Text into the WHERE clause of
        /// each UPDATE, so a row changed in between no longer matches.
        /// </summary>
        [ConcurrencyCheck]
        public string Text { get; set; }
    }

    /// <summary>A context whose rows carry a concurrency token, so a concurrent change is a conflict.</summary>
    [DbConfigurationType(typeof(SQLiteConfiguration))]
    public class NoteContext : ContextBase
    {
        /// <summary>
        /// A null initializer stops Entity Framework from creating or checking the database for
        /// this context.
        /// </summary>
        static NoteContext() => System.Data.Entity.Database.SetInitializer<NoteContext>(null);

        public NoteContext(string p_strConnectionString) : base(p_strConnectionString) { }

        public DbSet<Note> Notes { get; set; }
    }
}
