using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model
{
    /// <summary>
    /// <see cref="IDataService" /> implementation for the parameter model database access with EF.
    /// </summary>
    /// <seealso cref="MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model.ParameterModelDataServiceBase" />
    public sealed class ParameterModelDataService : ParameterModelDataServiceBase
    {
        #region fields

        /// <summary>
        /// TrackIt parameters
        /// </summary>
        private ObservableCollection<TrackItParameter> m_oTrackItParameters;

        #endregion
        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterModelDataService"/> class.
        /// </summary>
        /// <param name="p_strDatabasePath">The database path.</param>
        public ParameterModelDataService(string p_strDatabasePath)
            : base(p_strDatabasePath)
        {
        }
        #endregion

        #region properties


        #region public
        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public TrackItParametersContext Context { get; private set; }
        /// <summary>
        /// Gets the TrackIt parameters.
        /// </summary>
        /// <value>
        /// The TrackIt parameters.
        /// </value>
        public ObservableCollection<TrackItParameter> TrackitParameters
        {
            get { return m_oTrackItParameters; }
            private set
            {
                if (value != m_oTrackItParameters)
                {
                    m_oTrackItParameters = value;
                    OnPropertyChanged("TrackitParameters");
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance has parameters.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has parameters; otherwise, <c>false</c>.
        /// </value>
        public override bool HasParameters
        {
            get
            {
                return TrackitParameters != null && TrackitParameters.Any();
            }
        }
        #endregion public


        #endregion properties

        #region methods


        #region public

        /// <summary>
        /// Loads the database.
        /// </summary>
        public override void LoadDatabase()
        {
            // A reload discards the previous context and every unsaved change it tracked.
            if (Context != null)
            {
                Context.Dispose();
            }
            Context = new TrackItParametersContext(DatabaseConnectionString, DatabaseContextFlags.None);
            // Parameters are loaded eagerly with their application settings and possible values,
            // so the grid can edit both child lists without further queries while the context is
            // alive.
            Context.TrackItParameters.Include(p => p.TrackItApplicationSettings).Include(x => x.TrackItPossibleValues).Load();

            // Binding to the tracked Local collection means rows added or removed in the grid
            // become inserts and deletes on the next SaveChanges.
            TrackitParameters = Context.TrackItParameters.Local;

        }



        /// <summary>
        /// Saves the database.
        /// </summary>
        public override void SaveDatabase()
        {
            //clear all possible values for string's as the grid does not handle reset of possible values when changing from predefined to string properly.
            foreach (TrackItParameter item in TrackitParameters)
            {
                // String parameters take free text, so any possible values left over from a
                // predefined type are dropped before saving.
                if (item.ValueType == ParameterValueType.String)
                {
                    item.TrackItPossibleValues.Clear();
                }
            }

            // This first save detaches cleared possible values from their parameter, which leaves
            // TrackItParameterId null instead of deleting the rows.
            Context.SaveChanges();

            // Bug in Context.Set(typeof(TrackItPossibleValue)).Local in handling parent parameters, so performance there is no other way than to remove the valued which now are not referenced anymore from the parameter by hand:(
            ObservableCollection<TrackItPossibleValue> localPossibleValues = Context.TrackItPossibleValues.Local;
            // Values with no parameter id are orphans from the first save; removing them from the
            // Local set marks them deleted.
            List<TrackItPossibleValue> removeValues = localPossibleValues.ToList().FindAll(delegate (TrackItPossibleValue x) { return x.TrackItParameterId == null; });
            foreach (TrackItPossibleValue item in removeValues)
            {
                localPossibleValues.Remove(item);
            }

            // The second save deletes the orphans; it needs the first save to have nulled their
            // parent ids.
            Context.SaveChanges();
        }

        /// <summary>
        /// Reserts to initial database.
        /// </summary>
        public override void ResetToInitialDatabase()
        {
            // Clearing the Local collection marks every parameter as deleted in the context, which
            // is disposed right after without saving.
            TrackitParameters.Clear();

            // Context is not reset to null here, so a later Dispose calls Dispose on it again.
            if (Context != null)
            {
                Context.Dispose();
            }
        }





        /// <summary>
        /// Determines whether the specified p_o parameter is template.
        /// </summary>
        /// <param name="p_oParameter">The p_o parameter.</param>
        /// <returns>
        ///   <c>true</c> if the specified p_o parameter is template; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public override bool IsTemplate(object p_oParameter)
        {
            var parameter = p_oParameter as TrackItParameter;

            // Both a null argument and an object of another type end up here, so a wrong type is
            // also reported as ArgumentNullException.
            if (!(p_oParameter is TrackItParameter))
            {
                throw new ArgumentNullException();
            }
            return parameter.IsTemplate;
        }




        #endregion

        #region protected

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="p_bDisposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool p_bDisposing)
        {
            // The context is released only on an explicit dispose and only once, since it is set
            // to null afterwards.
            if (!IsDisposed && p_bDisposing)
            {
                if (Context != null)
                {
                    Context.Dispose();
                    Context = null;
                }
            }
            base.Dispose(p_bDisposing);
        }

        #endregion

        #endregion methods
    }
}
