using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Represents an exception containing all validation errors of entities written to the database.
    /// </summary>
    [Serializable]
    public class DatabaseValidationException : DatabaseException, IEnumerable<ValidationError>
    {
        /// <summary>
        /// Gets the validation errors.
        /// </summary>
        public IEnumerable<ValidationError> Violations
        {
            // Exposed as read-only so callers cannot change the list; new entries go through Add.
            get { return m_oViolations.AsReadOnly(); }
        }

        /// <summary>
        /// Holds the validation errors.
        /// </summary>
        private readonly List<ValidationError> m_oViolations = new List<ValidationError>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseValidationException"/> class.
        /// </summary>
        public DatabaseValidationException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseValidationException"/> class with a specified error message.
        /// </summary>
        /// <param name="p_strMessage">The p_str message.</param>
        public DatabaseValidationException(string p_strMessage) : base(p_strMessage) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseValidationException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="p_strMessage">The p_str message.</param>
        /// <param name="p_oInnerException">The p_o inner exception.</param>
        public DatabaseValidationException(string p_strMessage, Exception p_oInnerException) : base(p_strMessage, p_oInnerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseValidationException" /> class with serialized data.
        /// </summary>
        /// <param name="p_oInfo">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="p_oContext">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected DatabaseValidationException(SerializationInfo p_oInfo, StreamingContext p_oContext) : base(p_oInfo, p_oContext)
        {
            // Restores the list written by GetObjectData under the same key; the two must stay in
            // step, and ValidationError must be serializable for the round trip to work.
            m_oViolations = (List<ValidationError>)p_oInfo.GetValue("Violations", typeof(List<ValidationError>));
        }

        /// <summary>
        /// Adds the specified validation error.
        /// </summary>
        /// <param name="p_oConstraint">The validation error.</param>
        public void Add(ValidationError p_oConstraint)
        {
            m_oViolations.Add(p_oConstraint);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the validation errors.
        /// </summary>
        /// <returns>Enumerator of the validation errors.</returns>
        public IEnumerator<ValidationError> GetEnumerator()
        {
            return m_oViolations.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the validation errors.
        /// </summary>
        /// <returns>Enumerator of the validation errors.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="p_oInfo">The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="p_oContext">The <see cref="StreamingContext" /> that contains contextual information about the source or destination.</param>
        public override void GetObjectData(SerializationInfo p_oInfo, StreamingContext p_oContext)
        {
            if (p_oInfo == null)
                throw new ArgumentNullException(nameof(p_oInfo));

            // The key must match the one read back in the serialization constructor.
            p_oInfo.AddValue("Violations", m_oViolations);
            base.GetObjectData(p_oInfo, p_oContext);
        }
    }
}
