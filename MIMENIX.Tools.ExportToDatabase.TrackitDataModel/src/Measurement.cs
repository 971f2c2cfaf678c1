using System.Collections.Generic;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// What a measurement and a limit of an export share: parameters, comments, treatment unit,
    /// measuring equipment and software.
    /// </summary>
    public abstract class ExportEntry
    {
        public ICollection<Parameter> Parameters { get; } = new HashSet<Parameter>();
        public ICollection<Comment> Comments { get; } = new List<Comment>();
        public TreatmentUnit TreatmentUnit { get; set; }
        public int? TreatmentUnitId { get; set; }
        public MeasuringEquipment MeasuringEquipment { get; set; }
        public int? MeasuringEquipmentId { get; set; }
        public MeasuringSoftware MeasuringSoftware { get; set; }
        public int? MeasuringSoftwareId { get; set; }
    }

    /// <summary>
    /// One measurement of an export.
    /// </summary>
    public class Measurement : ExportEntry
    {
    }

    /// <summary>
    /// The limits a measurement is checked against. Two limits are equal when they hold the same
    /// parameter names and values for the same treatment unit, equipment and software.
    /// </summary>
    public class Limit : ExportEntry
    {
        public override bool Equals(object p_oObject)
        {
            return p_oObject is Limit l_oLimit
                   && TreatmentUnitId == l_oLimit.TreatmentUnitId
                   && MeasuringEquipmentId == l_oLimit.MeasuringEquipmentId
                   && MeasuringSoftwareId == l_oLimit.MeasuringSoftwareId
                   && Keys().SetEquals(l_oLimit.Keys());
        }

        public override int GetHashCode()
        {
            return Keys().Aggregate(TreatmentUnitId.GetHashCode(), (h, k) => h ^ k.GetHashCode());
        }

        private HashSet<string> Keys() => new HashSet<string>(Parameters.Select(p => p.ParameterType.Name + "\n" + p.Value));
    }

    /// <summary>
    /// The measurements and limits an application hands to the parameter dialog for completion.
    /// </summary>
    public class MeasurementData
    {
        public IList<Measurement> Measurements { get; } = new List<Measurement>();
        public IList<Limit> Limits { get; } = new List<Limit>();
    }
}
