using System.Linq;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    /// <summary>
    /// View model class for a measurement parameter.
    /// </summary>
    public class TrackItParameterViewModel : TrackItParameterViewModelBase
    {
        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackItParameterViewModel" /> class.
        /// </summary>
        /// <param name="p_oTrackItParameter">The parameter.</param>
        public TrackItParameterViewModel(TrackItParameter p_oTrackItParameter)
        {
            // The wrapped entity is edited in place, so changes go straight to the tracked
            // database object.
            OriginalParameter = p_oTrackItParameter;
        }

        #endregion

        /// <summary>
        /// Gets or sets the original, edited parameter.
        /// </summary>
        /// <value>
        /// The original parameter.
        /// </value>
        public TrackItParameter OriginalParameter { get; set; }

        /// <summary>
        /// Gets or sets the type of the selected value.
        /// </summary>
        /// <value>
        /// The type of the selected value.
        /// </value>
        public ParameterValueType? SelectedValueType
        {
            // Bound straight to the entity's value type. Null means no type has been chosen yet.
            get => OriginalParameter.ValueType;
            set
            {
                // Setting the same value again does nothing, which avoids clearing Precision and
                // raising a change notification for no reason.
                if (OriginalParameter.ValueType == value)
                {
                    return;
                }
                // The entity is updated before the dependent fields are adjusted.
                OriginalParameter.ValueType = value;
                // Precision is kept only for the date type. Any other type, including null, clears
                // it.
                if (OriginalParameter.ValueType != ParameterValueType.DateType)
                {
                    // Clearing Precision changes the entity as well, so switching away from the
                    // date type and back again loses the earlier precision.
                    OriginalParameter.Precision = null;
                }
                // Only SelectedValueType is announced. Bindings to Precision are not notified by
                // this setter.
                RaisePropertyChanged(nameof(SelectedValueType));
            }
        }

        /// <summary>
        /// Gets the settings configuring the parameter trigger behavior in TDI for BeamDose.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The  setting for BeamDose application.
        /// </value>
        public TrackItApplicationSetting BeamDose =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamDose)
                : null;

        /// <summary>
        /// Gets the settings configuring the parameter trigger behavior in TDI for epidSoft.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The  setting for epidSoft application.
        /// </value>
        public TrackItApplicationSetting epidSoft =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.EpidSoft)
                : null;

        /// <summary>
        /// Gets the settings configuring the parameter trigger behavior in TDI for IsoCheckEpid.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The  setting for IsoCheckEpid application.
        /// </value>
        public TrackItApplicationSetting IsoCheckEpid =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.IsoCheckEpid)
                : null;

        /// <summary>
        /// Gets the settings configuring the parameter trigger behavior in TDI for MultiCheck.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The setting for MultiCheck application.
        /// </value>
        public TrackItApplicationSetting MultiCheck =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.MultiCheck)
                : null;

        /// <summary>
        /// Gets the NOMEX.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The setting for NOMEX application.
        /// </value>
        public TrackItApplicationSetting NOMEX =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.Nomex)
                : null;

        /// <summary>
        /// Gets the PQA soft.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The setting for PQASoft application.
        /// </value>
        public TrackItApplicationSetting PQASoft =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.PQASoft)
                : null;

        /// <summary>
        /// Gets the MIMENIX analyze.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The setting for BeamScan application.
        /// </value>
        public TrackItApplicationSetting MIMENIXAnalyze =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamScan)
                : null;

        /// <summary>
        /// Gets the quick check.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The Setting for QuickCheck application.
        /// </value>
        public TrackItApplicationSetting QuickCheck =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.QuickCheck)
                : null;

        /// <summary>
        /// Gets the (Treatment) verification soft.
        /// May be null, if there is no setting.
        /// </summary>
        /// <value>
        /// The Setting for VeriSoft application.
        /// </value>
        public TrackItApplicationSetting VeriSoft =>
            OriginalParameter.TrackItApplicationSettings.Count > 0
                ? OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.VeriSoft)
                : null;
    }
}
