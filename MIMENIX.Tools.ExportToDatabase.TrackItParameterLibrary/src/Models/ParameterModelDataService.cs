using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
    /// <summary>
    /// The parameter library in the parameter database of the settings folder, created from the
    /// shipped schema when it does not exist. Changes stay in the context until SaveAllChanges.
    /// </summary>
    public sealed class ParameterModelDataService : ParameterModelDataServiceBase
    {
        #region Fields

        /// <summary>
        /// The applications the editor has settings for.
        /// </summary>
        private static readonly TrackItApplication[] msro_aeApplications =
        {
            TrackItApplication.BeamDose, TrackItApplication.EpidSoft, TrackItApplication.IsoCheckEpid, TrackItApplication.MultiCheck,
            TrackItApplication.Nomex, TrackItApplication.BeamScan, TrackItApplication.QuickCheck, TrackItApplication.VeriSoft, TrackItApplication.PQASoft,
        };

        /// <summary>
        /// The path of the database file.
        /// </summary>
        private readonly string m_strDatabasePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses TrackItParameter.db in the settings folder.
        /// </summary>
        public ParameterModelDataService()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"MIMENIX\Tools\ExportToDatabase", "TrackItParameter.db"))
        {
        }

        /// <summary>
        /// Uses the database file at the given path.
        /// </summary>
        public ParameterModelDataService(string p_strDatabasePath)
        {
            m_strDatabasePath = p_strDatabasePath;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the context of the loaded database.
        /// </summary>
        public TrackItParametersContext Context { get; private set; }

        /// <summary>
        /// Gets the parameters; empty until a load succeeds.
        /// </summary>
        public ObservableCollection<TrackItParameter> TrackitParameters { get; private set; } = new ObservableCollection<TrackItParameter>();

        /// <summary>
        /// Gets the units; empty until a load succeeds.
        /// </summary>
        public ObservableCollection<TrackItUnit> TrackitUnits { get; private set; } = new ObservableCollection<TrackItUnit>();

        /// <inheritdoc />
        public override bool HasParameters => TrackitParameters != null && TrackitParameters.Any();

        /// <inheritdoc />
        public override bool IsDatabaseAvailable { get; protected set; }

        /// <inheritdoc />
        public override bool HasChanges => Context != null && Context.ChangeTracker.HasChanges();

        #endregion

        #region Methods

        /// <summary>
        /// Loads the parameters with their settings and possible values, and the units.
        /// </summary>
        public override void LoadDatabase()
        {
            Context?.Dispose();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_strDatabasePath)));
            Context = new TrackItParametersContext("Data Source=" + m_strDatabasePath, DatabaseContextFlags.None);
            Context.TrackItParameters.Include(p => p.TrackItApplicationSettings).Include(p => p.TrackItPossibleValues).Load();
            Context.TrackItUnits.Load();
            TrackitParameters = Context.TrackItParameters.Local;
            TrackitUnits = Context.TrackItUnits.Local;
            IsDatabaseAvailable = true;
            OnPropertyChanged(nameof(TrackitParameters));
        }

        /// <summary>
        /// Adds a user parameter under a unique name, with a setting for each application.
        /// </summary>
        public override object AddParameterNew(string p_strParameterName)
        {
            var l_oParameter = new TrackItParameter { Name = GetNameForCopy(p_strParameterName), ValueType = ParameterValueType.Text };
            foreach (var l_eApplication in msro_aeApplications)
                l_oParameter.TrackItApplicationSettings.Add(new TrackItApplicationSetting { ApplicationId = (long)l_eApplication });
            Context.TrackItParameters.Add(l_oParameter);
            return l_oParameter;
        }

        /// <summary>
        /// Deletes the parameter with its settings and possible values.
        /// </summary>
        public override void DeleteParameter(object p_oParameter)
        {
            var l_oParameter = (TrackItParameter)p_oParameter;
            Context.TrackItApplicationSettings.RemoveRange(l_oParameter.TrackItApplicationSettings.ToList());
            Context.TrackItPossibleValues.RemoveRange(l_oParameter.TrackItPossibleValues.ToList());
            Context.TrackItParameters.Remove(l_oParameter);
        }

        /// <summary>
        /// Adds a unit under a unique symbol and description made from the given ones.
        /// </summary>
        public override void AddUnitNew(string p_strUnitName, string p_strDescription)
        {
            Context.TrackItUnits.Add(new TrackItUnit { UnitSymbol = GetNameForCopyOfUnit(p_strUnitName), Description = GetNameForCopyOfUnit(p_strDescription) });
        }

        /// <summary>
        /// Deletes the unit.
        /// </summary>
        public override void DeleteUnit(object p_oTrackItUnit)
        {
            Context.TrackItUnits.Remove((TrackItUnit)p_oTrackItUnit);
        }

        /// <summary>
        /// Discards the unsaved changes of the units.
        /// </summary>
        public override void ReloadUnits()
        {
            var l_oDeletedUnitIds = Context.ChangeTracker.Entries<TrackItUnit>().Where(e => e.State == EntityState.Deleted).Select(e => (long?)e.Entity.Id).ToList();
            foreach (var l_oEntry in Context.ChangeTracker.Entries<TrackItUnit>().ToList())
            {
                if (l_oEntry.State == EntityState.Added)
                    l_oEntry.State = EntityState.Detached;
                else if (l_oEntry.State != EntityState.Unchanged)
                {
                    // Back to Unchanged first, so a deleted unit returns to the list.
                    l_oEntry.State = EntityState.Unchanged;
                    l_oEntry.Reload();
                }
            }

            // Deleting a unit cleared it on the parameters that use it; they get it back.
            foreach (var l_oEntry in Context.ChangeTracker.Entries<TrackItParameter>().Where(e => e.State == EntityState.Modified))
            {
                var l_oUnitId = l_oEntry.Property(p => p.TrackItUnitId);
                if (l_oUnitId.CurrentValue == null && l_oDeletedUnitIds.Contains(l_oUnitId.OriginalValue))
                    l_oUnitId.CurrentValue = l_oUnitId.OriginalValue;
            }
        }

        /// <summary>
        /// Saves all changes.
        /// </summary>
        public override void SaveAllChanges()
        {
            Context.SaveChanges();
        }

        /// <summary>
        /// Shows each parameter in the application as its default says.
        /// </summary>
        public override void ResetDefaults(TrackItApplication p_eTrackItApplication)
        {
            foreach (var l_oSetting in Context.TrackItApplicationSettings.Local.Where(s => s.ApplicationId == (long)p_eTrackItApplication))
                l_oSetting.IsShow = l_oSetting.IsDefault;
        }

        /// <inheritdoc />
        protected override void Dispose(bool p_bDisposing)
        {
            if (p_bDisposing)
                Context?.Dispose();
            Context = null;
        }

        /// <inheritdoc />
        protected override string GetNameForCopy(string p_strOriginalName)
        {
            var l_strName = p_strOriginalName;
            for (var i = 2; TrackitParameters.Any(p => p.Name == l_strName); i++)
                l_strName = $"{p_strOriginalName} ({i})";
            return l_strName;
        }

        /// <inheritdoc />
        protected override string GetNameForCopyOfUnit(string p_strOriginalName)
        {
            var l_strName = p_strOriginalName;
            for (var i = 2; TrackitUnits.Any(u => u.UnitSymbol == l_strName || u.Description == l_strName); i++)
                l_strName = $"{p_strOriginalName} ({i})";
            return l_strName;
        }

        #endregion
    }
}
