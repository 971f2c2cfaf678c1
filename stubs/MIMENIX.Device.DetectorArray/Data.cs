// Stand-in for the maker's detector-array framework MIMENIX.Device.DetectorArray, which cannot be
// had: the data interfaces with the members the project calls, and data classes and a factory
// that hold and hand back what they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MIMENIX.Device.DetectorArray
{
    public interface IDataInfo
    {
    }

    public interface IMatrixData
    {
    }

    public interface IPointData
    {
        float Position { get; }
        float Value { get; }
        int ChamberNumber { get; }
    }

    public interface IProfileData
    {
        mimenixDetectorProfileDirections Direction { get; }
        IList<IPointData> Points { get; }
    }

    public interface IProfilesData
    {
        IList<IProfileData> Profiles { get; }
    }

    public interface IStreamData : IEnumerable<float>
    {
        float[] GetValues();
    }

    public interface IDetectorArrayData
    {
        mimenixDetectorElectrometer Electrometer { get; }
        mimenixDetectorInclinometer Inclinometer { get; }
        bool IsMatrixDataAvailable { get; }
        IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset);
        IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType);
        IStreamData GetStreamData();
        IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType);
        IMatrixData GetMatrixData();
        IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType);
        IProfilesData GetProfilesData();
        IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType);
        IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType);
    }

    public class PointData : IPointData
    {
        public PointData(float p_fPosition, float p_fValue, int p_iChamberNumber, bool p_bIsMeasured)
        {
            Position = p_fPosition;
            Value = p_fValue;
            ChamberNumber = p_iChamberNumber;
            IsMeasured = p_bIsMeasured;
        }

        public float Position { get; }
        public float Value { get; }
        public int ChamberNumber { get; }
        public bool IsMeasured { get; }
    }

    public static class DetectorArrayDataFactory
    {
        /// <summary>
        /// A movie becomes a series of profiles, a single profile scan a profile, and everything
        /// else stream data.
        /// </summary>
        public static mimenixFactoryMemberToUse GetFactoryMemberToUse(mimenixDetectorMeasMode p_eMeasMode, int p_iScanCount, bool p_bIsLa48)
        {
            if (p_eMeasMode == mimenixDetectorMeasMode.mimenixMovie)
                return mimenixFactoryMemberToUse.ProfilesData;
            if (p_iScanCount == 1 && (p_eMeasMode == mimenixDetectorMeasMode.mimenixCross || p_eMeasMode == mimenixDetectorMeasMode.mimenixDwc))
                return mimenixFactoryMemberToUse.ProfileData;
            return mimenixFactoryMemberToUse.Data;
        }

        public static IDetectorArrayData CreateFromProfile(mimenixDetectorKey p_eDetectorKey, IProfileData p_oXProfile, IProfileData p_oYProfile,
            IList<int> p_oDeactivatedChambers, float p_fMeasDuration, DateTime p_oMeasDateTime, int p_iTickCount, float p_fIntervalTime,
            float p_fGantryAngle, mimenixDetectorProfileDirections p_eDirection, mimenixDetectorMeasMode p_eMeasMode,
            mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorElectrometer p_eElectrometer)
        {
            return new DetectorArrayData { Profiles = new[] { p_oXProfile, p_oYProfile }.Where(p => p != null).ToList(), Electrometer = p_eElectrometer };
        }

        public static IDetectorArrayData CreateFromMovieProfiles(IProfilesData p_oProfiles, IList<int> p_oDeactivatedChambers, float p_fMeasDuration,
            DateTime p_oMeasDateTime, int p_iTickCount, float p_fIntervalTime, float p_fGantryAngle,
            mimenixDetectorInclinometer p_eInclinometer, mimenixDetectorElectrometer p_eElectrometer)
        {
            return new DetectorArrayData { Movie = p_oProfiles, Inclinometer = p_eInclinometer, Electrometer = p_eElectrometer };
        }

        public static IDetectorArrayData Create(mimenixDetectorKey p_eDetectorKey, float[] p_afDoseData, float[] p_afRateData, float[] p_afMatrixData,
            IList<int> p_oDeactivatedChambers, float p_fMeasDuration, DateTime p_oMeasDateTime, int p_iTickCount, float p_fIntervalTime,
            float p_fGantryAngle, mimenixDetectorProfileDirections p_eDirection, mimenixDetectorMeasMode p_eMeasMode,
            mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorInclinometer p_eInclinometer, mimenixLA48Orientation p_eOrientation,
            mimenixDetectorElectrometer p_eElectrometer)
        {
            var l_oStreams = new List<StreamData>();
            if (p_afDoseData != null)
                l_oStreams.Add(new StreamData(p_afDoseData, mimenixDetectorDataTypes.mimenixDetectorData_Dose));
            if (p_afRateData != null)
                l_oStreams.Add(new StreamData(p_afRateData, mimenixDetectorDataTypes.mimenixDetectorData_DoseRate));
            return new DetectorArrayData { Streams = l_oStreams, Inclinometer = p_eInclinometer, Electrometer = p_eElectrometer };
        }

        private sealed class DetectorArrayData : IDetectorArrayData
        {
            public IList<IProfileData> Profiles = new List<IProfileData>();
            public IProfilesData Movie;
            public IList<StreamData> Streams = new List<StreamData>();

            public mimenixDetectorElectrometer Electrometer { get; set; }
            public mimenixDetectorInclinometer Inclinometer { get; set; }
            public bool IsMatrixDataAvailable => false;

            public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset) =>
                (Movie?.Profiles ?? Profiles).FirstOrDefault(p => p.Direction == p_eProfileType);

            public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType) =>
                (Movie?.Profiles ?? Profiles).OfType<Mutable.Profile.ProfileData>().FirstOrDefault(p => p.Direction == p_eProfileType && p.DataType == p_eDoseType);

            public IStreamData GetStreamData() => Streams.FirstOrDefault();
            public IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType) => Streams.FirstOrDefault(s => s.DataType == p_eDoseType);
            public IMatrixData GetMatrixData() => throw new NotSupportedException("No matrix data.");
            public IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType) => throw new NotSupportedException("No matrix data.");
            public IProfilesData GetProfilesData() => Movie;
            public IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType) => Movie;
            public IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType) => Movie;
        }

        private sealed class StreamData : IStreamData
        {
            private readonly float[] m_afValues;

            public StreamData(float[] p_afValues, mimenixDetectorDataTypes p_eDataType)
            {
                m_afValues = p_afValues;
                DataType = p_eDataType;
            }

            public mimenixDetectorDataTypes DataType { get; }
            public float[] GetValues() => m_afValues;
            public IEnumerator<float> GetEnumerator() => ((IEnumerable<float>)m_afValues).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}

