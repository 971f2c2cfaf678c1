using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// The kind of a parameter: its name and unit. Non-template names carry a leading "*".
    /// </summary>
    public class ParameterType
    {
        public ParameterType(string p_strName, string p_strUnit = null)
        {
            Name = p_strName;
            Unit = p_strUnit;
        }

        public string Name { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// A parameter value of a measurement or limit, in store format (invariant culture).
    /// </summary>
    public class Parameter
    {
        public Parameter(ParameterType p_oParameterType, string p_strValue)
        {
            ParameterType = p_oParameterType;
            Value = p_strValue;
        }

        public ParameterType ParameterType { get; set; }
        public string Value { get; set; }
    }

    public class Comment
    {
        public Comment(string p_strText)
        {
            Text = p_strText;
        }

        public string Text { get; set; }
        public ICollection<Attachment> Attachments { get; } = new List<Attachment>();
    }

    public class Attachment
    {
        public Attachment(string p_strFileName, byte[] p_abData)
        {
            FileName = p_strFileName;
            Data = p_abData;
        }

        public string FileName { get; }
        public byte[] Data { get; }
    }

    /// <summary>
    /// A named entry of an export, such as its treatment unit.
    /// </summary>
    public abstract class NamedEntry
    {
        protected NamedEntry(string p_strName)
        {
            Name = p_strName;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class TreatmentUnit : NamedEntry
    {
        public TreatmentUnit(string p_strName) : base(p_strName)
        {
        }
    }

    public class MeasuringEquipment : NamedEntry
    {
        public MeasuringEquipment(string p_strName) : base(p_strName)
        {
        }
    }

    public class MeasuringSoftware : NamedEntry
    {
        public MeasuringSoftware(string p_strName) : base(p_strName)
        {
        }
    }

    /// <summary>
    /// The modality of a beam; the member name is the stored value, the display name is shown.
    /// </summary>
    public enum Modality
    {
        [Display(Name = "Photons")] Photon,
        [Display(Name = "Electrons")] Electron,
        [Display(Name = "Protons")] Proton,
    }
}
