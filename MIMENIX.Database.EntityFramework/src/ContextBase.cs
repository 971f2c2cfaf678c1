using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.Validation;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Represents an abstract base class for a database context.
    /// </summary>
    public abstract class ContextBase : DbContext
    {
        /// <summary>
        /// The default number of retries for database UPDATE deadlocks.
        /// </summary>
        private const int NUMBER_OF_RETRIES = 5;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextBase"/> class using the specified database.
        /// </summary>
        /// <param name="p_strDatabaseName">Name of the database.</param>
        /// <param name="p_eConfigFlags">The <see cref="DatabaseContextFlags"/> to configure the database with.</param>
        protected ContextBase(string p_strDatabaseName, DatabaseContextFlags p_eConfigFlags = DatabaseContextFlags.None)
            : base(p_strDatabaseName)
        {
            DatabaseName = p_strDatabaseName;

            // Proxy creation and lazy loading are switched together by the same flag, because lazy
            // loading of navigation properties only works through generated proxies.
            this.Configuration.ProxyCreationEnabled = !p_eConfigFlags.HasFlag(DatabaseContextFlags.DisableLazyLoading);
            this.Configuration.LazyLoadingEnabled = !p_eConfigFlags.HasFlag(DatabaseContextFlags.DisableLazyLoading);
            // With auto-detection off, SaveChangesAsync calls DetectChanges itself before writing,
            // so modified entities are still picked up.
            this.Configuration.AutoDetectChangesEnabled = !p_eConfigFlags.HasFlag(DatabaseContextFlags.DisableAutoDetectChanges);

            IntegrityCheckEnabled = p_eConfigFlags.HasFlag(DatabaseContextFlags.EnableIntegrityCheck);

            // Debug output (SQL statements to sent to the server).
            SqlDebugLogger = s => Logger.Instance.Debug(s);
        }

        /// <summary>
        /// Gets or sets a value indicating whether SQL statements are sent to the log/debug output.
        /// </summary>
        /// <value>
        ///   <c>true</c> if SQL Statements are written to the debug output; otherwise, <c>false</c>.
        /// </value>
        public bool SqlDebugOutput
        {
            get { return Database.Log != null; }
            // The setter wraps the current SqlDebugLogger in a lambda, so a logger assigned later
            // is still used without re-enabling the output; setting false clears Database.Log and
            // the getter then reports false.
            set { Database.Log = value ? s => SqlDebugLogger(s) : default(Action<string>); }
        }

        /// <summary>
        /// Gets or sets the SQL debug logger.
        /// </summary>
        /// <value>
        /// The SQL debug logger.
        /// </value>
        public Action<string> SqlDebugLogger { get; set; }

        /// <summary>
        /// Gets a value indicating whether the database context is running with activated software integrity checks.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the integrity check enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IntegrityCheckEnabled { get; private set; }

        /// <summary>
        /// Gets the name of the database. This property has to be filled by the database context implementation.
        /// </summary>
        public string DatabaseName { get; protected set; }

        /// <summary>
        /// Calls the <see cref="ContextBase.SaveChangesAsync"/> method and waits on the
        /// result synchronously.
        /// </summary>
        /// <remarks>
        /// Do not use this method in UI applications. Use the <see cref="ContextBase.SaveChangesAsync"/> method instead.
        /// If you really need synchronous in a UI application, consider wrapping the returned exceptions in
        /// <see cref="AggregateException"/>.
        /// </remarks>
        /// <returns>
        /// Count of entities that were written.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public override int SaveChanges()
        {
            try
            {
                // Blocking on Result wraps any failure in an AggregateException, which is
                // unwrapped below.
                return SaveChangesAsync().Result;
            }
            catch (AggregateException e)
            {
                // Rethrows the first inner exception with its original stack trace, so synchronous
                // callers see the same DatabaseException types as asynchronous callers; the
                // following throw only satisfies the compiler and is never reached.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Writes all changes to the database asynchronously. A retry counter will be used, that can occur
        /// up at most to <see cref="NUMBER_OF_RETRIES"/>. Default database exception handling is does taken
        /// place inside this function.
        /// </summary>
        /// <returns>
        /// Count of entities that were written.
        /// </returns>
        public override Task<int> SaveChangesAsync()
        {
            return SaveChangesAsync(CancellationToken.None);
        }

        /// <summary>
        /// Writes all changes to the database asynchronously. A retry counter will be used, that can occur
        /// up at most to <see cref="NUMBER_OF_RETRIES"/>. Default database exception handling is does taken
        /// place inside this function.
        /// </summary>
        /// <param name="p_oCancellationToken">Cancellation token to cancel a database operation.</param>
        /// <returns>
        /// Count of entities that were written.
        /// </returns>
        public override async Task<int> SaveChangesAsync(CancellationToken p_oCancellationToken)
        {
            bool changesNotWritten;
            var numberOfChanges = 0;
            // Counts down once per concurrency conflict; because the loop runs while the count is
            // still zero or above, a save is attempted up to six times in total (the first try
            // plus five retries).
            var retryCount = NUMBER_OF_RETRIES;

            do
            {
                // Reset on every pass; only the concurrency handler sets it again to request
                // another attempt.
                changesNotWritten = false;

                try
                {
                    try
                    {
                        if (!Configuration.AutoDetectChangesEnabled)
                            ChangeTracker.DetectChanges();

                        numberOfChanges = await base.SaveChangesAsync(p_oCancellationToken);
                        Logger.Instance.Info("Writing {0} change(s) to the database.", numberOfChanges);
                    }
                    catch (Exception e)
                    {
                        // Check if at least one of the exceptions is handled by a registered visitor. Otherwise pass it on.
                        var handled = false;
                        // Inner exceptions come back innermost first, so the driver's own error is
                        // offered to the visitors before the Entity Framework wrappers around it.
                        foreach (var innerException in ExceptionInspector.GetInnerExceptions(e))
                        {
                            handled = ExceptionInspector.Instance.Visit(innerException);
                            if (handled)
                                break;
                        }

                        // A handled exception is swallowed, the loop ends and the count from the
                        // last successful write (0 if none) is returned; a visitor that wants the
                        // caller to see the error must throw, typically a DatabaseException, which
                        // the next handler passes through unchanged.
                        if (!handled)
                            throw;
                    }
                }
                catch (DatabaseException)
                {
                    // Already translated (for example by a visitor), so it is rethrown as is
                    // instead of being wrapped a second time by the generic handler below.
                    throw;
                }
                catch (DbEntityValidationException e)
                {
                    throw GenerateDatabaseValidationException(e);
                }
                catch (DbUpdateConcurrencyException e)
                {
                    // First time around everything should work. After which the reload must be enforced after exception occurred (database locked...).
                    changesNotWritten = true;
                    // On the first conflict this goes from 5 to 4, and the warning reports 4
                    // remaining retries; a conflict after the last retry reaches the caller.
                    --retryCount;
                    if (retryCount < 0)
                        throw new DatabaseException(e.Message, e);

                    Logger.Instance.Warning("Exception occured (\"{0}\"), retrying {1} more time(s).", e.Message, retryCount);

                    // The database values become the original ones, so the retry overwrites them
                    // with the local changes. A row deleted meanwhile has none and is reloaded.
                    var entry = e.Entries.Single();
                    var databaseValues = entry.GetDatabaseValues();
                    if (databaseValues != null)
                        entry.OriginalValues.SetValues(databaseValues);
                    else
                        entry.Reload();
                }
                catch (DbUpdateException e)
                {
                    Logger.Instance.Exception(e);
                    // The innermost message usually carries the driver's text, such as the
                    // violated constraint, which the outer update exception hides.
                    var message = ExceptionInspector.GetInnermostMessage(e);
                    throw new DatabaseException(message, e);
                }
                catch (Exception e)
                {
                    // Any other failure, including cancellation, reaches the caller as a
                    // DatabaseException with the original exception kept as the inner exception.
                    Logger.Instance.Exception(e);
                    throw new DatabaseException(e.Message, e);
                }
            }
            while (changesNotWritten && retryCount >= 0);

            // Conflicts that outlast the retries end in a DatabaseException above, so this is the
            // count from the last successful write, or 0 after a handled exception.
            return numberOfChanges;
        }

        /// <summary>
        /// Generates the database validation exception.
        /// </summary>
        /// <param name="p_oDatabaseException">The database validation exception.</param>
        /// <returns>A wrapped <see cref="DatabaseException"/> containing all dropped constraints.</returns>
        private static DatabaseValidationException GenerateDatabaseValidationException(DbEntityValidationException p_oDatabaseException)
        {
            var violations = new List<ValidationError>();
            var message = new StringBuilder();

            foreach (var entityResult in p_oDatabaseException.EntityValidationErrors)
            {
                foreach (var propertyResult in entityResult.ValidationErrors)
                {
                    var error = new ValidationError()
                    {
                        Table = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(entityResult.Entry.Entity.GetType()).Name,
                        Column = propertyResult.PropertyName,
                        Error = propertyResult.ErrorMessage,
                        Value = entityResult.Entry.CurrentValues[propertyResult.PropertyName]
                    };

                    // Get boundaries of 'Min' and 'Max' attribute
                    var members = entityResult.Entry.Entity.GetType().GetMember(propertyResult.PropertyName);
                    // GetMember returns an empty array for a name that is not a member of the
                    // entity type, so members[0] throws in that case; this relies on every property name
                    // in the validation results being an entity member.
                    var validationAttributes = members[0].GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.ValidationAttribute), true).Cast<System.ComponentModel.DataAnnotations.ValidationAttribute>();
                    foreach (var validationAttribute in validationAttributes)
                    {
                        var rangeAttribute = validationAttribute as System.ComponentModel.DataAnnotations.RangeAttribute;
                        if (rangeAttribute != null)
                        {
                            // Only integer bounds are copied; a RangeAttribute declared with
                            // double or string bounds leaves Minimum and Maximum unset.
                            var minimum = rangeAttribute.Minimum as int?;
                            if (minimum != null)
                            {
                                error.Minimum = minimum.Value;
                            }

                            var maximum = rangeAttribute.Maximum as int?;
                            if (maximum != null)
                            {
                                error.Maximum = maximum.Value;
                            }
                        }
                        else
                        {
                            var lengthAttribute = validationAttribute as System.ComponentModel.DataAnnotations.StringLengthAttribute;
                            if (lengthAttribute != null)
                            {
                                error.Minimum = lengthAttribute.MinimumLength;
                                error.Maximum = lengthAttribute.MaximumLength;
                            }
                        }
                    }

                    violations.Add(error);

                    // Log
                    Logger.Instance.Error("Entity validation exception. Type: {0}, Property: {1}, Error: {2}", error.Table, error.Column, error.Error);
                    // One line per violated property, so two failures give a two-line message.
                    message.AppendFormat("Validation error in table \"{0}\" on column \"{1}\": {2}", error.Table, error.Column, error.Error).AppendLine();
                }
            }

            var exception = new DatabaseValidationException(message.ToString(), p_oDatabaseException);
            // The violations are added after construction, so the exception's message and its
            // violation list describe the same errors.
            violations.ForEach(v => exception.Add(v));
            return exception;
        }

        /// <summary>
        /// Executes the specified SQL command.
        /// </summary>
        /// <param name="p_eKey">The key.</param>
        /// <returns><c>true</c> if the command has been executed, <c>false</c> otherwise.</returns>
        public bool ExecuteSqlCommand(SQLCommandKey p_eKey)
        {
            // A missing command is reported with a warning and false instead of an exception, so
            // callers must check the result.
            var command = SQLCommands.Instance.GetCommand(p_eKey);
            if (command == null)
            {
                Logger.Instance.Warning("Command \"{0}\" not found. No command executed.", p_eKey);
                return false;
            }

            // EnsureTransaction runs the command inside a transaction, starting one if none is
            // active.
            Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, command);
            Logger.Instance.Info("Command \"{0}\" sent to database.", p_eKey);
            return true;
        }
    }
}
