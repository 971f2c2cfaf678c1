/*
 * Describes one parameter row: its name, value type, precision and optional unit, with
 * per-application settings and allowed values as child rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    /// A measurement parameter that TrackIt can receive. Template parameters ship with the
    /// database; the others are the user's.
    /// </summary>
    public class TrackItParameter : ValidatableEntity
    {
        public long Id { get; set; }

        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Null leaves the type open; CreateParameterFromTrackItPossibleValue then accepts any
        /// non-blank value unchanged.
        /// </summary>
        public ParameterValueType? ValueType { get; set; }

        /// <summary>
        /// The decimals a double value keeps, from 0 to 10; null leaves it unrounded.
        /// </summary>
        [Range(0, 10)]
        public int? Precision { get; set; }

        public bool IsTemplate { get; set; }

        public long? TrackItUnitId { get; set; }

        public virtual TrackItUnit TrackItUnit { get; set; }

        public virtual ICollection<TrackItApplicationSetting> TrackItApplicationSettings { get; set; } = new List<TrackItApplicationSetting>();

        public virtual ICollection<TrackItPossibleValue> TrackItPossibleValues { get; set; } = new List<TrackItPossibleValue>();
    }
}
