using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    /// <summary>
    /// One parameter of the dialog, ordered by name. A value the measurements provide is shown
    /// from ToolTipValues ("&lt;Multiple&gt;" when they differ) until the user enters one.
    /// </summary>
    public class TrackItParameterViewModel : ViewModelBase, IComparable<TrackItParameterViewModel>
    {
        #region fields

        /// <summary>
        /// The text shown for values that differ between the measurements.
        /// </summary>
        public const string MULTIPLE = "<Multiple>";

        /// <summary>
        /// The value the user entered.
        /// </summary>
        private string m_strUserEnteredItem;

        /// <summary>
        /// The chosen possible value.
        /// </summary>
        private TrackItPossibleValueViewModel m_oSelectedPossibleValue;

        /// <summary>
        /// Whether the parameter is exported.
        /// </summary>
        private bool m_bIsPublish;

        /// <summary>
        /// Whether the value can be edited.
        /// </summary>
        private bool m_bIsEditMode;

        #endregion
        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackItParameterViewModel"/> class.
        /// </summary>
        /// <param name="p_oTrackItParameter">The parameter of the database.</param>
        public TrackItParameterViewModel(TrackItParameter p_oTrackItParameter)
        {
            OriginalTrackItParameter = p_oTrackItParameter;
            PossibleValuesViewModels = new ObservableCollection<TrackItPossibleValueViewModel>();
            // The modalities are added by the dialog from the Modality enum.
            if (p_oTrackItParameter.ValueType == ParameterValueType.Modality)
                return;
            foreach (var l_oPossibleValue in p_oTrackItParameter.TrackItPossibleValues)
                PossibleValuesViewModels.Add(new TrackItPossibleValueViewModel(l_oPossibleValue, p_oTrackItParameter.ValueType));
        }
        #endregion

        #region properties

        #region public
        /// <summary>
        /// Gets the parameter of the database.
        /// </summary>
        public TrackItParameter OriginalTrackItParameter { get; }

        /// <summary>
        /// Gets the values to choose.
        /// </summary>
        public ObservableCollection<TrackItPossibleValueViewModel> PossibleValuesViewModels { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the measurements supply the value.
        /// </summary>
        public bool IsApplicationProvided { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the value can be edited; a supplied value is
        /// switched into edit mode by the user.
        /// </summary>
        public bool IsEditMode
        {
            get => m_bIsEditMode;
            set => Set(ref m_bIsEditMode, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the measurements supply differing values.
        /// </summary>
        public bool IsMultiple { get; set; }

        /// <summary>
        /// Gets or sets the distinct values the measurements supply.
        /// </summary>
        public IList<string> ToolTipValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is exported.
        /// </summary>
        public bool IsPublish
        {
            get => m_bIsPublish;
            set => Set(ref m_bIsPublish, value);
        }

        /// <summary>
        /// Gets or sets the chosen possible value; choosing one enters its display value.
        /// </summary>
        public TrackItPossibleValueViewModel SelectedPossibleValue
        {
            get => m_oSelectedPossibleValue;
            set
            {
                Set(ref m_oSelectedPossibleValue, value);
                if (value != null)
                    UserEnteredItem = value.DisplayValue;
            }
        }

        /// <summary>
        /// Gets or sets the value as entered; without an entry, a supplied row gives the
        /// measurements' values.
        /// </summary>
        public string UserEnteredItem
        {
            get => m_strUserEnteredItem ?? (IsApplicationProvided && ToolTipValues?.Count > 0 ? (IsMultiple ? MULTIPLE : string.Join("; ", ToolTipValues)) : null);
            set => Set(ref m_strUserEnteredItem, value);
        }
        #endregion public

        #endregion properties

        #region methods

        #region public

        /// <summary>
        /// Compares the parameters by name.
        /// </summary>
        /// <param name="p_oOther">The other parameter.</param>
        /// <returns>The order of the names in the current culture.</returns>
        public int CompareTo(TrackItParameterViewModel p_oOther) =>
            string.Compare(OriginalTrackItParameter.Name, p_oOther.OriginalTrackItParameter.Name, StringComparison.CurrentCulture);

        #endregion

        #endregion methods
    }
}
