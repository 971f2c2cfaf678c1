using System.ComponentModel.DataAnnotations;
using MIMENIX.Database.EntityFramework;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    /// A unit a parameter's value is given in. Template units ship with the database.
    /// </summary>
    public class TrackItUnit : ValidatableEntity
    {
        public long Id { get; set; }

        [Required]
        [StringLength(20, MinimumLength = 1)]
        public string UnitSymbol { get; set; }

        [StringLength(100)]
        public string Description { get; set; }

        public bool IsTemplate { get; set; }
    }
}
