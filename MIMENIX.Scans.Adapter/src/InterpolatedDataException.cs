using System;

#region Usings


#endregion

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// An internal exception
    /// </summary>
    public class InterpolatedDataException : Exception
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        private InterpolatedDataException()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InterpolatedDataException(string p_strMessage)
            : base(p_strMessage)
        {
        }
        #endregion

    }
}
