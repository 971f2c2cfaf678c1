// Stand-in for the maker's COM scans-file library MIMENIXScansLib59, which cannot be had. It reads
// and writes a plain text format of its own:
//   BEGIN_SCAN
//   Task=DOSE                      (one Name=Value line per scan property; enums by member name,
//   Detector=mimenixDetector_729    numbers in invariant format, Correction as "1,4")
//   POINTS
//   -10.5 98.2 1 0                 (position, dose, chamber, interpolated)
//   END_SCAN
// The password and access keys the callers pass are kept as given; nothing checks them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MIMENIXDefinesTlb51;

namespace MIMENIXScansLib59
{
    public enum mimenixScansError
    {
        mimenixScansError_Ok = 0,
        mimenixScansError_success = mimenixScansError_Ok,
        mimenixScansError_FileNotFound = 1,
        mimenixScansError_FormatError = 2,
        mimenixScansError_WriteError = 3,
    }

    public enum mimenixDataFormat
    {
        mimenixDataFormat_MCCScans = 0,
    }

    public interface IPTWPoint
    {
        float Position { get; set; }
        float Dose { get; set; }
        int Chamber { get; set; }
        short Interpolated { get; set; }
    }

    public interface IPTWScan
    {
        string Task { get; set; }
        string Groupname { get; set; }
        string ProgramName { get; set; }
        string MeasDateTime { get; set; }
        string Linac { get; set; }
        string Wedge { get; set; }
        string Comment { get; set; }
        string DetectorSN { get; set; }
        string ElectrometerSN { get; set; }
        string CalibrationFile { get; set; }
        string MIMENIXSystem { get; set; }
        string DeactivatedChambers { get; set; }
        mimenixDetector Detector { get; set; }
        mimenixMeasUnit MeasUnit { get; set; }
        mimenixMeasMode MeasMode { get; set; }
        mimenixMeasPreset MeasPreset { get; set; }
        mimenixModality Modality { get; set; }
        mimenixFilter Filter { get; set; }
        mimenixScanDevice ScanDevice { get; set; }
        mimenixAccessories Accessories { get; set; }
        mimenixElectrometer Electrometer { get; set; }
        mimenixGantryUpRightPosition GantryUpRightPosition { get; set; }
        mimenixGantryRotation GantryRotation { get; set; }
        mimenixScanCurveType ScanCurve { get; set; }
        float Energy { get; set; }
        float FieldLength { get; set; }
        float FieldWidth { get; set; }
        float SSD { get; set; }
        float Gantry { get; set; }
        float Collimator { get; set; }
        float XCollimatorOffset { get; set; }
        float YCollimatorOffset { get; set; }
        float IntervalTime { get; set; }
        float MeasTime { get; set; }
        float Temperature { get; set; }
        float Pressure { get; set; }
        float NormTemperature { get; set; }
        float CorrectionFactor { get; set; }
        float CrossCalibration { get; set; }
        float EnergyCorrectionFactor { get; set; }
        float ScanOffset { get; set; }
        float ScanDepth { get; set; }
        /// <summary>The correction flags, a short[].</summary>
        object Correction { get; set; }
        IList<IPTWPoint> Points { get; }
        void SetAirDensityParameter(string p_strAccessKey, float p_fPressure, float p_fTemperature, float p_fReferenceTemperature);
        void SetCorrectionFactor(string p_strAccessKey, float p_fFactor);
    }

    public interface IPTWScans
    {
        string Password { get; set; }
        int Count { get; }
        IPTWScan Item(int p_iIndex);
        mimenixScansError ImportData(string p_strFileName, ref short p_nCount);
        mimenixScansError ExportData(string p_strFileName, mimenixDataFormat p_eFormat, mimenixFileMode p_eMode);
        string GetErrorString(mimenixScansError p_eError);
        mimenixScansError GetMeasValuesAccordingChamberNo(out object p_oValues);
    }

    public interface MIMENIXScans : IPTWScans
    {
    }

