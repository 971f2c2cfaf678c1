using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    /// <summary>
    /// Radiation unit, measuring equipment and software of the export. What the measurements
    /// carry is shown; what they lack is entered by the user, remembered in the settings per
    /// application.
    /// </summary>
    public class PropertiesViewModel : ViewModelBase
    {
        private readonly ParameterModelDataService m_oDataService;
        private readonly Configuration m_oConfiguration = Configuration.Load();
        private string m_strUserEnteredItemRadiationUnit;
        private string m_strUserEnteredItemMeasuringEquipment;
        private string m_strUserEnteredItemMeasuringSoftware;
        private bool m_bIsPublishMeasuringEquipment;
        private bool m_bIsPublishMeasuringSoftware;

        public PropertiesViewModel(ParameterModelDataService p_oDataService)
        {
            m_oDataService = p_oDataService;
            // The radiation unit is valid when the measurements carry one or one is entered.
            MessengerInstance.Register<ForceValidationRequest>(this, r =>
                r.RadiationUnit = !IsEditModeRadiationUnit || !string.IsNullOrWhiteSpace(UserEnteredItemRadiationUnit));
        }

        public ObservableCollection<TreatmentUnit> RadiationUnits { get; } = new ObservableCollection<TreatmentUnit>();

        public ObservableCollection<MeasuringEquipment> MeasuringEquipment { get; } = new ObservableCollection<MeasuringEquipment>();

        public ObservableCollection<MeasuringSoftware> MeasuringSoftware { get; } = new ObservableCollection<MeasuringSoftware>();

        public bool IsEditModeRadiationUnit { get; private set; }

        public bool IsEditModeMeasuringEquipment { get; private set; }

        public bool IsEditModeMeasuringSoftware { get; private set; }

        public string UserEnteredItemRadiationUnit
        {
            get => m_strUserEnteredItemRadiationUnit;
            set => Set(ref m_strUserEnteredItemRadiationUnit, value);
        }

        public string UserEnteredItemMeasuringEquipment
        {
            get => m_strUserEnteredItemMeasuringEquipment;
            set => Set(ref m_strUserEnteredItemMeasuringEquipment, value);
        }

        public string UserEnteredItemMeasuringSoftware
        {
            get => m_strUserEnteredItemMeasuringSoftware;
            set => Set(ref m_strUserEnteredItemMeasuringSoftware, value);
        }

        public bool IsPublishMeasuringEquipment
        {
            get => m_bIsPublishMeasuringEquipment;
            set => Set(ref m_bIsPublishMeasuringEquipment, value);
        }

        public bool IsPublishMeasuringSoftware
        {
            get => m_bIsPublishMeasuringSoftware;
            set => Set(ref m_bIsPublishMeasuringSoftware, value);
        }

        public bool HasValidationErrors { get; set; }

        public void SetApplicationSpecificData(MeasurementData p_oData)
        {
            var l_strApplication = m_oDataService.ApplicationIdentifier.ToString();
            UserEnteredItemRadiationUnit = Fill(RadiationUnits, p_oData.Measurements.Select(m => m.TreatmentUnit), u => u.Name) ?? m_oConfiguration.GetRadiationUnit(l_strApplication);
            UserEnteredItemMeasuringEquipment = Fill(MeasuringEquipment, p_oData.Measurements.Select(m => m.MeasuringEquipment), e => e.Name) ?? m_oConfiguration.GetMeasuringEquipment(l_strApplication);
            UserEnteredItemMeasuringSoftware = Fill(MeasuringSoftware, p_oData.Measurements.Select(m => m.MeasuringSoftware), s => s.Name) ?? m_oConfiguration.GetMeasuringSoftware(l_strApplication);
            IsEditModeRadiationUnit = RadiationUnits.Count == 0;
            IsEditModeMeasuringEquipment = MeasuringEquipment.Count == 0;
            IsEditModeMeasuringSoftware = MeasuringSoftware.Count == 0;
            IsPublishMeasuringEquipment = m_oConfiguration.GetPublishMeasuringEquipmentState(l_strApplication);
            IsPublishMeasuringSoftware = m_oConfiguration.GetPublishMeasuringSoftwareState(l_strApplication);
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Keeps the entered items and the publish flags of equipment and software in the
        /// settings.
        /// </summary>
        public void SavePublishState()
        {
            var l_strApplication = m_oDataService.ApplicationIdentifier.ToString();
            if (IsEditModeRadiationUnit)
                m_oConfiguration.SetRadiationUnit(l_strApplication, UserEnteredItemRadiationUnit ?? string.Empty);
            if (IsEditModeMeasuringEquipment)
                m_oConfiguration.SetMeasuringEquipment(l_strApplication, UserEnteredItemMeasuringEquipment ?? string.Empty);
            if (IsEditModeMeasuringSoftware)
                m_oConfiguration.SetMeasuringSoftware(l_strApplication, UserEnteredItemMeasuringSoftware ?? string.Empty);
            // Same keys as GetPublishMeasuringEquipmentState and GetPublishMeasuringSoftwareState.
            m_oConfiguration.SetPublishState(l_strApplication, "MeasuringEquipment", IsPublishMeasuringEquipment);
            m_oConfiguration.SetPublishState(l_strApplication, "MeasuringSoftware", IsPublishMeasuringSoftware);
        }

        /// <summary>
        /// Fills the list with the distinct items the measurements carry and returns their names,
        /// or null when they carry none.
        /// </summary>
        private static string Fill<T>(ObservableCollection<T> p_oList, IEnumerable<T> p_oItems, System.Func<T, string> p_oName) where T : class
        {
            p_oList.Clear();
            foreach (var l_oItem in p_oItems.Where(i => i != null).GroupBy(p_oName).Select(g => g.First()))
                p_oList.Add(l_oItem);
            return p_oList.Count == 0 ? null : string.Join(", ", p_oList.Select(p_oName));
        }
    }
}