namespace MIMENIX.Device.DetectorArray.Mutable
{
    public class ProfilesData : IProfilesData
    {
        public mimenixDetectorKey DetectorKey { get; set; }
        public mimenixDetectorDataTypes DataType { get; set; }
        public mimenixDetectorMeasMode MeasMode { get; set; }
        public mimenixDetectorUnit Unit { get; set; }
        public IList<IProfileData> Profiles { get; } = new List<IProfileData>();

        public void AddProfile(IProfileData p_oProfile) => Profiles.Add(p_oProfile);
    }
}

namespace MIMENIX.Device.DetectorArray.Mutable.Profile
{
    /// <summary>
    /// A profile of points; of the settings it is made with, the direction and data type are kept.
    /// </summary>
    public class ProfileData : IProfileData
    {
        public ProfileData(mimenixDetectorKey p_eDetectorKey, mimenixDetectorMeasMode p_eMeasMode, mimenixDetectorMeasPreset p_eMeasPreset,
            mimenixDetectorDataTypes p_eDataType, mimenixDetectorProfileDirections p_eDirection, float p_fOffset)
        {
            Direction = p_eDirection;
            DataType = p_eDataType;
        }

        public mimenixDetectorProfileDirections Direction { get; }
        public mimenixDetectorDataTypes DataType { get; }
        public IList<IPointData> Points { get; } = new List<IPointData>();

        public void AddPoint(IPointData p_oPoint) => Points.Add(p_oPoint);
    }
}
