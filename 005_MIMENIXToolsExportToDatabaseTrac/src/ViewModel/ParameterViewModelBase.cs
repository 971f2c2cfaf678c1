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
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private int m_iValidationErrors;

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

        /// <summary>
        /// Raised with the dialog result when the dialog is to close.
        /// </summary>
        public event EventHandler<bool> CloseRequested;

        public ICommand LoadedCommand { get; }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        public Configuration ExportConfiguration { get; set; }

        public ParameterModelDataService ParameterModelDataService { get; }

        public MeasurementData ApplicationData => ParameterModelDataService.ParametersForCompletion;

        public PropertiesViewModel PropertiesView { get; protected set; }

        public Visibility IsLimitsExport { get; set; }

        public bool HasValidationErrors => m_iValidationErrors > 0;

        public ObservableCollection<string> FilesForUpload { get; }

        public string MeasurementComment { get; set; }

        protected bool IsDisposed { get; private set; }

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

        internal abstract void LoadPublishState();

        internal abstract void SaveActualPublishState();

        protected abstract bool CheckInputs();

        protected abstract void CreateViewModel();

        protected abstract void m_oParameterModelDataService_PropertyChanged(object p_oSender, PropertyChangedEventArgs p_oEventArgs);

        protected abstract void ResetToInitialState();

        protected abstract void UpdateTrackitDataModel();

        protected virtual void Dispose(bool p_bDisposing)
        {
            if (!IsDisposed && p_bDisposing)
                PropertiesView?.Cleanup();
            IsDisposed = true;
        }

        private void OnLoaded()
        {
            ParameterModelDataService.LoadDatabase();
            CreateViewModel();
            LoadPublishState();
        }

        private void OnOk()
        {
            if (!CheckInputs())
                return;
            SaveActualPublishState();
            Configuration.Save(ExportConfiguration);
            UpdateTrackitDataModel();
            CloseRequested?.Invoke(this, true);
        }

        private void OnCancel()
        {
            ResetToInitialState();
            ParameterModelDataService.ResertToInitialDatabase();
            CloseRequested?.Invoke(this, false);
        }
    }
}
