using MIMENIX.Database.EntityFramework;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    /// How one application treats one parameter: IsShow offers it in the export dialog, and
    /// IsDefault is what IsShow returns to when the application's settings are reset.
    /// </summary>
    public class TrackItApplicationSetting : ValidatableEntity
    {
        public long Id { get; set; }

        /// <summary>
        /// The number of the application's TrackItApplication member.
        /// </summary>
        public long ApplicationId { get; set; }

        private bool m_bIsShow;

        /// <summary>
        /// Raises a change, so a view shows a value set in code, e.g. by a reset.
        /// </summary>
        public bool IsShow
        {
            get { return m_bIsShow; }
            set
            {
                m_bIsShow = value;
                RaisePropertyChanged("IsShow");
            }
        }

        public bool IsDefault { get; set; }

        public long? TrackItParameterId { get; set; }

        public virtual TrackItParameter TrackItParameter { get; set; }
    }
}
