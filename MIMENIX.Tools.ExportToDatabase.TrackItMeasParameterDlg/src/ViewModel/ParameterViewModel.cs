/*
 * Builds the whole export dialog's state for the current Trackit application and writes the user's
 * choices into the measurements and limits before they are exported. CreateViewModel makes one
 * TrackItParameterViewModel row per parameter configured for the application. A row is read-only
 * when the loaded measurements already carry a value for it, and editable when they don't.
 * LoadPublishState only has rows to work on after CreateViewModel has run, and
 * SaveActualPublishState keeps each row's publish flag and value in ExportConfiguration under the
 * application identifier string and the parameter name. CheckInputs must succeed before
 * UpdateTrackitDataModel edits ParametersForCompletion in place. That method adds, overwrites,
 * renames or removes parameters and sets the units, equipment and software that PropertiesView
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
  /// <summary>
  /// This class is used to describe a view model for the whole dialog.
  /// It has a property that holds a view model containing general data which is valid for all Trackit applications.
  /// It also includes a list of view models - one for each Trackit parameter.
  /// </summary>
  public class ParameterViewModel : ParameterViewModelBase
  {
    /// <summary>
    /// Default constructor of the ParameterViewModel.
    /// </summary>
    /// <param name="p_oDataService"> The parameter model data service this view model uses. </param>
    public ParameterViewModel(ParameterModelDataService p_oDataService) : base(p_oDataService)
    {
      // PropertiesView shares the same data service and holds the fields that apply to the whole
      // application (radiation unit, measuring software, measuring equipment), which CheckInputs
      // and UpdateTrackitDataModel read alongside the per-parameter rows.
      PropertiesView = new PropertiesViewModel(p_oDataService);
      // Starts empty. CreateViewModel fills it and ResetToInitialState clears it, so loading,
      // saving and checking act only on the rows that exist at that moment.
      TrackItParameters = new ObservableCollection<TrackItParameterViewModel>();
    }

    /// <summary>
    /// Holds all view models related to Trackit parameters.
    /// </summary>
    public ObservableCollection<TrackItParameterViewModel> TrackItParameters { get; set; }

    /// <inheritdoc />
    internal override void LoadPublishState()
    {
      // Each row is looked up by the pair of application identifier string and original parameter
      // name, the same key that SaveActualPublishState writes under.
      foreach (var l_oTrackItParameterViewModel in TrackItParameters)
      {
        var l_oPublishState = ExportConfiguration.GetPublishState(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);

        // A missing stored state comes back as null and leaves IsPublish as CreateViewModel set it
        // from the application setting's IsShow flag.
        if (l_oPublishState.HasValue)
        {
          l_oTrackItParameterViewModel.IsPublish = l_oPublishState.Value;
        }

        // Rows whose values come from the measurements keep those values, so stored user values
        // are restored only into rows the user fills in.
        if (l_oTrackItParameterViewModel.IsApplicationProvided) continue;

        // A parameter without a value type has no conversion rule, so nothing stored is restored
        // for it.
        if (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType == null) continue;
        switch (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType.Value)
        {
          case ParameterValueType.Boolean:
            var l_sBooleanValue = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);
            // Only an exact empty string is replaced by "False", so a boolean that was never saved
            // shows "False" instead of an empty entry; any other stored result is assigned
            // unchanged.
            l_oTrackItParameterViewModel.UserEnteredItem = (l_sBooleanValue == string.Empty) ? "False" : l_sBooleanValue;
            break;
          case ParameterValueType.Text:
          case ParameterValueType.Integer:
            // Text and integer values are stored in the same form they are displayed in, so they
            // are copied without conversion.
            l_oTrackItParameterViewModel.UserEnteredItem = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);
            break;
          case ParameterValueType.Modality:
            var l_sStoreString = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);
            // A blank stored modality leaves UserEnteredItem as it is instead of converting an
            // empty string.
            if (string.IsNullOrWhiteSpace(l_sStoreString)) break;
            l_oTrackItParameterViewModel.UserEnteredItem = ConverterUtilities.ModalityStoreStringToDisplayString(l_sStoreString);
            break;
          case ParameterValueType.Double:
            var l_sDoubleString = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);
            if (string.IsNullOrWhiteSpace(l_sDoubleString)) break;
            // Stored doubles are turned into display text for the current UI culture, and the
            // parameter's Precision is passed along to the converter.
            l_oTrackItParameterViewModel.UserEnteredItem = ConverterUtilities.DoubleStoreStringToDisplayString(l_sDoubleString, CultureInfo.CurrentUICulture, l_oTrackItParameterViewModel.OriginalTrackItParameter.Precision);
            break;
          case ParameterValueType.FieldSize:
            var l_sStringFieldSize = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);
            // Field sizes follow the same rule as doubles: blank stored text is skipped, and
            // anything else is converted to the current UI culture's display form.
            if (!string.IsNullOrWhiteSpace(l_sStringFieldSize))
              l_oTrackItParameterViewModel.UserEnteredItem = ConverterUtilities.FieldSizeStoreStringToDisplayString(l_sStringFieldSize, CultureInfo.CurrentUICulture);
            break;
        }
      }

      // Each listed application reads its own stored limits flag, with true shown as Visible and
      // false as Collapsed. Any identifier not listed always hides the limits option.
      switch (ParameterModelDataService.ApplicationIdentifier)
      {
        case TrackItApplication.External:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.External) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.RTtandem:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RTtandem) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.RucTandEm:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RucTandEm) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.PhantomScan:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.PhantomScan) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.Suncheck:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.Suncheck) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.PerfectPlan:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.PerfectPlan) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.Corrcheck:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.Corrcheck) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.GeoAssist:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.GeoAssist) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.VeriSoft:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.VeriSoft) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.QualiPhant:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.QualiPhant) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.HmInMrLinac:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.HmInMrLinac) ? Visibility.Visible : Visibility.Collapsed;
          break;
        case TrackItApplication.ComponentAnalyzing:
          IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.ComponentAnalyzing) ? Visibility.Visible : Visibility.Collapsed;
          break;
        default:
          IsLimitsExport = Visibility.Collapsed;
          break;
      }

      // Raised once after the switch, so the view rereads IsLimitsExport for whichever application
      // is loaded.
      RaisePropertyChanged("IsLimitsExport");
    }

    /// <inheritdoc />
    internal override void SaveActualPublishState()
    {
      // The publish flag of every row is stored. Values are stored only for published rows, and an
      // unpublished row has its stored value deleted.
      foreach (var l_oTrackItParameterViewModel in TrackItParameters)
      {
        ExportConfiguration.SetPublishState(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name, l_oTrackItParameterViewModel.IsPublish);

        if (l_oTrackItParameterViewModel.IsPublish)
        {
          // continue skips only the value step; the publish state for this row was already written
          // above.
          if (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType == null) continue;
          switch (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType.Value)
          {
            case ParameterValueType.Modality:
              // A modality stores the language-independent value of the selected entry. With no
              // selection nothing is written, so any earlier stored value stays.
              if (l_oTrackItParameterViewModel.SelectedPossibleValue?.LanguageIndependentValue == null) continue;
              ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name, l_oTrackItParameterViewModel.SelectedPossibleValue.LanguageIndependentValue);
              break;
            case ParameterValueType.Boolean:
            case ParameterValueType.Text:
              // Boolean and text entries are stored exactly as entered.
              ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name, l_oTrackItParameterViewModel.UserEnteredItem);
              break;
            case ParameterValueType.Integer:
              // An integer is stored only when CheckLongInput accepts it for the current UI
              // culture. Otherwise the earlier stored value, if any, is left in place.
              if (ConverterUtilities.CheckLongInput(l_oTrackItParameterViewModel.UserEnteredItem, CultureInfo.CurrentUICulture))
              {
                ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name, l_oTrackItParameterViewModel.UserEnteredItem);
              }
              break;
            case ParameterValueType.Double:
              // The display text is converted back to stored form. A blank result, such as from an
              // empty entry, writes nothing for this row.
              var l_sDoubleString = ConverterUtilities.DoubleDisplayStringToStoreString(l_oTrackItParameterViewModel.UserEnteredItem, CultureInfo.CurrentUICulture);
              if (string.IsNullOrWhiteSpace(l_sDoubleString)) continue;
              ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name, l_sDoubleString);
              break;
            case ParameterValueType.FieldSize:
              // Field sizes are converted back the same way, and a blank result is skipped.
              var l_sStringFieldSize = ConverterUtilities.FieldSizeDisplayStringToStoreString(l_oTrackItParameterViewModel.UserEnteredItem, CultureInfo.CurrentUICulture);
              if (string.IsNullOrWhiteSpace(l_sStringFieldSize)) continue;
              ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name, l_sStringFieldSize);
              break;
          }
        }
        else
        {
          ExportConfiguration.DeletePublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameterViewModel.OriginalTrackItParameter.Name);
        }
      }

      // The application-wide properties are saved last, by PropertiesView itself.
      PropertiesView.SavePublishState();
    }

    /// <inheritdoc />
    protected override bool CheckInputs()
    {
      // Force validation for ETMeasureUnit, because we need to know the result here...
      var l_oForceValidationMessage = new ForceValidationRequest();
      // MVVM Light's Messenger calls its registered receivers during Send, so whatever a receiver
      // wrote into RadiationUnit can be read on the next line.
      Messenger.Default.Send(l_oForceValidationMessage);
      
      // A failed radiation unit check ends validation before any row is looked at.
      if (!l_oForceValidationMessage.RadiationUnit) return false;

      // Validation errors on this view model or on PropertiesView block the export, whatever the
      // rows contain.
      if (HasValidationErrors) return false;

      if (PropertiesView.HasValidationErrors) return false;

      foreach (var l_oTrackItParameterViewModel in TrackItParameters)
      {
        // Only published rows are checked. Unpublished rows are removed from the export in
        // UpdateTrackitDataModel, so their text never matters.
        if (!l_oTrackItParameterViewModel.IsPublish) continue;

        if (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType == null) continue;

        switch (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType.Value)
        {
          case ParameterValueType.Boolean:
            // Every case skips rows that are not in edit mode, because those hold values from the
            // measurements rather than user input.
            if (!l_oTrackItParameterViewModel.IsEditMode) continue;
            if (!ConverterUtilities.CheckBooleanInput(l_oTrackItParameterViewModel.UserEnteredItem)) return false;
            break;
          case ParameterValueType.Double:
            if (!l_oTrackItParameterViewModel.IsEditMode) continue;
            // Doubles, integers and field sizes must parse for the current UI culture; a single
            // failing row makes the whole check false.
            if (!ConverterUtilities.CheckDoubleInput(l_oTrackItParameterViewModel.UserEnteredItem, CultureInfo.CurrentUICulture)) return false;
            break;
          case ParameterValueType.Integer:
            if (!l_oTrackItParameterViewModel.IsEditMode) continue;
            if (!ConverterUtilities.CheckLongInput(l_oTrackItParameterViewModel.UserEnteredItem, CultureInfo.CurrentUICulture)) return false;
            break;
          case ParameterValueType.FieldSize:
            if (!l_oTrackItParameterViewModel.IsEditMode) continue;
            if (!ConverterUtilities.CheckFieldSizeInput(l_oTrackItParameterViewModel.UserEnteredItem, CultureInfo.CurrentUICulture)) return false;
            break;
          case ParameterValueType.Text:
          case ParameterValueType.Modality:
            if (!l_oTrackItParameterViewModel.IsEditMode) continue;
            // Text and modality rows only need to be non-blank.
            if (string.IsNullOrWhiteSpace(l_oTrackItParameterViewModel.UserEnteredItem)) return false;
            break;
        }
      }

      // The radiation unit is required whenever it is editable. Software and equipment are
      // required only when they are published.
      if (PropertiesView.IsEditModeRadiationUnit && string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemRadiationUnit)) return false;
      if (PropertiesView.IsPublishMeasuringSoftware && string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringSoftware)) return false;
      if (PropertiesView.IsPublishMeasuringEquipment && string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringEquipment)) return false;

      return true;
    }

    /// <inheritdoc />
    protected override void CreateViewModel()
    {
      // For each known Trackit parameter, only the settings whose ApplicationId equals the current
      // application's numeric identifier are considered.
      foreach (var l_oTrackItParameter in ParameterModelDataService.TrackitParameters)
      {
        var l_oTrackItApplicationSettings = l_oTrackItParameter.TrackItApplicationSettings.Where(x => x.ApplicationId == (long)ParameterModelDataService.ApplicationIdentifier);
        // An IList result is used as it is; otherwise the filter runs once into a list, so the
        // later checks don't evaluate the query again.
        var l_oTrackItApplicationSettingList = l_oTrackItApplicationSettings as IList<Database.TrackItParameter.Tables.TrackItApplicationSetting> ?? l_oTrackItApplicationSettings.ToList();

        // A parameter with no setting for this application gets no row at all.
        if (!l_oTrackItApplicationSettingList.Any()) continue;

        var l_oListApplicationSettings = l_oTrackItApplicationSettingList.ToList();

        // Only the first matching setting counts. A parameter is skipped unless it is shown or is
        // a default one.
        if (!l_oListApplicationSettings[0].IsShow && !l_oListApplicationSettings[0].IsDefault) continue;

        IList<string> l_oValuesList = new List<string>();
        var l_oMeasurements = ApplicationData.Measurements;

        // Takes each measurement's first parameter whose type name equals this parameter's name.
        // Measurements without one give null and are skipped, so the list count is the number of
        // measurements carrying the parameter.
        foreach (var l_oParameters in l_oMeasurements.Select(x => x.Parameters.FirstOrDefault(y => y.ParameterType.Name == l_oTrackItParameter.Name)))
        {
          if (l_oParameters != null)
          {
            l_oValuesList.Add(l_oParameters.Value);
          }
        }

        // Any value found in the measurements makes a read-only row that is not in edit mode.
        // Otherwise the row is left for the user to fill in.
        if (l_oValuesList.Count > 0)
        {
          // The initial publish flag comes from the setting's IsShow flag; LoadPublishState may
          // replace it with a stored state later.
          var l_oNewTrackItParameter = new TrackItParameterViewModel(l_oTrackItParameter)
          {
            SelectedPossibleValue = null,
            IsApplicationProvided = true,
            IsEditMode = false,
            IsPublish = l_oListApplicationSettings[0].IsShow
          };

          // The distinct values go into the tooltip and decide IsMultiple below.
          var l_oToolTipValuesList = l_oValuesList.Distinct().ToList();
          l_oNewTrackItParameter.ToolTipValues = l_oToolTipValuesList;
          if (l_oValuesList.Count == l_oMeasurements.Count)
          {
            // When every measurement has the value, it counts as multiple when more than one
            // distinct value exists. For example, values A, A give one value, while A, B and
            // A, A, B are multiple.
            l_oNewTrackItParameter.IsMultiple = l_oToolTipValuesList.Count > 1;
          }
          else
          {
            // When some measurements lack the parameter, a single distinct value is already
            // multiple. For example, with three measurements and values A, A on two of them, the
            // distinct count is 1 and IsMultiple is true.
            l_oNewTrackItParameter.IsMultiple = (l_oToolTipValuesList.Count >= 1);
          }
          // Special handling for type Modality. We have to add all possible modalities.
          if (l_oTrackItParameter.ValueType == ParameterValueType.Modality)
          {
            // Each member of the Modality enum becomes a possible value built from its enum name,
            // so the choices don't depend on the measurements.
            foreach (Modality l_eModality in Enum.GetValues(typeof(Modality)).Cast<Modality>())
            {
              var l_oTrackItPossibleValueViewModel = new TrackItPossibleValueViewModel(new Database.TrackItParameter.Tables.TrackItPossibleValue(l_eModality.ToString()), ParameterValueType.Modality);
              l_oNewTrackItParameter.PossibleValuesViewModels.Add(l_oTrackItPossibleValueViewModel);
            }
          }

          // The row is added with its tooltip values and IsMultiple set.
          TrackItParameters.Add(l_oNewTrackItParameter);
        }
        else
        {
          // No measurement carries this parameter, so the row starts editable, not multiple, and
          // with no selection.
          var l_oNewTrackItParameter = new TrackItParameterViewModel(l_oTrackItParameter)
          {
            SelectedPossibleValue = null,
            IsApplicationProvided = false,
            IsPublish = l_oListApplicationSettings[0].IsShow,
            IsEditMode = true,
            IsMultiple = false
          };

          // Special handling for type Modality. We have to add all possible modalities.
          if (l_oTrackItParameter.ValueType == ParameterValueType.Modality)
          {
            // Editable modality rows get the same full enum list as the read-only ones.
            foreach (Modality l_eModality in Enum.GetValues(typeof(Modality)).Cast<Modality>())
            {
              var l_oTrackItPossibleValueViewModel = new TrackItPossibleValueViewModel(new Database.TrackItParameter.Tables.TrackItPossibleValue(l_eModality.ToString()), ParameterValueType.Modality);
              l_oNewTrackItParameter.PossibleValuesViewModels.Add(l_oTrackItPossibleValueViewModel);
            }
          }

          TrackItParameters.Add(l_oNewTrackItParameter);
        }
      }

      // Rows are sorted once after all are added. PropertiesView is then given
      // ParametersForCompletion to fill its application data.
      TrackItParameters.Sort();
      PropertiesView.SetApplicationSpecificData(ParameterModelDataService.ParametersForCompletion);
    }

    /// <inheritdoc />
    protected override void Dispose(bool p_bDisposing)
    {
      // The handler is detached only while not yet disposed, so a second Dispose call skips it;
      // base.Dispose runs in both cases.
      if (!IsDisposed)
      {
        ParameterModelDataService.PropertyChanged -= m_oParameterModelDataService_PropertyChanged;
      }

      base.Dispose(p_bDisposing);
    }

    /// <inheritdoc />
    protected override void m_oParameterModelDataService_PropertyChanged(object p_oSender, PropertyChangedEventArgs p_oEventArgs)
    {
      // A change of ApplicationIdentifier raises nothing here. A change of ParametersForCompletion
      // refreshes ApplicationData, and any other property refreshes TrackItParameters.
      switch (p_oEventArgs.PropertyName)
      {
        case "ApplicationIdentifier":
          break;
        case "ParametersForCompletion":
          RaisePropertyChanged(() => ApplicationData);
          break;
        default:
          RaisePropertyChanged(() => TrackItParameters);
          break;
      }
    }

    /// <inheritdoc />
    protected override void ResetToInitialState()
    {
      TrackItParameters.Clear();
    }

    /// <inheritdoc />
    protected override void UpdateTrackitDataModel()
    {
      // Both lists belong to ParametersForCompletion and are changed in place; no copies are made.
      var l_oMeasurementsForExport = ParameterModelDataService.ParametersForCompletion.Measurements;
      var l_oLimitsForExport = ParameterModelDataService.ParametersForCompletion.Limits;

      Comment l_oComment = null;
      // With files to upload a comment is always created, and blank text becomes "-" so the
      // attachments have a comment to carry them. Without files, a comment exists only when the
      // text is not blank.
      if (FilesForUpload.Count > 0)
      {
        if (string.IsNullOrWhiteSpace(MeasurementComment?.Trim()))
        {
          l_oComment = new Comment("-");
        }
        else
        {
          l_oComment = new Comment(MeasurementComment);
        }

        foreach (var l_sFile in FilesForUpload)
        {
          try
          {
            // A file that cannot be read is logged as a warning and skipped; the remaining files
            // are still attached.
            var l_aBytes = ConverterUtilities.ReadFileIntoByteArray(l_sFile);
            l_oComment.Attachments.Add(new Attachment(l_sFile, l_aBytes));
          }
          catch (Exception p_oE)
          {
            msro_oLogger.Warn(p_oE);
          }
        }
      }
      else
      {
        if (!string.IsNullOrWhiteSpace(MeasurementComment))
        {
          l_oComment = new Comment(MeasurementComment);
        }
      }

      if (l_oComment != null)
      {
        // The same Comment instance, with all its attachments, is added to every exported
        // measurement. Limits get no comment.
        foreach (var l_oMeasurement in l_oMeasurementsForExport)
        {
          l_oMeasurement.Comments.Add(l_oComment);
        }
      }

      foreach (var l_oConfiguredParameter in TrackItParameters)
      {
        // A row that is unpublished or blank removes its parameter from every measurement and
        // every limit, and nothing else is done for it.
        if (!l_oConfiguredParameter.IsPublish || string.IsNullOrWhiteSpace(l_oConfiguredParameter.UserEnteredItem))
        {
          foreach (var l_oParameters in l_oMeasurementsForExport)
          {
            RemoveParameter(l_oParameters.Parameters, l_oConfiguredParameter);
          }

          foreach (var l_oLimit in l_oLimitsForExport)
          {
            RemoveParameter(l_oLimit.Parameters, l_oConfiguredParameter);
          }

          continue;
        }

        // In edit mode, parameters that already exist are overwritten. The first branch needs no
        // selection and the second needs one, so at most one of them runs for a row.
        if (l_oConfiguredParameter.IsEditMode)
        {
          if (!string.IsNullOrWhiteSpace(l_oConfiguredParameter.UserEnteredItem) && l_oConfiguredParameter.SelectedPossibleValue == null)
          {
            // Both measurements and limits are matched by the name taken from
            // OriginalTrackItParameter. The match runs before any "*" is added by
            // AddAsteriskBeforeNonTemplate, so a parameter renamed in an earlier run is no longer
            // matched here.
            UpdateParameterFromUserEnteredItem(l_oMeasurementsForExport.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);

            UpdateParameterFromUserEnteredItem(l_oLimitsForExport.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);
          }

          if (l_oConfiguredParameter.SelectedPossibleValue != null)
          {
            UpdateParameterFromSelectedPossibleValue(l_oMeasurementsForExport.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);

            UpdateParameterFromSelectedPossibleValue(l_oLimitsForExport.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);
          }
        }

        // New parameters are added only to measurements; limits are only overwritten or cleared.
        // AddParameter skips measurements that already have the parameter.
        foreach (var l_oParameters in l_oMeasurementsForExport)
        {
          AddParameter(l_oParameters.Parameters, l_oConfiguredParameter);
        }
      }

      // An entered radiation unit replaces the unit list with a single TreatmentUnit with Id 1,
      // which every measurement and limit then points to.
      if (PropertiesView.IsEditModeRadiationUnit && !string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemRadiationUnit))
      {
        PropertiesView.RadiationUnits.Clear();
        var l_oTreatmentUnit = new TreatmentUnit(PropertiesView.UserEnteredItemRadiationUnit)
        {
          Id = 1
        };
        PropertiesView.RadiationUnits.Add(l_oTreatmentUnit);

        foreach (var l_oMeasurement in l_oMeasurementsForExport)
        {
          l_oMeasurement.TreatmentUnit = l_oTreatmentUnit;
          l_oMeasurement.TreatmentUnitId = l_oTreatmentUnit.Id;
        }

        foreach (var l_oMeasurement in l_oLimitsForExport)
        {
          l_oMeasurement.TreatmentUnit = l_oTreatmentUnit;
          l_oMeasurement.TreatmentUnitId = l_oTreatmentUnit.Id;
        }
      }

      // A published equipment that was edited becomes a single item with Id 1. A published
      // equipment that was not edited stays as it is. An unpublished one is cleared from the list
      // and from every measurement and limit.
      if (PropertiesView.IsPublishMeasuringEquipment)
      {
        if (PropertiesView.IsEditModeMeasuringEquipment && !string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringEquipment))
        {
          PropertiesView.MeasuringEquipment.Clear();
          var l_oMeasuringEquipment = new MeasuringEquipment(PropertiesView.UserEnteredItemMeasuringEquipment)
          {
            Id = 1
          };
          PropertiesView.MeasuringEquipment.Add(l_oMeasuringEquipment);

          foreach (var l_oMeasurement in l_oMeasurementsForExport)
          {
            l_oMeasurement.MeasuringEquipment = l_oMeasuringEquipment;
            l_oMeasurement.MeasuringEquipmentId = l_oMeasuringEquipment.Id;
          }

          foreach (var l_oMeasurement in l_oLimitsForExport)
          {
            l_oMeasurement.MeasuringEquipment = l_oMeasuringEquipment;
            l_oMeasurement.MeasuringEquipmentId = l_oMeasuringEquipment.Id;
          }
        }
      }
      else
      {
        PropertiesView.MeasuringEquipment.Clear();
        foreach (var l_oMeasurement in l_oMeasurementsForExport)
        {
          l_oMeasurement.MeasuringEquipment = null;
          l_oMeasurement.MeasuringEquipmentId = null;
        }

        foreach (var l_oMeasurement in l_oLimitsForExport)
        {
          l_oMeasurement.MeasuringEquipment = null;
          l_oMeasurement.MeasuringEquipmentId = null;
        }
      }

      // Measuring software follows the same three cases as measuring equipment: edited, published
      // but unedited, and unpublished.
      if (PropertiesView.IsPublishMeasuringSoftware)
      {
        if (PropertiesView.IsEditModeMeasuringSoftware && !string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringSoftware))
        {
          PropertiesView.MeasuringSoftware.Clear();
          var l_oMeasuringSoftware = new MeasuringSoftware(PropertiesView.UserEnteredItemMeasuringSoftware)
          {
            Id = 1
          };
          PropertiesView.MeasuringSoftware.Add(l_oMeasuringSoftware);

          foreach (var l_oMeasurement in l_oMeasurementsForExport)
          {
            l_oMeasurement.MeasuringSoftware = l_oMeasuringSoftware;
            l_oMeasurement.MeasuringSoftwareId = l_oMeasuringSoftware.Id;
          }

          foreach (var l_oMeasurement in l_oLimitsForExport)
          {
            l_oMeasurement.MeasuringSoftware = l_oMeasuringSoftware;
            l_oMeasurement.MeasuringSoftwareId = l_oMeasuringSoftware.Id;
          }
        }
      }
      else
      {
        PropertiesView.MeasuringSoftware.Clear();
        foreach (var l_oMeasurement in l_oMeasurementsForExport)
        {
          l_oMeasurement.MeasuringSoftware = null;
          l_oMeasurement.MeasuringSoftwareId = null;
        }

        foreach (var l_oMeasurement in l_oLimitsForExport)
        {
          l_oMeasurement.MeasuringSoftware = null;
          l_oMeasurement.MeasuringSoftwareId = null;
        }
      }

      // Duplicate Limit entries are dropped, using Limit's own equality. The list is refilled in
      // place, so ParametersForCompletion keeps the same list object, and an empty list is left
      // untouched.
      var l_oCorrectedLimitsForExport = l_oLimitsForExport.Distinct().ToList();
      if (l_oCorrectedLimitsForExport.Count > 0)
      {
        l_oLimitsForExport.Clear();
        ((List<Limit>)l_oLimitsForExport).AddRange(l_oCorrectedLimitsForExport);
      }
    }

    /// <summary>
    /// Update parameter from user entered item.
    /// </summary>
    /// <param name="p_oParameters"> Parameters. </param>
    /// <param name="p_oConfiguredParameter"> Configured parameter. </param>
    private static void UpdateParameterFromUserEnteredItem(IEnumerable<Parameter> p_oParameters, TrackItParameterViewModel p_oConfiguredParameter)
    {
      // The list is taken first, because renaming a shared parameter type ends the name match.
      foreach (var l_oParameter in p_oParameters.ToList())
      {
        // Doubles, modalities and field sizes are converted from display text to stored form;
        // every other type is copied as entered.
        switch (p_oConfiguredParameter.OriginalTrackItParameter.ValueType)
        {
          case ParameterValueType.Double:
            l_oParameter.Value = ConverterUtilities.DoubleDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, CultureInfo.CurrentUICulture);
            break;
          case ParameterValueType.Modality:
            l_oParameter.Value = ConverterUtilities.ModalityDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem);
            break;
          case ParameterValueType.FieldSize:
            l_oParameter.Value = ConverterUtilities.FieldSizeDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, CultureInfo.CurrentUICulture);
            break;
          default:
            l_oParameter.Value = p_oConfiguredParameter.UserEnteredItem;
            break;
        }

        // The name is marked only after the value is set, so the log line below shows the final
        // value.
        AddAsteriskBeforeNonTemplate(p_oConfiguredParameter, l_oParameter);

        msro_oLogger.Debug($"Set parameter {p_oConfiguredParameter.OriginalTrackItParameter.Name} = {l_oParameter.Value}");
      }
    }

    /// <summary>
    /// Update parameter from selected possible value.
    /// </summary>
    /// <param name="p_oParameters"> Parameters. </param>
    /// <param name="p_oConfiguredParameter"> Configured parameter. </param>
    private static void UpdateParameterFromSelectedPossibleValue(IEnumerable<Parameter> p_oParameters, TrackItParameterViewModel p_oConfiguredParameter)
    {
      // The parameters are collected before the loop, because renaming a parameter in the loop can
      // end the name match of the lazy query.
      var l_oParameters = p_oParameters.ToList();
      if (l_oParameters.Any())
      {
        foreach (var l_oParameter in l_oParameters)
        {
          // SelectedPossibleValue is non-null here because the caller checked it. The
          // language-independent value is written unchanged.
          l_oParameter.Value = p_oConfiguredParameter.SelectedPossibleValue.LanguageIndependentValue;
          msro_oLogger.Debug($"Set parameter {p_oConfiguredParameter.OriginalTrackItParameter.Name} = {l_oParameter.Value}");
          AddAsteriskBeforeNonTemplate(p_oConfiguredParameter, l_oParameter);
        }
      }
    }

    /// <summary>
    /// Removes only the first parameter whose type name equals the original name exactly, so a name
    /// already marked with "*" is not matched. The collection is cast to HashSet for TrimExcess.
    /// </summary>
    private static void RemoveParameter(ICollection<Parameter> p_oParameters, TrackItParameterViewModel p_oConfiguredParameter)
    {
      var l_oParameter = p_oParameters.FirstOrDefault(x => x.ParameterType.Name == p_oConfiguredParameter.OriginalTrackItParameter.Name);
      if (l_oParameter != null)
      {
        p_oParameters.Remove(l_oParameter);
        ((HashSet<Parameter>)p_oParameters).TrimExcess();
        msro_oLogger.Debug($"Removed parameter {l_oParameter.ParameterType.Name}");
      }
    }

    private static void AddParameter(ICollection<Parameter> p_oParameters, TrackItParameterViewModel p_oConfiguredParameter)
    {
      // A parameter with the same type name already present wins, so user values never replace or
      // duplicate values the application supplied; a name marked with "*" by the update above
      // counts as the same. The null-conditional operator skips null entries in the collection.
      if (p_oParameters.FirstOrDefault(x => x?.ParameterType.Name == p_oConfiguredParameter.OriginalTrackItParameter.Name || x?.ParameterType.Name == "*" + p_oConfiguredParameter.OriginalTrackItParameter.Name) != null)
      {
        // Parameter is already provided by application !!
        return;
      }

      // A published row with neither a selection nor entered text adds nothing.
      if (p_oConfiguredParameter.SelectedPossibleValue == null && string.IsNullOrWhiteSpace(p_oConfiguredParameter.UserEnteredItem))
      {
        // Publish parameter, but no value set.
        return;
      }

      // Read-only rows whose values come from the application never add a parameter.
      if (!p_oConfiguredParameter.IsEditMode && p_oConfiguredParameter.IsApplicationProvided)
      {
        // Parameter is (already) provided by application.
        return;
      }

      // The placeholder for several differing values is not a real value, so it is never exported.
      if (!string.IsNullOrWhiteSpace(p_oConfiguredParameter.UserEnteredItem) && p_oConfiguredParameter.UserEnteredItem != TrackItParameterViewModel.MULTIPLE)
      {
        string l_sStoreString;

        switch (p_oConfiguredParameter.OriginalTrackItParameter.ValueType)
        {
          case ParameterValueType.Double:
            l_sStoreString = ConverterUtilities.DoubleDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, CultureInfo.CurrentUICulture);
            break;
          case ParameterValueType.Modality:
            l_sStoreString = ConverterUtilities.ModalityDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem);
            break;
          case ParameterValueType.FieldSize:
            l_sStoreString = ConverterUtilities.FieldSizeDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, CultureInfo.CurrentUICulture);
            break;
          default:
            l_sStoreString = p_oConfiguredParameter.UserEnteredItem;
            break;
        }

        // The new parameter is built from the original name, value type, unit symbol, stored value
        // and Precision. A null result adds nothing.
        var l_oNewParameter = ConverterBase.CreateParameterFromTrackItPossibleValue(p_oConfiguredParameter.OriginalTrackItParameter.Name, p_oConfiguredParameter.OriginalTrackItParameter.ValueType, p_oConfiguredParameter.OriginalTrackItParameter.TrackItUnit?.UnitSymbol, l_sStoreString, p_oConfiguredParameter.OriginalTrackItParameter.Precision);
        if (l_oNewParameter != null)
        {
          // A new parameter is marked before it is added, so it carries the same name rule as the
          // parameters updated in place.
          AddAsteriskBeforeNonTemplate(p_oConfiguredParameter, l_oNewParameter);
          p_oParameters.Add(l_oNewParameter);
        }
      }
    }

    /// <summary>
    /// Parameters that are not templates get a "*" in front of their type name, once. For example
    /// "Dose" becomes "*Dose", and a second call leaves "*Dose" unchanged.
    /// </summary>
    private static void AddAsteriskBeforeNonTemplate(TrackItParameterViewModel p_oConfiguredParameter, Parameter p_oParameter)
    {
      // A null parameter is ignored, so callers can pass a result without checking it first.
      if (p_oParameter == null)
      {
        return;
      }

      if (!p_oConfiguredParameter.OriginalTrackItParameter.IsTemplate)
      {
        if (!p_oParameter.ParameterType.Name.StartsWith("*"))
        {
          p_oParameter.ParameterType.Name = "*" + p_oParameter.ParameterType.Name;
        }
      }
    }
  }
}
