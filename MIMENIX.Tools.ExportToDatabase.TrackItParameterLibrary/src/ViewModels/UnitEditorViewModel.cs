/*
 * Backs the unit editor: it uses the service's unit collection, shows it through two cached views
 * split by IsTemplate, and routes insert and delete to the service. A CollectionChanged handler
 * records added and removed units and broadcasts new ones until cancel detaches it. Cancel reloads
 * units when the service reports changes. ResetTrackItUnits runs that cancel path only if neither
 * OK nor Cancel closed the editor first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Data;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels {
    /// <summary>
    /// See http://www.galasoft.ch/mvvm
    /// </summary>
    public class UnitEditorViewModel : UnitEditorViewModelBase {
        #region Fields

        /// <summary>
        /// TrackItUnitsCollectionChanged fills these lists, and only while it is attached.
        /// </summary>
        private readonly List<TrackItUnit>                               m_oListOfAdded;
        private readonly List<TrackItUnit>                               m_oListOfRemoved;
        private readonly ParameterModelDataService                       m_oParameterModelDataService;
        /// <summary>
        /// Each view is built on the first read of its property and reused afterwards.
        /// </summary>
        private          IEditableCollectionView m_oDefaultUnitCollectionViewSource;
        private          IEditableCollectionView m_oUserCollectionViewSource;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UnitEditorViewModel class.
        /// </summary>
        public UnitEditorViewModel(IParameterModelDataService p_oTrackItUnits, MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration p_oConfiguration) : base(p_oConfiguration) {
            // Requires the concrete ParameterModelDataService. Any other
            // IParameterModelDataService, such as the design service, makes this cast throw
            // InvalidCastException.
            m_oParameterModelDataService = (ParameterModelDataService)p_oTrackItUnits;
            TrackItUnits = m_oParameterModelDataService.TrackitUnits;
            m_oListOfRemoved = new List<TrackItUnit>();
            m_oListOfAdded = new List<TrackItUnit>();

            // The handler listens on whatever collection the service's TrackitUnits returned, so
            // changes the service makes there reach it too.
            TrackItUnits.CollectionChanged += TrackItUnitsCollectionChanged;
            DeleteCommand = new RelayCommand<TrackItUnit>(OnDeleteAction);
            InsertCommand = new RelayCommand(OnInsertAction, () => HasError == false);
        }

        #endregion

        #region Properties

        public RelayCommand<TrackItUnit> DeleteCommand { get; private set; }

        public RelayCommand InsertCommand { get; private set; }

        /// <summary>
        /// Items bound to combo box
        /// </summary>
        public ObservableCollection<TrackItUnit> TrackItUnits { get; set; }

        /// <summary>
        /// Both views wrap the same collection and sort ascending by Description. This one keeps
        /// units whose IsTemplate is false, and the default view keeps template units.
        /// </summary>
        public IEditableCollectionView UserUnitsViewSource {
            get {
                if (m_oUserCollectionViewSource != null) {
                    return m_oUserCollectionViewSource;
                }
                var l_oCollectionView = new ListCollectionView(TrackItUnits);
                l_oCollectionView.Filter = TrackItUnitsUser_OnFilter1;
                l_oCollectionView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
                m_oUserCollectionViewSource = (IEditableCollectionView)l_oCollectionView;
                return m_oUserCollectionViewSource;
            }
        }

        public IEditableCollectionView DefaultUnitsViewSource {
            get {
                if (m_oDefaultUnitCollectionViewSource != null) {
                    return m_oDefaultUnitCollectionViewSource;
                }
                var l_oCollectionView = new ListCollectionView(TrackItUnits);
                l_oCollectionView.Filter = TrackItUnitsUser_OnFilter2;
                l_oCollectionView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
                m_oDefaultUnitCollectionViewSource = (IEditableCollectionView)l_oCollectionView;
                return m_oDefaultUnitCollectionViewSource;
            }
        }

        /// <summary>
        /// True only when the service reports changes and no validation error is pending.
        /// </summary>
        public override bool HasChangesNoErrors => HasChanges && HasError == false;

        public override bool HasChanges => m_oParameterModelDataService.HasChanges;

        public override bool IsClosedByButton { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Runs cancel only if OK or Cancel has not already closed the editor, so units are
        /// reloaded at most once.
        /// </summary>
        public void ResetTrackItUnits() {
            if (IsClosedByButton == false) {
                this.OnCancelAction();
            }
        }

        #endregion

        #region Commands

        protected override void OnInsertAction() {
            try {
                // Failures are passed to SendErrorRequest instead of propagating to the command
                // caller.
                m_oParameterModelDataService.AddUnitNew(MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.CBOX_ITEM_NewUnitSymbol, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.CBOX_ITEM_NewUnitDescription);
            } catch (Exception e) {
                SendErrorRequest(e);
            }
        }

        protected override void OnDeleteAction(object p_oTrackItUnit) {
            try {
                //Filter for  all empty rows
                if (UserUnitsViewSource.IsAddingNew) {
                    return;
                }
                // An argument that is not a TrackItUnit throws InvalidCastException, which is
                // reported through SendErrorRequest.
                m_oParameterModelDataService.DeleteUnit((TrackItUnit)p_oTrackItUnit);
            } catch (Exception e) {
                SendErrorRequest(e);
            }
        }

        /// <summary>
        /// On ok action.
        /// </summary>
        protected override void OnOkAction() {
            // OK only marks the editor closed; it neither saves nor reloads.
            IsClosedByButton = true;
        }

        protected override void OnCancelAction() {
            // Detaching first keeps the reload's collection changes out of the added and removed
            // lists and off the messenger. Nothing reattaches the handler afterwards.
            TrackItUnits.CollectionChanged -= TrackItUnitsCollectionChanged;
            if (m_oParameterModelDataService.HasChanges) {
                m_oParameterModelDataService.ReloadUnits();
            }
            IsClosedByButton = true;
        }

        #endregion

        #region Events

        private void TrackItUnitsCollectionChanged(object p_oSender, System.Collections.Specialized.NotifyCollectionChangedEventArgs p_oEventArgs) {
            // Only the first item of each Add or Remove notification is taken, and other actions
            // are ignored. Added units are also sent to any messenger recipient registered for
            // TrackItUnit.
            switch (p_oEventArgs.Action) {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    m_oListOfAdded.Add((TrackItUnit)p_oEventArgs.NewItems[0]);
                    Messenger.Default.Send((TrackItUnit)p_oEventArgs.NewItems[0]);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    m_oListOfRemoved.Add((TrackItUnit)p_oEventArgs.OldItems[0]);
                    break;
            }
        }

        private bool TrackItUnitsUser_OnFilter1(object p_oSender) {
            return ((TrackItUnit)p_oSender).IsTemplate == false;
        }

        private bool TrackItUnitsUser_OnFilter2(object p_oSender) {
            return ((TrackItUnit)p_oSender).IsTemplate;
        }

        #endregion
    }
}
