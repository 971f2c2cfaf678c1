/*
 * Translates between detector-array units and the measurement definitions used for scan data.
 * GetMeasUnit and GetMeasPreset take the generic mapping from DetectorArrayToDefines and then
 * adjust it for trigger measurements. GetMeasTime picks which timing value belongs to a profile
 * point. All methods are static and share no state.
 */
using MIMENIX.Device.DetectorArray;
using MIMENIX.Framework;
using MIMENIXDefinesTlb51;

#region Usings


#endregion

namespace MIMENIX.Scans.Adapter
{
    public class Conversion
    {
        #region Methods

        /// <summary>
        /// For trigger measurements a mapped Triggers unit is reported as Pulses; any other result
        /// passes through unchanged.
        /// </summary>
        public static mimenixMeasUnit GetMeasUnit(mimenixDetectorUnit p_eUnit, bool p_bIsTrigger)
        {
            
            var eResult = DetectorArrayToDefines.GetMeasUnit(p_eUnit);
            
            if (eResult == mimenixMeasUnit.mimenixMeasUnitTriggers && p_bIsTrigger)
            {
                return mimenixMeasUnit.mimenixMeasUnitPulses;
            }
            else
            {
                return eResult; 
            }

        }

        public static float GetMeasTime(mimenixDetectorMeasMode p_eMeasMode, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorUnit p_eMeasUnit, float p_fIntervalTime, float p_fMeasTime, int p_iProfileIndex)
        {

            // Relative-move scans place point i at i times the interval, regardless of unit; for
            // example, index 4 with interval 0.25 gives 1.0.
            switch (p_eMeasMode)
            {
                case mimenixDetectorMeasMode.mimenixDetectorMeasMode_RELMOVE:
                    return p_iProfileIndex * p_fIntervalTime;
            }

            // Otherwise the unit decides: pulse and trigger units use the interval time, MSV the
            // measurement time, and GOY depends on the dose type; every other unit or dose type
            // falls through to 0.
            switch (p_eMeasUnit)
            {
                case mimenixDetectorUnit.mimenixDetectorUnit_MSV:
                    return p_fMeasTime;

                case mimenixDetectorUnit.mimenixDetectorUnit_PULSE:
                case mimenixDetectorUnit.mimenixDetectorUnit_TRIGG:
                    return p_fIntervalTime;

                case mimenixDetectorUnit.mimenixDetectorUnit_GOY:
                    switch (p_eDoseType)
                    {
                        case mimenixDetectorDataTypes.mimenixDetectorDataTypes_INT:
                            return p_fIntervalTime;
                        case mimenixDetectorDataTypes.mimenixDetectorDataTypes_AVG:
                            return p_fMeasTime;
                    }
                    break;
            }
            return 0;
        }

        public static mimenixMeasPreset GetMeasPreset(mimenixDetectorUnit p_oDeviceUnit, bool p_bIsTriggerMeasurement)
        {
            var eResult = DetectorArrayToDefines.GetMeasPreset(p_oDeviceUnit);

            // A dose preset becomes an integral-dose preset only when the measurement is trigger
            // based.
            if (eResult == mimenixMeasPreset.mimenixMeasPreset_DOSE && p_bIsTriggerMeasurement)
            {
                return mimenixMeasPreset.mimenixMeasPreset_INT_DOSE;
            }
            else
            {
                return eResult;
            }
        }

        #endregion
    }
}
