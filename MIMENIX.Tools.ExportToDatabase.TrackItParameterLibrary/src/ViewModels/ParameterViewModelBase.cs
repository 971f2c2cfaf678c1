using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.Common;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    /// <summary>
    /// The view model for the parameter editor.
    /// </summary>
    public abstract class ParameterViewModelBase : ViewModelBase, IDisposable
    {
        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels.ParameterViewModelBase" /> class.
        /// </summary>
        /// <param name="p_oDataService">The model with the database interface.</param>
        protected ParameterViewModelBase(IParameterModelDataService p_oDataService)
        {
            // The data service is assigned first, because the background load below reads it.
            ParameterModelDataService = p_oDataService;

            // Counts the TextBox validation errors currently shown. Accept, Create New and every
            // Reset command are disabled while this count is above zero.
            ValidationErrors = 0;
            // Accept is only enabled while HasError is false. OnAcceptAction checks the same
            // condition again before saving.
            AcceptCommand = new RelayCommand(OnAcceptAction, () => !HasError);
            CancelCommand = new RelayCommand(OnCancelAction);

            // Each Reset command passes a fixed application value to the one shared OnResetAction.
            // CanReset disables all of them while there are validation errors.
            ResetBeamDoseCommand = new RelayCommand(() => OnResetAction(TrackItApplication.BeamDose), CanReset);
            ResetBeamScanCommand = new RelayCommand(() => OnResetAction(TrackItApplication.BeamScan), CanReset);
            ResetEpidSoftCommand = new RelayCommand(() => OnResetAction(TrackItApplication.EpidSoft), CanReset);
            ResetIsoCheckEpidCommand = new RelayCommand(() => OnResetAction(TrackItApplication.IsoCheckEpid), CanReset);
            ResetMultiCheckCommand = new RelayCommand(() => OnResetAction(TrackItApplication.MultiCheck), CanReset);
            ResetNomexCommand = new RelayCommand(() => OnResetAction(TrackItApplication.Nomex), CanReset);
            ResetPqaSoftCommand = new RelayCommand(() => OnResetAction(TrackItApplication.PQASoft), CanReset);
            ResetQuickCheckCommand = new RelayCommand(() => OnResetAction(TrackItApplication.QuickCheck), CanReset);
            ResetVeriSoftCommand = new RelayCommand(() => OnResetAction(TrackItApplication.VeriSoft), CanReset);

            // Creating a new parameter is blocked while there are validation errors, just like
            // Accept and Reset.
            CreateNewCommand = new RelayCommand(OnCreateNewAction, () => !HasError);
            HelpCommand = new RelayCommand(OnHelpAction);

            DisplayName = @"Edit measurement parameters";

            // Progress and cancellation are enabled, but these handlers neither report progress
            // nor check for cancellation.
            m_oBackgroundWorkerLoadDatabase = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            m_oBackgroundWorkerLoadDatabase.DoWork += LoadDatabase_DoWork;
            m_oBackgroundWorkerLoadDatabase.RunWorkerCompleted += LoadDatabase_RunWorkerCompleted;
            // The load starts from the base constructor, before any derived constructor body has
            // run. Initialize and the load handlers therefore run later, on the thread that
            // created this instance, so derived fields must not be needed before the load has
            // completed.
            m_oBackgroundWorkerLoadDatabase.RunWorkerAsync();
        }

        #endregion


        #region Public Methods and Operators
        /// <summary>
        /// Gets the AcceptCommand.
        /// </summary>
        /// <value>AcceptCommand.</value>
        public ICommand AcceptCommand { get; }

        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        /// <value>CancelCommand.</value>
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Gets or sets the current converter configuration.
        /// </summary>
        /// <value>
        /// The current converter configuration.
        /// </value>
        public Configuration Config { get; set; }

        /// <summary>
        /// The command to create a new item. The new item will be added to the end of the measurement parameters list.
        /// </summary>
        public RelayCommand CreateNewCommand { get; }

        /// <summary>
        /// Gets or sets the name of the project that is displayed in UI.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets a value indicating whether this model has unsaved changes.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has changes; otherwise, <c>false</c>.
        /// </value>
        public bool HasChanges => IsDatabaseAvailable && ParameterModelDataService.HasChanges;

        /// <summary>
        /// Gets a value indicating whether this model has an error.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has an error; otherwise, <c>false</c>.
        /// </value>
        public bool HasError => ValidationErrors > 0;

        /// <summary>
        /// Executes the Help action.
        /// </summary>
        public RelayCommand HelpCommand { get; }

        /// <summary>
        /// Gets the list of languages supported by Track-iT.
        /// </summary>
        public ObservableCollection<CultureInfo> LanguageList => WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.MergedAvailableCultures;

        /// <summary>
        /// Executes the application reset action for each application.
        /// </summary>
        /// <value>
        /// The reset beam dose command.
        /// </value>
        public RelayCommand ResetBeamDoseCommand { get; }

        /// <summary>
        /// Gets the reset beam scan command.
        /// </summary>
        /// <value>
        /// The reset beam scan command.
        /// </value>
        public RelayCommand ResetBeamScanCommand { get; }

        /// <summary>
        /// Gets the reset epid soft command.
        /// </summary>
        /// <value>
        /// The reset epid soft command.
        /// </value>
        public RelayCommand ResetEpidSoftCommand { get; }

        /// <summary>
        /// Gets the reset iso check epid command.
        /// </summary>
        /// <value>
        /// The reset iso check epid command.
        /// </value>
        public RelayCommand ResetIsoCheckEpidCommand { get; }

        /// <summary>
        /// Gets the reset multi check command.
        /// </summary>
        /// <value>
        /// The reset multi check command.
        /// </value>
        public RelayCommand ResetMultiCheckCommand { get; }

        /// <summary>
        /// Gets the reset quick check command.
        /// </summary>
        /// <value>
        /// The reset quick check command.
        /// </value>
        public RelayCommand ResetQuickCheckCommand { get; }

        /// <summary>
        ///     Gets the reset nomex command.
        /// </summary>
        /// <value>
        ///     The reset nomex command.
        /// </value>
        public RelayCommand ResetNomexCommand { get; }

        /// <summary>
        /// Gets the reset PQA soft command.
        /// </summary>
        /// <value>
        /// The reset PQASoft command.
        /// </value>
        public RelayCommand ResetPqaSoftCommand { get; }

        /// <summary>
        /// Gets the reset VeriSoft command.
        /// </summary>
        /// <value>
        /// The reset VeriSoft command.
        /// </value>
        public RelayCommand ResetVeriSoftCommand { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the properties are shown.
        /// </summary>
        /// <value>
        ///   <c>true</c> if properties are selected and shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShowProperties
        {
            get => m_bShowProperties;
            set
            {
                m_bShowProperties = value;
                // Raised on every set, even when the value does not change.
                RaisePropertyChanged(nameof(ShowProperties));
            }
        }

        /// <summary>
        /// Disposes the instance
        /// </summary>
        public void Dispose()
        {
            // Explicit disposal goes through Dispose(true), so the derived class releases its
            // managed resources.
            msro_oLogger.Debug(@"Dispose called programmatically.");

            Dispose(true);
            // Suppressing finalization is harmless here, since no finalizer is shown.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called if a validation error occurs.
        /// </summary>
        /// <param name="p_oSender"></param>
        /// <param name="p_oEventArgs"></param>
        [ExcludeFromCodeCoverage]
        public void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            // Only errors raised by TextBox controls are counted. Errors from other controls do
            // not affect HasError.
            if (!(p_oEventArgs.OriginalSource is TextBox))
                return;

            // Every Added event adds one and every other action subtracts one, so the count stays
            // right only if each added error is later removed.
            if (p_oEventArgs.Action == ValidationErrorEventAction.Added)
                ValidationErrors++;
            else
                ValidationErrors--;
        }
        #endregion


        #region Non-Public Methods

        /// <summary>
        /// Method to dispose managed and unmanaged resources.
        /// </summary>
        /// <param name="p_bDisposing">
        /// Indication to dispose
        /// </param>
        protected abstract void Dispose(bool p_bDisposing);

        /// <summary>
        /// Initializes the viewmodel.
        /// </summary>
        protected abstract void Initialize();

        /// <summary>
        /// Execute the New action.
        /// </summary>
        protected abstract void OnCreateNewAction();

        /// <summary>
        /// Execute the application reset action.
        /// </summary>
        protected abstract void OnResetAction(TrackItApplication p_eApplication);

        /// <summary>
        /// Sends the error request.
        /// </summary>
        /// <param name="p_oException">The exception.</param>
        protected void SendErrorRequest(Exception p_oException)
        {
            // The exception window is handed to the view over the messenger with the
            // "ParametersView" token. Only a view registered for that token receives it.
            var windowRequest = new WindowRequest(new ExceptionMessageBox(p_oException) { Image = MessageBoxImage.Hand, Message = p_oException.Message, StackTrace = p_oException.StackTrace });
            Messenger.Default.Send(windowRequest, @"ParametersView");
        }

        /// <summary>
        /// Executes the Cancel action.
        /// </summary>
        protected abstract void OnCancelAction();


        #region Fields

        /// <summary>
        /// The logger for logging messages to file.
        /// </summary>
        protected static readonly log4net.ILog msro_oLogger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #endregion


        #region Fields

        /// <summary>
        /// The background worker to handle the long database loading process.
        /// </summary>
        protected readonly BackgroundWorker m_oBackgroundWorkerLoadDatabase;
        private bool m_bShowProperties;

        #endregion

        #region Non-public Properties

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
        /// </value>
        protected bool IsDisposed { get; set; }

        /// <summary>
        /// Gets the measurement parameter model.
        /// </summary>
        /// <value>
        /// The parameter model.
        /// </value>
        protected IParameterModelDataService ParameterModelDataService { get; set; }

        /// <summary>
        /// Gets a value indicating whether the database is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has a database; otherwise, <c>false</c>.
        /// </value>
        private bool IsDatabaseAvailable => ParameterModelDataService.IsDatabaseAvailable;

        /// <summary>
        /// Gets or sets the number of validation errors.
        /// </summary>
        /// <value>
        /// The validation errors.
        /// </value>
        private int ValidationErrors { get; set; }

        #endregion


        #region Non-Public Methods

        /// <summary>
        /// Check if reset is possible.
        /// </summary>
        /// <returns>
        /// <c>true</c> if reset is possible; otherwise, <c>false</c>.
        /// </returns>
        private bool CanReset() => !HasError;

        /// <summary>
        /// Executes the data loading.
        /// </summary>
        /// <param name="p_oSender">The sender.</param>
        /// <param name="p_oEventArgs">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void LoadDatabase_DoWork(object p_oSender, DoWorkEventArgs p_oEventArgs)
        {
            // This method runs on a new thread.
            ParameterModelDataService?.LoadDatabase();
        }

        /// <summary>
        /// Called if data loading has been completed.
        /// </summary>
        /// <param name="p_oSender">The sender.</param>
        /// <param name="p_oEventArgs">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void LoadDatabase_RunWorkerCompleted(object p_oSender, RunWorkerCompletedEventArgs p_oEventArgs)
        {
            // check if there was an issue when loading data
            if (p_oEventArgs.Error != null)
            {
                // A load error is reported to the view and then shown as an exception. Initialize
                // still runs afterwards, so it must cope with data that was not loaded.
                Messenger.Default.Send(eNotificationMessage.DatabaseLoadError, @"ParametersView");
                SendErrorRequest(p_oEventArgs.Error);
            }

            // initialize the collections, commands, etc.
            Initialize();

            // DatabaseLoaded is sent even after a failed load, so the view always leaves its
            // loading state.
            Messenger.Default.Send(eNotificationMessage.DatabaseLoaded, @"ParametersView");
        }

        /// <summary>
        /// Execute the Accept action.
        /// </summary>
        private void OnAcceptAction()
        {
            // The command's CanExecute may not have been re-queried yet, so the error check is
            // repeated here before saving.
            if (!HasError)
            {
                // save all changes; the application closes only once they are saved
                if (SaveChanges())
                {
                    // close the application
                    Messenger.Default.Send(eNotificationMessage.ApplicationClosing, @"ParametersView");
                }
            }
        }

        /// <summary>
        /// Execute the Help action.
        /// </summary>
        private void OnHelpAction()
        {
            // The help file is looked up in the folder of the running executable, not the current
            // working directory.
            FileInfo fileInfo = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);
            string path = fileInfo.DirectoryName;
            // The file name includes the configured language, so one help file exists per
            // language. Config must be set before Help is used.
            string helpfile = $"Track-it Import Configuration.{Config.Language}.chm";
            var helpRequest = new HelpRequest(Path.Combine(path, helpfile));
            Messenger.Default.Send(helpRequest, @"ParametersView");
        }

        /// <summary>
        /// Saves the changes to database.
        /// </summary>
        /// <returns><c>true</c> if the changes were saved; otherwise, <c>false</c>.</returns>
        private bool SaveChanges()
        {
            // Exceptions are caught here and shown; the result tells the accept path whether to
            // close.
            try
            {
                msro_oLogger.Debug(@"Saving changes to database...");

                // If saving throws, the error is shown and ChangesSaved is not sent.
                // OnAcceptAction then keeps the editor open.
                ParameterModelDataService.SaveAllChanges();

                msro_oLogger.Debug(@"Changes saved to database.");

                // notify the database has been refreshed
                Messenger.Default.Send(eNotificationMessage.ChangesSaved);
                return true;
            }
            catch (Exception eX)
            {
                SendErrorRequest(eX);
                return false;
            }
        }

        #endregion
    }
}
