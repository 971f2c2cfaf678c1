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
        public const string MULTIPLE = "<Multiple>";

        private string m_strUserEnteredItem;
        private TrackItPossibleValueViewModel m_oSelectedPossibleValue;
        private bool m_bIsPublish;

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

        public TrackItParameter OriginalTrackItParameter { get; }

        public ObservableCollection<TrackItPossibleValueViewModel> PossibleValuesViewModels { get; }

        public bool IsApplicationProvided { get; set; }

        public bool IsEditMode { get; set; }

        public bool IsMultiple { get; set; }

        public IList<string> ToolTipValues { get; set; }

        public bool IsPublish
        {
            get => m_bIsPublish;
            set => Set(ref m_bIsPublish, value);
        }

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

        public string UserEnteredItem
        {
            get => m_strUserEnteredItem ?? (IsApplicationProvided && ToolTipValues?.Count > 0 ? (IsMultiple ? MULTIPLE : string.Join("; ", ToolTipValues)) : null);
            set => Set(ref m_strUserEnteredItem, value);
        }

        public int CompareTo(TrackItParameterViewModel p_oOther) =>
            string.Compare(OriginalTrackItParameter.Name, p_oOther.OriginalTrackItParameter.Name, StringComparison.CurrentCulture);
    }
}
