/*
 * Presents a collection of scans from the scans library as IDetectorArrayData. The constructor
 * rejects a null or empty collection, and on the one-argument path it also refuses movies and
 * certain LA48 data. It then parses program name and version from the first scan, builds
 * accelerator and corrections views, fixes interval time and dose type, and asks
 * DetectorArrayDataFactory whether to build one profile, a series of profiles or stream data. The
 * profile, profiles, matrix and stream getters forward to that object and throw when none was
 * built, except GetStreamData, which falls back to RawData. Most scalar properties are recomputed
 * on each call from the first scan or from ScansHelper. Inside the constructor the order matters,
 * because the factory arguments read IntervalTime, DataType, GantryAngle and
 * CorrectionsExtImmutable, and these are valid only once their backing values are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Framework;

using MIMENIXScansLib59;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Mutable;
using MIMENIX.Device.DetectorArray.Mutable.Profile;
using MIMENIX.Framework.Conversion;
using MIMENIXDefinesTlb51;
using MIMENIX.Framework.MeasData;
using MIMENIX.Interfaces;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Adapts a scans collection to IDetectorArrayData. Settings are read from the first scan, and
    /// data access is delegated to the detector-array object built in the constructor.
    /// </summary>
    public class ScansAdapter : IDetectorArrayData
    {
        /// <summary>
        /// Source collection for nearly every getter, which reads Item(0) from it, so it must hold
        /// at least one scan; the constructor's count check guarantees that.
        /// </summary>
        private readonly IPTWScans m_oSingleFrameScans;
        /// <summary>
        /// List view built in the constructor over the same collection and returned unchanged by
        /// ScanList.
        /// </summary>
        private readonly IList<IPTWScan> m_oSingleScanList;
        /// <summary>
        /// Object built by the factory switch in the constructor. It stays null when no factory
        /// case matches, and every data getter tests for that before forwarding.
        /// </summary>
        private readonly IDetectorArrayData m_oDetectorArrayData;
        /// <summary>
        /// Either the dose type ScansHelper derives, on the one-argument path, or the caller's
        /// value. DataType returns it, and it picks the X or Y slot for Charge data.
        /// </summary>
        private readonly mimenixDetectorDataTypes m_eDoseType;
        /// <summary>
        /// Fixed once in the constructor. A NaN argument means derive it from the scans, so NaN
        /// never reaches the factories through this field unless the helper itself returns it.
        /// </summary>
        private readonly Single m_fIntervalTime;

        //---------------------------------------------------------------------------
        public ScansAdapter(IPTWScans p_oSingleFrameScans)
            : this(p_oSingleFrameScans, Single.NaN, ScansHelper.GetDetectorDoseType(p_oSingleFrameScans), true)
        {}

        //---------------------------------------------------------------------------
        public ScansAdapter(IPTWScans p_oSingleFrameScans, Single p_fIntervalTime, mimenixDetectorDataTypes p_eDoseType)
            : this(p_oSingleFrameScans, p_fIntervalTime, p_eDoseType, false)
        {
        }

        //---------------------------------------------------------------------------
        private ScansAdapter(IPTWScans p_oSingleFrameScans, Single p_fIntervalTime, mimenixDetectorDataTypes p_eDoseType, Boolean p_bDoCheckPrerequisites)
        {
            // Every property reads Item(0), so a null or empty collection is rejected before
            // anything else is touched.
            if(p_oSingleFrameScans == null)
            {
                throw new ArgumentException("Can not instanciate scans adapter object from scans. Scans object can not be null.");
            }

            // The check accepts a single scan, even though the message asks for two.
            if(p_oSingleFrameScans.Count < 1)
            {
                throw new ArgumentException("Can not instanciate scans adapter object from scans. Scans object must contain at least two scans.");
            }

            // Only the public one-argument constructor runs these checks. The overload that takes
            // an interval time and dose type skips them.
            if(p_bDoCheckPrerequisites)
            {
                // Movie detection looks at the whole collection. Only the checked path refuses
                // movies; the three-argument constructor accepts them and leaves the choice to the
                // factory switch.
                if(ScansHelper.GetIsMovie(p_oSingleFrameScans))
                {
                    throw new UnsupportedMeasDataException("Can not construct ScansAdapter- object. Scans- object argument must not contain multiple frames of a movie.");
                }
                else
                {
                    // Only the first scan's unit, dose type and detector are inspected, so the
                    // checks assume all scans share them.
                    var eMeasUnit = DefinesToDetectorArray.GetDetectorUnit(p_oSingleFrameScans.Item(0).MeasUnit);

                    // Rejects LA48 data whose unit is neither Rate nor TIME and whose dose type is
                    // still the enum default, meaning no dose type could be determined.
                    if(((eMeasUnit != mimenixDetectorUnit.Rate) && !(eMeasUnit == mimenixDetectorUnit.TIME)) &&
                        ((ScansHelper.GetDetectorDoseType(p_oSingleFrameScans.Item(0)) == default(mimenixDetectorDataTypes))
                            && (DefinesToDetectorArray.GetDetectorKey(p_oSingleFrameScans.Item(0).Detector) == mimenixDetectorKey.LA48)))
                    {
                        // All three conditions must hold together. Example: an LA48 scan with unit
                        // Charge and a default dose type is refused. The same scan with unit Rate,
                        // or with a determined dose type, passes, and so does a non-LA48 detector
                        // with Charge and a default dose type.
                        throw new UnsupportedMeasDataException("Can not construct ScansAdapter object. Data must not be a relative La48- meaurement.");
                    }
                }
            }

            // Every property read later in the constructor (MeasMode, DetectorKey, MeasUnit and so
            // on) goes through this field, so it must be assigned before any of them is touched.
            m_oSingleFrameScans = p_oSingleFrameScans;
            // Keeps a list view over the same scans for callers that need IList access.
            m_oSingleScanList = new ScansExt(m_oSingleFrameScans);

            String strProgramName;
            Version oProductVersion;
            // Name and version are split out of the first scan's ProgramName once and cached in
            // the private-set properties below; later changes to the scans do not affect them.
            MeasDataHelper.GetProductNameAndVersion(m_oSingleFrameScans.Item(0).ProgramName, out strProgramName, out oProductVersion);
            ProgramName = strProgramName;
            ProductVersion = oProductVersion;

            // Built over the whole collection. GantryAngle reads through it, and the Data branch
            // passes GantryAngle to the factory, so this must exist before the switch.
            AcceleratorSettingsAndDataImmutable = new ScansAcceleratorAdapter(m_oSingleFrameScans);
            // Taken from the first scan only. The Data branch tests its Flags for Merged and
            // Interpolated, so it must be created before the switch runs.
            CorrectionsExtImmutable = new Corrections2Ext(m_oSingleFrameScans.Item(0));

            // Stays null, so the factories receive null for the deactivated chambers in the
            // single-profile and stream cases. The movie case passes an empty list instead.
            List<int> lstDeactivatedChambers = null;

            // NaN means no interval time was given, so it is taken from the scans. This must
            // happen before the factory calls below, which read IntervalTime.
            m_fIntervalTime = Single.IsNaN(p_fIntervalTime) ? ScansHelper.GetIntervalTime(p_oSingleFrameScans, m_oSingleFrameScans.Item(0)) : p_fIntervalTime;
            // DataType, which the profile switch below reads, returns this field, so it must be
            // set before that switch.
            m_eDoseType = p_eDoseType;

            // Mode, scan count and whether the detector is an LA48 decide whether one profile, a
            // series of profiles or stream data is built. If no case matches, m_oDetectorArrayData
            // stays null and the getters fall back or throw.
            switch(DetectorArrayDataFactory.GetFactoryMemberToUse(
                MeasMode,
                m_oSingleFrameScans.Count,
                this.m_oSingleFrameScans.Item(0).Detector == mimenixDetector.mimenix_LA48))
            {
                // Builds a single profile from the first scan alone, even if the collection holds
                // more scans.
                case mimenixFactoryMemberToUse.ProfileData:
                    {
                        // The adapter gets the first scan, the collection's movie and fast-mode
                        // flags, and the constructor's dose type argument, not the derived one.
                        var oProfileAdapter = new ScanAdapter(m_oSingleFrameScans.Item(0), ScansHelper.GetIsMovie(m_oSingleFrameScans), ScansHelper.GetIsFastMode(m_oSingleFrameScans), p_eDoseType);
                        // Both slots start empty; at most one of them is filled below.
                        IProfileData oXprofile = null;
                        IProfileData oYprofile = null;

                        // The single profile goes into the X slot or the Y slot depending on unit
                        // and dose type. The other slot stays null. If no case matches, both slots
                        // are null.
                        switch(MeasUnit)
                        {
                            case mimenixDetectorUnit.Rate:
                                oXprofile = oProfileAdapter;
                                break;

                            case mimenixDetectorUnit.TIME:
                            case mimenixDetectorUnit.NORMMcGy:
                                oYprofile = oProfileAdapter;
                                break;

                            // Charge is ambiguous, so the dose type passed in decides the slot.
                            // Relative goes to Y; Absolute and Demo go to X.
                            case mimenixDetectorUnit.Charge:
                                {
                                    // Any dose type other than Relative, Absolute or Demo,
                                    // including the enum default, leaves both slots null, and the
                                    // factory then receives two null profiles.
                                    switch(DataType)
                                    {
                                        case mimenixDetectorDataTypes.Relative:
                                            oYprofile = oProfileAdapter;
                                            break;

                                        case mimenixDetectorDataTypes.Absolute:
                                        case mimenixDetectorDataTypes.Demo:
                                            oXprofile = oProfileAdapter;
                                            break;
                                    }

                                    // Ends the Charge case. Units not listed, for example pC
                                    // mapped to something other than Charge, leave both slots
                                    // null.
                                    break;
                                }
                        }

                        // The deactivated-chamber list is null here, the fixed 0 is forwarded
                        // unchanged, the gantry comes from the first scan's Gantry field rather
                        // than from GantryAngle, and the direction comes from the profile adapter.
                        m_oDetectorArrayData = DetectorArrayDataFactory.CreateFromProfile(DetectorKey,
                                                               oXprofile,
                                                               oYprofile,
                                                               lstDeactivatedChambers,
                                                               MeasDuration,
                                                               MeasDateTime,
                                                               0,
                                                               IntervalTime,
                                                               m_oSingleFrameScans.Item(0).Gantry,
                                                               oProfileAdapter.Direction,
                                                               MeasMode,
                                                               MeasPreset,
                                                               Electrometer);
                    }
                    break;

                // Builds one profile per scan and wraps them as movie profiles. The collection's
                // DataType is AvailableDataTypes, which is derived from the first scan's raw unit,
                // not from the dose type passed in.
                case mimenixFactoryMemberToUse.ProfilesData:
                    {
                        // Dose type, mode and unit for the whole collection are taken from the
                        // first scan.
                        var oProfilesData = new ProfilesData {DetectorKey = DetectorKey, DataType = AvailableDataTypes, MeasMode = MeasMode, Unit = MeasUnit};
                        // Runs Count times, so three scans give three profiles at indices 0, 1 and
                        // 2 in collection order; Count is at least one after the constructor
                        // check.
                        for(int i = 0; i < m_oSingleFrameScans.Count; i++)
                        {
                            // One profile is added per scan, in collection order. Each frame uses
                            // the dose type derived from the collection, not the constructor
                            // argument.
                            oProfilesData.AddProfile(new ScanAdapter(m_oSingleFrameScans.Item(i), ScansHelper.GetIsMovie(m_oSingleFrameScans), ScansHelper.GetIsFastMode(m_oSingleFrameScans), ScansHelper.GetDetectorDoseType(m_oSingleFrameScans)));
                        }

                        // The -10000 passed here is forwarded unchanged to the factory.
                        m_oDetectorArrayData = DetectorArrayDataFactory.CreateFromMovieProfiles(oProfilesData, new List<int>(), MeasDuration, MeasDateTime, 0, IntervalTime, -10000, Inclinometer, Electrometer);
                    }
                    break;

                // Builds stream data from the whole collection's values, read from the library in
                // one call.
                case mimenixFactoryMemberToUse.Data:
                    {
                        // Stream data is built only from unprocessed values. Merged and
                        // interpolated corrections are refused with their own exception types.
                        if(CorrectionsExtImmutable.Flags.Contains(mimenixCorrections.Merged))
                        {
                            // Merged is tested first, so data flagged both merged and interpolated
                            // reports MergedDataException.
                            throw new MergedDataException("Can not contstruct scans adapter object from scans. Data is merged data.");
                        }

                        if(CorrectionsExtImmutable.Flags.Contains(mimenixCorrections.Interpolated))
                        {
                            throw new InterpolatedDataException("Can not contstruct scans adapter object from scans. Data was interpolated.");
                        }

                        object oValues;
                        // The library reports failure through a return code rather than an
                        // exception, and the values arrive through an out object.
                        var error = m_oSingleFrameScans.GetMeasValuesAccordingChamberNo(out oValues);
                        // Any code other than success aborts construction, and the library's text
                        // for that code is appended to the message.
                        if(error != mimenixScansError.mimenixScansError_success)
                        {
                            throw new UnsupportedMeasDataException("Can not contstruct scans adapter object from scans. Call of MIMENIXScans::GetMeasValuesAccordingChamberNo failed. " + m_oSingleFrameScans.GetErrorString(error));
                        }

                        // The library returns the values as an object. The cast throws if it is
                        // not a float array.
                        var aflStreamData = (float[]) oValues;
                        // Given the earlier count check, this test depends only on whether the
                        // array is null.
                        if(((m_oSingleFrameScans.Count > 0) && (aflStreamData == null)))
                        {
                            // Thrown as a plain Exception, not one of the specific types used
                            // above, so handlers for UnsupportedMeasDataException do not catch it.
                            throw new Exception("Can not contstruct scans adapter object from scans. No stream data available after call of MIMENIXScans::GetMeasValuesAccordingChamberNo.");
                        }

                        float[] aflDoseData = null;
                        float[] aflRateData = null;

                        // Rate values fill the rate slot, and TIME or NORMMcGy values fill the
                        // dose slot. For any other unit both slots stay null.
                        switch(MeasUnit)
                        {
                            case mimenixDetectorUnit.Rate:
                                aflRateData = aflStreamData;
                                break;

                            case mimenixDetectorUnit.TIME:
                            case mimenixDetectorUnit.NORMMcGy:
                                aflDoseData = aflStreamData;
                                break;
                        }

                        // The third data array and the deactivated chambers are null, the mode is
                        // fixed to Data whatever MeasMode returns, the direction is None, and the
                        // LA48 orientation is eUndefined. The gantry value comes from the
                        // accelerator adapter.
                        m_oDetectorArrayData = DetectorArrayDataFactory.Create(DetectorKey,
                                                             aflDoseData,
                                                             aflRateData,
                                                             null,
                                                             lstDeactivatedChambers,
                                                             MeasDuration,
                                                             MeasDateTime,
                                                             0,
                                                             IntervalTime,
                                                             GantryAngle,
                                                             mimenixDetectorProfileDirections.None,
                                                             mimenixDetectorMeasMode.Data,
                                                             MeasPreset,
                                                             Inclinometer,
                                                             mimenixLA48Orientation.eUndefined,
                                                             Electrometer
                                                             );

                    }
                    break;
            }
        }

		#region IDetectorArrayData Members

        /// <summary>
        /// This overload forwards direction, offset and dose type.
        /// </summary>
        public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, Single p_fOffset, mimenixDetectorDataTypes p_eDoseType)
        {
            // Forwards when the constructor built data; otherwise throws, because this adapter has
            // no profiles of its own.
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetProfileData(p_eProfileType, p_fOffset, p_eDoseType);
            }

            throw new NotImplementedException("Profiles are not provided by " + GetType().Name + " object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.");
            
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorKey DetectorKey
        {
            // Mapped from the first scan's Detector on every call, not cached; the constructor's
            // factory calls read it too.
            get { return DefinesToDetectorArray.GetDetectorKey(m_oSingleFrameScans.Item(0).Detector); }
        }

        //---------------------------------------------------------------------------
        public String DetectorSerialNumber
        {
            // This and the next four getters pass fields of the first scan through unchanged and
            // read them again on each call.
            get { return m_oSingleFrameScans.Item(0).DetectorSN; }
        }

        //---------------------------------------------------------------------------
        public mimenixScanDevice ScanDevice
        {
            get { return m_oSingleFrameScans.Item(0).ScanDevice; }
        }

        //---------------------------------------------------------------------------
        public mimenixAccessories Accessories
        {
            get { return m_oSingleFrameScans.Item(0).Accessories; }
        }

        //---------------------------------------------------------------------------
        public mimenixGantryUpRightPosition GantryUpRightPosition
        {
            get { return m_oSingleFrameScans.Item(0).GantryUpRightPosition; }
        }

        //---------------------------------------------------------------------------
        public mimenixGantryRotation GantryRotation
        {
            get { return m_oSingleFrameScans.Item(0).GantryRotation; }
        }


        //---------------------------------------------------------------------------
        public mimenixDetectorMeasPreset MeasPreset
        {
            // Without a preset, a time-unit measurement reports a Time preset. Everything else
            // goes through the normal mapping.
            get
            {
                var auxDosePreSel = m_oSingleFrameScans.Item(0).MeasPreset;
                switch(auxDosePreSel)
                {
                    // Example: no preset with unit mimenixTime gives Time; no preset with unit pC
                    // gives NoPreset.
                    case mimenixMeasPreset.mimenixNone:
                        {
                            return (m_oSingleFrameScans.Item(0).MeasUnit == mimenixMeasUnit.mimenixTime)
                                       ? mimenixDetectorMeasPreset.Time
                                       : mimenixDetectorMeasPreset.NoPreset;
                        }
                }

                // Every preset other than mimenixNone goes through the shared mapping.
                return DefinesToDetectorArray.GetDetectorMeasPreset(auxDosePreSel);
            }
        }

        //---------------------------------------------------------------------------
        mimenixDetectorElectrometer IDetectorArrayData.Electrometer
        {
            // The explicit interface members forward to the public properties, so both access
            // paths return the same value.
            get { return Electrometer; }
        }

        //---------------------------------------------------------------------------
        mimenixDetectorInclinometer IDetectorArrayData.Inclinometer
        {
            get { return Inclinometer; }
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorElectrometer Electrometer
        {
            get { return DefinesToDetectorArray.GetElectrometer(m_oSingleFrameScans.Item(0).Electrometer); }
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorInclinometer Inclinometer
        {
            // Derived from Accessories and ScanDevice, both of which come from the first scan.
            get { return DefinesToDetectorArray.GetInclinometerTypeNonDemo(Accessories, ScanDevice); }
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorDataTypes AvailableDataTypes
        {
            get
            {
                // Classifies by the first scan's raw unit, not by the constructor's dose type.
                switch(m_oSingleFrameScans.Item(0).MeasUnit)
                {
                    // The four units pC, eV, nC and nCpGy count as Absolute.
                    case mimenixMeasUnit.mimenix_pC:
                    case mimenixMeasUnit.mimenix_eV:
                    case mimenixMeasUnit.mimenix_nC:
                    case mimenixMeasUnit.mimenix_nCpGy:
                    {
                        return mimenixDetectorDataTypes.Absolute;
                    }
                    // These six units count as Relative.
                    case mimenixMeasUnit.mimenix_cGyPmin:
                    case mimenixMeasUnit.mimenix_rate:
                    case mimenixMeasUnit.mimenix_Gy:
                    case mimenixMeasUnit.mimenix_cGy:
                    case mimenixMeasUnit.mimenix_Gyps:
                    case mimenixMeasUnit.mimenixPdosePerTime:
                    {
                        return mimenixDetectorDataTypes.Relative;
                    }

                    default:
                        // Any other raw unit, for example mimenixTime, gives the enum default. The
                        // ProfilesData branch passes this result on as the collection's data type.
                        return default(mimenixDetectorDataTypes);
                }
            }
        }

        //---------------------------------------------------------------------------
        public mimenixLA48Orientation LA48Orientation
        {
			// Throws on every call. The Data branch passes eUndefined to the factory instead of
			// reading this property.
			get { throw new NotImplementedException(); }
		}

        //---------------------------------------------------------------------------
        public String ElectrometerSerialNumber
        {
            get { return m_oSingleFrameScans.Item(0).ElectrometerSN; }
        }

        //---------------------------------------------------------------------------
        public Single GantryAngle
        {
            // Read through the accelerator adapter, not from the first scan's Gantry field that
            // the ProfileData branch uses.
            get { return AcceleratorSettingsAndDataImmutable.GantryAngle; }
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorUnit MeasUnit
        {
            get
            {
                // Recomputed on each call. The constructor's unit switches and the LA48 check
                // depend on this mapping.
                return DefinesToDetectorArray.GetDetectorUnit(m_oSingleFrameScans.Item(0).MeasUnit);
            }
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorProfileDirections DataSubSet
        {
            // Cross, Dwc and fast movies report the first scan's direction. Slow movies report
            // All.
            get
            {
                // The choice follows MeasMode, which ScansHelper derives from the whole
                // collection.
                switch(MeasMode)
                {
                    case mimenixDetectorMeasMode.mimenixCross:
                        return m_oSingleFrameScans.Item(0).GetDetectorProfileType();

                    case mimenixDetectorMeasMode.mimenixDwc:
                        return m_oSingleFrameScans.Item(0).GetDetectorProfileType();

                    case mimenixDetectorMeasMode.mimenixMovie:
                        if(ScansHelper.GetIsFastMovie(m_oSingleFrameScans))
                        {
                            return m_oSingleFrameScans.Item(0).GetDetectorProfileType();
                        }
                        else
                        {
                            return mimenixDetectorProfileDirections.All;
                        }

                    // A single scan gives its own direction, and exactly four scans give the OR of
                    // all four directions. Any other count gives None.
                    default:
                        if(m_oSingleFrameScans.Count == 1)
                        {
                            // Example: one scan with direction X gives X.
                            return m_oSingleFrameScans.Item(0).GetDetectorProfileType();
                        }
                        if(m_oSingleFrameScans.Count == 4)
                        {
                            // Because this is a bitwise OR, two scans with the same direction add
                            // it only once to the result.
                            return (m_oSingleFrameScans.Item(0).GetDetectorProfileType() |
                                    m_oSingleFrameScans.Item(1).GetDetectorProfileType() | m_oSingleFrameScans.Item(2).GetDetectorProfileType() | m_oSingleFrameScans.Item(3).GetDetectorProfileType());
                        }

                        // Two, three, or five or more scans in a mode not listed above give None.
                        return mimenixDetectorProfileDirections.None;
                }
            }
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorMeasMode MeasMode
        {
            // Computed from the whole collection on each call; the constructor reads it several
            // times, including for the factory choice.
            get { return ScansHelper.GetDetectorMeasType(m_oSingleFrameScans); }
        }

        //---------------------------------------------------------------------------
        public Int32 MeasTickCount
        {
			// Always -1, because no tick count is kept for scan data.
			get { return -1; }
		}

        //---------------------------------------------------------------------------
        public Single IntervalTime
        {
            // Returns the value fixed in the constructor, either the caller's value or the derived
            // one.
            get { return m_fIntervalTime; }
        }

        //---------------------------------------------------------------------------
        public Single MeasDuration
        {
            // Absolute data uses the stored measuring time. Otherwise a time parsed from the group
            // name wins, and NaN from the parser means fall back to the stored time.
            get
            {
                // Absolute is decided from the collection by ScansHelper, so a dose type passed to
                // the three-argument constructor does not change this branch.
                if(ScansHelper.GetDetectorDoseType(m_oSingleFrameScans) == mimenixDetectorDataTypes.Absolute)
                {
                    return m_oSingleFrameScans.Item(0).MeasTime;
                }

                var fTimeFromGroupname = ScanHelper.GetTimeFromGroupname(m_oSingleFrameScans.Item(0).Groupname);
                // Example: if the parser finds 60 in the group name, 60 is returned; if it returns
                // NaN, the first scan's MeasTime is used.
                return Single.IsNaN(fTimeFromGroupname) ? m_oSingleFrameScans.Item(0).MeasTime : fTimeFromGroupname;
            }
        }

        //---------------------------------------------------------------------------
        public DateTime MeasDateTime
        {
            // Converts the first scan's stored date to a DateTime on each call.
            get { return m_oSingleFrameScans.Item(0).MeasDateTime.ToDateTime(); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsRotationUnitUsed
        {
            get { return m_oSingleFrameScans.Item(0).GetIsRotationUnitUsed(); }
        }

        //---------------------------------------------------------------------------
        public DataWasMeasWithInclinometer IsInclinometerUsed
        {
            get { return m_oSingleFrameScans.Item(0).GetIsInclinometerUsed(); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsMatrixDataAvailable
        {
			get
            {
                // Availability is delegated. When nothing was built this throws rather than
                // returning false.
                if(m_oDetectorArrayData != null)
                {
                    return m_oDetectorArrayData.IsMatrixDataAvailable;
                }
                
                throw new NotImplementedException("Matrix data is not provided by " + GetType().Name + " object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.");
			}
		}

        //---------------------------------------------------------------------------
        public eMeasModuleMeasMode MeasModuleMeasMode
        {
            get
            {
                // Derived from the first scan's Task and raw unit together.
                return ScanHelper.GetMeasModuleMeasMode(m_oSingleFrameScans.Item(0).Task, m_oSingleFrameScans.Item(0).MeasUnit);
            }
        }

        //---------------------------------------------------------------------------
        public Boolean IsStreamDataAvailable
        {
			// Always true after construction, since the constructor rejects empty collections.
			get { return m_oSingleFrameScans.Count > 0; }
		}

        //---------------------------------------------------------------------------
        public IList<int> DeactivatedChambers
        {
			get
            {
                // Parsed from the first scan. The constructor does not use this; it passes null or
                // an empty list to the factories.
                return MeasDataHelper.GetDeactivatedChambers(m_oSingleFrameScans.Item(0).DeactivatedChambers);
			}
		}

        //---------------------------------------------------------------------------
        public IStreamData GetStreamData()
        {
            if(m_oDetectorArrayData != null)
            {
                // Built data takes priority; RawData is used only when the constructor built
                // nothing.
                return m_oDetectorArrayData.GetStreamData();
            }

            // Without built data, the raw values of the scans are returned unchecked.
            return new RawData(m_oSingleFrameScans);
        }

        public IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType)
        {
            if(m_oDetectorArrayData != null)
            {
                // Built data takes priority, and the requested dose type is forwarded unchanged.
                return m_oDetectorArrayData.GetStreamData(p_eDoseType);
            }

            // Raw data is given out only when the unit matches the requested dose type: rate for
            // Relative, pC for Absolute.
            switch(p_eDoseType)
            {
                case mimenixDetectorDataTypes.Relative:
                    // Example: Relative with raw unit mimenix_rate returns RawData; Relative with
                    // pC throws the exception below.
                    if(m_oSingleFrameScans.Item(0).MeasUnit == mimenixMeasUnit.mimenix_rate)
                    {
                        return new RawData(m_oSingleFrameScans);
                    }

                    throw new Exception("Can not get raw data. Meas unit is expected to be " + mimenixMeasUnit.mimenix_rate + " but was " + m_oSingleFrameScans.Item(0).MeasUnit + " detected.");
                case mimenixDetectorDataTypes.Absolute:
                    // Absolute requires pC; nC or any other unit throws.
                    if(m_oSingleFrameScans.Item(0).MeasUnit == mimenixMeasUnit.mimenix_pC)
                    {
                        return new RawData(m_oSingleFrameScans);
                    }

                    throw new Exception("Can not get raw data. Meas unit is expected to be " + mimenixMeasUnit.mimenix_pC + " but was " + m_oSingleFrameScans.Item(0).MeasUnit + " detected.");
                default:
                    // Any other dose type, such as Demo or the default, is refused even when a
                    // unit would match.
                    throw new Exception("Can not get raw data. Unexpected dose type " + p_eDoseType + " detected.");
            }
        }

        //---------------------------------------------------------------------------
        public IMatrixData GetMatrixData()
        {
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetMatrixData();
            }

            // When nothing was built, both matrix getters throw a plain Exception that names the
            // detector.
            throw new Exception("Matrix data for detector " + DetectorKey + " is not provided by " + GetType().Name + " object.");
        }

        //---------------------------------------------------------------------------
        public IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType)
        {
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetMatrixData(p_eDoseType);
            }

            throw new Exception("Matrix data of meas value type " + p_eDoseType + " for detector " + DetectorKey + " is not provided by " + GetType().Name + " object.");
        }

        //---------------------------------------------------------------------------
        public IProfilesData GetProfilesData()
        {
            // The profiles getters forward when data was built; the two-argument overload throws
            // NotImplementedException instead of Exception.
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetProfilesData();
            }

            throw new Exception("Profiles data for detector " + DetectorKey + " is not provided by " + GetType().Name + " object.");
        }

        //---------------------------------------------------------------------------
        public IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType)
        {
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetProfilesData(p_eDoseType);
            }

            throw new Exception("Profiles data of meas value type " + p_eDoseType + " for detector " + DetectorKey + " is not provided by " + GetType().Name + " object.");
        }

        //---------------------------------------------------------------------------
        public IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetProfilesData(p_eDoseType, p_eProfilesType);
            }

            throw new NotImplementedException("Profiles are not provided by " + GetType().Name + " object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.");
        }

        //---------------------------------------------------------------------------
        public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, Single p_fOffset)
		{
            // Unlike the three-argument overload, this one throws a plain Exception when nothing
            // was built.
            if(m_oDetectorArrayData != null)
            {
                return m_oDetectorArrayData.GetProfileData(p_eProfileType, p_fOffset);
            }
            throw new Exception("Profile are not provided by " + GetType().Name + " object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.");
		}

	    #endregion

        //---------------------------------------------------------------------------
        public Boolean IsRUCorrected
        {
            // This flag and the next come from the first scan alone.
            get { return m_oSingleFrameScans.Item(0).GetIsRUCorrected(); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsLa48LinearityCorrected
        {
            get { return m_oSingleFrameScans.Item(0).GetIsLa48LinearityCorrected(); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsMovie
        {
            // The movie and fast-mode flags below are recomputed from the whole collection on each
            // call.
            get { return ScansHelper.GetIsMovie(m_oSingleFrameScans); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsFastMovie
        {
            get { return ScansHelper.GetIsFastMovie(m_oSingleFrameScans); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsFastMode
        {
            get { return ScansHelper.GetIsFastMode(m_oSingleFrameScans); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsTriggerMode
        {
            get { return m_oSingleFrameScans.Item(0).GetIsTriggerMode(); }
        }

        //---------------------------------------------------------------------------
        public Boolean IsSmoothed
        {
            get
            {
                // The cast assumes the library returns Correction as a short array.
                var aCorr = (short[]) m_oSingleFrameScans.Item(0).Correction;

                // True when at least one entry equals the Smoothed code; an empty array gives
                // false.
                return aCorr.Any(p_oCorrVal => p_oCorrVal == (int) mimenixCorrections.mimenixCorrections_Smoothed);
            }
        }

        //---------------------------------------------------------------------------
        public Version ProductVersion
        {
            // Set once in the constructor from the parsed program name.
            get; private set;
        }

        //---------------------------------------------------------------------------
        public String ProgramName
        {
            get; private set;
        }

        //---------------------------------------------------------------------------
        public String InterpolatedIntervals
        {
            get
            {
                // Returns String.Empty when MIMENIXSystem is empty.
                return m_oSingleFrameScans.Item(0).MIMENIXSystem.Length > 0 ? m_oSingleFrameScans.Item(0).MIMENIXSystem : String.Empty;
            }
        }

        //---------------------------------------------------------------------------
        public IAcceleratorImmutable AcceleratorSettingsAndDataImmutable
        {
            // Set once in the constructor before the factory switch, which reads GantryAngle
            // through it.
            get; private set;
        }

        //---------------------------------------------------------------------------
        public ICorrectionsImmutable2 CorrectionsExtImmutable
        {
            // Set once in the constructor; the Data branch reads its Flags.
            get; private set;
        }

        //---------------------------------------------------------------------------
        public mimenixDetectorDataTypes DataType
        {
            // Returns the constructor's dose type, which can differ from AvailableDataTypes and
            // from the type ScansHelper derives for MeasDuration.
            get { return m_eDoseType; }
        }

        //---------------------------------------------------------------------------
        public IPTWScans SingleFrameScans
        {
            get { return m_oSingleFrameScans; }
        }

        //---------------------------------------------------------------------------
        public IList<IPTWScan> ScanList
        {
            get { return m_oSingleScanList; }
        }

        //---------------------------------------------------------------------------
        private static Boolean IsMeasTimeEqual(IPTWScans p_oScans)
        {
            // Compares each scan's MeasTime with the first, starting at index 0, which compares
            // with itself. Example: times 10, 10, 12 return false at i = 2.
            for(var i = 0; i < p_oScans.Count; i++)
            {
                if(!CompareTools.IsEqual(p_oScans.Item(0).MeasTime, p_oScans.Item(i).MeasTime))
                {
                    return false;
                }
            }

            // Reached only when every scan matched the first; a single-scan collection returns
            // true.
            return true;
        }

        //---------------------------------------------------------------------------
        public Double ScanDepthMm
        {
            get { return m_oSingleFrameScans.Item(0).GetScanDepthMm(); }
        }

        //---------------------------------------------------------------------------
        public String CalibrationFileName
        {
            get { return m_oSingleFrameScans.Item(0).CalibrationFile; }
        }
    }
}
