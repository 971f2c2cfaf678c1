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
        #region fields

        /// <summary>
        /// The application whose parameters the dialog shows.
        /// </summary>
        private TrackItApplication m_eApplicationIdentifier;

        /// <summary>
        /// The measurements and limits to complete.
        /// </summary>
        private MeasurementData m_oParametersForCompletion = new MeasurementData();

        #endregion
        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterModelDataServiceBase"/> class.
        /// </summary>
        /// <param name="p_strDatabasePath">The database path.</param>
        protected ParameterModelDataServiceBase(string p_strDatabasePath)
        {
            DatabaseConnectionString = "Data Source=" + p_strDatabasePath;
        }
        #endregion

        #region events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region properties

        #region public
        /// <summary>
        /// Gets the SQLite connection string of the database.
        /// </summary>
        public string DatabaseConnectionString { get; }

        /// <summary>
        /// Gets or sets the application whose parameters the dialog shows.
        /// </summary>
        public TrackItApplication ApplicationIdentifier
        {
            get => m_eApplicationIdentifier;
            set
            {
                m_eApplicationIdentifier = value;
                OnPropertyChanged(nameof(ApplicationIdentifier));
            }
        }

        /// <summary>
        /// Gets or sets the measurements and limits that the dialog completes.
        /// </summary>
        public MeasurementData ParametersForCompletion
        {
            get => m_oParametersForCompletion;
            set
            {
                m_oParametersForCompletion = value;
                OnPropertyChanged(nameof(ParametersForCompletion));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the database holds parameters.
        /// </summary>
        public abstract bool HasParameters { get; }
        #endregion public

        #region protected
        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        protected bool IsDisposed { get; private set; }
        #endregion protected

        #endregion properties

        #region methods

        #region public

        /// <summary>
        /// Loads the database.
        /// </summary>
        public abstract void LoadDatabase();

        /// <summary>
        /// Saves the database.
        /// </summary>
        public abstract void SaveDatabase();

        /// <summary>
        /// Reserts to initial database.
        /// </summary>
        public abstract void ResetToInitialDatabase();

        /// <summary>
        /// Determines whether the specified parameter is a template.
        /// </summary>
        /// <param name="p_oParameter">The parameter.</param>
        /// <returns><c>true</c> if the parameter is a template; otherwise, <c>false</c>.</returns>
        public abstract bool IsTemplate(object p_oParameter);

        /// <summary>
        /// Releases the database access.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region protected

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="p_bDisposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool p_bDisposing)
        {
            IsDisposed = true;
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        /// <param name="p_strPropertyName">Name of the property.</param>
        protected void OnPropertyChanged(string p_strPropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }

        #endregion

        #endregion methods
    }
}
