// Stand-in for the maker's interface library MIMENIX.Interfaces, which cannot be had: the
// interfaces of corrections and accelerator settings with the members the project calls.
using System.Collections.Generic;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{
    public enum ConstructMode
    {
        mimenixConstructCopy = 1,
    }

    /// <summary>
    /// A settings object that can write itself to the program's configuration.
    /// </summary>
    public interface IImmutable<T>
    {
        void SaveToConfiguration();
    }

    public interface ICorrectionsImmutable2
    {
        List<mimenixCorrections> Flags { get; }
        float CrossCalibration { get; }
        float Temperature { get; }
        float Pressure { get; }
        float ReferenceTemperature { get; }
        float KUser { get; }
        bool IsKUserValid { get; }
        float Energy { get; }
        bool IsEnergyValid { get; }
    }

    public interface ICorrections2 : ICorrectionsImmutable2
    {
        void SetCrossCalibration(float p_fValue);
        void SetTemperature(float p_fValue);
        void SetPressure(float p_fValue);
        void SetKUser(float p_fValue);
        void SetReferenceTemperature(float p_fValue);
        void SetEnergy(float p_fValue);
    }

    public interface IAcceleratorDataImmutable : IImmutable<IAcceleratorDataImmutable>
    {
        string Linac { get; }
        mimenixModality Modality { get; }
    }

    public interface IAcceleratorSettingsImmutable : IImmutable<IAcceleratorSettingsImmutable>
    {
        float Energy { get; }
        float FieldInplane { get; }
        float FieldCrossplane { get; }
        string Wedge { get; }
        float SSD { get; }
        float GantryAngle { get; }
        float CollimatorAngle { get; }
        float CollimatorOffsetInplane { get; }
        float CollimatorOffsetCrossplane { get; }
        mimenixFilter Filter { get; }
    }

    public interface IAdditionalInformation
    {
        string Comment { get; }
    }

    public interface IAcceleratorImmutable : IAcceleratorDataImmutable, IAcceleratorSettingsImmutable, IAdditionalInformation
    {
    }
}
