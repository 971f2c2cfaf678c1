using System;
using System.Runtime.Serialization;


namespace MIMENIX.Database.EntityFramework
{
    /// <summary>
    /// Exception that might occur when working with a database. This Exception normally 
    /// is a transport class that transports the causing Exception between the components
    /// of the application.
    /// </summary>
    [Serializable]
    public class DatabaseException : Exception
    {
        /// <summary>
        /// Standard CTOR. No additional information given.
        /// </summary>
        public DatabaseException()
            : base()
        {
        }

        /// <summary>
        /// CTOR with message .
        /// </summary>
        /// <param name="p_strMessage">A message that tells something about the Exception.</param>
        public DatabaseException(string p_strMessage)
            : base(p_strMessage)
        {
        }

        /// <summary>
        /// CTOR with message, that tells something about the Exception, and the inner Exception 
        /// that was caught, that is the cause of the Exception.
        /// </summary>
        /// <param name="p_strMessage">A message that tells something about the Exception.</param>
        /// <param name="p_oInnerException">The caught Exception, that is the cause of the 
        /// DatabaseException, maybe null.</param>
        public DatabaseException(string p_strMessage, Exception p_oInnerException)
            : base(p_strMessage, p_oInnerException)
        {
        }

        /// <summary>
        /// CTOR that is called when the DatabaseException is deserialized.
        /// </summary>
        /// <param name="p_oInfo">Serialization information.</param>
        /// <param name="p_oContext">The streaming context.</param>
        protected DatabaseException
          (
          SerializationInfo p_oInfo,
          StreamingContext p_oContext)
          : base(p_oInfo, p_oContext)
        { }
    }
}
