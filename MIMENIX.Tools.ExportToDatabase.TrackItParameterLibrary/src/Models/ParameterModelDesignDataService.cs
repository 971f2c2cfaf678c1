/*
 * Supplies the parameter data service that the locator registers in design mode. It keeps three
 * empty observable collections, reports fixed state, and turns every edit, load, save and naming
 * call into a no-op. Bindings to TrackitParameters, TrackitApplicationSettings and TrackitUnits
 * therefore get live but empty lists.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using GalaSoft.MvvmLight.Ioc;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models {
   [ExcludeFromCodeCoverage]
   public sealed class ParameterModelDesignDataService : ParameterModelDataServiceBase {
      #region Fields

      /// <summary>
      /// Either constructor creates these collections once and never reassigns them, so bound views
      /// keep the same instances. No method here adds items, so they stay empty.
      /// </summary>
      private readonly ObservableCollection<TrackItApplicationSetting> m_oTrackItApplicationSettings;
      private readonly ObservableCollection<MIMENIX.Database.TrackItParameter.Tables.TrackItParameter> m_oTrackItParameters;
      private readonly ObservableCollection<TrackItUnit> m_oTrackItUnits;

      #endregion

      #region Constructors

      /// <summary>
      /// PreferredConstructor makes SimpleIoc choose this parameterless constructor if the
      /// container builds the type itself.
      /// </summary>
      [PreferredConstructor]
      public ParameterModelDesignDataService() {
         m_oTrackItApplicationSettings = new ObservableCollection<TrackItApplicationSetting>();
         m_oTrackItParameters = new ObservableCollection<MIMENIX.Database.TrackItParameter.Tables.TrackItParameter>();
         m_oTrackItUnits = new ObservableCollection<TrackItUnit>();
      }

      public ParameterModelDesignDataService(string p_strDatabasePathTest) {
         m_oTrackItApplicationSettings = new ObservableCollection<TrackItApplicationSetting>();
         m_oTrackItParameters = new ObservableCollection<MIMENIX.Database.TrackItParameter.Tables.TrackItParameter>();
         m_oTrackItUnits = new ObservableCollection<TrackItUnit>();
      }

      #endregion

      #region Properties

      /// <summary>
      /// Nothing in this sealed class assigns Context, so it stays null and readers must handle
      /// null.
      /// </summary>
      public TrackItParametersContext Context { get; private set; }

      public ObservableCollection<MIMENIX.Database.TrackItParameter.Tables.TrackItParameter> TrackitParameters {
         get {
            return m_oTrackItParameters;
         }
      }

      public ObservableCollection<TrackItApplicationSetting> TrackitApplicationSettings {
         get {
            return m_oTrackItApplicationSettings;
         }
      }

      public ObservableCollection<TrackItUnit> TrackitUnits {
         get {
            return m_oTrackItUnits;
         }
      }

      /// <summary>
      /// These are fixed answers: HasParameters is always true and HasChanges always false, so
      /// nothing ever appears unsaved.
      /// </summary>
      public override bool HasParameters { get { return true; } }
      public override bool IsDatabaseAvailable { get; protected set; }
      public override bool HasChanges {
         get {
            return false;
         }
      }

      #endregion

      #region Methods

      public override void DeleteParameter(object p_oParameter) {
         return;
      }

      /// <summary>
      /// Returns null instead of a new parameter, so callers must accept a null result.
      /// </summary>
      public override object AddParameterNew(string p_strParameterName) {
         return null;
      }

      public override void DeleteUnit(object p_oTrackItUnit) {
         return;
      }

      public override void AddUnitNew(string p_strUnitName, string p_strDescription) {
         return;
      }

      public override void LoadDatabase() {
      }

      public override void ReloadUnits() {
      }

      public override void SaveAllChanges() { }

      public override void ResetDefaults(TrackItApplication p_eTrackItApplication) {
      }

      protected override void Dispose(bool p_bDisposing) {
      }

      /// <summary>
      /// Both copy-name helpers return an empty string for any input.
      /// </summary>
      protected override string GetNameForCopy(string p_strOriginalName) {
         return string.Empty;
      }

      protected override String GetNameForCopyOfUnit(String p_strOriginalName) {
         return string.Empty;
      }

      #endregion
   }
}
