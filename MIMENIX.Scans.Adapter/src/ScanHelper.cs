using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MIMENIX.Device.DetectorArray;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;


namespace MIMENIX.Scans.Adapter
{
	/// <summary>
	/// NONE is 0, so default values mean no mode.
	/// </summary>
	public enum eMeasModuleMeasMode
	{
		NONE = 0,
		DOSERATE,
		DOSE,
		STARTUP,
        ZERO,
	}

	/// <summary>
	/// MayBe is 0, so an unset value means the inclinometer use is unknown.
	/// </summary>
	public enum DataWasMeasWithInclinometer
	{
		MayBe = 0,
		Yes = 1,
		No = 2,
	}

	public enum MeasModeOld
	{
		MODE_NONE = 0,
		MODE_CONTINUOUS = 1,
		MODE_INTERVAL = 2
	}

	/// <summary>
	/// Classification of a single scan, read from its own fields.
	/// </summary>
	public static class ScanHelper
	{
		/// <summary>
		/// A movie frame is a movie; a scan that is not fast mode belongs to array data; otherwise
		/// a diagonal profile is a DWC and any other profile a cross profile.
		/// </summary>
		public static mimenixDetectorMeasMode GetDetectorMeasType(this IPTWScan p_oScan, bool p_bIsMovie, bool p_bIsFastMode)
		{
			if (p_bIsMovie)
				return mimenixDetectorMeasMode.mimenixMovie;
			if (!p_bIsFastMode)
				return mimenixDetectorMeasMode.Data;
			return (GetDetectorProfileType(p_oScan) & (mimenixDetectorProfileDirections.PositiveDiagonal | mimenixDetectorProfileDirections.NegativeDiagonal)) != 0
				? mimenixDetectorMeasMode.mimenixDwc
				: mimenixDetectorMeasMode.mimenixCross;
		}

		public static mimenixDetectorProfileDirections GetDetectorProfileType(this IPTWScan p_oScan)
		{
			switch (p_oScan.ScanCurve)
			{
				case mimenixScanCurveType.mimenixScanCurve_Crossplane: return mimenixDetectorProfileDirections.Crossplane;
				case mimenixScanCurveType.mimenixScanCurve_Inplane: return mimenixDetectorProfileDirections.Inplane;
				case mimenixScanCurveType.mimenixScanCurve_PositiveDiagonal: return mimenixDetectorProfileDirections.PositiveDiagonal;
				case mimenixScanCurveType.mimenixScanCurve_NegativeDiagonal: return mimenixDetectorProfileDirections.NegativeDiagonal;
				default: return mimenixDetectorProfileDirections.None;
			}
		}

		public static bool GetIsStartup(IPTWScan p_oScan)
		{
			return GetMeasModuleMeasMode(p_oScan.Task, p_oScan.MeasUnit) == eMeasModuleMeasMode.STARTUP;
		}

		/// <summary>
		/// The measuring mode named in the task; DOSERATE is tested before DOSE, which it contains.
		/// </summary>
		public static eMeasModuleMeasMode GetMeasModuleMeasMode(string p_strTask, mimenixMeasUnit p_eMeasUnit)
		{
			string strTask = (p_strTask ?? string.Empty).ToUpperInvariant();
			foreach (eMeasModuleMeasMode eMode in new[] { eMeasModuleMeasMode.STARTUP, eMeasModuleMeasMode.ZERO, eMeasModuleMeasMode.DOSERATE, eMeasModuleMeasMode.DOSE })
			{
				if (strTask.Contains(eMode.ToString()))
					return eMode;
			}
			return eMeasModuleMeasMode.NONE;
		}

		/// <summary>
		/// A measuring time written in the group name in seconds, e.g. "Field 2 (12.5 s)" gives
		/// 12.5; NaN when the name holds none.
		/// </summary>
		public static float GetTimeFromGroupname(string p_strGroupname)
		{
			Match oMatch = Regex.Match(p_strGroupname ?? string.Empty, @"(\d+(?:[.,]\d+)?)\s*s\b");
			return oMatch.Success
				? float.Parse(oMatch.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture)
				: float.NaN;
		}

		public static float GetOffset(this IPTWScan p_oScan)
		{
			return p_oScan.ScanOffset;
		}

		public static double GetScanDepthMm(this IPTWScan p_oScan)
		{
			return p_oScan.ScanDepth;
		}

		public static bool GetIsRotationUnitUsed(this IPTWScan p_oScan)
		{
			return p_oScan.Accessories.HasFlag(mimenixAccessories.mimenixAccessories_RotationUnit);
		}

		public static DataWasMeasWithInclinometer GetIsInclinometerUsed(this IPTWScan p_oScan)
		{
			return p_oScan.Accessories.HasFlag(mimenixAccessories.mimenixAccessories_Inclinometer) ? DataWasMeasWithInclinometer.Yes : DataWasMeasWithInclinometer.No;
		}

		public static bool GetIsRUCorrected(this IPTWScan p_oScan)
		{
			return ((short[])p_oScan.Correction).Contains((short)mimenixCorrections.mimenixCorrections_RU);
		}

		public static bool GetIsLa48LinearityCorrected(this IPTWScan p_oScan)
		{
			return ((short[])p_oScan.Correction).Contains((short)mimenixCorrections.mimenixCorrections_LA48Linearity);
		}

		/// <summary>
		/// Measured per trigger pulse.
		/// </summary>
		public static bool GetIsTriggerMode(this IPTWScan p_oScan)
		{
			return p_oScan.MeasUnit == mimenixMeasUnit.mimenixMeasUnitTriggers || p_oScan.MeasUnit == mimenixMeasUnit.mimenixMeasUnitPulses;
		}
	}
}
