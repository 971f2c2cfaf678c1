/*
 * Defines string constants whose values are readable labels for measurement parameters. The labels
 * cover identification, beam and geometry settings, monitor and exposure settings, accessories,
 * matrix comparison criteria and X-ray tube settings. The class holds no state and no methods, so
 * other code can refer to these names instead of repeating the literal labels, and each label's
 * text is set in one place.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface{
    /// <summary>
    /// Every member is const, so its value is copied into any assembly that references it at
    /// compile time; changing a label's text takes effect there only after those assemblies are
    /// rebuilt.
    /// </summary>
    public class ConverterMeasParams{
        /// <summary>
        /// Identification labels for modality, isocenter analysis mode, scan type and the class,
        /// task and task list names.
        /// </summary>
        public const string MODALITY = "Modality";
        public const string ISOCENTER_ANALYSIS_MODE = "Isocenter analysis mode";
        public const string SCAN_TYPE = "Scan type";
        public const string CLASS_NAME = "Class name";
        public const string TASK_NAME = "Task name";
        public const string TASK_LIST_NAME = "Task list name";
        /// <summary>
        /// Beam and geometry labels, including field settings, energies, angles, offsets,
        /// measurement orientation, depth and distances, and the four labels X1, X2, Y1 and Y2.
        /// </summary>
        public const string FIELD_SIZE = "Field size";
        public const string FFF = "FFF";
        public const string ENERGY = "Energy";
        public const string PARTICLE_ENERGY = "Particle energy";
        public const string TOTAL_FILTRATION = "Total filtration";
        public const string FIELD_SHAPE = "Field shape";
        public const string GANTRY_ANGLE = "Gantry angle";
        public const string GANTRY_ROTATION = "Gantry rotation";
        public const string COLLIMATOR_ANGLE = "Collimator angle";
        public const string COLLIMATOR_OFFSET_X = "Collimator offset X";
        public const string COLLIMATOR_OFFSET_Y = "Collimator offset Y";
        public const string FIELD_SIZE_DEFINITION = "Field size definition";
        public const string FIELD_SIZE_DEFINITION_DEPTH = "Field size definition depth";
        public const string MEASUREMENT_ROTATION_IN_BEV = "Measurement rotation in BEV";
        public const string MEASUREMENT_INCLINATION = "Measurement inclination";
        public const string MEASUREMENT_OFFAXIS = "Measurement offaxis";
        public const string DEPTH = "Depth";
        public const string SDD = "SDD";
        public const string SSD = "SSD";
        public const string SOURCE_IMAGER_DISTANCE = "Source imager distance";
        public const string X1 = "X1";
        public const string X2 = "X2";
        public const string Y1 = "Y1";
        public const string Y2 = "Y2";
        /// <summary>
        /// Labels for the measuring mode, monitor preset and rate, and exposure time.
        /// </summary>
        public const string MEASURING_MODE = "Measuring mode";
        public const string MONITOR_PRESET = "Monitor preset";
        public const string MONITOR_RATE = "Monitor rate";
        public const string EXPOSURE_TIME = "Exposure time";
        /// <summary>
        /// Labels for applicator, accessory, block and wedge settings, followed by imager and
        /// marker diameter.
        /// </summary>
        public const string APPLICATOR = "Applicator";
        public const string ACCESSORY = "Accessory";
        public const string BLOCK = "Block";
        public const string WEDGE_ANGLE = "Wedge angle";
        public const string WEDGE_TYPE = "Wedge type";
        public const string IMAGER = "Imager";
        public const string MARKER_DIAMETER = "Marker diameter";
        /// <summary>
        /// Labels for matrix comparison, covering dose difference, distance to agreement,
        /// evaluation threshold and gamma index settings.
        /// </summary>
        public const string MATRIX_COMPARE_MODE = "Matrix compare mode";
        public const string DOSE_DIFFERENCE_CRITERIA = "Dose difference criteria";
        public const string DOSE_DIFFERENCE_REFERRAL = "Dose difference referral";
        public const string DOSE_DIFFERENCE_REFERRAL_VALUE = "Dose difference referral value";
        public const string DISTANCE_TO_AGREEMENT_CRITERIA = "Distance to agreement criteria";
        public const string DOSE_EVALUATION_THRESHOLD = "Dose evaluation threshold";
        public const string GAMMA_INDEX_CALCULATION = "Gamma index calculation";
        public const string GAMMA_CALCULATION_ALGORITHM = "Gamma calculation algorithm";
        public const string INCREASED_DOSE_DIFFERENCE_CRITERIA = "Increased dose difference criteria";
        public const string INCREASED_DOSE_CRITERIA_THRESHOLD = "Increased dose criteria threshold";
        /// <summary>
        /// Label for the measurement series.
        /// </summary>
        public const string MEASUREMENT_SERIES = "Measurement series";
        /// <summary>
        /// Labels for X-ray tube voltage, current, pulse frequency, charge and beam quality.
        /// </summary>
        public const string XMINRAY_TUBE_VOLTAGE = "X-ray tube voltage";
        public const string XMINRAY_TUBE_CURRENT = "X-ray tube current";
        public const string XMINRAY_PULSE_FREQUENCY = "X-ray pulse frequency";
        public const string XMINRAY_TUBE_CHARGE = "X-ray tube charge";
        public const string XMINRAY_BEAM_QUALITY = "X-ray beam quality";
    }
}