    public class MIMENIXPointClass : IPTWPoint
    {
        public float Position { get; set; }
        public float Dose { get; set; }
        public int Chamber { get; set; }
        public short Interpolated { get; set; }
    }

    public class MIMENIXScanClass : IPTWScan
    {
        public string Task { get; set; } = string.Empty;
        public string Groupname { get; set; } = string.Empty;
        public string ProgramName { get; set; } = string.Empty;
        public string MeasDateTime { get; set; } = "2000-01-01 00:00:00";
        public string Linac { get; set; } = string.Empty;
        public string Wedge { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public string DetectorSN { get; set; } = string.Empty;
        public string ElectrometerSN { get; set; } = string.Empty;
        public string CalibrationFile { get; set; } = string.Empty;
        public string MIMENIXSystem { get; set; } = string.Empty;
        public string DeactivatedChambers { get; set; } = string.Empty;
        public mimenixDetector Detector { get; set; }
        public mimenixMeasUnit MeasUnit { get; set; }
        public mimenixMeasMode MeasMode { get; set; }
        public mimenixMeasPreset MeasPreset { get; set; }
        public mimenixModality Modality { get; set; }
        public mimenixFilter Filter { get; set; }
        public mimenixScanDevice ScanDevice { get; set; }
        public mimenixAccessories Accessories { get; set; }
        public mimenixElectrometer Electrometer { get; set; }
        public mimenixGantryUpRightPosition GantryUpRightPosition { get; set; }
        public mimenixGantryRotation GantryRotation { get; set; }
        public mimenixScanCurveType ScanCurve { get; set; }
        public float Energy { get; set; }
        public float FieldLength { get; set; }
        public float FieldWidth { get; set; }
        public float SSD { get; set; }
        public float Gantry { get; set; }
        public float Collimator { get; set; }
        public float XCollimatorOffset { get; set; }
        public float YCollimatorOffset { get; set; }
        public float IntervalTime { get; set; }
        public float MeasTime { get; set; }
        public float Temperature { get; set; }
        public float Pressure { get; set; }
        public float NormTemperature { get; set; }
        public float CorrectionFactor { get; set; } = 1.0f;
        public float CrossCalibration { get; set; } = 1.0f;
        public float EnergyCorrectionFactor { get; set; } = 1.0f;
        public float ScanOffset { get; set; }
        public float ScanDepth { get; set; }
        public object Correction { get; set; } = new short[0];
        public IList<IPTWPoint> Points { get; } = new List<IPTWPoint>();

        public void SetAirDensityParameter(string p_strAccessKey, float p_fPressure, float p_fTemperature, float p_fReferenceTemperature)
        {
            Pressure = p_fPressure;
            Temperature = p_fTemperature;
            NormTemperature = p_fReferenceTemperature;
        }

        public void SetCorrectionFactor(string p_strAccessKey, float p_fFactor) => CorrectionFactor = p_fFactor;
    }

    public class MIMENIXScansClass : MIMENIXScans
    {
        private static readonly PropertyInfo[] msro_aoProperties =
            typeof(IPTWScan).GetProperties().Where(p => p.CanWrite).ToArray();

        private readonly List<IPTWScan> m_oScans = new List<IPTWScan>();

        public string Password { get; set; }

        public int Count => m_oScans.Count;

        public IPTWScan Item(int p_iIndex) => m_oScans[p_iIndex];

