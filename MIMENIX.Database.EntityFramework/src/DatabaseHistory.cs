using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Determines an entry in the database history.
    /// </summary>
    [DebuggerDisplay(@"Version={GetVersion()}, Date={GetDateTimeOffset()}")]
    [DataContract]
    public class DatabaseHistory
    {
        /// <summary>
        /// The default name of the <c>DatabaseHistory</c> table.
        /// </summary>
        internal const string DEFAULT_TABLE_NAME = "DatabaseHistory";

        /// <summary>
        /// Gets or sets the version number - an integral number that is increased after a database version update.
        /// </summary>
        /// <value>
        /// The version number.
        /// </value>
        [DataMember]
        public long Version { get; set; }

        /// <summary>
        /// Gets or sets the date when the version belonging to Version Number has been created.
        /// </summary>
        /// <value>
        /// The creation date in UNIX timestamp.
        /// </value>
        [DataMember]
        public long Date { get; set; }

        /// <summary>
        /// Gets the version number as <see cref="System.Version"/> class.
        /// </summary>
        /// <returns>Version instance of the version number. The minor part is always 0.</returns>
        public Version GetVersion()
        {
            // The cast to int truncates a long version, and the minor part is fixed at 0; for
            // example 7 becomes 7.0.
            return new Version((int)Version, 0);
        }

        /// <summary>
        /// Gets the date when the version belonging to Version Number has been created as <see cref="DateTimeOffset"/> class.
        /// </summary>
        /// <returns>Date instance of the creation date.</returns>
        public DateTimeOffset GetDateTimeOffset()
        {
            // Date holds seconds since the Unix epoch, matching strftime('%s') used when rows are
            // inserted.
            return TimeConversion.FromUnixTimeSeconds(Date);
        }
    }
}
