// Stand-in for the maker's MIMENIX.Framework library, which cannot be had: the corrections of a
// measurement, each value valid once it is set to a positive number.
using System.Collections.Generic;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Framework.Corrections
{
    public class Corrections2 : ICorrections2
    {
        public Corrections2(ConstructMode p_eMode)
        {
        }

        public List<mimenixCorrections> Flags { get; } = new List<mimenixCorrections>();
        public float CrossCalibration { get; private set; } = 1.0f;
        public float Temperature { get; private set; }
        public float Pressure { get; private set; }
        public float ReferenceTemperature { get; private set; }
        public float KUser { get; private set; } = 1.0f;
        public bool IsKUserValid => KUser > 0;
        public float Energy { get; private set; } = 1.0f;
        public bool IsEnergyValid => Energy > 0;

        public void SetCrossCalibration(float p_fValue) => CrossCalibration = p_fValue;
        public void SetTemperature(float p_fValue) => Temperature = p_fValue;
        public void SetPressure(float p_fValue) => Pressure = p_fValue;
        public void SetKUser(float p_fValue) => KUser = p_fValue;
        public void SetReferenceTemperature(float p_fValue) => ReferenceTemperature = p_fValue;
        public void SetEnergy(float p_fValue) => Energy = p_fValue;
    }
}
