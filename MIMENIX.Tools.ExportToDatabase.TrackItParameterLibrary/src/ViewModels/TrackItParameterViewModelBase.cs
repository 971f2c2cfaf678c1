using GalaSoft.MvvmLight;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    /// <summary>
    /// Base class for the measurement parameter viewmodels
    /// </summary>
    public abstract class TrackItParameterViewModelBase : ViewModelBase
    {
        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackItParameterViewModelBase" /> class.
        /// </summary>
        protected TrackItParameterViewModelBase()
        {
        }

        #endregion
    }
}
