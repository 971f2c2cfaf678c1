using System;
using System.ComponentModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model
{
    /// <summary>
    /// The dialog's access to the parameter database at the given path, and the measurements of
    /// the application that the dialog completes. The converter sets ApplicationIdentifier and
    /// ParametersForCompletion before it shows the dialog.
    /// </summary>
    public abstract class ParameterModelDataServiceBase : INotifyPropertyChanged, IDisposable
    {
        private TrackItApplication m_eApplicationIdentifier;
        private MeasurementData m_oParametersForCompletion = new MeasurementData();

        protected ParameterModelDataServiceBase(string p_strDatabasePath)
        {
            DatabaseConnectionString = "Data Source=" + p_strDatabasePath;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DatabaseConnectionString { get; }

        public TrackItApplication ApplicationIdentifier
        {
            get => m_eApplicationIdentifier;
            set
            {
                m_eApplicationIdentifier = value;
                OnPropertyChanged(nameof(ApplicationIdentifier));
            }
        }

        public MeasurementData ParametersForCompletion
        {
            get => m_oParametersForCompletion;
            set
            {
                m_oParametersForCompletion = value;
                OnPropertyChanged(nameof(ParametersForCompletion));
            }
        }

        public abstract bool HasParameters { get; }

        protected bool IsDisposed { get; private set; }

        public abstract void LoadDatabase();

        public abstract void SaveDatabase();

        public abstract void ResertToInitialDatabase();

        public abstract bool IsTemplate(object p_oParameter);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool p_bDisposing)
        {
            IsDisposed = true;
        }

        protected void OnPropertyChanged(string p_strPropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }
    }
}
