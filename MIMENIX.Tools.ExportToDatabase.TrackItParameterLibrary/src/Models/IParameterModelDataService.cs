using System;
using System.ComponentModel;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
    /// <summary>
    /// The parameter editor's access to the parameter library.
    /// </summary>
    public interface IParameterModelDataService : INotifyPropertyChanged, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether the database has been loaded.
        /// </summary>
        bool IsDatabaseAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether there are unsaved changes.
        /// </summary>
        bool HasChanges { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the parameters and units.
        /// </summary>
        void LoadDatabase();

        /// <summary>
        /// Adds a user parameter under a unique name made from the given one.
        /// </summary>
        TrackItParameter AddParameterNew(string p_strParameterName);

        /// <summary>
        /// Saves all changes.
        /// </summary>
        void SaveAllChanges();

        /// <summary>
        /// Returns the application's settings to their defaults.
        /// </summary>
        void ResetDefaults(TrackItApplication p_eTrackItApplication);

        #endregion
    }
}
