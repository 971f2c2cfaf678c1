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
        #region fields

        /// <summary>
        /// The data service of the dialog.
        /// </summary>
        private readonly ParameterModelDataService m_oDataService;

        /// <summary>
        /// The settings the entered items are kept in.
        /// </summary>
        private readonly Configuration m_oConfiguration = Configuration.Load();

        /// <summary>
        /// The entered radiation unit.
        /// </summary>
        private string m_strUserEnteredItemRadiationUnit;

        /// <summary>
        /// The entered measuring equipment.
        /// </summary>
        private string m_strUserEnteredItemMeasuringEquipment;

        /// <summary>
        /// The entered measuring software.
        /// </summary>
        private string m_strUserEnteredItemMeasuringSoftware;

        /// <summary>
        /// Whether the measuring equipment is exported.
        /// </summary>
        private bool m_bIsPublishMeasuringEquipment;

        /// <summary>
        /// Whether the measuring software is exported.
        /// </summary>
        private bool m_bIsPublishMeasuringSoftware;

        #endregion
        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesViewModel"/> class.
        /// </summary>
        /// <param name="p_oDataService">The data service of the dialog.</param>
        public PropertiesViewModel(ParameterModelDataService p_oDataService)
        {
            m_oDataService = p_oDataService;
            // The radiation unit is valid when the measurements carry one or one is entered.
            MessengerInstance.Register<ForceValidationRequest>(this, r =>
                r.RadiationUnit = !IsEditModeRadiationUnit || !string.IsNullOrWhiteSpace(UserEnteredItemRadiationUnit));
        }
        #endregion

        #region properties

        #region public
        /// <summary>
        /// Gets the radiation units the measurements carry.
        /// </summary>
        public ObservableCollection<TreatmentUnit> RadiationUnits { get; } = new ObservableCollection<TreatmentUnit>();

        /// <summary>
        /// Gets the measuring equipment the measurements carry.
        /// </summary>
        public ObservableCollection<MeasuringEquipment> MeasuringEquipment { get; } = new ObservableCollection<MeasuringEquipment>();

        /// <summary>
        /// Gets the measuring software the measurements carry.
        /// </summary>
        public ObservableCollection<MeasuringSoftware> MeasuringSoftware { get; } = new ObservableCollection<MeasuringSoftware>();

        /// <summary>
        /// Gets a value indicating whether the radiation unit is entered by the user.
        /// </summary>
        public bool IsEditModeRadiationUnit { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the measuring equipment is entered by the user.
        /// </summary>
        public bool IsEditModeMeasuringEquipment { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the measuring software is entered by the user.
        /// </summary>
        public bool IsEditModeMeasuringSoftware { get; private set; }

        /// <summary>
        /// Gets or sets the radiation unit as shown or entered.
        /// </summary>
        public string UserEnteredItemRadiationUnit
        {
            get => m_strUserEnteredItemRadiationUnit;
            set => Set(ref m_strUserEnteredItemRadiationUnit, value);
        }

        /// <summary>
        /// Gets or sets the measuring equipment as shown or entered.
        /// </summary>
        public string UserEnteredItemMeasuringEquipment
        {
            get => m_strUserEnteredItemMeasuringEquipment;
            set => Set(ref m_strUserEnteredItemMeasuringEquipment, value);
        }

        /// <summary>
        /// Gets or sets the measuring software as shown or entered.
        /// </summary>
        public string UserEnteredItemMeasuringSoftware
        {
            get => m_strUserEnteredItemMeasuringSoftware;
            set => Set(ref m_strUserEnteredItemMeasuringSoftware, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the measuring equipment is exported.
        /// </summary>
        public bool IsPublishMeasuringEquipment
        {
            get => m_bIsPublishMeasuringEquipment;
            set => Set(ref m_bIsPublishMeasuringEquipment, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the measuring software is exported.
        /// </summary>
        public bool IsPublishMeasuringSoftware
        {
            get => m_bIsPublishMeasuringSoftware;
            set => Set(ref m_bIsPublishMeasuringSoftware, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the view shows validation errors.
        /// </summary>
        public bool HasValidationErrors { get; set; }
        #endregion public

        #endregion properties

        #region methods

        #region public

        /// <summary>
        /// Shows what the measurements carry; what they lack comes from the settings and is
        /// entered by the user.
        /// </summary>
        /// <param name="p_oData">The measurements of the export.</param>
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

        #endregion

        #region private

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

        #endregion

        #endregion methods
    }
}
