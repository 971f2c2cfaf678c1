// Stand-in for the maker's detector-array framework MIMENIX.Device.DetectorArray, which cannot be
// had: its enums. Where the project names one value twice, the names are aliases.
using System;

namespace MIMENIX.Device.DetectorArray
{
    public enum mimenixDetectorDataTypes
    {
        mimenixDetectorData_NotDefined = 0,
        mimenixDetectorData_Dose = 1,
        mimenixDetectorDataTypes_INT = mimenixDetectorData_Dose,
        Absolute = mimenixDetectorData_Dose,
        mimenixDetectorData_DoseRate = 2,
        mimenixDetectorDataTypes_AVG = mimenixDetectorData_DoseRate,
        Relative = mimenixDetectorData_DoseRate,
        Demo = 3,
    }

    public enum mimenixDetectorKey
    {
        Unknown = 0,
        MimenixDetectorKey_729 = 1,
        LA48 = 2,
    }

    public enum mimenixDetectorMeasMode
    {
        None = 0,
        mimenixCross = 1,
        mimenixDwc = 2,
        mimenixMovie = 3,
        Data = 4,
        mimenixDetectorMeasMode_RELMOVE = 5,
    }

    public enum mimenixDetectorMeasPreset
    {
        NoPreset = 0,
        Time = 1,
        Dose = 2,
        IntegralDose = 3,
    }

    [Flags]
    public enum mimenixDetectorProfileDirections
    {
        None = 0,
        Crossplane = 1,
        Inplane = 2,
        PositiveDiagonal = 4,
        NegativeDiagonal = 8,
        All = Crossplane | Inplane | PositiveDiagonal | NegativeDiagonal,
    }

    public enum mimenixDetectorUnit
    {
        mimenixDetectorUnit_DEFAULT = 0,
        Rate,
        TIME,
        Charge,
        NORMMcGy,
        mimenixDetectorUnit_Dose,
        mimenixDetectorUnit_MeasValueBuf,
        mimenixDetectorUnit_MSV,
        mimenixDetectorUnit_PULSE,
        mimenixDetectorUnit_TRIGG,
        mimenixDetectorUnit_GOY,
    }

    public enum mimenixFactoryMemberToUse
    {
        ProfileData,
        ProfilesData,
        Data,
    }

    public enum mimenixLA48Orientation
    {
        eUndefined = 0,
    }

    public enum mimenixDetectorElectrometer
    {
        None = 0,
        Internal = 1,
    }

    public enum mimenixDetectorInclinometer
    {
        None = 0,
        Inclinometer = 1,
    }

    public enum mimenixDetectorProfilesType
    {
        Frames = 0,
    }
}
