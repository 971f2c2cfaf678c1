/*
 * Holds one allowed value string of a parameter, linked to it by TrackItParameterId.
 */
using MIMENIX.Database.EntityFramework;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    /// One of the values a parameter may take.
    /// </summary>
    public class TrackItPossibleValue : ValidatableEntity
    {
        public TrackItPossibleValue()
        {
        }

        public TrackItPossibleValue(string p_strValue)
        {
            Value = p_strValue;
        }

        public long Id { get; set; }

        /// <summary>
        /// Kept as text whatever the parameter's value type is, with no required or length check of
        /// its own.
        /// </summary>
        public string Value { get; set; }

        public long? TrackItParameterId { get; set; }

        public virtual TrackItParameter TrackItParameter { get; set; }
    }
}
