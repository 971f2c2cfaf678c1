using System.Collections.ObjectModel;
using System.ComponentModel;

using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using GalaSoft.MvvmLight.CommandWpf;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
   /// <summary>
   /// ViewModel for main window, which displays the parameters of TrackIt.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public class ParameterDesignViewModel : ParameterViewModelBase
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public ParameterDesignViewModel(IParameterModelDataService p_oDataService)
         : base(p_oDataService)
      {
      }

      /// <summary>
      /// Getter for the TrackItParameters.
      /// </summary>
      public ObservableCollection<TrackItParameterViewModel> TrackItParameters { get; set; }

      /// <summary>
      /// Getter for TrackItUnits.
      /// </summary>
      public ObservableCollection<TrackItUnit> TrackItUnits => ((ParameterModelDesignDataService)this.ParameterModelDataService)?.TrackitUnits;

      /// <summary>
      /// Command binding to delete a parameter from database and GUI.
      /// </summary>
      public RelayCommand<TrackItParameterViewModel> DeleteCommand { get; private set; }

      /// <summary>
      /// Command binding to copy values of a parameter into same parameter of all other TrackIt releases.
      /// </summary>
      public RelayCommand<TrackItParameterViewModel> CopyCommand { get; private set; }

      /// <summary>
      /// Command binding to open UnitEditor window, where units can be added and edited.
      /// </summary>
      public RelayCommand EditUnitsCommand { get; private set; }

      /// <summary>
      /// The overrides in this class have no body, so a design-time instance does no
      /// initialization, creation, reset, cancel or disposal work.
      /// </summary>
      protected override void Dispose(bool p_bDisposing)
      {
      }

      protected override void Initialize()
      {
      }

      /// <summary>
      /// Copying depends only on the view model's HasError flag; the given parameter is not
      /// checked.
      /// </summary>
      private bool CanCopy(TrackItParameterViewModel p_oParameter)
      {
         return !this.HasError;
      }

      private void ParameterModelDataServicePropertyChanged(object p_oSender, PropertyChangedEventArgs p_oEventArgs)
      {
      }
      protected override void OnCreateNewAction()
      {
      }

      protected override void OnResetAction(TrackItApplication p_eApplication)
      {
      }

      protected override void OnCancelAction()
      {
      }

      /// <summary>
      /// Copies current value of given parameter to all other TrackIt releases and overwrites existing values.
      /// </summary>
      private void OnCopyAction(TrackItParameterViewModel p_oTrackItParameter)
      {
      }

      /// <summary>
      /// Deletes given parameter from the database.
      /// </summary>
      private void OnDeleteAction(TrackItParameterViewModel p_oTrackItParameter)
      {
      }

      /// <summary>
      /// Opens UnitEditorWindow.
      /// </summary>
      private void OnEditUnitsAction()
      {
      }
   }
}
