/*
 * Holds the export tool's settings (UI language, window size, position and state, temporary-file
 * deletion, TrackIt activation and URL) plus two flags per TrackIt application: one for visibility
 * in the export and one for limits in the export. These settings are persisted through an
 * IPTWConfiguration store under the common application data folder. Load builds a store, starts
 * from the constructor's defaults and overrides them with stored entries; Save opens a fresh
 * store, writes the same keys and commits. The limits flags live in a private struct, reached
 * either through notifying properties or through the enum-keyed GetIsLimitsInExport and
 * SetIsLimitsInExport, which Load, Save and both Copy methods use. Per-application publish values
 * and states are read and written directly in the store kept from Load, under keys of the form
 * identifier/parameter/Value or identifier/parameter/State.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MIMENIX.ApplicationData;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Raises PropertyChanged only from IsShowProperties and the eleven ...LimitsInExport
    /// properties. The ...VisibleInExport flags, language, window and TrackIt settings are
    /// auto-properties and change without any notification, so a bound view does not see those
    /// changes by event.
    /// </summary>
    public class Configuration : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Store passed in at construction. Only Load supplies one; Copy() builds its instance
        /// without one, so there it stays null. Used afterwards by the publish,
        /// measuring-equipment, measuring-software and radiation-unit accessors. Being readonly, it
        /// is never replaced, not even by Copy(Configuration).
        /// </summary>
        private readonly IPTWConfiguration m_oMIMENIXConfiguration;
        /// <summary>
        /// Backing value for IsShowProperties; starts as false before the constructor assigns the
        /// property.
        /// </summary>
        private bool m_bShowProperties;
        /// <summary>
        /// A mutable struct held in a non-readonly field, so assignments such as
        /// m_oLimitsInExport.BeamDose = value change the field itself. If the field were made
        /// readonly or exposed through a property, those member assignments would no longer
        /// compile.
        /// </summary>
        private LimitsInExport m_oLimitsInExport;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances come only from Load (with a store) and Copy() (without one). The
        /// defaults set here are then overwritten by Load's object initializer. The window position
        /// defaults to 0 here, while Load falls back to int.MinValue when no entry is stored, so a
        /// loaded and a copied-from-default instance can differ there.
        /// </summary>
        private Configuration(IPTWConfiguration p_oMIMENIXConfiguration = null)
        {
            m_oMIMENIXConfiguration = p_oMIMENIXConfiguration;
            m_oLimitsInExport = new LimitsInExport();
            Language = "en";
            WindowWidth = 1024;
            WindowHeight = 700;
            WindowLeft = 0;
            WindowTop = 0;
            WindowState = (int)FormWindowState.Normal;
            IsDeleteTemporaryFiles = true;
            IsTrackItActivated = true;
            TrackitUrl = string.Empty;

            // Of the visibility flags, only BeamDose and NOMEX start true. Load uses the same
            // fallbacks when it reads the stored visibility entries.
            IsBeamDoseVisibleInExport = true;
            IsBeamScanVisibleInExport = false;
            IsEpidSoftVisibleInExport = false;
            IsIsoCheckEpidVisibleInExport = false;
            IsMultiCheckVisibleInExport = false;
            IsQuickCheckVisibleInExport = false;
            IsVeriSoftVisibleInExport = false;
            IsUniSoftTG51VisibleInExport = false;
            IsUniSoftIAEA398VisibleInExport = false;
            IsPQASoftVisibleInExport = false;
            IsNOMEXVisibleInExport = true;

            // All limits flags start false, the same value default(LimitsInExport) already has;
            // Load reads every stored limits entry with false as the fallback as well.
            m_oLimitsInExport.BeamDose = false;
            m_oLimitsInExport.BeamScan = false;
            m_oLimitsInExport.EpidSoft = false;
            m_oLimitsInExport.IsoCheckEpid = false;
            m_oLimitsInExport.MultiCheck = false;
            m_oLimitsInExport.QuickCheck = false;
            m_oLimitsInExport.VeriSoft = false;
            m_oLimitsInExport.Nomex = false;
            m_oLimitsInExport.UnisoftTG51 = false;
            m_oLimitsInExport.UniSoftIAEA398 = false;
            m_oLimitsInExport.PQASoft = false;
            // Assigned through the property, so it passes the equality check. m_bShowProperties
            // starts false, so the value changes and OnPropertyChanged runs, but no handler can be
            // attached yet while the constructor is running.
            IsShowProperties = true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by OnPropertyChanged with the calling property's name as the argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Each ...LimitsInExport property reads and writes one flag of m_oLimitsInExport and
        /// raises PropertyChanged only when the value really changes; assigning the current value
        /// returns early with no event. The same flag is also written by SetIsLimitsInExport, and
        /// changes made that way raise nothing.
        /// </summary>
        public bool IsBeamDoseLimitsInExport
        {
            get => m_oLimitsInExport.BeamDose;
            set
            {
                if (value.Equals(m_oLimitsInExport.BeamDose))
                    return;
                m_oLimitsInExport.BeamDose = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; AllowEditing returns this flag for
        /// TrackItApplication.BeamDose.
        /// </summary>
        public bool IsBeamDoseVisibleInExport { get; set; }

        public bool IsBeamScanLimitsInExport
        {
            get => m_oLimitsInExport.BeamScan;
            set
            {
                if (value.Equals(m_oLimitsInExport.BeamScan))
                    return;
                m_oLimitsInExport.BeamScan = value;
                OnPropertyChanged();
            }
        }

        public bool IsBeamScanVisibleInExport { get; set; }

        /// <summary>
        /// Persisted under the top-level key IsDeleteTemporaryFiles, with true as the fallback on
        /// load.
        /// </summary>
        public bool IsDeleteTemporaryFiles { get; set; }

        public bool IsEpidSoftLimitsInExport
        {
            get => m_oLimitsInExport.EpidSoft;
            set
            {
                if (value.Equals(m_oLimitsInExport.EpidSoft))
                    return;
                m_oLimitsInExport.EpidSoft = value;
                OnPropertyChanged();
            }
        }

        public bool IsEpidSoftVisibleInExport { get; set; }

        public bool IsIsoCheckEpidLimitsInExport
        {
            get => m_oLimitsInExport.IsoCheckEpid;
            set
            {
                if (value.Equals(m_oLimitsInExport.IsoCheckEpid))
                    return;
                m_oLimitsInExport.IsoCheckEpid = value;
                OnPropertyChanged();
            }
        }

        public bool IsIsoCheckEpidVisibleInExport { get; set; }

        public bool IsMultiCheckLimitsInExport
        {
            get => m_oLimitsInExport.MultiCheck;
            set
            {
                if (value.Equals(m_oLimitsInExport.MultiCheck))
                    return;
                m_oLimitsInExport.MultiCheck = value;
                OnPropertyChanged();
            }
        }

        public bool IsMultiCheckVisibleInExport { get; set; }

        /// <summary>
        /// The property is spelled NOMEX, while the struct field and enum member are spelled Nomex.
        /// Stored keys take the enum name, so this flag is saved as MeasParaLibExport/Limits/Nomex.
        /// </summary>
        public bool IsNOMEXLimitsInExport
        {
            get => m_oLimitsInExport.Nomex;
            set
            {
                if (value.Equals(m_oLimitsInExport.Nomex))
                    return;
                m_oLimitsInExport.Nomex = value;
                OnPropertyChanged();
            }
        }

        public bool IsNOMEXVisibleInExport { get; set; }
        /// <summary>
        /// Load always sets this flag to false and Save writes no entry for it, so a value set here
        /// lasts only in memory and in copies made by the Copy methods.
        /// </summary>
        public bool IsPQASoftLimitsInExport
        {
            get => m_oLimitsInExport.PQASoft;
            set
            {
                if (value.Equals(m_oLimitsInExport.PQASoft))
                    return;
                m_oLimitsInExport.PQASoft = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Load assigns false without reading the store, and Save writes no visibility entry for
        /// PQASoft, so AllowEditing(PQASoft) is false after every Load.
        /// </summary>
        public bool IsPQASoftVisibleInExport { get; set; }

        public bool IsQuickCheckLimitsInExport
        {
            get => m_oLimitsInExport.QuickCheck;
            set
            {
                if (value.Equals(m_oLimitsInExport.QuickCheck))
                    return;
                m_oLimitsInExport.QuickCheck = value;
                OnPropertyChanged();
            }
        }

        public bool IsQuickCheckVisibleInExport { get; set; }

        /// <summary>
        /// Persisted under MeasParaLibGUI/IsShowProperties, unlike the window and language
        /// settings, which use top-level keys. Like the limits properties, it raises
        /// PropertyChanged only on an actual change.
        /// </summary>
        public bool IsShowProperties
        {
            get => m_bShowProperties;
            set
            {
                if (value.Equals(m_bShowProperties))
                    return;
                m_bShowProperties = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Persisted under IsTrackItActivated, with true as the fallback when no entry exists.
        /// </summary>
        public bool IsTrackItActivated { get; set; }

        public bool IsUniSoftIAEA398LimitsInExport
        {
            get => m_oLimitsInExport.UniSoftIAEA398;
            set
            {
                if (value.Equals(m_oLimitsInExport.UniSoftIAEA398))
                    return;
                m_oLimitsInExport.UniSoftIAEA398 = value;
                OnPropertyChanged();
            }
        }

        public bool IsUniSoftIAEA398VisibleInExport { get; set; }

        /// <summary>
        /// The property is spelled UniSoft, while the struct field and enum member are spelled
        /// UnisoftTG51. The stored key follows the enum name: MeasParaLibExport/Limits/UnisoftTG51.
        /// </summary>
        public bool IsUniSoftTG51LimitsInExport
        {
            get => m_oLimitsInExport.UnisoftTG51;
            set
            {
                if (value.Equals(m_oLimitsInExport.UnisoftTG51))
                    return;
                m_oLimitsInExport.UnisoftTG51 = value;
                OnPropertyChanged();
            }
        }

        public bool IsUniSoftTG51VisibleInExport { get; set; }

        public bool IsVeriSoftLimitsInExport
        {
            get => m_oLimitsInExport.VeriSoft;
            set
            {
                if (value.Equals(m_oLimitsInExport.VeriSoft))
                    return;
                m_oLimitsInExport.VeriSoft = value;
                OnPropertyChanged();
            }
        }

        public bool IsVeriSoftVisibleInExport { get; set; }

        /// <summary>
        /// Two-letter language code. Load falls back to GetDefaultLanguage when no Language entry
        /// exists, whereas the constructor default is en.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Stored under the key DatabaseUrlTrackIt, not under a key named after this property; an
        /// empty string by default.
        /// </summary>
        public string TrackitUrl { get; set; }

        public int WindowHeight { get; set; }

        /// <summary>
        /// Load falls back to int.MinValue when no WindowLeft entry exists, not to the
        /// constructor's 0; WindowTop is handled the same way.
        /// </summary>
        public int WindowLeft { get; set; }

        /// <summary>
        /// Holds a FormWindowState value cast to int, with Normal as the default both here and in
        /// Load.
        /// </summary>
        public int WindowState { get; set; }

        public int WindowTop { get; set; }

        public int WindowWidth { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a store, builds an instance around it, then overrides the constructor's defaults
        /// with stored entries, each read with its own fallback. The object initializer runs after
        /// the constructor, so each assignment in it wins over the constructor's value. Keys
        /// interpolate the enum member name; for example, TrackItApplication.BeamDose gives
        /// MeasParaLibExport/Visibility/BeamDose. Limits flags are set afterwards through
        /// SetIsLimitsInExport, which writes the struct directly and raises no PropertyChanged.
        /// </summary>
        public static Configuration Load()
        {
            var l_oMIMENIXConfiguration = InitializeConfiguration();

            var l_oConfiguration =
                new Configuration(l_oMIMENIXConfiguration)
                {
                    Language =
                        l_oMIMENIXConfiguration.GetString("Language", GetDefaultLanguage()),
                    IsShowProperties =
                        l_oMIMENIXConfiguration.GetBool("MeasParaLibGUI/IsShowProperties", true),
                    WindowWidth = l_oMIMENIXConfiguration.GetInt32("WindowWidth", 1024),
                    WindowHeight = l_oMIMENIXConfiguration.GetInt32("WindowHeight", 700),
                    WindowLeft = l_oMIMENIXConfiguration.GetInt32("WindowLeft", int.MinValue),
                    WindowTop = l_oMIMENIXConfiguration.GetInt32("WindowTop", int.MinValue),
                    WindowState = l_oMIMENIXConfiguration.GetInt32("WindowState", (int)FormWindowState.Normal),
                    IsDeleteTemporaryFiles = l_oMIMENIXConfiguration.GetBool("IsDeleteTemporaryFiles", true),
                    IsTrackItActivated = l_oMIMENIXConfiguration.GetBool("IsTrackItActivated", true),
                    TrackitUrl = l_oMIMENIXConfiguration.GetString("DatabaseUrlTrackIt", string.Empty),

                    IsVeriSoftVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.VeriSoft}", false),
                    IsEpidSoftVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.EpidSoft}", false),
                    IsMultiCheckVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.MultiCheck}", false),
                    IsIsoCheckEpidVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.IsoCheckEpid}",
                            false),
                    IsBeamScanVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.BeamScan}", false),
                    IsBeamDoseVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.BeamDose}", true),
                    IsQuickCheckVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.QuickCheck}", false),

                    IsNOMEXVisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.Nomex}", true),
                    IsUniSoftTG51VisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.UnisoftTG51}", false),

                    IsUniSoftIAEA398VisibleInExport =
                        l_oMIMENIXConfiguration.GetBool(
                            $"MeasParaLibExport/Visibility/{TrackItApplication.UniSoftIAEA398}",
                            false),
                    IsPQASoftVisibleInExport = false
                };
            // ReSharper disable once PossibleNullReferenceException
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.VeriSoft,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.VeriSoft}", false));
            // Each limits entry is read with false as the fallback and written into the struct,
            // one application per call.
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.EpidSoft,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.EpidSoft}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.MultiCheck,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.MultiCheck}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.IsoCheckEpid,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.IsoCheckEpid}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.BeamScan,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.BeamScan}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.BeamDose,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.BeamDose}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.QuickCheck,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.QuickCheck}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.Nomex,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.Nomex}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.UnisoftTG51,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.UnisoftTG51}", false));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.UniSoftIAEA398,
                l_oMIMENIXConfiguration.GetBool(
                    $"MeasParaLibExport/Limits/{TrackItApplication.UniSoftIAEA398}", false));
            // PQASoft gets false outright rather than a stored value, matching its visibility flag
            // in the initializer above and Save, which writes neither entry.
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.PQASoft, false);

            // The returned instance keeps the store in m_oMIMENIXConfiguration, which the
            // per-application accessors below rely on.
            return l_oConfiguration;
        }

        /// <summary>
        /// Opens a fresh store instance instead of using p_oConfiguration's stored one, writes
        /// every persisted setting under the keys Load reads, and commits at the end. A null
        /// p_oConfiguration throws NullReferenceException at the first property read. PQASoft
        /// visibility and limits are not written, matching Load, which never reads them.
        /// </summary>
        public static void Save(Configuration p_oConfiguration)
        {
            var l_oMIMENIXConfiguration = InitializeConfiguration();

            // Each key written here must match the one Load reads; a mismatch would save a value
            // that is never read back and leave Load on its fallback.
            l_oMIMENIXConfiguration.SetString("Language", p_oConfiguration.Language);
            l_oMIMENIXConfiguration.SetBool("MeasParaLibGUI/IsShowProperties",
                p_oConfiguration.IsShowProperties);
            l_oMIMENIXConfiguration.SetInt32("WindowWidth", p_oConfiguration.WindowWidth);
            l_oMIMENIXConfiguration.SetInt32("WindowHeight", p_oConfiguration.WindowHeight);
            l_oMIMENIXConfiguration.SetInt32("WindowLeft", p_oConfiguration.WindowLeft);
            l_oMIMENIXConfiguration.SetInt32("WindowTop", p_oConfiguration.WindowTop);
            l_oMIMENIXConfiguration.SetInt32("WindowState", p_oConfiguration.WindowState);
            l_oMIMENIXConfiguration.SetBool("IsDeleteTemporaryFiles", p_oConfiguration.IsDeleteTemporaryFiles);
            l_oMIMENIXConfiguration.SetBool("IsTrackItActivated", p_oConfiguration.IsTrackItActivated);
            // The TrackIt URL goes under DatabaseUrlTrackIt, the same key Load reads it from.
            l_oMIMENIXConfiguration.SetString("DatabaseUrlTrackIt", p_oConfiguration.TrackitUrl);
            // Visible
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.VeriSoft}",
                p_oConfiguration.IsVeriSoftVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.EpidSoft}",
                p_oConfiguration.IsEpidSoftVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.MultiCheck}",
                p_oConfiguration.IsMultiCheckVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.IsoCheckEpid}",
                p_oConfiguration.IsIsoCheckEpidVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.BeamScan}",
                p_oConfiguration.IsBeamScanVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.BeamDose}",
                p_oConfiguration.IsBeamDoseVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.QuickCheck}",
                p_oConfiguration.IsQuickCheckVisibleInExport);
            l_oMIMENIXConfiguration.SetBool($"MeasParaLibExport/Visibility/{TrackItApplication.Nomex}",
                p_oConfiguration.IsNOMEXVisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.UnisoftTG51}",
                p_oConfiguration.IsUniSoftTG51VisibleInExport);
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Visibility/{TrackItApplication.UniSoftIAEA398}",
                p_oConfiguration.IsUniSoftIAEA398VisibleInExport);

            // Export limits
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.VeriSoft}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.VeriSoft));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.EpidSoft}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.EpidSoft));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.MultiCheck}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.MultiCheck));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.IsoCheckEpid}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.IsoCheckEpid));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.BeamScan}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.BeamScan));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.BeamDose}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.BeamDose));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.QuickCheck}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.QuickCheck));
            l_oMIMENIXConfiguration.SetBool($"MeasParaLibExport/Limits/{TrackItApplication.Nomex}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.Nomex));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.UnisoftTG51}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.UnisoftTG51));
            l_oMIMENIXConfiguration.SetBool(
                $"MeasParaLibExport/Limits/{TrackItApplication.UniSoftIAEA398}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.UniSoftIAEA398));

            // Commit is called once, on this store instance, after every entry above has been set.
            l_oMIMENIXConfiguration.Commit();
        }

        /// <summary>
        /// Returns the application's visibility flag, so editing is allowed exactly for
        /// applications shown in the export. Unknown and any enum value not listed here give false
        /// rather than an exception.
        /// </summary>
        public bool AllowEditing(TrackItApplication p_oTrackitApplication)
        {
            switch (p_oTrackitApplication)
            {
                case TrackItApplication.Unknown:
                    return false;
                case TrackItApplication.BeamDose:
                    return IsBeamDoseVisibleInExport;
                case TrackItApplication.EpidSoft:
                    return IsEpidSoftVisibleInExport;
                case TrackItApplication.IsoCheckEpid:
                    return IsIsoCheckEpidVisibleInExport;
                case TrackItApplication.MultiCheck:
                    return IsMultiCheckVisibleInExport;
                case TrackItApplication.Nomex:
                    return IsNOMEXVisibleInExport;
                case TrackItApplication.BeamScan:
                    return IsBeamScanVisibleInExport;
                case TrackItApplication.QuickCheck:
                    return IsQuickCheckVisibleInExport;
                case TrackItApplication.UnisoftTG51:
                    return IsUniSoftTG51VisibleInExport;
                case TrackItApplication.UniSoftIAEA398:
                    return IsUniSoftIAEA398VisibleInExport;
                case TrackItApplication.VeriSoft:
                    return IsVeriSoftVisibleInExport;
                case TrackItApplication.PQASoft:
                    return IsPQASoftVisibleInExport;
                default:
                    return false;
            }
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public Configuration Copy()
        {
            // Builds the copy through the private constructor without a store, so the copy's
            // m_oMIMENIXConfiguration is null. On the copy, GetPublishState returns false,
            // GetPublishValue returns an empty string, and SetPublishState, SetPublishValue and
            // DeletePublishValue do nothing. Settings are copied in the initializer, and limits
            // follow below.
            var l_oConfiguration = new Configuration()
            {
                Language = Language,
                IsShowProperties = IsShowProperties,
                WindowWidth = WindowWidth,
                WindowHeight = WindowHeight,
                WindowLeft = WindowLeft,
                WindowTop = WindowTop,
                WindowState = WindowState,
                IsDeleteTemporaryFiles = IsDeleteTemporaryFiles,
                IsTrackItActivated = IsTrackItActivated,
                TrackitUrl = TrackitUrl,

                IsVeriSoftVisibleInExport = IsVeriSoftVisibleInExport,
                IsEpidSoftVisibleInExport = IsEpidSoftVisibleInExport,
                IsMultiCheckVisibleInExport = IsMultiCheckVisibleInExport,
                IsIsoCheckEpidVisibleInExport = IsIsoCheckEpidVisibleInExport,
                IsBeamScanVisibleInExport = IsBeamScanVisibleInExport,
                IsBeamDoseVisibleInExport = IsBeamDoseVisibleInExport,
                IsQuickCheckVisibleInExport = IsQuickCheckVisibleInExport,

                IsNOMEXVisibleInExport = IsNOMEXVisibleInExport,
                IsUniSoftTG51VisibleInExport = IsUniSoftTG51VisibleInExport,

                IsUniSoftIAEA398VisibleInExport = IsUniSoftIAEA398VisibleInExport,
                IsPQASoftVisibleInExport = IsPQASoftVisibleInExport
            };

            // Limits are copied one application at a time through SetIsLimitsInExport, which
            // raises no event. A flag added to LimitsInExport is not copied unless a line is added
            // here and in Copy(Configuration).
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.VeriSoft,
                GetIsLimitsInExport(TrackItApplication.VeriSoft));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.EpidSoft,
                GetIsLimitsInExport(TrackItApplication.EpidSoft));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.QuickCheck,
                GetIsLimitsInExport(TrackItApplication.QuickCheck));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.IsoCheckEpid,
                GetIsLimitsInExport(TrackItApplication.IsoCheckEpid));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.BeamDose,
                GetIsLimitsInExport(TrackItApplication.BeamDose));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.MultiCheck,
                GetIsLimitsInExport(TrackItApplication.MultiCheck));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.BeamScan,
                GetIsLimitsInExport(TrackItApplication.BeamScan));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.Nomex,
                GetIsLimitsInExport(TrackItApplication.Nomex));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.UnisoftTG51,
                GetIsLimitsInExport(TrackItApplication.UnisoftTG51));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.UniSoftIAEA398,
                GetIsLimitsInExport(TrackItApplication.UniSoftIAEA398));
            l_oConfiguration.SetIsLimitsInExport(TrackItApplication.PQASoft,
                GetIsLimitsInExport(TrackItApplication.PQASoft));
            return l_oConfiguration;
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public void Copy(Configuration p_oConfiguration)
        {
            // Copies this instance's settings into an existing p_oConfiguration, which keeps its
            // own store because m_oMIMENIXConfiguration is readonly and not touched.
            // IsShowProperties goes through its notifying setter, so the target raises
            // PropertyChanged if that value differs. The limits flags below go through
            // SetIsLimitsInExport and raise nothing.
            p_oConfiguration.Language = Language;
            p_oConfiguration.IsShowProperties = IsShowProperties;
            p_oConfiguration.WindowWidth = WindowWidth;
            p_oConfiguration.WindowHeight = WindowHeight;
            p_oConfiguration.WindowLeft = WindowLeft;
            p_oConfiguration.WindowTop = WindowTop;
            p_oConfiguration.WindowState = WindowState;
            p_oConfiguration.IsDeleteTemporaryFiles = IsDeleteTemporaryFiles;
            p_oConfiguration.IsTrackItActivated = IsTrackItActivated;
            p_oConfiguration.TrackitUrl = TrackitUrl;

            p_oConfiguration.IsBeamDoseVisibleInExport = IsBeamDoseVisibleInExport;
            p_oConfiguration.IsBeamScanVisibleInExport = IsBeamScanVisibleInExport;
            p_oConfiguration.IsEpidSoftVisibleInExport = IsEpidSoftVisibleInExport;
            p_oConfiguration.IsIsoCheckEpidVisibleInExport = IsIsoCheckEpidVisibleInExport;
            p_oConfiguration.IsMultiCheckVisibleInExport = IsMultiCheckVisibleInExport;
            p_oConfiguration.IsNOMEXVisibleInExport = IsNOMEXVisibleInExport;
            p_oConfiguration.IsPQASoftVisibleInExport = IsPQASoftVisibleInExport;
            p_oConfiguration.IsQuickCheckVisibleInExport = IsQuickCheckVisibleInExport;
            p_oConfiguration.IsVeriSoftVisibleInExport = IsVeriSoftVisibleInExport;
            p_oConfiguration.IsUniSoftIAEA398VisibleInExport = IsUniSoftIAEA398VisibleInExport;
            p_oConfiguration.IsUniSoftTG51VisibleInExport = IsUniSoftTG51VisibleInExport;

            // Unlike Load and Save, both Copy methods also carry over the PQASoft limits flag.
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.BeamDose,
                GetIsLimitsInExport(TrackItApplication.BeamDose));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.BeamScan,
                GetIsLimitsInExport(TrackItApplication.BeamScan));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.EpidSoft,
                GetIsLimitsInExport(TrackItApplication.EpidSoft));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.IsoCheckEpid,
                GetIsLimitsInExport(TrackItApplication.IsoCheckEpid));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.MultiCheck,
                GetIsLimitsInExport(TrackItApplication.MultiCheck));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.Nomex,
                GetIsLimitsInExport(TrackItApplication.Nomex));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.PQASoft,
                GetIsLimitsInExport(TrackItApplication.PQASoft));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.QuickCheck,
                GetIsLimitsInExport(TrackItApplication.QuickCheck));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.VeriSoft,
                GetIsLimitsInExport(TrackItApplication.VeriSoft));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.UniSoftIAEA398,
                GetIsLimitsInExport(TrackItApplication.UniSoftIAEA398));
            p_oConfiguration.SetIsLimitsInExport(TrackItApplication.UnisoftTG51,
                GetIsLimitsInExport(TrackItApplication.UnisoftTG51));
        }

        /// <summary>
        /// Removes the entry identifier/parameter/Value; for identifier App1 and parameter P the
        /// key is App1/P/Value. On an instance without a store, such as a Copy() result, the
        /// null-conditional call does nothing.
        /// </summary>
        public void DeletePublishValue(string p_strApplicationIdentifier, string p_strParameterName)
        {
            m_oMIMENIXConfiguration?.Delete($"{p_strApplicationIdentifier}/{p_strParameterName}/Value");
        }

        /// <summary>
        /// Compares two instances by the values of the properties returned by GetRuntimeProperties,
        /// after sorting both lists by name so that index i names the same property on each side. A
        /// non-Configuration argument gives false, and the same reference gives true before any
        /// reflection runs. The limits flags take part through their properties; the store field is
        /// not compared.
        /// </summary>
        public override bool Equals(object p_oObj)
        {
            if (p_oObj is Configuration == false)
                return false;

            if (p_oObj == this)
                return true;

            var l_oComparedSource =
                p_oObj.GetType().GetRuntimeProperties().OrderBy(l_oInfo => l_oInfo.Name).ToList();
            var l_oOwnSource = this.GetType().GetRuntimeProperties().OrderBy(l_oInfo => l_oInfo.Name).ToList();

            for (int i = 0; i < l_oOwnSource.Count; i++)
            {
                // Two null values count as equal, and a null against a non-null value counts as
                // unequal; only when both are non-null does the value comparison below run.
                if (l_oOwnSource.ElementAt(i).GetValue(this) == null)
                {
                    if (l_oComparedSource.ElementAt(i).GetValue(p_oObj) != null)
                        return false;
                }
                else
                {
                    if ((l_oComparedSource.ElementAt(i).GetValue(p_oObj)) == null)
                        return false;

                    // GetValue returns boxed values, so == would compare object references; Equals
                    // compares the underlying bool, int or string values instead.
                    if (l_oOwnSource.ElementAt(i).GetValue(this).Equals(l_oComparedSource.ElementAt(i).GetValue(p_oObj)) == false)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Folds each setting's hash in turn: multiply the running value by 397, then XOR the next
        /// hash, since * binds tighter than ^. For example, with IsShowProperties true,
        /// true.GetHashCode() is 1, so the second step is 1 * 397 ^
        /// m_oLimitsInExport.GetHashCode(). The unchecked block makes overflow wrap even in a
        /// checked build, and a null Language contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((((((((((((((((((((m_bShowProperties.GetHashCode() * 397 ^ m_oLimitsInExport.GetHashCode()) * 397 ^ IsBeamDoseVisibleInExport.GetHashCode()) * 397 ^ IsBeamScanVisibleInExport.GetHashCode()) * 397 ^ IsEpidSoftVisibleInExport.GetHashCode()) * 397 ^ IsIsoCheckEpidVisibleInExport.GetHashCode()) * 397 ^ IsMultiCheckVisibleInExport.GetHashCode()) * 397 ^ IsPQASoftVisibleInExport.GetHashCode()) * 397 ^ IsNOMEXVisibleInExport.GetHashCode()) * 397 ^ IsQuickCheckVisibleInExport.GetHashCode()) * 397 ^ IsUniSoftIAEA398VisibleInExport.GetHashCode()) * 397 ^ IsUniSoftTG51VisibleInExport.GetHashCode()) * 397 ^ IsVeriSoftVisibleInExport.GetHashCode()) * 397 ^ (Language != null ? Language.GetHashCode() : 0)) * 397 ^ WindowWidth.GetHashCode()) * 397 ^ WindowHeight.GetHashCode()) * 397 ^ WindowLeft.GetHashCode()) * 397 ^ WindowTop.GetHashCode()) * 397 ^ WindowState.GetHashCode()) * 397 ^ IsDeleteTemporaryFiles.GetHashCode()) * 397 ^ IsTrackItActivated.GetHashCode()) * 397 ^

                       TrackitUrl.GetHashCode();
            }
        }

        /// <summary>
        /// Maps an application to its flag in m_oLimitsInExport. Unknown and unlisted values return
        /// false, unlike SetIsLimitsInExport, which throws for unlisted values.
        /// </summary>
        public bool GetIsLimitsInExport(TrackItApplication p_eTrackItApplication)
        {
            switch (p_eTrackItApplication)
            {
                case TrackItApplication.Unknown:
                    return false;
                case TrackItApplication.BeamDose:
                    return m_oLimitsInExport.BeamDose;
                case TrackItApplication.EpidSoft:
                    return m_oLimitsInExport.EpidSoft;
                case TrackItApplication.IsoCheckEpid:
                    return m_oLimitsInExport.IsoCheckEpid;
                case TrackItApplication.MultiCheck:
                    return m_oLimitsInExport.MultiCheck;
                case TrackItApplication.Nomex:
                    return m_oLimitsInExport.Nomex;
                case TrackItApplication.BeamScan:
                    return m_oLimitsInExport.BeamScan;
                case TrackItApplication.QuickCheck:
                    return m_oLimitsInExport.QuickCheck;
                case TrackItApplication.UnisoftTG51:
                    return m_oLimitsInExport.UnisoftTG51;
                case TrackItApplication.UniSoftIAEA398:
                    return m_oLimitsInExport.UniSoftIAEA398;
                case TrackItApplication.VeriSoft:
                    return m_oLimitsInExport.VeriSoft;
                case TrackItApplication.PQASoft:
                    return m_oLimitsInExport.PQASoft;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads identifier/MeasuringEquipment/Value from the stored store, returning an empty
        /// string when the entry is absent. There is no null check on the store here, so this needs
        /// an instance created by Load.
        /// </summary>
        public string GetMeasuringEquipment(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetString(
                $"{p_strApplicationIdentifier}/MeasuringEquipment/Value", string.Empty);
        }

        /// <summary>
        /// Same key scheme as GetMeasuringEquipment, with MeasuringSoftware as the middle segment;
        /// it also needs an instance created by Load.
        /// </summary>
        public string GetMeasuringSoftware(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetString(
                $"{p_strApplicationIdentifier}/MeasuringSoftware/Value", string.Empty);
        }

        /// <summary>
        /// Falls back to true when no State entry is stored, so publishing of the equipment counts
        /// as on unless it has been turned off.
        /// </summary>
        public bool GetPublishMeasuringEquipmentState(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetBool($"{p_strApplicationIdentifier}/MeasuringEquipment/State", true);
        }

        public bool GetPublishMeasuringSoftwareState(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetBool($"{p_strApplicationIdentifier}/MeasuringSoftware/State", true);
        }

        /// <summary>
        /// Three-way result: false when there is no store, null when no bool entry exists at
        /// identifier/parameter/State, and otherwise the stored bool. The existence check comes
        /// first because GetBool alone would fall back to true and could not tell a missing entry
        /// from a stored true.
        /// </summary>
        public bool? GetPublishState(string p_strApplicationIdentifier, string p_strParameterName)
        {
            if (m_oMIMENIXConfiguration == null)
                return false;

            if (m_oMIMENIXConfiguration.IsBoolEntryExisting(
                    $"{p_strApplicationIdentifier}/{p_strParameterName}/State") == false)
                return null;

            return m_oMIMENIXConfiguration.GetBool($"{p_strApplicationIdentifier}/{p_strParameterName}/State", true);
        }

        /// <summary>
        /// Returns an empty string both when there is no store and when the Value entry is missing,
        /// so callers cannot tell those cases apart.
        /// </summary>
        public string GetPublishValue(string p_strApplicationIdentifier, string p_strParameterName)
        {
            if (m_oMIMENIXConfiguration == null)
                return string.Empty;

            return m_oMIMENIXConfiguration.GetString($"{p_strApplicationIdentifier}/{p_strParameterName}/Value",
                string.Empty);
        }

        /// <summary>
        /// Reads identifier/RadiationUnit/Value, with an empty string as the fallback; no null
        /// check on the store, so it needs an instance from Load.
        /// </summary>
        public string GetRadiationUnit(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetString(
                $"{p_strApplicationIdentifier}/RadiationUnit/Value", string.Empty);
        }

        /// <summary>
        /// Writes straight into m_oLimitsInExport, bypassing the notifying properties, so no
        /// PropertyChanged is raised. Unknown is ignored silently, while an enum value not listed
        /// here throws ArgumentOutOfRangeException, so each new application needs a case here.
        /// </summary>
        public void SetIsLimitsInExport(TrackItApplication p_eTrackItApplication, bool p_bValue)
        {
            switch (p_eTrackItApplication)
            {
                case TrackItApplication.Unknown:
                    return;
                case TrackItApplication.BeamDose:
                    m_oLimitsInExport.BeamDose = p_bValue;
                    return;
                case TrackItApplication.EpidSoft:
                    m_oLimitsInExport.EpidSoft = p_bValue;
                    return;
                case TrackItApplication.IsoCheckEpid:
                    m_oLimitsInExport.IsoCheckEpid = p_bValue;
                    return;
                case TrackItApplication.MultiCheck:
                    m_oLimitsInExport.MultiCheck = p_bValue;
                    return;
                case TrackItApplication.Nomex:
                    m_oLimitsInExport.Nomex = p_bValue;
                    return;
                case TrackItApplication.BeamScan:
                    m_oLimitsInExport.BeamScan = p_bValue;
                    return;
                case TrackItApplication.QuickCheck:
                    m_oLimitsInExport.QuickCheck = p_bValue;
                    return;
                case TrackItApplication.UnisoftTG51:
                    m_oLimitsInExport.UnisoftTG51 = p_bValue;
                    return;
                case TrackItApplication.UniSoftIAEA398:
                    m_oLimitsInExport.UniSoftIAEA398 = p_bValue;
                    return;
                case TrackItApplication.VeriSoft:
                    m_oLimitsInExport.VeriSoft = p_bValue;
                    return;
                case TrackItApplication.PQASoft:
                    m_oLimitsInExport.PQASoft = p_bValue;
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(p_eTrackItApplication), p_eTrackItApplication, null);
            }
        }

        /// <summary>
        /// Writes into the store kept from Load without calling Commit; it has no null check, so it
        /// needs an instance created by Load.
        /// </summary>
        public void SetMeasuringEquipment(string p_strApplicationIdentifier,
            string p_strValue)
        {
            m_oMIMENIXConfiguration.SetString(
                $"{p_strApplicationIdentifier}/MeasuringEquipment/Value", p_strValue);
        }

        /// <summary>
        /// Same as SetMeasuringEquipment but for the MeasuringSoftware segment; no Commit is called
        /// here either.
        /// </summary>
        public void SetMeasuringSoftware(string p_strApplicationIdentifier,
            string p_strValue)
        {
            m_oMIMENIXConfiguration.SetString(
                $"{p_strApplicationIdentifier}/MeasuringSoftware/Value", p_strValue);
        }

        /// <summary>
        /// With no store, the null-conditional call is skipped. Writing here creates the State
        /// entry that GetPublishState checks for, so afterwards that method returns the stored bool
        /// instead of null.
        /// </summary>
        public void SetPublishState(string p_strApplicationIdentifier, string p_strParameterName, bool p_bState)
        {
            m_oMIMENIXConfiguration?.SetBool($"{p_strApplicationIdentifier}/{p_strParameterName}/State", p_bState);
        }

        /// <summary>
        /// Writes identifier/parameter/Value, the key GetPublishValue reads and DeletePublishValue
        /// removes; this is skipped when there is no store.
        /// </summary>
        public void SetPublishValue(string p_strApplicationIdentifier, string p_strParameterName, string p_strValue)
        {
            m_oMIMENIXConfiguration?.SetString($"{p_strApplicationIdentifier}/{p_strParameterName}/Value", p_strValue);
        }

        /// <summary>
        /// Writes identifier/RadiationUnit/Value, the key GetRadiationUnit reads, without a null
        /// check and without Commit.
        /// </summary>
        public void SetRadiationUnit(string p_strApplicationIdentifier, string p_strValue)
        {
            m_oMIMENIXConfiguration.SetString($"{p_strApplicationIdentifier}/RadiationUnit/Value",
                p_strValue);
        }

        /// <summary>
        /// Picks the current UI culture's two-letter code when some available translation shares
        /// it, and en otherwise. For example, with UI culture de-AT and an available de culture the
        /// result is de; with only en and fr available it is en.
        /// </summary>
        private static string GetDefaultLanguage()
        {
            var l_oAvailableCultures = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.MergedAvailableCultures;
            // Takes the invariant culture out of the list so that it is not counted as an
            // available translation in the match below.
            l_oAvailableCultures.Remove(System.Globalization.CultureInfo.InvariantCulture);
            // Specify the default language and check if there is a translation
            string l_strDefaultLanguage = "en";
            if (l_oAvailableCultures.FirstOrDefault(x =>
                x.TwoLetterISOLanguageName ==
                System.Globalization.CultureInfo.CurrentUICulture
                    .TwoLetterISOLanguageName) != null)
            {
                l_strDefaultLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }

            return l_strDefaultLanguage;
        }

        /// <summary>
        /// Creates a new store instance on every call, initialised on the folder
        /// MIMENIX\Tools\ExportToDatabase under the common application data folder, in the
        /// application section. Load and Save therefore each work on their own instance.
        /// </summary>
        private static IPTWConfiguration InitializeConfiguration()
        {
            IPTWConfiguration l_oConfiguration = new MIMENIXApplicationData();

            var l_strModuleFilePath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"MIMENIX\Tools\ExportToDatabase");

            l_oConfiguration.Initialize(l_strModuleFilePath,
                eConfigurationSection.iApplication);

            return l_oConfiguration;
        }

        #endregion

        #region Helper

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example
        /// IsBeamDoseLimitsInExport. The null-conditional Invoke skips the call when no handler is
        /// attached.
        /// </summary>
        protected virtual void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName]
            string p_oPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
        }

        #endregion

        #region Structs

        /// <summary>
        /// Eleven flags, one per application that GetIsLimitsInExport and SetIsLimitsInExport
        /// handle; default(LimitsInExport) has every flag false.
        /// </summary>
        private struct LimitsInExport
        {
            public bool BeamDose;
            public bool BeamScan;
            public bool EpidSoft;
            public bool IsoCheckEpid;
            public bool MultiCheck;
            public bool QuickCheck;
            public bool VeriSoft;
            public bool Nomex;
            public bool UnisoftTG51;
            public bool UniSoftIAEA398;
            public bool PQASoft;
        }

        #endregion
    }
}