        /// <summary>
        /// Replaces the scans with those of the file; p_nCount returns how many were read.
        /// </summary>
        public mimenixScansError ImportData(string p_strFileName, ref short p_nCount)
        {
            if (!File.Exists(p_strFileName))
                return mimenixScansError.mimenixScansError_FileNotFound;
            var l_oScans = new List<IPTWScan>();
            MIMENIXScanClass l_oScan = null;
            var l_bPoints = false;
            try
            {
                foreach (var l_strLine in File.ReadLines(p_strFileName).Select(l => l.Trim()).Where(l => l.Length > 0))
                {
                    if (l_strLine == "BEGIN_SCAN")
                    {
                        l_oScans.Add(l_oScan = new MIMENIXScanClass());
                        l_bPoints = false;
                    }
                    else if (l_strLine == "END_SCAN")
                        l_oScan = null;
                    else if (l_strLine == "POINTS")
                        l_bPoints = true;
                    else if (l_bPoints)
                    {
                        var l_astrValues = l_strLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        l_oScan.Points.Add(new MIMENIXPointClass
                        {
                            Position = float.Parse(l_astrValues[0], CultureInfo.InvariantCulture),
                            Dose = float.Parse(l_astrValues[1], CultureInfo.InvariantCulture),
                            Chamber = int.Parse(l_astrValues[2], CultureInfo.InvariantCulture),
                            Interpolated = short.Parse(l_astrValues[3], CultureInfo.InvariantCulture),
                        });
                    }
                    else
                    {
                        var l_iEquals = l_strLine.IndexOf('=');
                        var l_oProperty = msro_aoProperties.Single(p => p.Name == l_strLine.Substring(0, l_iEquals));
                        l_oProperty.SetValue(l_oScan, Parse(l_oProperty.PropertyType, l_strLine.Substring(l_iEquals + 1)));
                    }
                }
            }
            catch (Exception)
            {
                return mimenixScansError.mimenixScansError_FormatError;
            }
            m_oScans.Clear();
            m_oScans.AddRange(l_oScans);
            p_nCount = (short)l_oScans.Count;
            return mimenixScansError.mimenixScansError_Ok;
        }

        public mimenixScansError ExportData(string p_strFileName, mimenixDataFormat p_eFormat, mimenixFileMode p_eMode)
        {
            var l_oLines = new List<string>();
            foreach (var l_oScan in m_oScans)
            {
                l_oLines.Add("BEGIN_SCAN");
                l_oLines.AddRange(msro_aoProperties.Select(p => p.Name + "=" + Format(p.GetValue(l_oScan))));
                l_oLines.Add("POINTS");
                l_oLines.AddRange(l_oScan.Points.Select(p => string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2} {3}", p.Position, p.Dose, p.Chamber, p.Interpolated)));
                l_oLines.Add("END_SCAN");
            }
            try
            {
                File.WriteAllLines(p_strFileName, l_oLines);
            }
            catch (Exception)
            {
                return mimenixScansError.mimenixScansError_WriteError;
            }
            return mimenixScansError.mimenixScansError_Ok;
        }

        public string GetErrorString(mimenixScansError p_eError)
        {
            switch (p_eError)
            {
                case mimenixScansError.mimenixScansError_Ok: return "No error.";
                case mimenixScansError.mimenixScansError_FileNotFound: return "The file does not exist.";
                case mimenixScansError.mimenixScansError_FormatError: return "The file is not a valid scans file.";
                default: return "The file could not be written.";
            }
        }

        /// <summary>
        /// The doses of all scans, each scan's points ordered by chamber number.
        /// </summary>
        public mimenixScansError GetMeasValuesAccordingChamberNo(out object p_oValues)
        {
            p_oValues = m_oScans.SelectMany(s => s.Points.OrderBy(p => p.Chamber).Select(p => p.Dose)).ToArray();
            return mimenixScansError.mimenixScansError_Ok;
        }

        private static object Parse(Type p_oType, string p_strValue)
        {
            if (p_oType == typeof(string))
                return p_strValue;
            if (p_oType == typeof(float))
                return float.Parse(p_strValue, CultureInfo.InvariantCulture);
            if (p_oType.IsEnum)
                return Enum.Parse(p_oType, p_strValue);
            return p_strValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(short.Parse).ToArray();
        }

        private static string Format(object p_oValue)
        {
            if (p_oValue is short[] l_anValues)
                return string.Join(",", l_anValues);
            return p_oValue is float l_fValue ? l_fValue.ToString("R", CultureInfo.InvariantCulture) : p_oValue.ToString();
        }
    }
}
