/*
 * Collects the data of one MultiCheck measurement: setup values kept as strings, the profile
 * positions and values on four axes, the measuring devices keyed by role, and either a Statistic
 * or a LightFieldRadiation result. Once it is filled, a caller runs CalculateHashCode to derive
 * Guid from the date, the detector's device text and the LR and TG values, so equal inputs always
 * give the same Guid. Modality is kept both as an enum and as text through SetModality. Dispose
 * clears the device dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIMENIXDefinesTlb51;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Tools.ExportToDatabase.Converter.MultiCheckToTrackIt
{
    class MultiCheckMeasurement : IDisposable
    {
        #region members

        private bool m_bIsDisposed;
        private mimenixModality m_oModality;

        #endregion members

        #region construction / destruction

        /// <summary>
        /// Every list and the device dictionary start empty rather than null, so CalculateHashCode
        /// can read LRValues.Count and TGValues.Count without null checks.
        /// </summary>
        public MultiCheckMeasurement()
        {
            // DateTimeCheck is static and shared by all instances; only the first constructor that
            // finds it null creates it, so later measurements see entries added by earlier ones.
            if (DateTimeCheck == null)
            {
                DateTimeCheck = new Dictionary<string, string>();
            }
            MonitorPreset = -10000;
            MeasurementDevices = new Dictionary<string, MeasuringDevice>();
            m_oModality = mimenixModality.mimenixModality_Unknown;
            m_bIsDisposed = false;
            Filter = mimenixFilter.mimenixFilter_None;
            LRValues = new List<double>();
            LRPositions = new List<double>();
            TGPositions = new List<double>();
            TGValues = new List<double>();
            TLGRPositions = new List<double>();
            TLGRValues = new List<double>();
            TRGLPositions = new List<double>();
            TRGLValues = new List<double>();
        }

        #endregion construction / destruction

        #region properties

        public static Dictionary<string, string> DateTimeCheck { get; set; }

        public string RadiationUnit { get; set; }

        public string MonitorUnits { get; set; }

        public string Gantry { get; set; }

        public string Collimator { get; set; }

        public string FieldShape { get; set; }

        public string FieldSize { get; set; }

        public mimenixFilter Filter { get; set; }

        public string Energy { get; set; }

        /// <summary>
        /// Only SetModality writes this text, which keeps it paired with the enum held in
        /// m_oModality.
        /// </summary>
        public string Modality { get; private set; }

        public string MeasurementUnit { get; set; }

        public string Guid { get; set; }

        public IList<double> LRValues { get; set; }

        public IList<double> LRPositions { get; set; }

        public IList<double> TGValues { get; set; }

        public IList<double> TGPositions { get; set; }

        public IList<double> TLGRValues { get; set; }

        public IList<double> TLGRPositions { get; set; }

        public IList<double> TRGLValues { get; set; }

        public IList<double> TRGLPositions { get; set; }

        public string DateTime { get; set; }

        public string Temperature { get; set; }

        public string Pressure { get; set; }

        public string CorrectionFactor { get; set; }

        public IDictionary<string, MeasuringDevice> MeasurementDevices { get; set; }

        public Statistic Statistic { get; set; }

        public LightFieldRadiation LightFieldRadiation { get; set; }

        public int MonitorPreset { get; set; }

        public string MeasuringSoftwareName { get; set; }

        #endregion properties

        #region methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public mimenixModality GetModality()
        {
            return m_oModality;
        }

        public void SetModality(mimenixModality p_oModality, string p_strModality)
        {
            m_oModality = p_oModality;
            Modality = p_strModality;
        }

        /// <summary>
        /// Builds a key text and hashes it into Guid with ConverterBase.CalculateMd5StringHash.
        /// With Statistic set, the key is DateTime, "_", device, "_", ProtocolName, "_", then the
        /// Base64 of LRValues and of TGValues; e.g. DateTime "d", device "D", protocol "P" and two
        /// empty lists hash the text "d_D_P_". Statistic takes precedence when both results are
        /// set.
        /// </summary>
        public bool CalculateHashCode()
        {
            // A "detector" entry must be in MeasurementDevices before this call whenever either
            // result is set, because its Device text is read in both branches.
            var oDevice = MeasurementDevices.FirstOrDefault(x => x.Key == "detector");
            if (Statistic != null)
            {
                var text = new StringBuilder();
                text.Append(DateTime);
                text.Append("_");
                text.Append(oDevice.Value.Device);
                text.Append("_");
                text.Append(Statistic.ProtocolName);
                text.Append("_");
                // An empty list contributes no text to the key.
                if (LRValues.Count > 0)
                {
                    text.Append(ConverterUtilities.ConvertDoubleListToBase64String(LRValues));
                }
                if (TGValues.Count > 0)
                {
                    text.Append(ConverterUtilities.ConvertDoubleListToBase64String(TGValues));
                }
                Guid = ConverterBase.CalculateMd5StringHash(text.ToString());
                return true;
            }
            // Without Statistic, the key has no protocol part: DateTime, "_", device, "_", then
            // the value encodings.
            if (LightFieldRadiation != null)
            {
                var text = new StringBuilder();
                text.Append(DateTime);
                text.Append("_");
                text.Append(oDevice.Value.Device);
                text.Append("_");
                if (LRValues.Count > 0)
                {
                    text.Append(ConverterUtilities.ConvertDoubleListToBase64String(LRValues));
                }
                if (TGValues.Count > 0)
                {
                    text.Append(ConverterUtilities.ConvertDoubleListToBase64String(TGValues));
                }
                Guid = ConverterBase.CalculateMd5StringHash(text.ToString());
                return true;
            }
            // With neither result set, Guid keeps its previous value and the caller gets false.
            return false;
        }

        /// <summary>
        /// The dictionary is cleared only when called with true; the flag is set in every case, so
        /// any later call does nothing more.
        /// </summary>
        public void Dispose(bool p_bDisposing)
        {
            if (!m_bIsDisposed)
            {
                if (p_bDisposing)
                {
                    MeasurementDevices.Clear();
                }
            }
            m_bIsDisposed = true;
        }

        #endregion methods
    }
}
