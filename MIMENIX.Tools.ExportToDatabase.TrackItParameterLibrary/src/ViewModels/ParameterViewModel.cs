using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.Common;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    /// <summary>
    /// The view model for the measurement parameters editor
    /// </summary>
    public class ParameterViewModel : ParameterViewModelBase
    {
        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels.ParameterViewModel" /> class.
        /// </summary>
        /// <param name="p_oDataService">The model with the database interface.</param>
        public ParameterViewModel(IParameterModelDataService p_oDataService) :
            base(p_oDataService)
        {
            // create the selectable container for the parameter values
            TrackItParameters = new ObservableCollection<TrackItParameterViewModel>();

            // register to property changed events
            ParameterModelDataService.PropertyChanged += ParameterModelDataServicePropertyChanged;

            // setup commands
            DeleteCommand = new RelayCommand<TrackItParameterViewModel>(OnDeleteAction);
            // Edit Units has no CanExecute condition, so it stays enabled even while there are
            // validation errors.
            EditUnitsCommand = new RelayCommand(OnEditUnitsAction);
        }

        #endregion


        #region Public Methods and Operators
        /// <summary>
        /// The command to delete a parameter from the list.
        /// </summary>
        public RelayCommand<TrackItParameterViewModel> DeleteCommand { get; }

        /// <summary>
        /// Gets the EditUnitsCommand.
        /// triggers dialog for editing units and title
        /// </summary>
        /// <value>EditUnitsCommand.</value>
        public RelayCommand EditUnitsCommand { get; }

        /// <summary>
        /// Gets or sets the parameter list.
        /// </summary>
        /// <value>
        /// The measurement parameter list.
        /// </value>
        public ObservableCollection<TrackItParameterViewModel> TrackItParameters { get; set; }

        /// <summary>
        /// Gets the units.
        /// </summary>
        /// <value>
        /// The parameter units.
        /// </value>
        public ObservableCollection<TrackItUnit> TrackItUnits => ((ParameterModelDataService)ParameterModelDataService).TrackitUnits;

        #endregion


        #region Non-Public Methods

        /// <summary>
        /// Execute the Cancel action.
        /// </summary>
        protected override void OnCancelAction()
        {
            // Cancel only notifies the view. Nothing here discards pending changes in the data
            // service.
            Messenger.Default.Send(eNotificationMessage.Cancel, @"ParametersView");
        }

        /// <summary>
        /// Method to dispose managed and unmanaged resources.
        /// </summary>
        /// <param name="p_bDisposing">
        /// Indication to dispose
        /// </param>
        protected override void Dispose(bool p_bDisposing)
        {
            // Guards against disposing the data service a second time.
            if (!IsDisposed)
            {
                // Managed cleanup runs only for explicit disposal.
                if (p_bDisposing)
                {
                    // unregister from property changed events
                    ParameterModelDataService.PropertyChanged -= ParameterModelDataServicePropertyChanged;

                    // dispose the data service instance
                    ParameterModelDataService.Dispose();
                }
            }

            // Set outside the guard, so the flag is also set when p_bDisposing is false.
            IsDisposed = true;
        }

        /// <summary>
        /// Initialize the collection of measurement parameters.
        /// </summary>
        protected override void Initialize()
        {
            // Runs after the background load completes, and reads the service's loaded parameter
            // list.
            foreach (var p in ((ParameterModelDataService)ParameterModelDataService).TrackitParameters)
            {
                // Each database parameter is wrapped in a view model that edits the entity
                // directly.
                TrackItParameters.Add(new TrackItParameterViewModel(p));
            }
        }

        /// <summary>
        /// Execute the Add action.
        /// </summary>
        protected override void OnCreateNewAction()
        {
            try
            {
                // The new entry is added through the data service first, so the view model wraps
                // the entity that the service created.
                var newParameter = ParameterModelDataService.AddParameterNew(Resources.CBOX_ITEM_NewEntry);
                // The new item is appended to the end of the visible list.
                TrackItParameters.Add(new TrackItParameterViewModel(newParameter));
            }
            catch (Exception eX)
            {
                // A failure is shown to the user instead of being thrown to the command.
                SendErrorRequest(eX);
            }
        }

        /// <summary>
        /// Execute the application reset action.
        /// </summary>
        /// <param name="p_eApplication">The application to reset.</param>
        protected override void OnResetAction(TrackItApplication p_eApplication)
        {
            try
            {
                // The confirmation text names the application, using its display attribute.
                MessageBoxRequest request = new MessageBoxRequest
                {
                    Caption = string.Empty,
                    Text = string.Format(Resources.MSGBOX_TEXT_Reset, p_eApplication.GetAttributeOfEnumValue<DisplayAttribute>().GetName()),
                    Icon = MessageBoxImage.Exclamation,
                    Button = MessageBoxButton.YesNo
                };

                // The send is synchronous, so the view fills in Result before the check below
                // runs.
                Messenger.Default.Send(request, @"ParametersView");

                // Any answer other than Yes leaves the defaults unchanged.
                if (request.Result == MessageBoxResult.Yes)
                {
                    ParameterModelDataService.ResetDefaults(p_eApplication);
                }
            }
            catch (Exception eX)
            {
                SendErrorRequest(eX);
            }
        }

        /// <summary>
        /// Executes the delete action.
        /// </summary>
        /// <param name="p_oTrackItParameter">The measurement parameter to delete.</param>
        private void OnDeleteAction(TrackItParameterViewModel p_oTrackItParameter)
        {
            // A null parameter means no selection, so the method returns without doing anything.
            if (p_oTrackItParameter == null)
            {
                msro_oLogger.Debug(@"No measurement parameter selected for copying.");
                return;
            }

            try
            {
                // Template parameters cannot be deleted, and the request is ignored silently.
                if (p_oTrackItParameter.OriginalParameter.IsTemplate)
                {
                    return;
                }
                // The item is removed from the view only after the service delete, so a failed
                // delete leaves it listed while the error is shown.
                ((ParameterModelDataService)ParameterModelDataService).DeleteParameter(p_oTrackItParameter.OriginalParameter);
                TrackItParameters.Remove(p_oTrackItParameter);
            }
            catch (Exception eX)
            {
                SendErrorRequest(eX);
            }
        }

        /// <summary>
        /// Executes the edit units action. Edits and saves changes to the units and titile.
        /// </summary>
        private void OnEditUnitsAction()
        {
            try
            {
                // The unit editor shares this data service, so its edits are saved or cancelled
                // together with the parameter changes.
                var window = new UnitEditor(ParameterModelDataService, Config) { WindowStartupLocation = WindowStartupLocation.CenterOwner, WindowState = WindowState.Normal };
                var windowRequest = new WindowRequest(window);
                // The window is opened by the view that receives the request under the
                // "ParametersView" token.
                Messenger.Default.Send(windowRequest, @"ParametersView");
            }
            catch (Exception eX)
            {
                SendErrorRequest(eX);
            }
        }

        /// <summary>
        /// Received the Property changed event from the model and propagates to the observers.
        /// </summary>
        /// <param name="p_oSender">The sender.</param>
        /// <param name="p_oEventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ParameterModelDataServicePropertyChanged(object p_oSender, PropertyChangedEventArgs p_oEventArgs)
        {
            // Any property change in the service refreshes both bound lists, whatever the property
            // name.
            RaisePropertyChanged(() => TrackItParameters);
            RaisePropertyChanged(() => TrackItUnits);
        }

        #endregion
    }
}
