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
        bool HasParameters { get; }
        bool IsDatabaseAvailable { get; }
        bool HasChanges { get; }
        void LoadDatabase();
        TrackItParameter AddParameterNew(string p_strParameterName);
        void DeleteParameter(object p_oParameter);
        void AddUnitNew(string p_strUnitName, string p_strDescription);
        void DeleteUnit(object p_oTrackItUnit);
        void ReloadUnits();
        void SaveAllChanges();
        void ResetDefaults(TrackItApplication p_eTrackItApplication);
    }
}
