using System;
using System.ComponentModel;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
    /// <summary>
    /// Base of the data services of the parameter editor.
    /// </summary>
    public abstract class ParameterModelDataServiceBase : IParameterModelDataService
    {
        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether there are parameters.
        /// </summary>
        public abstract bool HasParameters { get; }

        /// <summary>
        /// Gets a value indicating whether the database has been loaded.
        /// </summary>
        public abstract bool IsDatabaseAvailable { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether there are unsaved changes.
        /// </summary>
        public abstract bool HasChanges { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the parameters and units.
        /// </summary>
        public abstract void LoadDatabase();

        /// <summary>
        /// Adds a user parameter under a unique name made from the given one.
        /// </summary>
        public abstract object AddParameterNew(string p_strParameterName);

        TrackItParameter IParameterModelDataService.AddParameterNew(string p_strParameterName) => (TrackItParameter)AddParameterNew(p_strParameterName);

        /// <summary>
        /// Deletes a user parameter.
        /// </summary>
        public abstract void DeleteParameter(object p_oParameter);

        /// <summary>
        /// Adds a unit under a unique symbol and description made from the given ones.
        /// </summary>
        public abstract void AddUnitNew(string p_strUnitName, string p_strDescription);

        /// <summary>
        /// Deletes a unit.
        /// </summary>
        public abstract void DeleteUnit(object p_oTrackItUnit);

        /// <summary>
        /// Discards the unsaved changes of the units.
        /// </summary>
        public abstract void ReloadUnits();

        /// <summary>
        /// Saves all changes.
        /// </summary>
        public abstract void SaveAllChanges();

        /// <summary>
        /// Returns the application's settings to their defaults.
        /// </summary>
        public abstract void ResetDefaults(TrackItApplication p_eTrackItApplication);

        /// <summary>
        /// Releases the database access.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        protected abstract void Dispose(bool p_bDisposing);

        /// <summary>
        /// A parameter name that no parameter has yet, made from the given one.
        /// </summary>
        protected abstract string GetNameForCopy(string p_strOriginalName);

        /// <summary>
        /// A unit symbol or description that no unit has yet, made from the given one.
        /// </summary>
        protected abstract string GetNameForCopyOfUnit(string p_strOriginalName);

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        protected void OnPropertyChanged(string p_strPropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }

        #endregion
    }
}
