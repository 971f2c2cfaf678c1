using System;
using System.ComponentModel;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
    public abstract class ParameterModelDataServiceBase : IParameterModelDataService
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract bool HasParameters { get; }
        public abstract bool IsDatabaseAvailable { get; protected set; }
        public abstract bool HasChanges { get; }

        public abstract void LoadDatabase();
        public abstract object AddParameterNew(string p_strParameterName);

        TrackItParameter IParameterModelDataService.AddParameterNew(string p_strParameterName) => (TrackItParameter)AddParameterNew(p_strParameterName);
        public abstract void DeleteParameter(object p_oParameter);
        public abstract void AddUnitNew(string p_strUnitName, string p_strDescription);
        public abstract void DeleteUnit(object p_oTrackItUnit);
        public abstract void ReloadUnits();
        public abstract void SaveAllChanges();
        public abstract void ResetDefaults(TrackItApplication p_eTrackItApplication);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void Dispose(bool p_bDisposing);

        /// <summary>
        /// A parameter name that no parameter has yet, made from the given one.
        /// </summary>
        protected abstract string GetNameForCopy(string p_strOriginalName);

        /// <summary>
        /// A unit symbol or description that no unit has yet, made from the given one.
        /// </summary>
        protected abstract string GetNameForCopyOfUnit(string p_strOriginalName);

        protected void OnPropertyChanged(string p_strPropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }
    }
}
