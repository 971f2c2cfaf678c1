/*
 * Represents a measuring device by name, type number and serial number, with equality controlled
 * by a flag fixed at construction. When the flag is set, two devices match only if all three
 * strings match; otherwise the name alone decides. GetHashCode makes the same choice, so the hash
 * agrees with Equals. ToString builds a display text from the parts that are not blank.
 */
using System;
using System.Text;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    public class MeasuringDevice
    {
        /// <summary>
        /// Set once in the constructor; both Equals overloads and GetHashCode read this instance's
        /// flag, not the other object's.
        /// </summary>
        private readonly bool m_bUseTypeAndSerialNumber;
        public MeasuringDevice(string p_strMeasuringDevice, string p_strTypeNumber = "", string p_strSerialNumber = "", bool p_bUseTypeAndSerialNumber = false)
        {
            Device = p_strMeasuringDevice;
            TypeNumber = p_strTypeNumber;
            SerialNumber = p_strSerialNumber;
            m_bUseTypeAndSerialNumber = p_bUseTypeAndSerialNumber;
        }

        /// <summary>
        /// Name of the measuring device
        /// </summary>
        public string Device { get; }

        /// <summary>
        /// Type number of the measuring device
        /// </summary>
        public string TypeNumber { get; }

        /// <summary>
        /// Serial number of the measuring device
        /// </summary>
        public string SerialNumber { get; }

        public override bool Equals(Object p_oObj)
        {
            // Any object that is not a MeasuringDevice, including null, compares unequal.
            if (!(p_oObj is MeasuringDevice oMeasuringDevice))
            {
                return false;
            }

            return m_bUseTypeAndSerialNumber 
                ? Device == oMeasuringDevice.Device && SerialNumber == oMeasuringDevice.SerialNumber && TypeNumber == oMeasuringDevice.TypeNumber 
                : Device == oMeasuringDevice.Device;
        }

        public bool Equals(MeasuringDevice p_oObj)
        {
            if (p_oObj == null)
            {
                return false;
            }

            return m_bUseTypeAndSerialNumber
                ? Device == p_oObj.Device && SerialNumber == p_oObj.SerialNumber && TypeNumber == p_oObj.TypeNumber
                : Device == p_oObj.Device;
        }

        public override int GetHashCode()
        {
            // Combines the three string hashes with XOR when all three fields count, otherwise
            // uses only the name's hash, matching the comparison in Equals.
            return m_bUseTypeAndSerialNumber ? (Device.GetHashCode() ^ SerialNumber.GetHashCode() ^ TypeNumber.GetHashCode()) : Device.GetHashCode();
        }

        public override string ToString()
        {
            // Example: name "Chamber", type "T1" and serial "42" give "Chamber T1 (SN: 42)"; with
            // a blank type and serial the result is just "Chamber".
            StringBuilder oStrBldr = new StringBuilder();
            oStrBldr.Append(Device);
            if (!string.IsNullOrWhiteSpace(TypeNumber))
            {
                oStrBldr.Append(" ");
                oStrBldr.Append(TypeNumber);
            }

            if (!string.IsNullOrWhiteSpace(SerialNumber))
            {
                oStrBldr.Append(" (SN: ");
                oStrBldr.Append(SerialNumber);
                oStrBldr.Append(")");
            }
            return oStrBldr.ToString();
        }
    }
}
