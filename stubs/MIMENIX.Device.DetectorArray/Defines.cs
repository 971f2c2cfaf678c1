// Stand-in for the maker's detector-array framework MIMENIX.Device.DetectorArray, which cannot be
// had: the mappings between the type library's enums and the detector-array enums.
using System.Collections.Generic;
using System.Linq;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray
{
    public static class DefinesToDetectorArray
    {
        /// <summary>
        /// The scans-file units and the detector units they stand for; a unit named twice maps
        /// back to its first entry.
        /// </summary>
        internal static readonly KeyValuePair<mimenixMeasUnit, mimenixDetectorUnit>[] Units =
        {
            Pair(mimenixMeasUnit.mimenix_rate, mimenixDetectorUnit.Rate),
            Pair(mimenixMeasUnit.mimenixTime, mimenixDetectorUnit.TIME),
            Pair(mimenixMeasUnit.mimenix_pC, mimenixDetectorUnit.Charge),
            Pair(mimenixMeasUnit.mimenix_nC, mimenixDetectorUnit.Charge),
            Pair(mimenixMeasUnit.mimenixPdosePerTime, mimenixDetectorUnit.NORMMcGy),
            Pair(mimenixMeasUnit.mimenix_cGy, mimenixDetectorUnit.mimenixDetectorUnit_Dose),
            Pair(mimenixMeasUnit.mimenix_Gy, mimenixDetectorUnit.mimenixDetectorUnit_Dose),
            Pair(mimenixMeasUnit.mimenix_cGyPmin, mimenixDetectorUnit.mimenixDetectorUnit_MeasValueBuf),
            Pair(mimenixMeasUnit.mimenix_Gyps, mimenixDetectorUnit.mimenixDetectorUnit_MeasValueBuf),
            Pair(mimenixMeasUnit.mimenixMeasUnitMSV, mimenixDetectorUnit.mimenixDetectorUnit_MSV),
            Pair(mimenixMeasUnit.mimenixMeasUnitPulses, mimenixDetectorUnit.mimenixDetectorUnit_PULSE),
            Pair(mimenixMeasUnit.mimenixMeasUnitTriggers, mimenixDetectorUnit.mimenixDetectorUnit_TRIGG),
            Pair(mimenixMeasUnit.mimenixMeasUnitGomG, mimenixDetectorUnit.mimenixDetectorUnit_GOY),
        };

        private static KeyValuePair<mimenixMeasUnit, mimenixDetectorUnit> Pair(mimenixMeasUnit p_eFrom, mimenixDetectorUnit p_eTo) =>
            new KeyValuePair<mimenixMeasUnit, mimenixDetectorUnit>(p_eFrom, p_eTo);

        public static mimenixDetectorUnit GetDetectorUnit(mimenixMeasUnit p_eUnit) =>
            Units.Where(p => p.Key == p_eUnit).Select(p => p.Value).FirstOrDefault();

        public static mimenixDetectorKey GetDetectorKey(mimenixDetector p_eDetector)
        {
            switch (p_eDetector)
            {
                case mimenixDetector.mimenixDetector_729: return mimenixDetectorKey.MimenixDetectorKey_729;
                case mimenixDetector.mimenix_LA48: return mimenixDetectorKey.LA48;
                default: return mimenixDetectorKey.Unknown;
            }
        }

        public static mimenixDetectorMeasPreset GetDetectorMeasPreset(mimenixMeasPreset p_ePreset)
        {
            switch (p_ePreset)
            {
                case mimenixMeasPreset.mimenixMeasPreset_TIME: return mimenixDetectorMeasPreset.Time;
                case mimenixMeasPreset.mimenixMeasPreset_DOSE: return mimenixDetectorMeasPreset.Dose;
                case mimenixMeasPreset.mimenixMeasPreset_INT_DOSE: return mimenixDetectorMeasPreset.IntegralDose;
                default: return mimenixDetectorMeasPreset.NoPreset;
            }
        }

        public static mimenixDetectorElectrometer GetElectrometer(mimenixElectrometer p_eElectrometer)
        {
            switch (p_eElectrometer)
            {
                case mimenixElectrometer.mimenixElectrometer_Internal: return mimenixDetectorElectrometer.Internal;
                default: return mimenixDetectorElectrometer.None;
            }
        }

        /// <summary>
        /// An inclinometer among the accessories counts, except on a demo device.
        /// </summary>
        public static mimenixDetectorInclinometer GetInclinometerTypeNonDemo(mimenixAccessories p_eAccessories, mimenixScanDevice p_eScanDevice)
        {
            return p_eScanDevice != mimenixScanDevice.mimenixScanDevice_Demo && p_eAccessories.HasFlag(mimenixAccessories.mimenixAccessories_Inclinometer)
                ? mimenixDetectorInclinometer.Inclinometer
                : mimenixDetectorInclinometer.None;
        }
    }

    public static class DetectorArrayToDefines
    {
        public static mimenixMeasUnit GetMeasUnit(mimenixDetectorUnit p_eUnit) =>
            DefinesToDetectorArray.Units.Where(p => p.Value == p_eUnit).Select(p => p.Key).FirstOrDefault();

        /// <summary>
        /// Time is preset by time, units of dose, charge and pulses by dose.
        /// </summary>
        public static mimenixMeasPreset GetMeasPreset(mimenixDetectorUnit p_eUnit)
        {
            switch (p_eUnit)
            {
                case mimenixDetectorUnit.TIME:
                    return mimenixMeasPreset.mimenixMeasPreset_TIME;
                case mimenixDetectorUnit.Charge:
                case mimenixDetectorUnit.mimenixDetectorUnit_Dose:
                case mimenixDetectorUnit.mimenixDetectorUnit_GOY:
                case mimenixDetectorUnit.mimenixDetectorUnit_PULSE:
                case mimenixDetectorUnit.mimenixDetectorUnit_TRIGG:
                    return mimenixMeasPreset.mimenixMeasPreset_DOSE;
                default:
                    return mimenixMeasPreset.mimenixNone;
            }
        }
    }
}
