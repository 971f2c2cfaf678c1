/*
 * Maps a scan measurement unit back to a detector-array unit: MSV and GOY map directly, while
 * Pulses maps to TRIGG and Triggers maps to PULSE.
 */
using MIMENIX.Device.DetectorArray;
using MIMENIXDefinesTlb51;

#region Usings
#endregion
namespace MIMENIX.Scans.Adapter
{
    public static class Defines
    {
        #region Methods

        public static mimenixDetectorUnit GetDeviceUnit(mimenixMeasUnit p_eUnit)
        {
            switch (p_eUnit)
            {
                case mimenixMeasUnit.mimenixMeasUnitMSV:
                    return mimenixDetectorUnit.mimenixDetectorUnit_MSV;
                case mimenixMeasUnit.mimenixMeasUnitPulses:
                    return mimenixDetectorUnit.mimenixDetectorUnit_TRIGG;
                case mimenixMeasUnit.mimenixMeasUnitTriggers:
                    return mimenixDetectorUnit.mimenixDetectorUnit_PULSE;
                case mimenixMeasUnit.mimenixMeasUnitGomG:
                    return mimenixDetectorUnit.mimenixDetectorUnit_GOY;
                // Any unit not listed yields DEFAULT instead of throwing.
                default:
                    return mimenixDetectorUnit.mimenixDetectorUnit_DEFAULT;
            }
        }

        #endregion
    }
}
