/*
 * Holds the XML element names the MultiCheck converter matches, as compile-time constants so that
 * readers such as Statistic.ImportFromXml can use them as switch case labels, which must be
 * constant. Changing a value changes which element of the input file is read, not just a label in
 * code.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.MultiCheckToTrackIt
{
    public static class MultiCheckConverterConstants
    {
        #region constants

        public const string NODE_MIMENIX = "MIMENIX";
        
        public const string NODE_CONTENT = "Content";

        public const string NODE_CAX_DOSE_DEVIATION = "CAXDoseDeviation";

        public const string NODE_FLATNESS2_D = "Flatness2D";

        public const string NODE_WEDGE_ANGLE = "WedgeAngle";

        public const string NODE_SYMMETRY_INPLANE = "SymmetryInplane";

        public const string NODE_SYMMETRY_CROSSPLANE = "SymmetryCrossplane";

        public const string NODE_HOMOG_INPLANE = "HomogInplane";

        public const string NODE_HOMOG_CROSSPLANE = "HomogCrossplane";

        /// <summary>
        /// Statistic stores the value of the Ecorr element in its BqFactor property.
        /// </summary>
        public const string NODE_ECORR = "Ecorr";

        public const string NODE_USER_COMMENT = "UserComment";

        public const string NODE_NORM_PROTOCOL_NAME = "NormProtocolName";

        public const string NODE_UNFLATNESS_CROSSPLANE = "UnflatnessCrossplane";

        public const string NODE_UNFLATNESS_INPLANE = "UnflatnessInplane";

        /// <summary>
        /// The element actually matched is named MyFactor; Statistic stores its value in
        /// LinearAbsorptionCoefficient.
        /// </summary>
        public const string NODE_LINEARABSORPTIONCOEFFICIENT = "MyFactor";

        public const string NODE_LIGHTFIELD = "LightField";

        public const string NODE_RADIATIONFIELD = "RadiationField";

        public const string NODE_SIZE = "Size";

        public const string NODE_INPLANE = "Inplane";

        public const string NODE_CROSSPLANE = "Crossplane";

        public const string NODE_CAXDEVIATION = "CAXDeviation";

        #endregion constants
    }
}
