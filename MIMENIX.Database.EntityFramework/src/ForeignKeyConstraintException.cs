using System;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Represents a constraint set whenever a foreign key relation cannot be imposed due to violation of the database schema.
    /// </summary>
    [Serializable]
    public class ForeignKeyConstraintException : DatabaseConstraintException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForeignKeyConstraintException"/> class.
        /// </summary>
        public ForeignKeyConstraintException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForeignKeyConstraintException"/> class with a specified error message.
        /// </summary>
        /// <param name="p_strMessage">The p_str message.</param>
        public ForeignKeyConstraintException(string p_strMessage) : base(p_strMessage) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForeignKeyConstraintException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="p_strMessage">The p_str message.</param>
        /// <param name="p_oInnerException">The p_o inner exception.</param>
        public ForeignKeyConstraintException(string p_strMessage, Exception p_oInnerException) : base(p_strMessage, p_oInnerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForeignKeyConstraintException" /> class with serialized data.
        /// </summary>
        /// <param name="p_oInfo">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="p_oContext">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected ForeignKeyConstraintException(SerializationInfo p_oInfo, StreamingContext p_oContext) : base(p_oInfo, p_oContext) { }
    }
}
