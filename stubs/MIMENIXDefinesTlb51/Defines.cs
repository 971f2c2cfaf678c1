// Stand-in for the maker's COM type library MIMENIXDefinesTlb51, which cannot be had: the enums
// and members that the project names, with numbers of this stand-in's own.
using System;

namespace MIMENIXDefinesTlb51
{
    public enum mimenixModality
    {
        mimenixModality_Unknown = 0,
        mimenixModality_Photons = 1,
    }

    public enum mimenixFilter
    {
        mimenixFilter_None = 0,
    }

    public enum mimenixDetector
    {
        mimenixDetector_Unknown = 0,
        mimenixDetector_729 = 1,
        mimenix_LA48 = 2,
    }

    public enum mimenixMeasUnit
    {
        mimenixMeasUnit_none = 0,
        mimenix_rate,
        mimenixTime,
        mimenix_pC,
        mimenix_nC,
        mimenix_eV,
        mimenix_nCpGy,
        mimenix_Gy,
        mimenix_cGy,
        mimenix_Gyps,
        mimenix_cGyPmin,
        mimenixPdosePerTime,
        mimenixMeasUnitMSV,
        mimenixMeasUnitPulses,
        mimenixMeasUnitTriggers,
        mimenixMeasUnitGomG,
        mimenixMeasUnit_C,
        mimenixMeasUnit_Rd,
        mimenixMeasUnit_MeasValue,
        mimenixMeasUnit_Ak,
        mimenixMeasUnit_Activity,
        mimenixMeasUnit_PSU,
        mimenixMeasUnit_SuperSkinType,
        mimenixMeasUnit_pC_s,
        mimenixMeasUnit_MU,
        mimenixMeasUnit_Nc = mimenix_nC,
        mimenixMeasUnit_GyPerSecond = mimenix_Gyps,
    }

    public enum mimenixMeasMode
    {
        mimenixMeasMode_none = 0,
        mimenixMeasMode_dose = 1,
        mimenixMeasMode_Rate = 2,
    }

    public enum mimenixMeasPreset
    {
        mimenixNone = 0,
        mimenixMeasPreset_TIME = 1,
        mimenixMeasPreset_DOSE = 2,
        mimenixMeasPreset_INT_DOSE = 3,
    }

    public enum mimenixCorrections : short
    {
        mimenixCorrections_CROSS = 1,
        mimenixCorrections_RTP = 2,
        mimenixCorrections_DENS = 3,
        mimenixCorrections_FACTOR = 4,
        mimenixCorrections_ENERGY = 5,
        mimenixCorrections_Smoothed = 6,
        Merged = 7,
        Interpolated = 8,
        mimenixCorrections_RU = 9,
        mimenixCorrections_LA48Linearity = 10,
    }

    public enum mimenixFileMode
    {
        mimenixFileMode_Normal = 0,
    }

    public enum mimenixGantryRotation
    {
        mimenixGantryRotation_CW = 0,
    }

    public enum mimenixGantryUpRightPosition
    {
        mimenixGantryUpRightPosition_Up = 0,
    }

    public enum mimenixScanDevice
    {
        mimenixScanDevice_None = 0,
        mimenixScanDevice_Demo = 2,
    }

    [Flags]
    public enum mimenixAccessories
    {
        mimenixAccessories_None = 0,
        mimenixAccessories_Inclinometer = 1,
        mimenixAccessories_RotationUnit = 2,
    }

    public enum mimenixElectrometer
    {
        mimenixElectrometer_None = 0,
        mimenixElectrometer_Internal = 1,
    }

    /// <summary>
    /// The kind of curve a scan holds.
    /// </summary>
    public enum mimenixScanCurveType
    {
        mimenixScanCurve_Undefined = 0,
        mimenixScanCurve_Crossplane = 1,
        mimenixScanCurve_Inplane = 2,
        mimenixScanCurve_PositiveDiagonal = 3,
        mimenixScanCurve_NegativeDiagonal = 4,
    }
}
