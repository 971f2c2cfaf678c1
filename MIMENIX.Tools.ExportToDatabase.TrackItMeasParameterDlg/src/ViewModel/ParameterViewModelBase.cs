using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using log4net;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    /// <summary>
    /// The dialog's flow: on load the database is read, the view model created and the stored
    /// publish states applied; OK checks the inputs, stores the publish states in the settings,
    /// completes the measurements and closes; Cancel resets and closes.
    /// </summary>
    public abstract class ParameterViewModelBase : ViewModelBase, IDisposable
    {
        #region fields

        /// <summary>
        /// The logger of the dialog.
        /// </summary>
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The number of validation errors the view shows.
        /// </summary>
        private int m_iValidationErrors;

        #endregion
        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterViewModelBase"/> class.
        /// </summary>
        /// <param name="p_oDataService">The parameter model data service this view model uses.</param>
        protected ParameterViewModelBase(ParameterModelDataService p_oDataService)
        {
            ParameterModelDataService = p_oDataService;
            ParameterModelDataService.PropertyChanged += m_oParameterModelDataService_PropertyChanged;
            ExportConfiguration = Configuration.Load();
            FilesForUpload = new ObservableCollection<string>();
            LoadedCommand = new RelayCommand(OnLoaded);
            OkCommand = new RelayCommand(OnOk);
            CancelCommand = new RelayCommand(OnCancel);
        }
        #endregion

        #region events

        /// <summary>
        /// Raised with the dialog result when the dialog is to close.
        /// </summary>
        public event EventHandler<bool> CloseRequested;

        #endregion

        #region properties

        #region public
        /// <summary>
        /// Gets the command the view runs when it is loaded.
        /// </summary>
        public ICommand LoadedCommand { get; }

        /// <summary>
        /// Gets the command of the OK button.
        /// </summary>
        public ICommand OkCommand { get; }

        /// <summary>
        /// Gets the command of the Cancel button.
        /// </summary>
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Gets or sets the settings of the export.
        /// </summary>
        public Configuration ExportConfiguration { get; set; }

        /// <summary>
        /// Gets the parameter model data service.
        /// </summary>
        public ParameterModelDataService ParameterModelDataService { get; }

        /// <summary>
        /// Gets the measurements and limits the dialog completes.
        /// </summary>
        public MeasurementData ApplicationData => ParameterModelDataService.ParametersForCompletion;

        /// <summary>
        /// Gets or sets the view model of the general properties.
        /// </summary>
        public PropertiesViewModel PropertiesView { get; protected set; }

        /// <summary>
        /// Gets or sets whether the limits section is shown.
        /// </summary>
        public Visibility IsLimitsExport { get; set; }

        /// <summary>
        /// Gets a value indicating whether the view shows validation errors.
        /// </summary>
        public bool HasValidationErrors => m_iValidationErrors > 0;

        /// <summary>
        /// Gets the files attached to the export.
        /// </summary>
        public ObservableCollection<string> FilesForUpload { get; }

        /// <summary>
        /// Gets or sets the comment of the measurements.
        /// </summary>
        public string MeasurementComment { get; set; }
        #endregion public

        #region protected
        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        protected bool IsDisposed { get; private set; }
        #endregion protected

        #endregion properties

        #region methods

        #region public

        /// <summary>
        /// Releases the view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Counts the validation errors the view shows (e.g. of AreaValidationRule).
        /// </summary>
        public void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            m_iValidationErrors += p_oEventArgs.Action == ValidationErrorEventAction.Added ? 1 : -1;
        }

        #endregion

        #region internal

        /// <summary>
        /// Applies the publish states and values stored in the settings.
        /// </summary>
        internal abstract void LoadPublishState();

        /// <summary>
        /// Stores the publish states and values in the settings.
        /// </summary>
        internal abstract void SaveActualPublishState();

        #endregion

        #region protected

        /// <summary>
        /// Checks the inputs before OK.
        /// </summary>
        /// <returns><c>true</c> if every input is valid; otherwise, <c>false</c>.</returns>
        protected abstract bool CheckInputs();

        /// <summary>
        /// Creates the view models of the parameters.
        /// </summary>
        protected abstract void CreateViewModel();

        /// <summary>
        /// Handles a property change of the data service.
        /// </summary>
        /// <param name="p_oSender">The data service.</param>
        /// <param name="p_oEventArgs">The event arguments.</param>
        protected abstract void m_oParameterModelDataService_PropertyChanged(object p_oSender, PropertyChangedEventArgs p_oEventArgs);

        /// <summary>
        /// Resets the view model.
        /// </summary>
        protected abstract void ResetToInitialState();

        /// <summary>
        /// Completes the measurements and limits with the entered values.
        /// </summary>
        protected abstract void UpdateTrackitDataModel();

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="p_bDisposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool p_bDisposing)
        {
            if (!IsDisposed && p_bDisposing)
                PropertiesView?.Cleanup();
            IsDisposed = true;
        }

        #endregion

        #region private

        /// <summary>
        /// Reads the database, creates the parameters' view models and applies the settings.
        /// </summary>
        private void OnLoaded()
        {
            ParameterModelDataService.LoadDatabase();
            CreateViewModel();
            LoadPublishState();
        }

        /// <summary>
        /// Checks the inputs, stores the settings, completes the measurements and closes.
        /// </summary>
        private void OnOk()
        {
            if (!CheckInputs())
                return;
            SaveActualPublishState();
            Configuration.Save(ExportConfiguration);
            UpdateTrackitDataModel();
            CloseRequested?.Invoke(this, true);
        }

        /// <summary>
        /// Resets and closes.
        /// </summary>
        private void OnCancel()
        {
            ResetToInitialState();
            ParameterModelDataService.ResetToInitialDatabase();
            CloseRequested?.Invoke(this, false);
        }

        #endregion

        #endregion methods
    }
}
